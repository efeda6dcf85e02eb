// Stand-in for the photometry export library's file types (Dial.PhotometryExport.Model).
namespace Dial.PhotometryExport.Model
{
    /// <summary>The light distribution file formats the photometry export can write.</summary>
    public enum PhotometryFileType
    {
        /// <summary>EULUMDAT, file extension .ldt</summary>
        Ldt,

        /// <summary>IES LM-63, file extension .ies</summary>
        Ies
    }
}
