/*
 * Builds the main window's shell: header sizing and links from the localized configuration, a
 * database picker, a region picker, a navigation frame holding the search pages, and an overlay
 * that shows articles passed in by those pages. The constructor sets up everything that depends
 * only on configuration. InitializeArticleSearch must follow with a DatabaseAccess before the
 * region picker, the pages or a database change can work. Picking another database switches
 * nothing here; it only raises DatabaseSelected for the subscriber to act on. The search pages
 * report through their ShowImage and ShowLdc events, which open the overlay.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Dial.Infrastructure.Logging;
using Dial.PlugIns.Models;

using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.Updater;
using Dial.PlugInComponents.Model;
using Dial.PlugIns.Standard.Offline.DataAccess;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    internal class MainContentViewModel : ViewModelBase
    {
        #region private members

        private NavigationFrameViewModel _navigationFrame;

        private Visibility _imageViewerVisibility;
        private Article _imageViewerImageArticle;
        private Article _imageViewerLdcArticle;

        /// <summary>
        /// Kept for InitializeArticleSearch, which hands it to every page it creates.
        /// </summary>
        private readonly LocalizedConfiguration _config;
        private readonly LoggingController _loggingController;
        private readonly StatisticsController _statisticsController;
        /// <summary>
        /// All search table locations, used for the database picker and handed to the article
        /// search page.
        /// </summary>
        private readonly List<SearchTableLocationInformation> _searchTablePaths;
        private readonly ILogger _logger;

        /// <summary>
        /// Null until InitializeArticleSearch runs; DatabaseSelectionChanged reads IsBusy from it.
        /// </summary>
        private DatabaseAccess _databaseAccess;
        /// <summary>
        /// Replaced on every InitializeArticleSearch call. Its RegionSelection event drives the
        /// picture search reset and the filter's region update.
        /// </summary>
        private RegionController _regionController; 

        private ICommand _regionSelectionChangedCommand;
        private Visibility _regionVisibility;
        private List<string> _regions;
        private string _selectedRegion;
        private SearchTableLocationInformation _selectedDatabase;

        #endregion

        #region public bindings

        public NavigationFrameViewModel NavigationFrame
        {
            get => _navigationFrame;
            set
            {
                _navigationFrame = value;
                RaisePropertyChanged(nameof(NavigationFrame));
            }
        }

        /// <summary>
        /// These layout values are set in the constructor and raise no change notification.
        /// </summary>
        public double MinHeight { get; set; }
        public double HeaderHeight { get; set; }
        public Thickness LogoMargin { get; set; }
        public double LogoHeight { get; set; }

        #endregion

        #region commands

        public ICommand LogoLinkCommand { get; set; }
        public ICommand AboutUsCommand { get; set; }

        public ICommand UpdateCommand { get; set; }

        public ICommand CloseImageViewerCommand { get; set; }

        #endregion
        
        #region header bindings

        public Visibility AboutLinkVisibility { get; set; }

        #endregion

        #region image viewer bindings

        public Visibility ImageViewerVisibility
        {
            get => _imageViewerVisibility;
            set
            {
                _imageViewerVisibility = value;
                RaisePropertyChanged(nameof(ImageViewerVisibility));
            }
        }

        /// <summary>
        /// Article shown as an image in the overlay; ShowImage sets it and CloseImageViewer clears
        /// it.
        /// </summary>
        public Article ImageViewerImageArticle
        {
            get => _imageViewerImageArticle;
            set
            {
                _imageViewerImageArticle = value;
                RaisePropertyChanged(nameof(ImageViewerImageArticle));
            }
        }

        /// <summary>
        /// Set by ShowLdc and kept apart from the image article, so each kind of content has its
        /// own binding.
        /// </summary>
        public Article ImageViewerLdcArticle
        {
            get => _imageViewerLdcArticle;
            set
            {
                _imageViewerLdcArticle = value;
                RaisePropertyChanged(nameof(ImageViewerLdcArticle));
            }
        }

        #endregion

        #region database selection bindings

        public string WindowTitle { get; set; }

        public ICommand DatabaseSelectionChangedCommand { get; set; }
        public ICommand RegionSelectionChangedCommand
        {
            get => _regionSelectionChangedCommand;
            set
            {
                _regionSelectionChangedCommand = value;
                RaisePropertyChanged(nameof(RegionSelectionChangedCommand));
            }
        }

        public Visibility DatabaseVisibility { get; set; }
        public Visibility RegionVisibility
        {
            get => _regionVisibility;
            set
            {
                _regionVisibility = value;
                RaisePropertyChanged(nameof(RegionVisibility));
            }
        }

        public List<string> Regions
        {
            get => _regions;
            set
            {
                _regions = value;
                RaisePropertyChanged(nameof(Regions));
            }
        }

        public string SelectedRegion
        {
            get => _selectedRegion;
            set
            {
                _selectedRegion = value;
                RaisePropertyChanged(nameof(SelectedRegion));
            }
        }

        /// <summary>
        /// Stays null when there is only one location or ComprehensiveSearch is on, because only
        /// LoadDatabaseSelection assigns it.
        /// </summary>
        public List<SearchTableLocationInformation> Databases { get; set; }
        public SearchTableLocationInformation SelectedDatabase
        {
            get => _selectedDatabase;
            set
            {
                _selectedDatabase = value;
                RaisePropertyChanged(nameof(SelectedDatabase));
            }
        }


        #endregion

        #region initialization

        public MainContentViewModel(LocalizedConfiguration config, LoggingController loggingController, StatisticsController statisticsController, PlugInUpdater updater, List<SearchTableLocationInformation> searchTablePaths)
        {
            #region basic initialization

            WindowTitle = config.ManufacturerDisplayName;

            // The window minimum grows with the configured header: a header height of 80 gives 713
            // + 80 = 793.
            MinHeight = 713 + config.HeaderHeight;

            HeaderHeight = config.HeaderHeight;
            LogoMargin = new Thickness(config.LogoMarginLeft, config.LogoMarginTop, 0, 0);
            LogoHeight = config.LogoHeight;

            _config = config;
            _loggingController = loggingController;
            _statisticsController = statisticsController;
			_logger = loggingController.Factory.CreateForType<MainContentViewModel>();
            _searchTablePaths = searchTablePaths;

            // The config object is captured, so the link is read when the command runs; OpenLink
            // ignores blank links.
            LogoLinkCommand = new RelayCommand(param => OpenLink(config.WebsiteLink));
            AboutUsCommand = new RelayCommand(param => OpenLink(config.AboutPageLink));

            // The updater is captured only by this command; this view model keeps no other
            // reference to it.
            UpdateCommand = new RelayCommand(param => updater.UpdateAll());

            CloseImageViewerCommand = new RelayCommand(param => CloseImageViewer());
            // The overlay starts hidden until a page asks to show an article.
            ImageViewerVisibility = Visibility.Collapsed;

            SetAboutLinkVisibility(config);

            #endregion

            // With comprehensive search the picker is hidden and LoadDatabaseSelection is skipped,
            // so Databases and DatabaseSelectionChangedCommand stay null.
            if (config.ComprehensiveSearch)
            {
                DatabaseVisibility = Visibility.Collapsed;
                return;
            }

            LoadDatabaseSelection(_searchTablePaths);
        }

        /// <summary>
        /// Creates a new RegionController and a new NavigationFrameViewModel on each call. It
        /// assigns NavigationFrame only at the end, so the view switches once the pages are fully
        /// wired.
        /// </summary>
        public void InitializeArticleSearch(DatabaseAccess databaseAccess)
        {
            _databaseAccess = databaseAccess;

            _regionController = new RegionController(databaseAccess);

            #region set selected database

            // Databases is set only when more than one location exists. First throws if none of
            // them carries the label of the given DatabaseAccess.
            if (Databases != null 
                && Databases.Count > 0)
            {
                SelectedDatabase = Databases.First(x => x.DatabaseLabel.Equals(_databaseAccess.DatabaseLabel));
            }

            #endregion

            LoadRegionSelection();

            var navigationFrameViewModel = new NavigationFrameViewModel(databaseAccess, _config);

            var pictureSearchViewModel = new PictureSearchViewModel(databaseAccess, _config, _regionController, _loggingController, _statisticsController);
            // Both pages report through the same two handlers, so requests from either page open
            // the one overlay.
            pictureSearchViewModel.ShowLdc += ShowLdc;
            pictureSearchViewModel.ShowImage += ShowImage;
            // A region change resets the picture search and updates the filter, both through the
            // controller the pages received.
            _regionController.RegionSelection += pictureSearchViewModel.ResetPictureSearch;

            var articleSearchViewModel = new ArticleSearchViewModel(databaseAccess, _config, _regionController, _loggingController, _statisticsController, _searchTablePaths);
            articleSearchViewModel.ShowImage += ShowImage;
            articleSearchViewModel.ShowLdc += ShowLdc;

            var filterViewModel = articleSearchViewModel.Filter;
            // The filter is filled before the pages are added, so the article page has its choices
            // when first shown.
            filterViewModel.InitializeFilterViewModel();
            _regionController.RegionSelection += filterViewModel.RegionSelectionChanged;

            // When configured, the start page is added first, so LoadFirst opens it even if its
            // menu entry is hidden; otherwise the picture search comes first.
            if (_config.ShowStartPage)
            {
                navigationFrameViewModel.AddViewModel(new StartPageViewModel(databaseAccess, _loggingController), "Home", _config.ShowStartPageInMenu);
            }

            navigationFrameViewModel.AddViewModel(pictureSearchViewModel, PlugInComponents.Translations.Translations.SearchByApplication);
            navigationFrameViewModel.AddViewModel(articleSearchViewModel, PlugInComponents.Translations.Translations.SearchBySpecifications);

            // Opens the first entry that holds a view model, without resetting its search.
            navigationFrameViewModel.LoadFirst();

            NavigationFrame = navigationFrameViewModel;
        }

        #endregion

        #region database selection

        private void LoadDatabaseSelection(List<SearchTableLocationInformation> searchTablePaths)
        {
            // The picker appears only with two or more locations; with one it is hidden and no
            // command is created.
            if (searchTablePaths.Count > 1)
            {
                Databases = searchTablePaths;
                DatabaseVisibility = Visibility.Visible;
                DatabaseSelectionChangedCommand = new RelayCommand(DatabaseSelectionChanged);
            }
            else
            {
                DatabaseVisibility = Visibility.Collapsed;
            }
        }

        private void DatabaseSelectionChanged(object value)
        {
            // Changes made while the current database is busy are dropped, and the picker's
            // selection isn't reverted here.
            if (_databaseAccess.IsBusy)
            {
                return;
            }

            if (value != null)
            {
                // The parameter is expected to be the selected SearchTableLocationInformation; any
                // other type makes this cast throw.
                var databaseLocation = (SearchTableLocationInformation)value;
                InvokeDatabaseSelected(databaseLocation);
            }
        }

        #endregion

        #region region selection

        private void LoadRegionSelection()
        {
            Regions = _regionController.Regions;
            // Subscribed before LoadLastRegion so the restored region reaches SelectedRegion.
            _regionController.SetSelectedRegion += region => SelectedRegion = region;

            _regionController.LoadLastRegion();

            // The picker shows only with more than two regions; with exactly two it stays hidden.
            RegionVisibility = _regionController.Regions.Count() > 2 ? Visibility.Visible : Visibility.Collapsed;
            RegionSelectionChangedCommand = new RelayCommand(_regionController.RegionSelectionChanged);
        }

        #endregion
        
        #region header

        private void SetAboutLinkVisibility(LocalizedConfiguration config)
        {
            // Hidden when the link is blank, matching OpenLink, which does nothing for blank
            // links.
            AboutLinkVisibility = string.IsNullOrWhiteSpace(config.AboutPageLink) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void OpenLink(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return;

            // Any failure of Process.Start is logged with a fixed message, and the exception
            // itself is dropped.
            try
            {
                Process.Start(new ProcessStartInfo(url));
            }
            catch
            {
                _logger.Error("Can't open url.");
            }
        }

        #endregion

        #region image viewer

        /// <summary>
        /// ShowImage and ShowLdc each leave the other article property untouched. CloseImageViewer
        /// clears both, so the next opening starts with only the newly set article.
        /// </summary>
        private void ShowImage(Article article)
        {
            ImageViewerImageArticle = article;
            ImageViewerVisibility = Visibility.Visible;
        }

        private void ShowLdc(Article article)
        {
            ImageViewerLdcArticle = article;
            ImageViewerVisibility = Visibility.Visible;
        }

        private void CloseImageViewer()
        {
            ImageViewerVisibility = Visibility.Collapsed;
            ImageViewerImageArticle = null;
            ImageViewerLdcArticle = null;
        }

        #endregion

        #region events

        /// <summary>
        /// Raised with the picked location; switching the database is left to subscribers.
        /// </summary>
        public event Action<SearchTableLocationInformation> DatabaseSelected;
        private void InvokeDatabaseSelected(SearchTableLocationInformation database)
        {
            DatabaseSelected?.Invoke(database);
        }

        #endregion
    }
}
