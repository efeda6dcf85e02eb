// Stand-in for the search back end's result list (Dial.PlugIns.Backend.ResultList): a small
// working replacement that sorts articles and converts them to result list entries.
using System;
using System.Collections.Generic;
using System.Linq;
using Dial.PlugIns.Models;
using Dial.PlugIns.Models.Enums;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Backend.ResultList
{
    public class ArticleSorter
    {
        /// <summary>
        /// A new list sorted by the definition; ties keep the input order. Catalogue order is
        /// SortNo, then name. Null articles give an empty list.
        /// </summary>
        public List<Article> SortArticles(List<Article> articles, SortDefinition sortDefinition)
        {
            if (articles == null)
            {
                return new List<Article>();
            }

            var text = StringComparer.CurrentCultureIgnoreCase;
            switch (sortDefinition?.Field ?? ArticleSortField.Catalogue)
            {
                case ArticleSortField.Name:
                    return Order(articles, a => a.Name, text, sortDefinition.Descending);
                case ArticleSortField.Number:
                    return Order(articles, a => a.Number, text, sortDefinition.Descending);
                case ArticleSortField.Power:
                    return Order(articles, a => a.Power, Comparer<double>.Default, sortDefinition.Descending);
                case ArticleSortField.Flux:
                    return Order(articles, a => a.Flux, Comparer<double>.Default, sortDefinition.Descending);
                case ArticleSortField.Efficacy:
                    return Order(articles, ArticleValues.Efficacy, Comparer<double>.Default, sortDefinition.Descending);
                default:
                    var catalogue = articles.OrderBy(a => a.SortNo).ThenBy(a => a.Name, text);
                    return (sortDefinition?.Descending ?? false) ? catalogue.Reverse().ToList() : catalogue.ToList();
            }
        }

        private static List<Article> Order<T>(List<Article> articles, Func<Article, T> key, IComparer<T> comparer, bool descending) =>
            (descending ? articles.OrderByDescending(key, comparer) : articles.OrderBy(key, comparer)).ToList();
    }

    public class ArticleToResultListArticleConverter
    {
        /// <summary>The result list entry of an article, computed from its data.</summary>
        public ResultListArticle ConvertArticle(Article article)
        {
            return new ResultListArticle
            {
                UpdateGuid = article.UpdateGuid,
                NodeId = article.NodeId,
                ArticleName = article.Name,
                ArticleNumber = article.Number,
                PictureId = article.Picture,
                LdcId = article.Ldc,
                Power = article.Power,
                Flux = article.Flux,
                Cct = ArticleValues.Ccts(article).FirstOrDefault(),
                Efficacy = Math.Round(ArticleValues.Efficacy(article), 1),
                Dimensions = ArticleValues.Dimensions(article.Length, article.Width, article.Height),
                EmergencyLightingProperty = article.EmergencyLightingProperties.FirstOrDefault(p => p != EmergencyLightingProperty.None)
            };
        }
    }
}
