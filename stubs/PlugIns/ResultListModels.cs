// Stand-in for the search back end's result list models (Dial.PlugIns.Models): a small working replacement
// for the list entry of an article and the sort orders the result list offers.
using System;
using System.Collections.Generic;
using Dial.PlugIns.Models.Enums;

namespace Dial.PlugIns.Models
{
    /// <summary>The values the result list shows for one article; see ArticleToResultListArticleConverter.</summary>
    public class ResultListArticle
    {
        public Guid UpdateGuid { get; set; }
        public int NodeId { get; set; }
        public string ArticleName { get; set; }
        public string ArticleNumber { get; set; }
        public int PictureId { get; set; }
        public int LdcId { get; set; }

        /// <summary>Luminaire power in W.</summary>
        public double Power { get; set; }

        /// <summary>Luminaire luminous flux in lm.</summary>
        public double Flux { get; set; }

        /// <summary>Correlated colour temperature in K of the default lamp; 0 when unknown.</summary>
        public int Cct { get; set; }

        /// <summary>Flux / power in lm/W, one decimal; 0 when unknown.</summary>
        public double Efficacy { get; set; }

        /// <summary>"L x W x H mm" from the nonzero dimensions; empty when none.</summary>
        public string Dimensions { get; set; }

        /// <summary>The article's first emergency property other than None, else None.</summary>
        public EmergencyLightingProperty EmergencyLightingProperty { get; set; }
    }

    /// <summary>What a <see cref="SortDefinition"/> sorts by.</summary>
    public enum ArticleSortField
    {
        /// <summary>Catalogue order: SortNo, then name.</summary>
        Catalogue,
        Name,
        Number,
        Power,
        Flux,
        Efficacy
    }

    /// <summary>One entry of the sort selector.</summary>
    public class SortDefinition
    {
        public SortDefinition(string displayName, ArticleSortField field, bool descending)
        {
            DisplayName = displayName;
            Field = field;
            Descending = descending;
        }

        /// <summary>The text the selector shows (DisplayMemberPath="DisplayName").</summary>
        public string DisplayName { get; }

        public ArticleSortField Field { get; }
        public bool Descending { get; }
    }

    /// <summary>The sort orders offered; the first is the default.</summary>
    public class ArticleSortOrder
    {
        public List<SortDefinition> SortOrder { get; } = new List<SortDefinition>
        {
            new SortDefinition("Catalogue order", ArticleSortField.Catalogue, false),
            new SortDefinition("Name A-Z", ArticleSortField.Name, false),
            new SortDefinition("Name Z-A", ArticleSortField.Name, true),
            new SortDefinition("Article number", ArticleSortField.Number, false),
            new SortDefinition("Power ascending", ArticleSortField.Power, false),
            new SortDefinition("Power descending", ArticleSortField.Power, true),
            new SortDefinition("Luminous flux ascending", ArticleSortField.Flux, false),
            new SortDefinition("Luminous flux descending", ArticleSortField.Flux, true),
            new SortDefinition("Efficacy descending", ArticleSortField.Efficacy, true)
        };
    }
}
