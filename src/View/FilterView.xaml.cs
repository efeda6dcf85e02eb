using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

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

        /// <summary>
        /// Runs the command in the sender's Tag: a multi-select list passes its selected items as a
        /// List&lt;object&gt; (the view model casts to IList&lt;object&gt;), a combo box its selected
        /// item. Changes while the selector is not loaded come from building the view and are
        /// skipped.
        /// </summary>
        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selector = (Selector)sender;
            if (!selector.IsLoaded || !(selector.Tag is ICommand command))
            {
                return;
            }

            var parameter = selector is ListBox listBox && listBox.SelectionMode != SelectionMode.Single
                ? listBox.SelectedItems.Cast<object>().ToList()
                : selector.SelectedItem;
            command.Execute(parameter);
        }

        /// <summary>
        /// The sliders write their values to the view model while they move; the search in the
        /// Tag's command runs once the mouse is released.
        /// </summary>
        private void RangeSlider_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ((sender as FrameworkElement)?.Tag as ICommand)?.Execute(null);
        }

        #endregion
    }
}
