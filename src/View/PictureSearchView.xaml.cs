using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dial.PlugIns.Standard.Offline.ViewModel;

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

        #region Methods

        /// <summary>
        /// Shows the information of the hovered group tile; the tile's PictureSearchItem is the
        /// parameter.
        /// </summary>
        private void Tile_OnMouseEnter(object sender, MouseEventArgs e)
        {
            (DataContext as PictureSearchViewModel)?.MouseEnterCommand.Execute(((FrameworkElement)sender).DataContext);
        }

        private void Tile_OnMouseLeave(object sender, MouseEventArgs e)
        {
            (DataContext as PictureSearchViewModel)?.MouseLeaveCommand.Execute(((FrameworkElement)sender).DataContext);
        }

        #endregion
    }
}
