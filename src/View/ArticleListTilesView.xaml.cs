/*
 * Code-behind for a tile view of articles. A button's context menu is opened above the button, and
 * when it opens, the base article of the tile behind that button goes to the view model. Mouse
 * entering and leaving a tile are forwarded to ArticleListTilesViewModel with the tile's item, and
 * a new selection is scrolled into view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dial.PlugIns.Standard.Offline.Model;
using Dial.PlugIns.Standard.Offline.ViewModel;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for ArticleListTilesView.xaml
    /// </summary>
    public partial class ArticleListTilesView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ArticleListTilesView" /> class.
        /// </summary>
        public ArticleListTilesView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private void ContextMenuButton_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var menu = button.ContextMenu;
            menu.PlacementTarget = button;
            menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            menu.VerticalOffset = 10;
            menu.IsOpen = true;
        }

        /// <summary>
        /// PlacementTarget is the button set in ContextMenuButton_OnClick, so its DataContext is
        /// the tile's item. If that is not an ExtendedResultListArticle, tile is null and the
        /// command receives null.
        /// </summary>
        private void ContextMenu_OnOpened(object sender, RoutedEventArgs e)
        {
            var menu = sender as ContextMenu;
            menu.DataContext = DataContext;
            // The export commands act on the articles stored by this command: here the tile's.
            var tile = (menu.PlacementTarget as FrameworkElement)?.DataContext as ExtendedResultListArticle;
            (DataContext as ArticleListViewModelBase)?.ContextMenuOpenedCommand.Execute(tile?.BaseArticle);
        }

        private void Tile_OnMouseEnter(object sender, MouseEventArgs e)
        {
            // The hovered tile's ExtendedResultListArticle is passed on unchanged.
            (DataContext as ArticleListTilesViewModel)?.MouseEnterCommand.Execute(((FrameworkElement)sender).DataContext);
        }

        /// <summary>
        /// Passes the same tile item as on enter, taken from the element's DataContext.
        /// </summary>
        private void Tile_OnMouseLeave(object sender, MouseEventArgs e)
        {
            (DataContext as ArticleListTilesViewModel)?.MouseLeaveCommand.Execute(((FrameworkElement)sender).DataContext);
        }


        private void ArticleList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the selected tile visible, including a selection set from the view model.
            ArticleList.ScrollIntoView(ArticleList.SelectedItem);
        }

        #endregion
    }
}
