/*
 * Copies a Thickness, keeping its left and right sides and zeroing top and bottom.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dial.PlugIns.Standard.Offline.Converter
{
	public class ThicknessConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null or non-Thickness value makes this unboxing cast throw.
			Thickness th = (Thickness)value;
			return new Thickness(th.Left, 0, th.Right, 0);
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
