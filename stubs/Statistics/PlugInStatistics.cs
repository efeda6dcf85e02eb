// Stand-in for the usage statistics client (Dial.Css.Api.Client.PlugIns), which sends each plug-in
// action to the vendor's statistics server. This is a PLAIN stand-in: the server is not rebuilt and
// nothing goes over the network or is recorded remotely; each entry is written to
// System.Diagnostics.Trace only.
using System.Diagnostics;
using Dial.Css.Api.Client.PlugIns.Enums;
using Dial.PlugInComponents.Model;

namespace Dial.Css.Api.Client.PlugIns.Enums
{
    public enum ToolName
    {
        StandardOffline
    }

    /// <summary>The actions counted; the list and the details view report under different names.</summary>
    public enum PlugInAction
    {
        SendToDialux,
        ExportPhotometry,
        ExportUnifiedXml,
        ExportUld,
        ExportDatasheet,
        Dialux,
        Photometry,
        Uld,
        Datasheet,
        IesXml
    }
}

namespace Dial.Css.Api.Client.PlugIns
{
    public class PlugInStatisticsSender
    {
        private readonly ToolName _toolName;
        private readonly string _manufacturer;

        public PlugInStatisticsSender(ToolName toolName, string manufacturer)
        {
            _toolName = toolName;
            _manufacturer = manufacturer;
        }

        public void SendPlugInStartStatistics()
        {
            Trace.WriteLine($"Statistics (not sent): {_toolName} started for {_manufacturer}");
        }

        public void SendStatistics(PlugInAction action, Article article)
        {
            Trace.WriteLine($"Statistics (not sent): {_toolName} {_manufacturer} {action} {article.Number} {article.Name} ({article.Database?.Label})");
        }
    }
}
