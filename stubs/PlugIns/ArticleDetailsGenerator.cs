// Stand-in for the search back end's article details (Dial.PlugIns.Backend.ArticleDetails): a
// small working replacement listing an article's data as label → value, in English.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dial.PlugIns.Models;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Backend.ArticleDetails
{
    public class ArticleDetailsGenerator
    {
        private static readonly PropertyInfo[] GroupDisplayNames = Enumerable.Range(1, 20)
            .Select(n => typeof(LocalizedConfiguration).GetProperty("Group" + n + "DisplayName")).ToArray();

        /// <summary>
        /// Label → value of the article's data, in a fixed order; first the groups that have a
        /// display name in the configuration, labelled with it. Empty values are left out.
        /// </summary>
        public Dictionary<string, string> GetArticleDetails(Article article, LocalizedConfiguration config)
        {
            var details = new Dictionary<string, string>();
            void Add(string label, string value)
            {
                if (!string.IsNullOrWhiteSpace(label) && !string.IsNullOrWhiteSpace(value) && !details.ContainsKey(label))
                {
                    details.Add(label, value);
                }
            }
            string Number(double value, string unit) => value > 0 ? ArticleValues.Format(value) + " " + unit : null;
            string Join(IEnumerable<string> values) => string.Join(", ", values.Where(v => !string.IsNullOrWhiteSpace(v)).Distinct());

            for (var i = 0; i < GroupDisplayNames.Length; i++)
            {
                Add((string)GroupDisplayNames[i].GetValue(config), Join(ArticleValues.GroupElementNames(article, "Group" + (i + 1))));
            }

            var lamps = ArticleValues.Lamps(article).ToList();
            Add("Article number", article.Number);
            Add("Product type", article.ProductType);
            Add("Power", Number(article.Power, "W"));
            Add("Luminous flux", Number(article.Flux, "lm"));
            Add("Luminous efficacy", Number(ArticleValues.Efficacy(article), "lm/W"));
            Add("Colour temperature", Join(ArticleValues.Ccts(article).Select(c => c + " K")));
            Add("Light colour", Join(lamps.Select(l => l.LightColour)));
            Add("Colour rendering index", Join(lamps.Where(l => l.Cri > 0).Select(l => l.Cri.ToString())));
            Add("Lamp type", Join(lamps.Select(l => l.LampType)));
            Add("Socket", Join(lamps.Select(l => l.Socket)));
            Add("Mounting", Join(article.MountingTypes.Select(m => m.MountingType)));
            Add("Application", Join(article.Applications));
            Add("Light distribution", Join(new[] { article.LightDistribution, article.LightDistributionType }));
            Add("Shape", article.Shape);
            Add("Dimensions", ArticleValues.Dimensions(article.Length, article.Width, article.Height));
            Add("Installation dimensions", ArticleValues.Dimensions(article.InstallationLength, article.InstallationWidth, article.InstallationDepth));
            Add("IP", article.Ip);
            Add("IK", article.Ik);
            Add("Labels", Join(article.Labels));
            Add("Emergency lighting", Join(article.EmergencyLightingProperties.Where(p => p != Models.Enums.EmergencyLightingProperty.None).Select(ArticleValues.DisplayText)));
            Add("Emergency power supply", article.EmergencyPowerSupply);

            return details;
        }
    }
}
