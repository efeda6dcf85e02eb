using Dial.PlugIns.Standard.Offline.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for ArticleListDataGridView.xaml
    /// </summary>
    public partial class ArticleListDataGridView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ArticleListDataGridView" /> class.
        /// </summary>
        public ArticleListDataGridView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Expects the sender to be a Button that has a ContextMenu. Setting PlacementTarget to the
        /// button makes Top and the 10-pixel VerticalOffset measure from that button.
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
            var menu = sender as ContextMenu;
            // A ContextMenu lives in its own popup tree and does not inherit the control's
            // DataContext. Copying it here lets the menu items bind to the view model.
            menu.DataContext = DataContext;
            // The export commands act on the articles stored by this command: the selected rows.
            (DataContext as ArticleListViewModelBase)?.ContextMenuOpenedCommand.Execute(ArticleList.SelectedItems);
        }

        private void ArticleList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null once the selection is cleared, so the scroll is skipped then.
            if (ArticleList.SelectedItem != null)
            {
                ArticleList.ScrollIntoView(ArticleList.SelectedItem);
            }

            // The view model enables the article page button for exactly one selected row.
            (DataContext as ArticleListDataGridViewModel)?.SelectionChangedCommand.Execute(ArticleList.SelectedItems);
        }

        private void ArticleList_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // The grid sorts itself; the view model only learns that it did.
            (DataContext as ArticleListDataGridViewModel)?.ListSortingCommand.Execute(null);
        }

        /// <summary>
        /// WPF raises this once for each property of the row type while building the columns.
        /// ArticleId and DatabaseLabel are kept on the rows but hidden. The other listed names get
        /// translated headers, and any property not listed keeps its property name as header.
        /// </summary>
        private void ArticleList_OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.PropertyName == "ArticleId")
            {
                e.Column.Visibility = Visibility.Collapsed;
            }

            if (e.PropertyName == "DatabaseLabel")
            {
                e.Column.Visibility = Visibility.Collapsed;
            }

            if (e.PropertyName == "ArticleName")
            {
                e.Column.Header = Dial.PlugInComponents.Translations.Translations.ArticleName;
            }

            if (e.PropertyName == "ArticleNumber")
            {
                e.Column.Header = Dial.PlugInComponents.Translations.Translations.ArticleNumber;
            }

            if (e.PropertyName == "MountingType")
            {
                e.Column.Header = Dial.PlugInComponents.Translations.Translations.MountingType;
            }

            if (e.PropertyName == "Power")
            {
                e.Column.Header = Dial.PlugInComponents.Translations.Translations.PowerWithUnit;
            }

            if (e.PropertyName == "Flux")
            {
                e.Column.Header = Dial.PlugInComponents.Translations.Translations.LuminousFluxWithUnit;
            }

            if (e.PropertyName == "Efficacy")
            {
                e.Column.Header = Dial.PlugInComponents.Translations.Translations.LuminousEfficacyWithUnit;
            }

            if (e.PropertyName == "Cct")
            {
                e.Column.Header = Dial.PlugInComponents.Translations.Translations.CctWithUnit;
            }
        }

        #endregion
    }
}
