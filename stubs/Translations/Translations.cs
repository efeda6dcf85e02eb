// Stand-in for the plug-in components' translation table (Dial.PlugInComponents.Translations): the
// user interface texts. This stand-in holds the English texts only.
namespace Dial.PlugInComponents.Translations
{
    public static class Translations
    {
        // Filter section headers
        public static string ApplicationArea => "Application area";
        public static string Mounting => "Mounting";
        public static string LampType => "Lamp type";
        public static string Socket => "Socket";
        public static string LightColour => "Light colour";
        public static string LightDistribution => "Light distribution";
        public static string ShapeAndDimensions => "Shape and dimensions";
        public static string Safety => "Safety";
        public static string EmergencyLighting => "Emergency lighting";

        /// <summary>The socket entry of articles whose lamps have no socket.</summary>
        public static string NoSocket => "No socket";

        /// <summary>The first region entry, meaning no region is chosen (all regions).</summary>
        public static string Region => "All regions";

        // Navigation and picture search
        public static string SearchByApplication => "Search by application";
        public static string SearchBySpecifications => "Search by specifications";
        public static string Products => "products";

        // Data grid columns
        public static string ArticleName => "Article name";
        public static string ArticleNumber => "Article number";
        public static string MountingType => "Mounting type";
        public static string PowerWithUnit => "Power [W]";
        public static string LuminousFluxWithUnit => "Luminous flux [lm]";
        public static string LuminousEfficacyWithUnit => "Luminous efficacy [lm/W]";
        public static string CctWithUnit => "CCT [K]";

        // Messages
        public static string MoreThanTenArticlesAreSelectedToSendToDialux =>
            "More than ten articles are selected to send to the project. This may take a while. Do you want to continue?";
        public static string MoreThanTenArticlesAreSelectedToExportPhotometry =>
            "More than ten articles are selected for export. This may take a while. Do you want to continue?";
        public static string CantExportDatasheet => "The data sheet could not be exported.";
        public static string UpdateAvailable => "A catalogue update is available. Do you want to update now?";
        public static string OneOrMoreUpdatesAvailable => "One or more updates available";

        // Photometry export dialog
        public static string ExportPhotometry => "Export photometry";
        public static string ExportPath => "Export folder";
        public static string Browse => "Browse...";
        public static string FileTypes => "File types";
        public static string RotationAngle => "Rotation angle [°]";
        public static string Ok => "OK";
        public static string Cancel => "Cancel";
        public static string ChooseExportPath => "Please choose an export folder.";
        public static string ChooseFileType => "Please choose at least one file type.";
        public static string InvalidRotationAngle => "Please enter the rotation angle as a number of degrees.";
    }
}
