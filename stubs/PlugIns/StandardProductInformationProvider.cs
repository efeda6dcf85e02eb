// Stand-in for the search back end's product information (Dial.PlugIns.Backend.ArticleSearch.Queries):
// a small working replacement that collects, from a list of articles, the values the filter panel offers.
using System;
using System.Collections.Generic;
using System.Linq;
using Dial.PlugIns.Models.Filter;
using Dial.PlugIns.Models.Queries;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Backend.ArticleSearch.Queries
{
    public class StandardProductInformationProvider
    {
        /// <summary>
        /// Distinct, sorted lists and min/max ranges over the articles. Ranges of power, flux and
        /// efficacy include every article, so their full extent lets every article pass the
        /// filter; colour temperature and dimensions cover only articles with data (0 to 0 when
        /// none).
        /// </summary>
        public SearchPossibilities GetProductInformation(List<Article> articles)
        {
            var result = new SearchPossibilities();
            for (var i = 0; i < result.GroupNames.Length; i++)
            {
                var key = "Group" + (i + 1);
                result.GroupNames[i].AddRange(Distinct(articles.SelectMany(a => ArticleValues.GroupElementNames(a, key))));
            }

            var lamps = articles.SelectMany(ArticleValues.Lamps).ToList();
            result.Regions = Distinct(articles.SelectMany(a => a.Regions).Select(r => r.Name));
            result.ProductTypes = Distinct(articles.Select(a => a.ProductType));
            result.Applications = Distinct(articles.SelectMany(a => a.Applications));
            result.MountingTypes = Distinct(articles.SelectMany(a => a.MountingTypes).Select(m => m.MountingType));
            result.LampTypes = Distinct(lamps.Select(l => l.LampType));
            result.Sockets = Distinct(articles.SelectMany(ArticleValues.Sockets));
            result.LightColours = Distinct(lamps.Select(l => l.LightColour));
            result.LightDistributions = Distinct(articles.Select(a => a.LightDistribution));
            result.LightDistributionTypes = Distinct(articles.Select(a => a.LightDistributionType));
            result.Shapes = Distinct(articles.Select(a => a.Shape));
            result.Ip = Distinct(articles.Select(a => a.Ip));
            result.Ik = Distinct(articles.Select(a => a.Ik));
            result.Labels = Distinct(articles.SelectMany(a => a.Labels));
            result.EmergencyLighting = articles.SelectMany(ArticleValues.Emergency).Distinct().OrderBy(p => p)
                .ToDictionary(p => p, ArticleValues.DisplayText);
            result.EmergencyPowerSupplies = Distinct(articles.Select(a => a.EmergencyPowerSupply));

            result.TotalPower = MinMax(articles.Select(a => a.Power));
            result.TotalFlux = MinMax(articles.Select(a => a.TotalFlux));
            result.Efficacy = MinMax(articles.Select(ArticleValues.Efficacy));
            result.ColorTemperatures = MinMax(articles.SelectMany(ArticleValues.Ccts).Select(c => (double)c));
            result.ColorRenderingIndex = lamps.Select(l => l.Cri).DefaultIfEmpty(0).Max();
            result.InstallationLength = MinMax(articles.Select(a => a.InstallationLength).Where(v => v > 0));
            result.InstallationWidth = MinMax(articles.Select(a => a.InstallationWidth).Where(v => v > 0));
            result.InstallationDepth = MinMax(articles.Select(a => a.InstallationDepth).Where(v => v > 0));
            result.Length = MinMax(articles.Select(a => a.Length).Where(v => v > 0));
            result.Width = MinMax(articles.Select(a => a.Width).Where(v => v > 0));
            result.Height = MinMax(articles.Select(a => a.Height).Where(v => v > 0));
            return result;
        }

        private static List<string> Distinct(IEnumerable<string> values) =>
            values.Where(v => !string.IsNullOrWhiteSpace(v)).Distinct().OrderBy(v => v, StringComparer.CurrentCultureIgnoreCase).ToList();

        private static Range<double> MinMax(IEnumerable<double> values)
        {
            var list = values.ToList();
            return list.Count == 0 ? new Range<double>(0, 0) : new Range<double>(list.Min(), list.Max());
        }
    }
}
