// Part of the search back end stand-in (Dial.PlugIns.Backend): the per-article values that the
// product information, the filter, the sorter and the details derive from, so that all of them
// agree. A small working replacement.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Dial.PlugIns.Models.Enums;
using Dial.PlugInComponents.Model;
using Dial.PlugInComponents.Translations;

namespace Dial.PlugIns.Backend
{
    internal static class ArticleValues
    {
        /// <summary>The article's lamps, or when it lists none, those of its equipments.</summary>
        public static IEnumerable<Lamp> Lamps(Article article) =>
            article.Lamps.Count > 0 ? article.Lamps : article.Equipments.OrderBy(e => e.SortNo).SelectMany(e => e.Lamps);

        /// <summary>The numeric colour temperatures of the lamps, e.g. 3000 from "3000 K".</summary>
        public static IEnumerable<int> Ccts(Article article) =>
            Lamps(article).Select(l => Regex.Match(l.ColorTemperature ?? "", @"\d+")).Where(m => m.Success)
                .Select(m => int.Parse(m.Value, CultureInfo.InvariantCulture)).Where(c => c > 0);

        /// <summary>The lamps' sockets; a lamp without one gives Translations.NoSocket.</summary>
        public static IEnumerable<string> Sockets(Article article) =>
            Lamps(article).Select(l => string.IsNullOrWhiteSpace(l.Socket) ? Translations.NoSocket : l.Socket);

        /// <summary>Luminaire flux / power in lm/W; 0 without power.</summary>
        public static double Efficacy(Article article) => article.Power > 0 ? article.Flux / article.Power : 0;

        /// <summary>The emergency properties; an article without any counts as None.</summary>
        public static IEnumerable<EmergencyLightingProperty> Emergency(Article article) =>
            article.EmergencyLightingProperties.Count > 0 ? article.EmergencyLightingProperties : new List<EmergencyLightingProperty> { EmergencyLightingProperty.None };

        /// <summary>The enum name split into words, e.g. "Escape Route Lighting".</summary>
        public static string DisplayText(EmergencyLightingProperty property) =>
            Regex.Replace(property.ToString(), "(?<=[a-z])(?=[A-Z])", " ");

        /// <summary>The names of the article's elements of one group ("Group1" …).</summary>
        public static IEnumerable<string> GroupElementNames(BaseArticle article, string groupKey) =>
            article.Groups.TryGetValue(groupKey, out var group) ? group.Elements.Values.OrderBy(e => e.SortNo).Select(e => e.Name) : Enumerable.Empty<string>();

        /// <summary>The nonzero values as "L x W x H mm"; empty when all are 0.</summary>
        public static string Dimensions(params double[] values)
        {
            var present = values.Where(v => v > 0).Select(Format).ToList();
            return present.Count == 0 ? "" : string.Join(" x ", present) + " mm";
        }

        /// <summary>A number for display, at most one decimal, in the current culture.</summary>
        public static string Format(double value) => value.ToString("0.#", CultureInfo.CurrentCulture);
    }
}
