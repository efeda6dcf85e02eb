/*
 * Multi-binding converter that reports whether the item shown by a ContentPresenter is the last
 * item of an ItemsControl.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Dial.PlugIns.Standard.Offline.Converter
{
    class LastItemConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects the ItemsControl, the ContentPresenter and the item count, in that order.
            // Any other shape, or a count of 0, returns UnsetValue so the binding falls back.
            if (values != null && values.Length == 3 && values[2] is int count && count > 0)
            {
                ItemsControl ic = values[0] as ItemsControl;
                object item = (values[1] as ContentPresenter).DataContext;
                // With count 3 the presenter's DataContext is compared against Items[2] using
                // object.Equals.
                return object.Equals(ic.Items[count - 1], item);
            }
            else
                return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
