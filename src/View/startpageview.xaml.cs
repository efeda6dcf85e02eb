using System.Windows.Controls;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for StartPageView.xaml
    /// </summary>
    public partial class StartPageView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="StartPageView" /> class.
        /// </summary>
        public StartPageView()
        {
            // InitializeComponent loads the XAML and must run before the control is shown.
            InitializeComponent();
        }

        #endregion
    }
}
