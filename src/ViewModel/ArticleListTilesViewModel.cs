/*
 * Turns articles into tile items on a worker thread. Each item pairs the converter's result-list
 * form with its source Article. The new list is published and its first item selected. Every
 * completed load after the first makes the notification visible. Like the grid view, a load is
 * dropped when a later call has replaced _articleStructureArticles before the conversion finishes.
 * Mouse enter and leave on a tile are forwarded as the ShowInfo and HideInfo events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Dial.PlugIns.Backend.ResultList;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Model;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    internal class ArticleListTilesViewModel : ArticleListViewModelBase
    {
        private readonly ArticleToResultListArticleConverter _articleConverter;

        /// <summary>
        /// False until the first load completes, which keeps the notification hidden for that load.
        /// A dropped load returns before this flag is read, so it does not count.
        /// </summary>
        private bool _loaded;
        private Visibility _notificationVisibility;
        public Visibility NotificationVisibility { get => _notificationVisibility; set { _notificationVisibility = value; RaisePropertyChanged(nameof(NotificationVisibility)); } }

        private IEnumerable<ExtendedResultListArticle> _articles;
        public IEnumerable<ExtendedResultListArticle> Articles
        {
            get => _articles;
            set
            {
                _articles = value;
                RaisePropertyChanged(nameof(Articles));
            }
        }
        
        public System.Windows.Input.ICommand MouseEnterCommand { get; set; }
        public System.Windows.Input.ICommand MouseLeaveCommand { get; set; }

        public ArticleListTilesViewModel(DatabaseAccess databaseAccess, LocalizedConfiguration config, LoggingController loggingController, StatisticsController statisticsController) : base(
            databaseAccess, config, loggingController, statisticsController)
        {
            // Only ShowArticles changes this later, and it only ever sets Visible.
            NotificationVisibility = Visibility.Hidden;
            _articleConverter = new ArticleToResultListArticleConverter();
            // The command parameter, the hovered tile, is passed through to ShowInfo unchanged.
            MouseEnterCommand = new RelayCommand(InvokeShowInfo);
            MouseLeaveCommand = new RelayCommand(_ => InvokeHideInfo());
        }

        /// <summary>
        /// Conversion runs on a worker thread. The selection and notification updates after the
        /// await apply to the new list. A conversion that a later call has overtaken is dropped.
        /// </summary>
        public override async void ShowArticles(List<Article> articles)
        {
            // The reference is stored before the await. The comparison after it detects a newer
            // call.
            _articleStructureArticles = articles;
            var converted = await Task.Run(() =>
            {
                return articles.Select(article =>
                {
                    // One converter instance serves every conversion task, including tasks from
                    // overlapping calls.
                    return new ExtendedResultListArticle(_articleConverter.ConvertArticle(article), article);
                }).ToList();
            });
            if (_articleStructureArticles != articles)
            {
                return;
            }

            Articles = converted;

            if (Articles.Any())
            {
                SelectedItem = Articles.First();
            }

            // Example: the first completed call sets _loaded and leaves the notification Hidden.
            // The second completed call makes it Visible.
            if (_loaded)
            {
                NotificationVisibility = Visibility.Visible;
            }
            else
            {
                _loaded = true;
            }
        }

        /// <summary>
        /// Receives whatever object the mouse-enter binding supplied.
        /// </summary>
        public event Action<object> ShowInfo;
        private void InvokeShowInfo(object article)
        {
            ShowInfo?.Invoke(article);
        }
        public event Action HideInfo;
        private void InvokeHideInfo()
        {
            HideInfo?.Invoke();
        }
    }
}
