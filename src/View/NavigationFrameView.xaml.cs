using System.Windows.Controls;
using System.Windows.Input;
using Dial.PlugIns.Standard.Offline.ViewModel;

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

        #region Methods

        /// <summary>
        /// Runs the text search command with the box's text on every key press; the view model
        /// searches only while Return is down.
        /// </summary>
        private void SearchTextBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            (DataContext as NavigationFrameViewModel)?.TextSearchCommand.Execute(SearchTextBox.Text);
        }

        #endregion
    }
}
