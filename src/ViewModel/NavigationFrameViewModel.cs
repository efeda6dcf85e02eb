/*
 * Runs the page menu. Each added page becomes an entry with a name, a click command and a menu
 * visibility, the active entry is highlighted with the configured brushes, and CurrentViewModel
 * holds the page shown. AddViewModel calls come first, then LoadFirst opens the initial page;
 * later menu clicks call LoadViewModel and reset that page's search. The text box searches the
 * selected region's articles through the article search page, shows the matches there and switches
 * to it, so an ArticleSearchViewModel must be added before text search is used.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Dial.PlugIns.Backend.ArticleSearch;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Model;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    internal class NavigationFrameViewModel : ViewModelBase
    {
        #region local members

        /// <summary>
        /// Menu brushes are parsed once from configuration color strings; a string ColorConverter
        /// can't parse makes the constructor throw.
        /// </summary>
        private readonly SolidColorBrush _colorDeselected;
        private readonly SolidColorBrush _colorSelected;
        private readonly SolidColorBrush _textColorDeselected;
        private readonly SolidColorBrush _textColorSelected;

        #endregion

        #region bindings

        private ObservableCollection<NavigationFrameModel> _viewModels;
        public ObservableCollection<NavigationFrameModel> ViewModels
        {
            get => _viewModels;
            set
            {
                _viewModels = value;
                RaisePropertyChanged(nameof(ViewModels));
            }
        }

        private ViewModelBase _currentViewModel;
        public ViewModelBase CurrentViewModel
        {
            get => _currentViewModel;
            set
            {
                _currentViewModel = value;
                RaisePropertyChanged(nameof(CurrentViewModel));
            }
        }

        #endregion

        #region commands

        public ICommand TextSearchCommand { get; set; }

        public ICommand TextSearchButtonCommand { get; set; }

        public ICommand ResetTextSearchButtonCommand { get; set; }

        private string _searchText;
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                RaisePropertyChanged(nameof(SearchText));
            }
        }

        #endregion

        #region initialization

        public NavigationFrameViewModel(DatabaseAccess databaseAccess, LocalizedConfiguration config)
        {
            _colorDeselected = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.MenuButtonBackground));
            _textColorDeselected = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.MenuButtonForeground));
            _colorSelected = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.MenuButtonBackgroundSelected));
            _textColorSelected = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.MenuButtonForegroundSelected));

            ViewModels = new ObservableCollection<NavigationFrameModel>();

            TextSearchCommand = new RelayCommand(TextSearch);
            TextSearchButtonCommand = new RelayCommand(param => SearchArticlesForText(SearchText));
            ResetTextSearchButtonCommand = new RelayCommand(param => ResetTextSearch());
        }

        /// <summary>
        /// index must be the entry's position in ViewModels. Every entry is set back to the
        /// deselected brushes, then only that one is highlighted.
        /// </summary>
        public void LoadViewModel(ViewModelBase viewModel, int index, bool resetSearchViewModel)
        {
            foreach (NavigationFrameModel id in ViewModels)
            {
                id.Color = _colorDeselected;
                id.TextColor = _textColorDeselected;
            }
            ViewModels[index].Color = _colorSelected;
            ViewModels[index].TextColor = _textColorSelected;
            // Refreshing the default view makes the menu redraw with the new brushes.
            CollectionViewSource.GetDefaultView(ViewModels).Refresh();

            CurrentViewModel = viewModel;

            // True only for menu clicks. LoadFirst and the text search pass false, so freshly
            // shown search results are kept.
            if (resetSearchViewModel)
            {
                ResetSearchMode(viewModel);
            }
        }

        private void ResetSearchMode(ViewModelBase viewModel)
        {
            if (viewModel is ArticleSearchViewModel)
            {
                ((ArticleSearchViewModel)viewModel).Filter.ResetSearch();
                return;
            }

            if (viewModel is PictureSearchViewModel)
            {
                ((PictureSearchViewModel)viewModel).ResetPictureSearch();
            }
        }

        public void AddViewModel(ViewModelBase view, string name, bool showInMenu = true)
        {
            // The position is captured before Add, so the third page added gets index 2. This
            // holds because entries are only ever appended.
            var index = ViewModels.Count;
            var visibility = showInMenu ? Visibility.Visible : Visibility.Collapsed;
            ViewModels.Add(new NavigationFrameModel(view, name, new RelayCommand(x => LoadViewModel(view, index, true)), visibility));

            // Text search works against this page, and if several article pages are added the last
            // one is used. Its ResetTextSearchTextBox event clears the search box.
            if (view is ArticleSearchViewModel articleSearch)
            {
                _articleSearch = articleSearch;
                _articleSearch.ResetTextSearchTextBox += () => { SearchText = ""; };
            }
        }

        /// <summary>
        /// Skips leading entries without a view model. If none has one, index ends equal to Count
        /// and the indexer throws.
        /// </summary>
        public void LoadFirst()
        {
            var index = 0;

            foreach (NavigationFrameModel id in ViewModels)
            {
                if (id.ViewModel != null)
                {
                    break;
                }

                index++;
            }

            LoadViewModel(ViewModels[index].ViewModel, index, false);
        }

        #endregion
        
        #region text search

        private ArticleSearchViewModel _articleSearch;
        private void TextSearch(object param)
        {
            // The command runs on key input, so anything but a held Return key is ignored.
            if (!Keyboard.IsKeyDown(Key.Return))
            {
                return;
            }

            // A non-string parameter becomes null, which resets the search instead of searching.
            var searchText = param as string;
            SearchArticlesForText(searchText);
        }

        private void SearchArticlesForText(string searchValue)
        {
            // A blank search brings back the unfiltered article list.
            if (string.IsNullOrWhiteSpace(searchValue))
            {
                _articleSearch.Filter.ResetSearch();
                return;
            }

            // Filters are reset before searching so the text is matched against the whole region.
            // The filter is then rebuilt from the results so its choices match them.
            _articleSearch.Filter.ResetFilters(false);

            var articles = _articleSearch.Filter.GetArticlesFromSelectedRegion();
            
            var textSearch = new TextSearch();
            var result = textSearch.SearchByText(articles, searchValue);
            _articleSearch.ShowArticles(result);
            _articleSearch.Filter.InitializeFilterViewModel(result);

            NavigateToSpecificationSearch();
        }

        private void NavigateToSpecificationSearch()
        {
            // The entry is found by reference, and navigation passes false so the results just
            // shown stay visible.
            var viewModel = ViewModels.First(x => x.ViewModel == _articleSearch);
            var index = ViewModels.IndexOf(viewModel);
            LoadViewModel(viewModel.ViewModel, index, false);
        }

        private void ResetTextSearch()
        {
            // The article search is reset only if something was typed; the box is cleared either
            // way.
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                _articleSearch.Filter.ResetSearch();
            }

            SearchText = "";
        }

        #endregion
    }
}
