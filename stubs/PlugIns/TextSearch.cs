// Stand-in for the search back end's free-text search (Dial.PlugIns.Backend.ArticleSearch): a
// small working replacement matching words against the article's texts.
using System;
using System.Collections.Generic;
using System.Linq;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Backend.ArticleSearch
{
    public class TextSearch
    {
        /// <summary>
        /// The articles, in input order, in whose name, number, description or group element
        /// names every whitespace-separated word of the text occurs, ignoring case.
        /// </summary>
        public List<Article> SearchByText(List<Article> articles, string text)
        {
            var words = (text ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return articles.Where(a =>
            {
                var texts = new[] { a.Name, a.Number, a.DescriptionText }
                    .Concat(a.Groups.Values.SelectMany(g => g.Elements.Values).Select(e => e.Name))
                    .Where(t => t != null).ToList();
                return words.All(w => texts.Any(t => t.IndexOf(w, StringComparison.CurrentCultureIgnoreCase) >= 0));
            }).ToList();
        }
    }
}
