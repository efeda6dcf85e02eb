// Stand-in for the search back end's data correction (Dial.PlugIns.Backend.DataCorrection): a
// small working replacement that completes and tidies the articles read from the search tables.
using System.Collections.Generic;
using System.Linq;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Backend.DataCorrection
{
    public class DataCorrector
    {
        /// <summary>
        /// Corrects the articles in place: trims name, number and description; fills Lamps from
        /// the equipments when empty; a missing power or total flux becomes the sum over the
        /// lamps, and a missing luminaire flux the total flux.
        /// </summary>
        public void CorrectArticleInfos(List<Article> articles)
        {
            foreach (var article in articles)
            {
                article.Name = article.Name?.Trim();
                article.Number = article.Number?.Trim();
                article.DescriptionText = article.DescriptionText?.Trim();
                if (article.Lamps.Count == 0)
                {
                    article.Lamps = article.Equipments.OrderBy(e => e.SortNo).SelectMany(e => e.Lamps).ToList();
                }

                if (article.Power <= 0)
                {
                    article.Power = article.Lamps.Sum(l => l.Power);
                }

                if (article.TotalFlux <= 0)
                {
                    article.TotalFlux = article.Lamps.Sum(l => l.Flux);
                }

                if (article.Flux <= 0)
                {
                    article.Flux = article.TotalFlux;
                }
            }
        }
    }
}
