using System.Windows;
using System.Windows.Controls;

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
            // InitializeComponent loads the XAML; ArticleList stays null until it has run.
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Same placement as in the grid view: the menu sits above the button, moved 10 units down.
        /// </summary>
        private void ContextMenuButton_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var menu = button.ContextMenu;
            menu.PlacementTarget = button;
            menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            menu.VerticalOffset = 10;
            menu.IsOpen = true;
        }

        private void ContextMenu_OnOpened(object sender, RoutedEventArgs e)
        {
            // The popup menu does not inherit the tile's DataContext, so it is copied here.
            var menu = sender as ContextMenu;
            menu.DataContext = DataContext;
        }


        private void ArticleList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the selected tile visible after every selection change, including changes made
            // from code.
            ArticleList.ScrollIntoView(ArticleList.SelectedItem);
        }

        #endregion
    }
}
