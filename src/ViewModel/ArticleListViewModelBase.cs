/*
 * Base for the grid and tile article views. It holds the database access, the exporter, the
 * statistics controller, the current article list and the selected item, and it builds the
 * commands both views share. Command parameters arrive as a single Article, as a collection of
 * grid rows, or as a value convertible to an int id. GetArticleIdsFromObject turns the last two
 * into ArticleIdentifier lists. Opening the context menu records _selectedArticleIds, and the four
 * export commands read that list, so the menu must open before an export. Sending and exporting
 * ask for confirmation above ten articles and report each action to the statistics controller. The
 * view commands raise events for the host to handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dial.Css.Api.Client.PlugIns.Enums;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Export;
using Dial.PlugIns.Standard.Offline.Model;
using Dial.PlugInComponents.Model;
using Dial.PlugInComponents.Translations;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    internal class ArticleListViewModelBase : ViewModelBase
    {
        protected readonly DatabaseAccess _databaseAccess;

        private readonly StatisticsController _statisticsController;
        private readonly Exporter _exporter;

        private LocalizedConfiguration _config;
        /// <summary>
        /// The list given to the latest ShowArticles call. Derived views set it and compare its
        /// reference to drop outdated results.
        /// </summary>
        internal List<Article> _articleStructureArticles;

        /// <summary>
        /// Typed as object because the grid holds DataGridViewArticle rows and the tiles hold
        /// ExtendedResultListArticle items.
        /// </summary>
        object _selectedItem;
        
        /// <summary>
        /// Set once in the constructor from the configuration, with no change notification.
        /// </summary>
        public Visibility ExportIesXmlVisibility { get; set; }

        public object SelectedItem { get => _selectedItem; set { _selectedItem = value; RaisePropertyChanged(nameof(SelectedItem)); } }

        public System.Windows.Input.ICommand SendToDialuxCommand { get; set; }
        public System.Windows.Input.ICommand ExportPhotometryCommand { get; set; }
        public System.Windows.Input.ICommand ExportUldCommand { get; set; }
        public System.Windows.Input.ICommand ExportDataSheetCommand { get; set; }
        public System.Windows.Input.ICommand ExportIesXmlCommand { get; set; }
        public System.Windows.Input.ICommand ViewArticleCommand { get; set; }
        public System.Windows.Input.ICommand ViewImageCommand { get; set; }
        public System.Windows.Input.ICommand ViewLdcCommand { get; set; }
        public System.Windows.Input.ICommand ContextMenuOpenedCommand { get; set; }
        /// <summary>
        /// Filled only by ContextMenuOpened, and every export command reads it.
        /// </summary>
        private List<ArticleIdentifier> _selectedArticleIds;

        public ArticleListViewModelBase(DatabaseAccess databaseAccess, LocalizedConfiguration config, LoggingController loggingController, StatisticsController statisticsController)
        {
            // The exporter gets the same database access and configuration as this view model.
            _exporter = new Exporter(databaseAccess, config, loggingController);
            _databaseAccess = databaseAccess;
            _statisticsController = statisticsController;
            _config = config;

            ExportIesXmlVisibility = config.IsUsingUniXmlExport ? Visibility.Visible : Visibility.Collapsed;
            
            SendToDialuxCommand = new RelayCommand(SendToDialux);
            ExportPhotometryCommand = new RelayCommand(_ => ExportPhotometry());
            ExportUldCommand = new RelayCommand(_ => ExportUld());
            ExportDataSheetCommand = new RelayCommand(_ => ExportDataSheet());
            ExportIesXmlCommand = new RelayCommand(_ => ExportIesXml());
            ViewArticleCommand = new RelayCommand(ViewArticle);
            ViewImageCommand = new RelayCommand(ViewImage);
            ViewLdcCommand = new RelayCommand(ViewLdc);
            ContextMenuOpenedCommand = new RelayCommand(ContextMenuOpened);
        }

        /// <summary>
        /// Empty here, and each derived view supplies its own loading.
        /// </summary>
        public virtual async void ShowArticles(List<Article> articles)
        { }

        /// <summary>
        /// Returns the stored reference itself, which is null before the first ShowArticles call.
        /// </summary>
        public List<Article> GetArticleStructureArticles()
        {
            return _articleStructureArticles;
        }

        /// <summary>
        /// Any enumerable is treated as grid rows, and the foreach cast throws InvalidCastException
        /// for other element types. Any other value goes through Convert.ToInt32 and gets no
        /// database label. Example: 42 gives one identifier with ArticleId 42 and DatabaseLabel
        /// null, while null converts to 0.
        /// </summary>
        private List<ArticleIdentifier> GetArticleIdsFromObject(object value)
        {
            var articleIds = new List<ArticleIdentifier>();
            if (value is IEnumerable ienumerable)
            {
                foreach (DataGridViewArticle article in ienumerable)
                {
                    articleIds.Add(new ArticleIdentifier
                    {
                        ArticleId = article.ArticleId,
                        DatabaseLabel = article.DatabaseLabel
                    });
                }
            }
            else
            {
                int id = Convert.ToInt32(value);
                articleIds.Add(new ArticleIdentifier
                {
                    ArticleId = id
                });
            }
            return articleIds;
        }

        /// <summary>
        /// A single Article is sent at once, without the count check.
        /// </summary>
        private void SendToDialux(object value)
        {
            if (value is Article article)
            {
                SendToDIalux(article);
            }
            else
            {
                var articlesToSend = GetArticleIdsFromObject(value);

                // The prompt appears only above ten, so exactly ten articles go straight through.
                // Cancel stops all of them, and OK sends all.
                if (articlesToSend.Count > 10)
                {
                    if (System.Windows.MessageBox.Show(Translations.MoreThanTenArticlesAreSelectedToSendToDialux,
                            _config.ManufacturerDisplayName, MessageBoxButton.OKCancel,
                            MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
                foreach (var articleIdentifier in articlesToSend)
                {
                    // Ids of zero or less are skipped, for example the 0 produced from a null
                    // parameter.
                    if (articleIdentifier.ArticleId > 0)
                    {
                        // Resolution matches the double-click lookup: the label narrows the match
                        // to one database, and First throws if nothing matches.
                        var articleToSend = articleIdentifier.DatabaseLabel != null
                            ? _databaseAccess.Articles.First(a => a.NodeId == articleIdentifier.ArticleId && a.Database.Label.Equals(articleIdentifier.DatabaseLabel))
                            : _databaseAccess.Articles.First(a => a.NodeId == articleIdentifier.ArticleId);

                        SendToDIalux(articleToSend);
                    }
                }
            }
        }

        /// <summary>
        /// Each sent article gets its own statistic entry.
        /// </summary>
        private void SendToDIalux(Article article)
        {
            _databaseAccess.SendToDialux(article);
            _statisticsController.SendStatisticEntry(PlugInAction.Dialux, article);
        }

        /// <summary>
        /// A single Article identifies itself by NodeId and its database's label. Grid selections
        /// and plain ids go through GetArticleIdsFromObject.
        /// </summary>
        private void ContextMenuOpened(object value)
        {
            if (value is Article article)
            {
                var identifier = new ArticleIdentifier
                {
                    ArticleId = article.NodeId,
                    DatabaseLabel = article.Database.Label,
                };
                _selectedArticleIds = new List<ArticleIdentifier>() { identifier };
            }
            else
            {
                _selectedArticleIds = GetArticleIdsFromObject(value);
            }
        }

        /// <summary>
        /// An empty selection does nothing. Above ten articles the user may cancel. GetArticles
        /// resolves the identifiers, and one statistic entry covers the whole list.
        /// </summary>
        private void ExportPhotometry()
        {
            if (_selectedArticleIds.Any())
            {
                if (_selectedArticleIds.Count > 10)
                {
                    if (System.Windows.MessageBox.Show(Translations.MoreThanTenArticlesAreSelectedToExportPhotometry,
                            _config.ManufacturerDisplayName, MessageBoxButton.OKCancel,
                            MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                var articles = _databaseAccess.GetArticles(_selectedArticleIds);
                _exporter.ExportPhotometry(articles);
                _statisticsController.SendStatisticEntry(PlugInAction.Photometry, articles);
            }
        }

        /// <summary>
        /// Follows ExportPhotometry step for step, with only the exporter call and the statistic
        /// action changed.
        /// </summary>
        private void ExportUld()
        {
            if (_selectedArticleIds.Any())
            {
                if (_selectedArticleIds.Count > 10)
                {
                    if (System.Windows.MessageBox.Show(Translations.MoreThanTenArticlesAreSelectedToExportPhotometry,
                            _config.ManufacturerDisplayName, MessageBoxButton.OKCancel,
                            MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                var articles = _databaseAccess.GetArticles(_selectedArticleIds);
                _exporter.ExportUld(articles);
                _statisticsController.SendStatisticEntry(PlugInAction.Uld, articles);
            }
        }

        /// <summary>
        /// Follows ExportPhotometry step for step, with only the exporter call and the statistic
        /// action changed.
        /// </summary>
        private void ExportDataSheet()
        {
            if (_selectedArticleIds.Any())
            {
                if (_selectedArticleIds.Count > 10)
                {
                    if (System.Windows.MessageBox.Show(Translations.MoreThanTenArticlesAreSelectedToExportPhotometry,
                            _config.ManufacturerDisplayName, MessageBoxButton.OKCancel,
                            MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                var articles = _databaseAccess.GetArticles(_selectedArticleIds);
                _exporter.ExportDatasheet(articles);
                _statisticsController.SendStatisticEntry(PlugInAction.Datasheet, articles);
            }
        }
        /// <summary>
        /// Follows ExportPhotometry step for step, with only the exporter call and the statistic
        /// action changed.
        /// </summary>
        private void ExportIesXml()
        {
            if (_selectedArticleIds.Any())
            {
                if (_selectedArticleIds.Count > 10)
                {
                    if (System.Windows.MessageBox.Show(Translations.MoreThanTenArticlesAreSelectedToExportPhotometry,
                            _config.ManufacturerDisplayName, MessageBoxButton.OKCancel,
                            MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                var articles = _databaseAccess.GetArticles(_selectedArticleIds);
                _exporter.ExportIesXml(articles);
                _statisticsController.SendStatisticEntry(PlugInAction.IesXml, articles);
            }
        }

        /// <summary>
        /// An Article is shown directly. A grid row is resolved to its full Article first, with the
        /// same label rule as the double-click. Other values are ignored.
        /// </summary>
        private void ViewArticle(object value)
        {
            if (value is Article article)
            {
                InvokeShowArticle(article);
            }
            else if (value is DataGridViewArticle articleModel)
            {
                var fullQualifiedArticle = articleModel.DatabaseLabel != null
                    ? _databaseAccess.Articles.First(a => a.NodeId == articleModel.ArticleId && a.Database.Label.Equals(articleModel.DatabaseLabel))
                    : _databaseAccess.Articles.First(a => a.NodeId == articleModel.ArticleId);
                InvokeShowArticle(fullQualifiedArticle);
            }
        }
        /// <summary>
        /// Only Article values open the image, and others are ignored.
        /// </summary>
        private void ViewImage(object value)
        {
            if (value is Article article)
            {
                InvokeShowImage(article);
            }
        }

        /// <summary>
        /// Only Article values open the LDC view, and others are ignored.
        /// </summary>
        private void ViewLdc(object value)
        {
            if (value is Article article)
            {
                InvokeShowLdc(article);
            }
        }

        public event Action<Article> ShowArticle;
        /// <summary>
        /// Protected so derived views can raise ShowArticle, as the grid's double-click does.
        /// </summary>
        protected void InvokeShowArticle(Article article)
        {
            ShowArticle?.Invoke(article);
        }

        public event Action<Article> ShowImage;
        private void InvokeShowImage(Article article)
        {
            ShowImage?.Invoke(article);
        }

        public event Action<Article> ShowLdc;

        private void InvokeShowLdc(Article article)
        {
            ShowLdc?.Invoke(article);
        }
    }
}
