// Stand-in for the search back end's specification filter (Dial.PlugIns.Backend.ArticleSearch.Filter):
// a small working replacement that keeps the articles matching every criterion of a SearchCriteria.
using System.Collections.Generic;
using System.Linq;
using Dial.PlugIns.Models.Queries;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Backend.ArticleSearch.Filter
{
    public class FilterService
    {
        /// <summary>
        /// The articles matching all criteria, in input order. A criterion that is null, empty,
        /// "-" or an open range filters nothing; a list matches when the article has any of the
        /// selected values; ranges are inclusive. Articles without a colour temperature pass the
        /// colour temperature range; articles without a dimension (0) fail a bounded dimension range;
        /// Cri keeps articles with a lamp of at least that index.
        /// </summary>
        public List<Article> FilterArticles(List<Article> articles, SearchCriteria criteria)
        {
            return articles.Where(a => Matches(a, criteria)).ToList();
        }

        private static bool Matches(Article a, SearchCriteria c)
        {
            for (var i = 0; i < c.Groups.Length; i++)
            {
                if (!AnyOf(c.Groups[i], ArticleValues.GroupElementNames(a, "Group" + (i + 1))))
                {
                    return false;
                }
            }

            var lamps = ArticleValues.Lamps(a).ToList();
            var ccts = ArticleValues.Ccts(a).ToList();
            return (string.IsNullOrEmpty(c.Region) || a.Regions.Any(r => r.Name == c.Region))
                   && AnyOf(c.ProductType, new[] { a.ProductType })
                   && AnyOf(c.Application, a.Applications)
                   && AnyOf(c.MountingType, a.MountingTypes.Select(m => m.MountingType))
                   && Dimension(c.InstallationLength, a.InstallationLength)
                   && Dimension(c.InstallationWidth, a.InstallationWidth)
                   && Dimension(c.InstallationDepth, a.InstallationDepth)
                   && AnyOf(c.LampType, lamps.Select(l => l.LampType))
                   && AnyOf(c.Socket, ArticleValues.Sockets(a))
                   && In(c.TotalPower, a.Power)
                   && In(c.Efficacy, ArticleValues.Efficacy(a))
                   && In(c.TotalFlux, a.TotalFlux)
                   && OneOf(c.LightColour, lamps.Select(l => l.LightColour))
                   && (ccts.Count == 0 || ccts.Any(t => In(c.ColourTemperature, t)))
                   && (c.Cri <= 0 || lamps.Any(l => l.Cri >= c.Cri))
                   && AnyOf(c.DcLightDistribution, new[] { a.LightDistribution })
                   && AnyOf(c.LightDistributionType, new[] { a.LightDistributionType })
                   && AnyOf(c.Shape, new[] { a.Shape })
                   && Dimension(c.Length, a.Length)
                   && Dimension(c.Width, a.Width)
                   && Dimension(c.Height, a.Height)
                   && OneOf(c.Ip, new[] { a.Ip })
                   && OneOf(c.Ik, new[] { a.Ik })
                   && AnyOf(c.Label, a.Labels)
                   && (c.EmergencyLightingProperties == null || c.EmergencyLightingProperties.Count == 0
                       || ArticleValues.Emergency(a).Any(c.EmergencyLightingProperties.Contains))
                   && AnyOf(c.EmergencyPowerSupply, new[] { a.EmergencyPowerSupply });
        }

        private static bool AnyOf(List<string> selected, IEnumerable<string> values) =>
            selected == null || selected.Count == 0 || values.Any(selected.Contains);

        private static bool OneOf(string selected, IEnumerable<string> values) =>
            string.IsNullOrEmpty(selected) || selected == "-" || values.Contains(selected);

        private static bool In(Range range, double value) =>
            range == null || ((range.Min == null || value >= range.Min) && (range.Max == null || value <= range.Max));

        // 0 means the article has no such dimension: it matches only while no bound is set.
        private static bool Dimension(Range range, double value) =>
            In(range, value) && (value > 0 || range == null || (range.Min == null && range.Max == null));

        private static bool In(Range<double> range, double value) =>
            range == null || (value >= range.Min && value <= range.Max);
    }
}
