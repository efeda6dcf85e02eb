using System.Windows.Controls;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for PictureSearchView.xaml
    /// </summary>
    public partial class PictureSearchView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="PictureSearchView" /> class.
        /// </summary>
        public PictureSearchView()
        {
            // InitializeComponent loads the XAML and must run before the control is shown.
            InitializeComponent();
        }

        #endregion
    }
}
