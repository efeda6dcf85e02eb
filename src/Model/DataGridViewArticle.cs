using System;
using System.Globalization;
using System.Linq;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.Model
{
    /// <summary>
    /// Represents an article to be used in the Datagridview.
    /// </summary>
    public class DataGridViewArticle
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the article ID.
        /// </summary>
        /// <value>
        /// The article ID.
        /// </value>
        public int ArticleId { get; set; }

        /// <summary>
        /// Gets or sets the database label.
        /// </summary>
        /// <value>
        /// The database label.
        /// </value>
        public string DatabaseLabel { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the article.
        /// </summary>
        /// <value>
        /// The name of the article.
        /// </value>
        public string ArticleName { get; set; }
        
        /// <summary>
        /// Gets or sets the number of the article.
        /// </summary>
        /// <value>
        /// The number of the article.
        /// </value>
        public string ArticleNumber { get; set; }
        
        /// <summary>
        /// Gets or sets the type of the mounting.
        /// </summary>
        /// <value>
        /// The type of the mounting.
        /// </value>
        public string MountingType { get; set; }
        
        /// <summary>
        /// Gets or sets the flux.
        /// </summary>
        /// <value>
        /// The flux.
        /// </value>
        public double Flux { get; set; }
        
        /// <summary>
        /// Gets or sets the power.
        /// </summary>
        /// <value>
        /// The power.
        /// </value>
        public double Power { get; set; }
        
        /// <summary>
        /// Gets or sets the efficacy.
        /// </summary>
        /// <value>
        /// The efficacy.
        /// </value>
        public string Efficacy { get; set; }
        
        /// <summary>
        /// Gets or sets the CCT.
        /// </summary>
        /// <value>
        /// The CCT.
        /// </value>
        public int Cct { get; set; }
        #endregion
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewArticle"/> class.
        /// </summary>
        /// <param name="article">The article contains the input data which is displayed in the data grid view.</param>
        public DataGridViewArticle(Article article)
        {
            this.ArticleId = article.NodeId;
            this.DatabaseLabel = article.Database.Label;
            this.ArticleName = article.Name;
            this.ArticleNumber = article.Number;
            // The article needs at least one mounting type, because First throws on an empty list.
            this.MountingType = article.MountingTypes.First().MountingType;
            this.Power = article.Power;
            this.Flux = article.Flux;

            // Efficacy stays null unless both values are positive, which also avoids a division by
            // zero. Example: 3500 / 29 = 120.689…, which becomes "120.7". The invariant culture
            // always writes a dot, whatever the user's locale.
            if (article.Flux > 0 && article.Power > 0)
            {
                this.Efficacy = Math.Round(article.Flux / article.Power, 1).ToString(CultureInfo.InvariantCulture);
            }

            GetCct(article);
        }

        private void GetCct(Article article)
        {
            // GetDefaultEquipmentLamp falls back to the first equipment's first lamp, so that
            // equipment must have lamps before it is called.
            if (article?.Equipments?.FirstOrDefault()?.Lamps != null && article.Equipments.FirstOrDefault().Lamps.Any())
            {
                // Cct stays 0 when the colour temperature is missing, is not an integer, or is not
                // positive.
                if (int.TryParse(this.GetDefaultEquipmentLamp(article)?.ColorTemperature, out int cct) && cct > 0)
                {
                    this.Cct = cct;
                }
            }
        }

        private Lamp GetDefaultEquipmentLamp(Article article)
        {
            // The equipment with SortNo 0 counts as the default. If it has no lamps, null comes
            // back and the caller's ?. handles it.
            if (article.Equipments.Any(e => e.SortNo == 0))
            {
                return article.Equipments.First(e => e.SortNo == 0).Lamps.FirstOrDefault();
            }

            return article.Equipments.First().Lamps.First();
        }
    }
}
