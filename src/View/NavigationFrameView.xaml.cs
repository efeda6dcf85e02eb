using System.Windows.Controls;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for NavigationFrameView.xaml
    /// </summary>
    public partial class NavigationFrameView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="NavigationFrameView" /> class.
        /// </summary>
        public NavigationFrameView()
        {
            // InitializeComponent loads the XAML; SearchTextBox stays null until it has run.
            InitializeComponent();
        }

        #endregion
    }
}
