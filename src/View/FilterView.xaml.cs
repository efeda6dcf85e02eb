using System;
using System.Windows;
using System.Windows.Controls;

namespace Dial.PlugIns.Standard.Offline.View
{
    /// <summary>
    ///     Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="FilterView" /> class.
        /// </summary>
        public FilterView()
        {
            // InitializeComponent loads the XAML; the scroll viewer and both reset buttons stay
            // null until then.
            InitializeComponent();
        }

        /// <summary>
        /// Runs after every layout pass. While the scroll bar shows, the reset button at the end of
        /// the list could scroll out of sight, so the fixed button below is shown.
        /// </summary>
        private void ScrollViewer_LayoutUpdated(object sender, EventArgs e)
        {
            if (ScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                // Hidden keeps this button's space, so toggling it never changes the content
                // height.
                DynamicResetButton.Visibility = Visibility.Hidden;
                FixedResetButton.Visibility = Visibility.Visible;
            }
            else
            {
                DynamicResetButton.Visibility = Visibility.Visible;
                FixedResetButton.Visibility = Visibility.Collapsed;
            }
        }

        #endregion
    }
}
