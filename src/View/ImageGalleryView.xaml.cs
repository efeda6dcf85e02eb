using System.Windows.Controls;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for ImageGalleryView.xaml
    /// </summary>
    public partial class ImageGalleryView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ImageGalleryView" /> class.
        /// </summary>
        public ImageGalleryView()
        {
            // InitializeComponent loads the XAML and must run before the control is shown.
            InitializeComponent();
        }

        #endregion
    }
}
