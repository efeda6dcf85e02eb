/*
 * Backs an article search screen. A filter view model delivers result lists, which are sorted by
 * the selected sort definition and shown in either a tiles or a data-grid list view model.
 * Choosing an article opens a details view model. Image and LDC requests from both lists and from
 * the details are passed on through this class's own events. The unsorted results are kept so that
 * a later sort change can re-sort them without a new search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Dial.PlugIns.Backend.ResultList;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
	internal class ArticleSearchViewModel : ViewModelBase
	{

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

		public event Action ResetTextSearchTextBox;
		private void InvokeResetTextSearchTextBox()
		{
			ResetTextSearchTextBox?.Invoke();
		}

		private readonly DatabaseAccess _databaseAccess;
		private readonly LoggingController _loggingController;
		private readonly StatisticsController _statisticsController;

		private readonly LocalizedConfiguration _config;

		private readonly ArticleSorter _articleSorter;

		private ArticleListTilesViewModel _articleListTiles;
		private ArticleListDataGridViewModel _articleListDataGrid;
		/// <summary>
		/// Always one of the two list instances. Both stay alive with their event subscriptions, so
		/// switching views only swaps this reference.
		/// </summary>
		private ArticleListViewModelBase _articleList;
		/// <summary>
		/// The last unsorted result list from the filter. It is null until the first ShowArticles
		/// call, and ChangeSortOrder hands it to the sorter as it stands.
		/// </summary>
		private List<Article> _articles;
		private SortDefinition _selectedSortDefinition;
		private ArticleDetailsViewModel _articleDetails;
		private bool _viewIsDataGrid;

		/// <summary>
		/// Set only while SortOrderChangedByDataGrid resets the selection, so that ChangeSortOrder
		/// ignores that reset.
		/// </summary>
		private bool _sortOrderChangedByDataGrid;

		public ICommand SortArticleListCommand { get; set; }
		public ICommand SwitchArticleListViewCommand { get; set; }
		public ArticleListViewModelBase ArticleList
		{
			get => _articleList;
			set
			{
				_articleList = value;
				RaisePropertyChanged(nameof(ArticleList));
			}
		}
		public FilterViewModel Filter { get; set; }
		public List<SortDefinition> Sorting { get; set; }

		public SortDefinition SelectedSortDefinition
		{
			get => _selectedSortDefinition;
			set
			{
				_selectedSortDefinition = value;
				RaisePropertyChanged(nameof(SelectedSortDefinition));
			}
		}

		public ArticleDetailsViewModel ArticleDetails
		{
			get => _articleDetails;
			set
			{
				_articleDetails = value;
				RaisePropertyChanged(nameof(ArticleDetails));
			}
		}

		public bool ViewIsDataGrid
		{
			get => _viewIsDataGrid;
			set
			{
				_viewIsDataGrid = value;
				RaisePropertyChanged(nameof(ViewIsDataGrid));
			}
		}

		/// <summary>
		/// LoadSorting runs first so that SelectedSortDefinition is set before the lists and filter
		/// exist and before any result can arrive through Filter.ShowResult.
		/// </summary>
		public ArticleSearchViewModel(DatabaseAccess databaseAccess, LocalizedConfiguration config, RegionController regionController, LoggingController loggingController, StatisticsController statisticsController, List<SearchTableLocationInformation> searchTablePaths)
		{
			_databaseAccess = databaseAccess;
			_config = config;
			_loggingController = loggingController;
			_statisticsController = statisticsController;
			_articleSorter = new ArticleSorter();
			LoadSorting();
			InitializeCommands();
			InitializeArticleList();
			LoadFilter(regionController);
		}

		#region LoadingMethods

		private void InitializeCommands()
		{
			SortArticleListCommand = new RelayCommand(param => ChangeSortOrder());
			SwitchArticleListViewCommand = new RelayCommand(param => SwitchArticleListView());
		}

		private void InitializeArticleList()
		{
			_articleListTiles = new ArticleListTilesViewModel(_databaseAccess, _config, _loggingController, _statisticsController);
			_articleListTiles.ShowArticle += ShowArticleDetails;
			_articleListTiles.ShowImage += InvokeShowImage;
			_articleListTiles.ShowLdc += InvokeShowLdc;

			_articleListDataGrid = new ArticleListDataGridViewModel(_databaseAccess, _config, _loggingController, _statisticsController);
			_articleListDataGrid.ShowArticle += ShowArticleDetails;
			_articleListDataGrid.ShowImage += InvokeShowImage;
			_articleListDataGrid.ShowLdc += InvokeShowLdc;
			_articleListDataGrid.ArticleListSorting += SortOrderChangedByDataGrid;

			// Tiles is the starting view, which matches ViewIsDataGrid keeping its default of
			// false.
			ArticleList = _articleListTiles;
		}

		private void LoadFilter(RegionController regionController)
		{
			Filter = new FilterViewModel(_databaseAccess, regionController, _config, _loggingController);
			Filter.ShowResult += ShowArticles;
			Filter.ResetArticleSearch += ResetArticleSearch;
		}

		private void LoadSorting()
		{
			var sortOrder = new ArticleSortOrder();
			Sorting = sortOrder.SortOrder;
			// First() throws if ArticleSortOrder supplies no definitions.
			SelectedSortDefinition = Sorting.First();
		}

		#endregion

		/// <summary>
		/// Called by the filter with a fresh result. It keeps the unsorted list for later
		/// re-sorting, shows a sorted copy and closes any open details.
		/// </summary>
		public void ShowArticles(List<Article> articles)
		{
			_articles = articles;
			var sortedArticles = _articleSorter.SortArticles(articles, SelectedSortDefinition);
			ArticleList.ShowArticles(sortedArticles);
			ArticleDetails = null;
		}

		private void ShowArticleDetails(Article article)
		{
			var details = new ArticleDetailsViewModel(_databaseAccess, article, _config, _loggingController, _statisticsController);
			// Closing the details clears the property, so the details view goes away.
			details.Close += () => ArticleDetails = null;
			details.ShowLdc += InvokeShowLdc;
			details.ShowImage += InvokeShowImage;
			ArticleDetails = details;
		}

		private void ResetArticleSearch()
		{
			ArticleDetails = null;
			InvokeResetTextSearchTextBox();
		}

		/// <summary>
		/// Runs through SortArticleListCommand. It re-sorts the stored results with the current
		/// selection and shows them in whichever list is active.
		/// </summary>
		private void ChangeSortOrder()
		{
			if (_sortOrderChangedByDataGrid)
			{
				return;
			}

			var sortedArticles = _articleSorter.SortArticles(_articles, SelectedSortDefinition);
			ArticleList.ShowArticles(sortedArticles);
			ArticleDetails = null;
		}

		/// <summary>
		/// When the grid sorts by its own column, the selection is reset to the first definition.
		/// If that reset leads back into ChangeSortOrder while the flag is true, that method
		/// returns early and the grid's own order stays.
		/// </summary>
		private void SortOrderChangedByDataGrid()
		{
			_sortOrderChangedByDataGrid = true;
			SelectedSortDefinition = Sorting.First();
			_sortOrderChangedByDataGrid = false;
		}

		private void SwitchArticleListView()
		{
			// The articles are read from the active list rather than from _articles, so the other
			// view shows exactly what is on screen now.
			var articles = ArticleList.GetArticleStructureArticles();

			if (ArticleList is ArticleListTilesViewModel)
			{
				ArticleList = _articleListDataGrid;
				ViewIsDataGrid = true;
			}
			else if (ArticleList is ArticleListDataGridViewModel)
			{
				ArticleList = _articleListTiles;
				ViewIsDataGrid = false;
			}

			ArticleList.ShowArticles(articles);
			// Each view switch also closes the details pane.
			ArticleDetails = null;
		}
	}
}
