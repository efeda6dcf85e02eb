using System.Windows.Controls;
using Dial.PlugIns.Standard.Offline.ViewModel;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for ArticleSearchView.xaml
    /// </summary>
    public partial class ArticleSearchView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ArticleSearchView" /> class.
        /// </summary>
        public ArticleSearchView()
        {
            // InitializeComponent loads the XAML; SwitchViewButton stays null until it has run.
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Re-sorts the list when the sort order changes after the view has loaded; the selection
        /// set by the binding while the view is built is skipped.
        /// </summary>
        private void SortComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ComboBox)sender).IsLoaded)
            {
                (DataContext as ArticleSearchViewModel)?.SortArticleListCommand.Execute(null);
            }
        }

        #endregion
    }
}
