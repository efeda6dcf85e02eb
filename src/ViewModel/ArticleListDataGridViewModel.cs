/*
 * Shows a list of articles as grid rows, building the rows on a worker thread and selecting the
 * first one once they are published. The base class field _articleStructureArticles is set before
 * the await and compared afterwards, so only the latest call publishes its rows. The grid's
 * selection changes turn the article page button on or off. A double-click resolves the selected
 * row back to a full Article through the database access and raises the base class ShowArticle
 * event. Sort requests from the view are passed on to subscribers as ArticleListSorting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Model;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    internal class ArticleListDataGridViewModel : ArticleListViewModelBase
    {
        private IEnumerable<DataGridViewArticle> _articles;
        /// <summary>
        /// Set only by SelectionChanged, so it stays false until the grid reports its first
        /// selection.
        /// </summary>
        private bool _articlePageButtonEnabled;
        public IEnumerable<DataGridViewArticle> Articles
        {
            get => _articles;
            set
            {
                _articles = value;
                RaisePropertyChanged(nameof(Articles));
            }
        }

        /// <summary>
        /// True only while exactly one row is selected.
        /// </summary>
        public bool ArticlePageButtonEnabled
        {
            get => _articlePageButtonEnabled;
            set
            {
                _articlePageButtonEnabled = value;
                RaisePropertyChanged(nameof(ArticlePageButtonEnabled));
            }
        }

        public System.Windows.Input.ICommand SelectionChangedCommand { get; set; }
        public System.Windows.Input.ICommand DoubleClickCommand { get; set; }
        public System.Windows.Input.ICommand ListSortingCommand { get; set; }

        public ArticleListDataGridViewModel(DatabaseAccess databaseAccess, LocalizedConfiguration config, LoggingController loggingController, StatisticsController statisticsController) : base(
            databaseAccess, config, loggingController, statisticsController)
        {
            // The command parameter is expected to be the grid's collection of selected items, not
            // a single row.
            SelectionChangedCommand = new RelayCommand(SelectionChanged);
            DoubleClickCommand = new RelayCommand(_ => ArticleDoubleClicked());
            ListSortingCommand = new RelayCommand(_ => InvokeArticleListSorting());
        }

        /// <summary>
        /// Rows are built on a worker thread. When called from the UI thread, the assignment and
        /// selection after the await run on it again. Exceptions are not seen by the caller. Rows
        /// that a later call has overtaken are dropped.
        /// </summary>
        public override async void ShowArticles(List<Article> articles)
        {
            // The field holds the list reference from the latest call, and the check below
            // compares references. Example: call A stores list a, then call B stores list b. When
            // A's rows arrive the field holds b, so a != b and A returns.
            _articleStructureArticles = articles;
            var rows = await Task.Run(() =>
            {
                return articles.Select(article =>
                {
                    return new DataGridViewArticle(article);
                }).ToList();
            });
            if (_articleStructureArticles != articles)
            {
                return;
            }

            Articles = rows;

            // On an empty list SelectedItem keeps its previous value.
            if (Articles.Any())
            {
                SelectedItem = Articles.First();
            }
        }

        /// <summary>
        /// Values that are not collections leave the button state unchanged. Example: two selected
        /// rows give Count 2, which disables the button.
        /// </summary>
        private void SelectionChanged(object value)
        {
            if (value is ICollection collection)
            {
                ArticlePageButtonEnabled = collection.Count == 1;
            }
        }

        private void ArticleDoubleClicked()
        {
            var selectedItem = SelectedItem;
            if (selectedItem is DataGridViewArticle article)
            {
                // A row with a database label must match both NodeId and label. Without a label,
                // the first article with that NodeId in any database is taken. First throws
                // InvalidOperationException if nothing matches.
                var fullQualifiedArticle = article.DatabaseLabel != null
                    ? _databaseAccess.Articles.First(a => a.NodeId == article.ArticleId && a.Database.Label.Equals(article.DatabaseLabel))
                    : _databaseAccess.Articles.First(a => a.NodeId == article.ArticleId);
                InvokeShowArticle(fullQualifiedArticle);
            }
        }

        /// <summary>
        /// Raised with no arguments, so the subscriber decides how to sort.
        /// </summary>
        public event Action ArticleListSorting;
        private void InvokeArticleListSorting()
        {
            ArticleListSorting?.Invoke();
        }
    }
}
