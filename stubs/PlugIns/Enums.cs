// Stand-in for the search back end's enums (Dial.PlugIns.Models.Enums).
namespace Dial.PlugIns.Models.Enums
{
    public enum EmergencyLightingProperty
    {
        None,
        EmergencyLighting,
        EscapeRouteLighting
    }
}
