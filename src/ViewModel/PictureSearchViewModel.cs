/*
 * Drives a three-step picture search. Step 1 lists level-1 group elements. Step 2 lists the
 * level-2 group elements used by the chosen level-1 element's articles. Step 3 lists the matching
 * articles. Each step can be narrowed to the region selected in the RegionController. _level
 * records the step, and the names picked at steps 1 and 2 are kept so that breadcrumb clicks can
 * rebuild an earlier step. Hovering an item fills ItemName and ItemInfo with a summary; leaving it
 * restores the group summary at step 3, or else shows the hint again after a one-second delay.
 * Image and LDC requests from the article list and details are re-raised through this class's own
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using Dial.PlugInComponents.Model;
using Dial.PlugInComponents.Translations;
using Dial.PlugIns.Backend.ArticleDetails;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Model;
using Brushes = System.Windows.Media.Brushes;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    internal class PictureSearchViewModel : ViewModelBase
    {
        private readonly DatabaseAccess _databaseAccess;
        private readonly RegionController _regionController;
        private readonly LoggingController _loggingController;
        private readonly StatisticsController _statisticsController;

        private readonly LocalizedConfiguration _config;
        /// <summary>
        /// Full keys into the Groups collections, built in the constructor from the configured
        /// level keys.
        /// </summary>
        private readonly string _level1GroupKey;
        private readonly string _level2GroupKey;

        /// <summary>
        /// Current step: 1 for level-1 items, 2 for level-2 items, 3 for the article list.
        /// ShowInfo, HideInfo, ItemSelected and GetProductsFromGroup all branch on it, so each
        /// loader sets it after filling its data.
        /// </summary>
        private int _level;

        /// <summary>
        /// Names chosen at steps 1 and 2. BreadcrumbClicked reloads from them, and the level-2 and
        /// article queries filter on _selectedItemLevel1.
        /// </summary>
        private string _selectedItemLevel1;
        private string _selectedItemLevel2;

        /// <summary>
        /// Pending one-second hint delay started by HideInfo. ShowInfo cancels it so the hint does
        /// not come back while another item is hovered.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Sets the ItemSelectedCommand.
        /// </summary>
        public System.Windows.Input.ICommand ItemSelectedCommand { get; set; }

        /// <summary>
        /// Sets the BreadcrumbClickedCommand.
        /// </summary>
        public System.Windows.Input.ICommand BreadcrumbClickedCommand { get; set; }

        /// <summary>
        /// Sets the MouseEnterCommand.
        /// </summary>
        public System.Windows.Input.ICommand MouseEnterCommand { get; set; }

        /// <summary>
        /// Sets the MouseLeaveCommand.
        /// </summary>
        public System.Windows.Input.ICommand MouseLeaveCommand { get; set; }

        private readonly ArticleDetailsGenerator _articleDetailListGenerator;

        #region ViewModel members

        /// <summary>
        /// Keys are step numbers: 0 holds the search title, 1 and 2 the chosen element names.
        /// SortedDictionary raises no change notifications, so every change is followed by a
        /// refresh of its default collection view.
        /// </summary>
        private SortedDictionary<int, string> _breadcrumbs;
        /// <summary>
        /// Gets or sets the Breadcrumbs.
        /// </summary>
        public SortedDictionary<int, string> Breadcrumbs
        {
            get => _breadcrumbs;
            set
            {
                _breadcrumbs = value;
                RaisePropertyChanged("Breadcrumbs");
            }
        }

        private List<PictureSearchItem> _elements;
        /// <summary>
        /// Gets or sets the Element.
        /// </summary>
        public List<PictureSearchItem> Elements
        {
            get => _elements;
            set
            {
                _elements = value;
                RaisePropertyChanged("Elements");
            }
        }

        private ArticleDetailsViewModel _articleDetails;
        /// <summary>
        /// Gets or sets the ArticleDetails.
        /// </summary>
        public ArticleDetailsViewModel ArticleDetails
        {
            get => _articleDetails;
            set
            {
                _articleDetails = value;
                RaisePropertyChanged("ArticleDetails");
            }
        }

        private string _itemName;
        /// <summary>
        /// Gets or sets the ItemName.
        /// </summary>
        public string ItemName
        {
            get => _itemName;
            set
            {
                _itemName = value;
                RaisePropertyChanged("ItemName");
            }
        }

        private string _itemInfo;
        /// <summary>
        /// Gets or sets the ItemInfo.
        /// </summary>
        public string ItemInfo
        {
            get => _itemInfo;
            set
            {
                _itemInfo = value;
                RaisePropertyChanged("ItemInfo");
            }
        }

        private Visibility _hintVisibility;
        /// <summary>
        /// Gets or sets the HintVisibility.
        /// </summary>
        public Visibility HintVisibility
        {
            get => _hintVisibility;
            set
            {
                _hintVisibility = value;
                RaisePropertyChanged("HintVisibility");
            }
        }

        private ArticleListTilesViewModel _articleList;
        /// <summary>
        /// Gets or sets the Productlist.
        /// </summary>
        public ArticleListTilesViewModel ArticleList
        {
            get => _articleList;
            set
            {
                _articleList = value;
                RaisePropertyChanged("ArticleList");
            }
        }

        /// <summary>
        /// Level-2 element whose articles are listed at step 3; HideInfo rebuilds its summary when
        /// the pointer leaves an article.
        /// </summary>
        private GroupElement _selectedGroupElement;

        #endregion ViewModel members

        public PictureSearchViewModel(DatabaseAccess databaseAccess, LocalizedConfiguration config, RegionController regionController, LoggingController loggingController, StatisticsController statisticsController)
        {
            _databaseAccess = databaseAccess;
            _config = config;
            _regionController = regionController;
            _loggingController = loggingController;
            _statisticsController = statisticsController;
            // For example, a configured level-1 key of "5" gives the key "Group5".
            _level1GroupKey = $"Group{_config.PictureSearchLevel1GroupKey}";
            _level2GroupKey = $"Group{_config.PictureSearchLevel2GroupKey}";
            _articleDetailListGenerator = new ArticleDetailsGenerator();

            ItemSelectedCommand = new RelayCommand(ItemSelected);
            BreadcrumbClickedCommand = new RelayCommand(BreadcrumbClicked);
            MouseEnterCommand = new RelayCommand(ShowInfo);
            // The parameter is discarded; HideInfo needs none.
            MouseLeaveCommand = new RelayCommand(_ => { HideInfo(); });

            // LoadLevel1Items does not touch Breadcrumbs, so it can run before the breadcrumb
            // dictionary is created.
            LoadLevel1Items();
            Breadcrumbs = new SortedDictionary<int, string>
                {
                    {0,Translations.SearchByApplication}
                };
        }

        /// <summary>
        /// Loads the first level elements.
        /// </summary>
        private void LoadLevel1Items()
        {
            IEnumerable<PictureSearchItem> orderedItems;

            // When the selection equals Translations.Region, no region filter applies, matching
            // IsInSelectedRegion.
            if (_regionController.SelectedRegion != Translations.Region)
            {
                // First throws if no region has the selected name. Distinct removes an element
                // that several of the region's articles share, so each gets one item.
                orderedItems = _databaseAccess.Regions
                    .First(r => r.Name.Equals(_regionController.SelectedRegion))
                    .UsedInArticles
                    .SelectMany(a => a.Groups[_level1GroupKey].Elements.Values)
                    .Distinct()
                    .OrderBy(e => e.SortNo)
                    .ThenBy(e => e.Name)
                    .Select(e => new PictureSearchItem(e));
            }
            else
            {
                // Like the region's elements, only elements that some article uses get a tile.
                orderedItems = _databaseAccess.Groups[_level1GroupKey].Elements
                    .Where(e => e.UsedInArticles.Any())
                    .OrderBy(e => e.SortNo)
                    .ThenBy(e => e.Name)
                    .Select(e => new PictureSearchItem(e));
            }

            // ToList runs the deferred query once, so the view binds to a fixed list instead of
            // re-running it.
            Elements = orderedItems.ToList();
            // Set last; callers and the hover methods read it to decide which group key and cast
            // to use.
            _level = 1;
        }

        /// <summary>
        /// Loads the second level elements.
        /// </summary>
        /// <param name="selectedItemLevel1">The value of the selected item.</param>
        private void LoadLevel2Items(string selectedItemLevel1)
        {
            // Stored before the queries below, because GroupElementHasArticles and the picture
            // fallback filter on this field.
            _selectedItemLevel1 = selectedItemLevel1;

            //erstets nur die gruppen die in allen zugeordneten artikeln benutzt werden
            IEnumerable<string> gruppenNamenInArtikeln = _databaseAccess.Groups[_level1GroupKey].Elements
                .First(e => e.Name.Equals(selectedItemLevel1))
                .UsedInArticles
                .SelectMany(x => x.Groups[_level2GroupKey].Elements.Values)
                .Select(e => e.Name)
                .Distinct();

            //dannach entsprechende gruppenelemente laden
            List<GroupElement> gruppenEomeente = new List<GroupElement>();
            // Maps each name back to the database's own level-2 element. First throws if an
            // article uses a name that the level-2 group lacks.
            foreach (var name in gruppenNamenInArtikeln)
            {
                gruppenEomeente.Add(_databaseAccess.Groups[_level2GroupKey].Elements.First(e => e.Name.Equals(name)));
            }

            //nach aktueller region filtern
            if (_regionController.SelectedRegion != Translations.Region)
            {
                // The region's article must also be in the selected level-1 element, as LoadArticles
                // lists only such articles.
                gruppenEomeente = gruppenEomeente
                    .Where(e => e.UsedInArticles.Any(a =>
                        a.Regions.Any(r => r.Name.Equals(_regionController.SelectedRegion))
                        && a.Groups[_level1GroupKey].Elements.Any(x => x.Value.Name.Equals(_selectedItemLevel1)))).ToList();
            }

            // GroupElementHasArticles reads _selectedItemLevel1, set above. Sorting is by SortNo
            // ascending, then by name.
            gruppenEomeente = gruppenEomeente
                .Where(e => GroupElementHasArticles(e.Name))
                .OrderBy(e => e.SortNo)
                .ThenBy(e => e.Name)
                .ToList();

            List<PictureSearchItem> items = new List<PictureSearchItem>();
            foreach (GroupElement groupElement in gruppenEomeente)
            {
                // With Picture equal to 0, the item takes the picture and database label of the
                // first article that is also in the selected level-1 element. That lookup does not
                // apply the region filter.
                if (groupElement.Picture == 0)
                {
                    Article article = _databaseAccess.Groups[_level2GroupKey].Elements.First(e => e.Name.Equals(groupElement.Name))
                        .UsedInArticles
                        .First(a => a.Groups[_level1GroupKey].Elements.Any(e => e.Value.Name.Equals(_selectedItemLevel1))) as Article;
                    items.Add(new PictureSearchItem(groupElement, article.Picture, article.Database.Label));
                }
                else
                {
                    items.Add(new PictureSearchItem(groupElement));
                }
            }

            // The list is replaced rather than changed in place, so the setter raises the change
            // notification.
            Elements = items.ToList();
            _level = 2;
        }

        /// <summary>
        /// Loads the Articles.
        /// </summary>
        /// <param name="selectedItemLevel2">The value of the selected item.</param>
        private void LoadArticles(string selectedItemLevel2)
        {
            // Clears the items; at step 3 the content comes from ArticleList instead.
            Elements = null;
            _selectedItemLevel2 = selectedItemLevel2;
            _selectedGroupElement = _databaseAccess.Groups[_level2GroupKey].Elements
                .First(e => e.Name.Equals(selectedItemLevel2));
            // Only articles that also belong to the chosen level-1 element are listed. The query
            // stays deferred until ToList below, so the region filter can be appended first.
            IEnumerable<Article> artikles = _selectedGroupElement
                .UsedInArticles
                .Where(a => a.Groups[_level1GroupKey].Elements.Any(e => e.Value.Name.Equals(_selectedItemLevel1)))
                .Select(a => a as Article);

            //nach aktueller region filtern
            if (_regionController.SelectedRegion != Translations.Region)
            {
                artikles = artikles.Where(a => a.Regions.Any(r => r.Name.Equals(_regionController.SelectedRegion)));
            }
            // Unlike the items, articles sort by SortNo descending, then by name ascending. For
            // example, SortNo 5 "B", 5 "A", 2 "C" gives A, B, C.
            artikles = artikles.OrderByDescending(a => a.SortNo).ThenBy(a => a.Name);

            // A fresh list view model is built on each call, and its events are wired before
            // ShowArticles fills it.
            ArticleList = new ArticleListTilesViewModel(_databaseAccess, _config, _loggingController, _statisticsController);
            ArticleList.ShowArticle += ShowArticlePage;
            ArticleList.ShowInfo += ShowInfo;
            ArticleList.HideInfo += HideInfo;
            // Image and LDC requests are passed on through this class's ShowImage and ShowLdc
            // events.
            ArticleList.ShowImage += InvokeShowImage;
            ArticleList.ShowLdc += InvokeShowLdc;
            ArticleList.ShowArticles(artikles.ToList());
            // GetProductsFromGroup reads _level, so it is set before the summary is built. Step 3
            // takes the branch limited to the selected level-1 element.
            _level = 3;
            LoadGroupInfos(_selectedGroupElement);
        }

        /// <summary>
        /// Checks whether there are articles in the selected filter.
        /// </summary>
        private bool GroupElementHasArticles(string groupName)
        {
            // First throws if groupName is not in the level-2 group. The result is true only if at
            // least one of its articles also has the selected level-1 element.
            return _databaseAccess.Groups[_level2GroupKey].Elements
                .First(e => e.Name.Equals(groupName))
                .UsedInArticles
                .Where(a => a.Groups[_level1GroupKey].Elements.Any(e => e.Value.Name.Equals(_selectedItemLevel1)))
                .Any();
        }

        /// <summary>
        /// Sets the PictureSearch back to the beginning.
        /// </summary>
        public void ResetPictureSearch()
        {
            // Returns to step 1 and keeps only breadcrumb 0. ItemName, ItemInfo and HintVisibility
            // are left as they are.
            LoadLevel1Items();
            DeleteBreadcrumbsFromIndex(0);
            ArticleList = null;
            ArticleDetails = null;
        }

        /// <summary>
        /// Performs action after item was selected.
        /// </summary>
        /// <param name="value">The picture search item.</param>
        private void ItemSelected(object value)
        {
            if (value != null)
            {
                if (value is PictureSearchItem item)
                {
                    // At step 3 a click on the item list does nothing here, since article clicks
                    // arrive through ArticleList.ShowArticle. Add throws if the key already
                    // exists, so entering a step relies on DeleteBreadcrumbsFromIndex or
                    // ResetPictureSearch having removed the higher keys.
                    if (_level == 1)
                    {
                        Breadcrumbs.Add(1, item.Name);
                        LoadLevel2Items(item.Name);
                    }
                    else if (_level == 2)
                    {
                        Breadcrumbs.Add(2, item.Name);
                        LoadArticles(item.Name);
                    }

                    CollectionViewSource.GetDefaultView(Breadcrumbs).Refresh();
                }
            }
        }

        /// <summary>
        /// Performs action after an article was selected.
        /// </summary>
        /// <param name="article">The article.</param>
        private void ShowArticlePage(Article article)
        {
            ArticleDetailsViewModel detailsViewModel = new ArticleDetailsViewModel(_databaseAccess, article, _config, _loggingController, _statisticsController);
            // Closing the details removes breadcrumb 3 if present (Remove just returns false
            // otherwise) and drops back to the article list.
            detailsViewModel.Close += () =>
            {
                ArticleDetails = null;
                Breadcrumbs.Remove(3);
                CollectionViewSource.GetDefaultView(Breadcrumbs).Refresh();
            };
            detailsViewModel.ShowLdc += InvokeShowLdc;
            detailsViewModel.ShowImage += InvokeShowImage;
            ArticleDetails = detailsViewModel;
        }

        /// <summary>
        /// Switch to exact breadcrumb.
        /// </summary>
        /// <param name="value">The selected breadcrumb.</param>
        private void BreadcrumbClicked(object value)
        {
            if (value != null)
            {
                // Cleared first. For index 2, LoadArticles fills them again with the group
                // summary.
                ItemName = string.Empty;
                ItemInfo = string.Empty;

                // The value must convert to Int16, such as the boxed int key of a breadcrumb or a
                // numeric string. Indices other than 0 to 2 only clear the info.
                short index = Convert.ToInt16(value);
                if (index == 0)
                {
                    LoadLevel1Items();
                    DeleteBreadcrumbsFromIndex(0);
                    ArticleDetails = null;
                    ArticleList = null;
                    HintVisibility = Visibility.Visible;
                }
                else if (index == 1)
                {
                    // Rebuilds step 2 from the stored name, so a click works even after step 3 or
                    // the details were shown.
                    LoadLevel2Items(_selectedItemLevel1);
                    DeleteBreadcrumbsFromIndex(1);
                    ArticleDetails = null;
                    ArticleList = null;
                    HintVisibility = Visibility.Visible;
                }
                else if (index == 2)
                {
                    // Rebuilds the article list, which replaces the existing ArticleList;
                    // HintVisibility is left unchanged at this step.
                    LoadArticles(_selectedItemLevel2);
                    DeleteBreadcrumbsFromIndex(2);
                    ArticleDetails = null;
                }
            }
        }

        /// <summary>
        /// Deletes Breadcrumbs from index.
        /// </summary>
        /// <param name="index">The Breadcrumb index.</param>
        private void DeleteBreadcrumbsFromIndex(int index)
        {
            // Keys are collected first, because removing entries while enumerating Keys throws
            // InvalidOperationException.
            List<int> deleteIndices = new List<int>();
            foreach (int key in Breadcrumbs.Keys)
            {
                // The entry at index itself stays. For example, keys {0, 1, 2} with index 1 leave
                // {0, 1}.
                if (key > index)
                {
                    deleteIndices.Add(key);
                }
            }

            foreach (var deleteIndex in deleteIndices)
            {
                Breadcrumbs.Remove(deleteIndex);
            }
            CollectionViewSource.GetDefaultView(Breadcrumbs).Refresh();
        }

        /// <summary>
        /// Refreshes the Information Area.
        /// </summary>
        /// <param name="value">The content value.</param>
        private void ShowInfo(object value)
        {
            if (value != null)
            {
                // The casts throw InvalidCastException for any other type: at step 3 the value
                // must be an ExtendedResultListArticle, otherwise a PictureSearchItem.
                if (_level == 3)
                {
                    ExtendedResultListArticle item = (ExtendedResultListArticle)value;
                    LoadArticleInfos(item.BaseArticle);
                }
                else
                {
                    PictureSearchItem item = (PictureSearchItem)value;
                    HintVisibility = Visibility.Hidden;
                    // Cancelling here stops a pending HideInfo delay from making the hint visible
                    // over the new summary.
                    if (_cancellationTokenSource != null)
                    {
                        _cancellationTokenSource.Cancel();
                        _cancellationTokenSource.Dispose();
                        _cancellationTokenSource = null;
                    }

                    // Items are matched to group elements by NodeId against item.Id in the group
                    // of the current step.
                    string groupKey = _level == 1 ? _level1GroupKey : _level2GroupKey;
                    GroupElement groupElement = _databaseAccess.Groups[groupKey].Elements
                        .First(e => e.NodeId == item.Id);
                    LoadGroupInfos(groupElement);
                }
            }
        }

        /// <summary>
        /// Loads the product information.
        /// </summary>
        /// <param name="groupElement">The focused item.</param>
        private void LoadGroupInfos(GroupElement groupElement)
        {
            ItemName = groupElement.Name;

            // The articles come from GetProductsFromGroup, so the counts and ranges follow the
            // same level and region filters as the lists.
            List<Article> articles = GetProductsFromGroup(groupElement).Select(x => x as Article).ToList();

            double minFlux = articles.Min(a => a.TotalFlux);
            double maxFlux = articles.Max(a => a.TotalFlux);
            // One value prints alone, a spread as a range. For example, fluxes 800, 1200 and 800
            // give "800 - 1200 lm".
            string fluxString = minFlux == maxFlux ? $"{minFlux} lm" : $"{minFlux} - {maxFlux} lm";

            double minPower = articles.Min(a => a.Power);
            double maxPower = articles.Max(a => a.Power);
            string powerString = minPower == maxPower ? $"{minPower} W" : $"{minPower} - {maxPower} W";

            string ctString = string.Empty;
            // Only lamp colour temperatures that parse as integers count. For example, "3000",
            // "4000", "3000" and "warm" give "3000 - 4000 K". If none parse, ctString stays empty.
            List<int> cts = articles.SelectMany(a => a.Lamps.Where(l => int.TryParse(l.ColorTemperature, out int _)).Select(l => Convert.ToInt32(l.ColorTemperature)))
                .Distinct()
                .ToList();
            if (cts.Any())
            {
                int? minCT = cts.Min();
                int? maxCT = cts.Max();
                ctString = minCT == maxCT ? $"{minCT} K" : $"{minCT} - {maxCT} K";
            }

            string description = string.IsNullOrWhiteSpace(groupElement.DescriptionText)
                ? ""
                : "\r\n\r\n" + groupElement.DescriptionText;

            // Layout: article count and the Products text, a blank line, the flux line, the power
            // line, the colour temperature, then the description after a blank line when present.
            ItemInfo = $"{articles.Count} {Translations.Products}\r\n\r\n" +
                          $"{fluxString}\r\n" +
                          $"{powerString}\r\n" +
                          $"{ctString}" +
                          $"{description}";
        }

        private List<BaseArticle> GetProductsFromGroup(GroupElement groupElement)
        {
            // On level 1, the summary covers every article of the element. On deeper levels, it
            // covers only articles that also belong to the selected level-1 element. With a region
            // chosen, both count only that region's articles, as the tiles and the list do.
            if (_level == 1)
            {
                return groupElement.UsedInArticles.Where(IsInSelectedRegion).ToList();
            }

            if (_level > 1)
            {
                // Looks the element up by NodeId in the level-2 group, so at steps 2 and 3 the
                // argument must be a level-2 element.
                return _databaseAccess.Groups[_level2GroupKey].Elements.First(e => e.NodeId == groupElement.NodeId)
                    .UsedInArticles
                    .Where(a => a.Groups[_level1GroupKey].Elements.Any(e => e.Value.Name.Equals(_selectedItemLevel1)))
                    .Where(IsInSelectedRegion).ToList();
            }

            // Reached only for _level values below 1.
            return new List<BaseArticle>();
        }

        private bool IsInSelectedRegion(BaseArticle article)
        {
            // With the Translations.Region selection every article passes; otherwise the article
            // must list the selected region by name.
            return _regionController.SelectedRegion == Translations.Region
                || article.Regions.Any(r => r.Name.Equals(_regionController.SelectedRegion));
        }

        /// <summary>
        /// Loads the article information.
        /// </summary>
        /// <param name="article">The focused article.</param>
        private void LoadArticleInfos(Article article)
        {
            ItemName = article.Name;
            var details = _articleDetailListGenerator.GetArticleDetails(article, _config);

            // For example, number "A1" with one detail "Power" = "10 W" gives "A1", a blank line,
            // then "Power: 10 W".
            string info = article.Number+"\r\n\r\n";
            foreach (var item in details)
            {
                info += item.Key + ": " + item.Value+"\r\n";
            }

            if (!string.IsNullOrWhiteSpace(article.DescriptionText))
            {
                info += "\r\n" + article.DescriptionText;
            }

            ItemInfo = info;
        }

        /// <summary>
        /// Hides the Information Area.
        /// </summary>
        private void HideInfo()
        {
            // At step 3, leaving an article brings back the summary of the listed level-2 element
            // instead of clearing the area.
            if (_level == 3)
            {
                LoadGroupInfos(_selectedGroupElement);
            }
            else
            {
                ItemName = string.Empty;
                ItemInfo = string.Empty;

                // The token is passed to StartNew, so a cancel before the task starts skips it.
                // The check after the sleep covers a cancel during the one-second wait.
                _cancellationTokenSource = new CancellationTokenSource();
                CancellationToken cancellationToken = _cancellationTokenSource.Token;
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(1000);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    HintVisibility = Visibility.Visible;
                }, cancellationToken);
            }
        }

        /// <summary>
        /// Occurs after the ShowImage button was triggered.
        /// </summary>
        public event Action<Article> ShowImage;

        private void InvokeShowImage(Article article)
        {
            // The null-conditional call does nothing when no one has subscribed.
            ShowImage?.Invoke(article);
        }

        /// <summary>
        /// Occurs after the ShowLdc button was triggered.
        /// </summary>
        public event Action<Article> ShowLdc;

        private void InvokeShowLdc(Article article)
        {
            ShowLdc?.Invoke(article);
        }
    }
}
