using Dial.PlugInComponents.Model;
using Dial.PlugIns.Models;

namespace Dial.PlugIns.Standard.Offline.Model
{
    /// <summary>
    /// Represents an <see cref="ResultListArticle"/> that additionally has the <see cref="BaseArticle"/>.
    /// </summary>
    public class ExtendedResultListArticle : ResultListArticle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedResultListArticle"/> class.
        /// </summary>
        /// <param name="resultListArticle">The article on which this extended article is based.</param>
        /// <param name="article">The base article necessary to extend the <see cref="ResultListArticle"/>.</param>
        public ExtendedResultListArticle(ResultListArticle resultListArticle, Article article)
        {
            // Every field is copied by hand. A property later added to ResultListArticle must be
            // added here too, or it keeps its default value.
            this.UpdateGuid = resultListArticle.UpdateGuid;
            this.NodeId = resultListArticle.NodeId;
            this.ArticleName = resultListArticle.ArticleName;
            this.ArticleNumber = resultListArticle.ArticleNumber;
            this.PictureId = resultListArticle.PictureId;
            this.LdcId = resultListArticle.LdcId;
            this.Power = resultListArticle.Power;
            this.Flux = resultListArticle.Flux;
            this.Cct = resultListArticle.Cct;
            this.Efficacy = resultListArticle.Efficacy;
            this.Dimensions = resultListArticle.Dimensions;
            this.EmergencyLightingProperty = resultListArticle.EmergencyLightingProperty;
            // This keeps the full Article next to the copied summary fields.
            this.BaseArticle = article;
        }
        
        /// <summary>
        /// Gets or sets the <see cref="BaseArticle"/> that is referenced be the <see cref="ResultListArticle"/>.
        /// </summary>
        public Article BaseArticle { get; set; }
    }
}
