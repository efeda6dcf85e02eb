namespace Dial.PlugIns.Standard.Offline.Model
{
    /// <summary>
    /// Represents an (distinct) identifier of an article.
    /// </summary>
    public class ArticleIdentifier
    {
        /// <summary>
        /// Together with DatabaseLabel, this identifies an article.
        /// </summary>
        public int ArticleId { get; set; }

        public string DatabaseLabel { get; set; }
    }
}
