using System.Windows.Controls;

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
    }
}
