using System.Windows.Controls;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for ArticleDetailsView.xaml
    /// </summary>
    public partial class ArticleDetailsView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ArticleDetailsView" /> class.
        /// </summary>
        public ArticleDetailsView()
        {
            // InitializeComponent loads the XAML and must run before the control is shown.
            InitializeComponent();
        }

        #endregion
    }
}
