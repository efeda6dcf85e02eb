// Stand-in for the plug-in models' configuration types (Dial.PlugIns.Models): plain data, read
// from the program's configuration XML with XmlSerializer.
using System;
using System.Collections.Generic;

namespace Dial.PlugIns.Models
{
    /// <summary>The manufacturer's settings for one catalogue program.</summary>
    public class LocalizedConfiguration
    {
        public string ManufacturerDisplayName { get; set; }
        public string ManufacturerOpkName { get; set; }
        public Guid SetupGuid { get; set; }
        public List<int> SupportedLanguages { get; set; } = new List<int>();
        public bool ComprehensiveSearch { get; set; }
        public string DatabaseForManufacturerInfo { get; set; }
        public bool ShowStartPage { get; set; }
        public bool ShowStartPageInMenu { get; set; }
        public bool IsUsingUniXmlExport { get; set; }
        public double HeaderHeight { get; set; }
        public double LogoHeight { get; set; }
        public double LogoMarginLeft { get; set; }
        public double LogoMarginTop { get; set; }
        public string MenuButtonBackground { get; set; }
        public string MenuButtonBackgroundSelected { get; set; }
        public string MenuButtonForeground { get; set; }
        public string MenuButtonForegroundSelected { get; set; }
        public string PictureSearchLevel1GroupKey { get; set; }
        public string PictureSearchLevel2GroupKey { get; set; }
        public string WebsiteLink { get; set; }
        public string AboutPageLink { get; set; }
        public string ManufacturerNamePdf { get; set; }
        public string ManufacturerAddress { get; set; }
        public string ManufacturerMail { get; set; }
        public string ManufacturerPhone { get; set; }
        public string Group1DisplayName { get; set; }
        public string Group2DisplayName { get; set; }
        public string Group3DisplayName { get; set; }
        public string Group4DisplayName { get; set; }
        public string Group5DisplayName { get; set; }
        public string Group6DisplayName { get; set; }
        public string Group7DisplayName { get; set; }
        public string Group8DisplayName { get; set; }
        public string Group9DisplayName { get; set; }
        public string Group10DisplayName { get; set; }
        public string Group11DisplayName { get; set; }
        public string Group12DisplayName { get; set; }
        public string Group13DisplayName { get; set; }
        public string Group14DisplayName { get; set; }
        public string Group15DisplayName { get; set; }
        public string Group16DisplayName { get; set; }
        public string Group17DisplayName { get; set; }
        public string Group18DisplayName { get; set; }
        public string Group19DisplayName { get; set; }
        public string Group20DisplayName { get; set; }
    }

    /// <summary>Where one catalogue database's search table lies, and its names.</summary>
    public class SearchTableLocationInformation
    {
        public string SearchTablePath { get; set; }
        public string DatabaseLabel { get; set; }
        public string DatabaseInternalName { get; set; }
    }
}
