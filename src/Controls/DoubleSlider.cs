/*
 * A WPF range control built from two template sliders named LowerSlider and UpperSlider, with a
 * lower and upper value between Minimum and Maximum plus a separate fixed range. On Loaded it
 * finds both sliders, hooks their ValueChanged events and computes pixel margins and widths from
 * ActualWidth. These are exposed as dependency properties. The two values are kept ordered: moving
 * the lower thumb past the upper pushes the upper up, and the reverse.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dial.PlugIns.Standard.Offline.Controls
{
	public class DoubleSlider : Control
	{
		private Slider _lowerSlider;
		private Slider _upperSlider;

		public static readonly DependencyProperty MinimumProperty =
			DependencyProperty.Register("Minimum", typeof(double), typeof(DoubleSlider));

		public static readonly DependencyProperty LowerValueProperty =
			DependencyProperty.Register("LowerValue", typeof(double), typeof(DoubleSlider));

		public static readonly DependencyProperty UpperValueProperty =
			DependencyProperty.Register("UpperValue", typeof(double), typeof(DoubleSlider));

		public static readonly DependencyProperty MaximumProperty =
			DependencyProperty.Register("Maximum", typeof(double), typeof(DoubleSlider));

		public static readonly DependencyProperty RangeMinProperty =
			DependencyProperty.Register("RangeMin", typeof(double), typeof(DoubleSlider));

		public static readonly DependencyProperty RangeMaxProperty =
			DependencyProperty.Register("RangeMax", typeof(double), typeof(DoubleSlider));

		/// <summary>
		/// Registered under the name RangeMarginValue, matching the CLR property rather than the
		/// field name.
		/// </summary>
		public static readonly DependencyProperty RangeMarginProperty =
			DependencyProperty.Register("RangeMarginValue", typeof(Thickness), typeof(DoubleSlider));

		public static readonly DependencyProperty RangeWidthProperty = DependencyProperty.Register("RangeWidth",
			typeof(double), typeof(DoubleSlider), new UIPropertyMetadata(0.0));

		public static readonly DependencyProperty SelectedRangeMarginProperty =
			DependencyProperty.Register("SelectedRangeMarginValue", typeof(Thickness), typeof(DoubleSlider));

		public static readonly DependencyProperty SelectedRangeWidthProperty =
			DependencyProperty.Register("SelectedRangeWidth", typeof(double), typeof(DoubleSlider),
				new UIPropertyMetadata(0.0));

		/// <summary>
		/// Makes the control look up its default style by its own type; that template must supply
		/// the two named sliders.
		/// </summary>
		static DoubleSlider()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DoubleSlider),
				new FrameworkPropertyMetadata(typeof(DoubleSlider)));
		}

		public DoubleSlider()
		{
			Loaded += Slider_Loaded;
		}

		private void Slider_Loaded(object sender, RoutedEventArgs e)
		{
			// The template must be applied before FindName can locate the sliders; if either name
			// is absent the cast yields null and the subscription below throws.
			this.ApplyTemplate();

			var template = Template;

			_lowerSlider = template.FindName("LowerSlider", this) as Slider;
			_upperSlider = template.FindName("UpperSlider", this) as Slider;

			_lowerSlider.ValueChanged += LowerSlider_ValueChanged;
			_upperSlider.ValueChanged += UpperSlider_ValueChanged;

			SetSelectedRangeMargin();
			SetRangeValues();
			SetRangeMargin();
		}

		private void LowerSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// Value changes raised before the control has loaded are ignored.
			if (IsLoaded)
			{
				ValueValidation();
				// Pushes the upper value up when the lower passes it, e.g. lower 60 with upper 50
				// sets upper to 60.
				UpperValue = System.Math.Max(UpperValue, LowerValue);
				SetRangeMargin();
			}
		}

		private void UpperSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (IsLoaded)
			{
				ValueValidation();
				// Pulls the lower value down when the upper drops below it, e.g. upper 30 with
				// lower 40 sets lower to 30.
				LowerValue = System.Math.Min(UpperValue, LowerValue);
				SetRangeMargin();
			}
		}

		private void SetRangeMargin()
		{
			SelectedRangeWidth = SelectedRangeMax - SelectedRangeMin;

			// Pixels per unit across the width minus a 20-pixel inset, with margins shifted by 10.
			// For example, width 220, bounds 0..100, values 25..75 give step 2, left 40 and right
			// 40, and SelectedRangeWidth is 100. Maximum equal to Minimum gives infinite or NaN
			// margins rather than an exception.
			var stepSize = (ActualWidth - 20) / (Maximum - Minimum);
			var right = ActualWidth - 20 - stepSize * (UpperValue - Minimum) - 10;
			var left = stepSize * (LowerValue - Minimum) - 10;
			SelectedRangeMarginValue = new Thickness(left, 0, right, 0);
		}

		private void ValidateRangeValues()
		{
			// Zero counts as unset: a zero RangeMax becomes Maximum and a zero RangeMin becomes
			// Minimum, then both are clamped into Minimum..Maximum.
			RangeMax = RangeMax == 0 ? Maximum : RangeMax;
			RangeMin = RangeMin == 0 ? Minimum : RangeMin;

			RangeMin = RangeMin < Minimum ? Minimum : RangeMin;
			RangeMin = RangeMin > Maximum ? Maximum : RangeMin;

			RangeMax = RangeMax < Minimum ? Minimum : RangeMax;
			RangeMax = RangeMax > Maximum ? Maximum : RangeMax;
		}

		private void ValueValidation()
		{
			// Same zero-as-unset rule and clamping for the thumb values, e.g. bounds 10..100 turn
			// LowerValue 0 into 10 and UpperValue 150 into 100.
			UpperValue = UpperValue == 0 ? Maximum : UpperValue;
			LowerValue = LowerValue == 0 ? Minimum : LowerValue;
			LowerValue = LowerValue < Minimum ? Minimum : LowerValue;
			LowerValue = LowerValue > Maximum ? Maximum : LowerValue;
			UpperValue = UpperValue < Minimum ? Minimum : UpperValue;
			UpperValue = UpperValue > Maximum ? Maximum : UpperValue;
		}

		/// <summary>
		/// Uses the same margin formula as SetRangeMargin but leaves SelectedRangeWidth untouched;
		/// it runs only at load.
		/// </summary>
		private void SetSelectedRangeMargin()
		{
			var stepSize = (ActualWidth - 20) / (Maximum - Minimum);
			var right = ActualWidth - 20 - stepSize * (UpperValue - Minimum) - 10;
			var left = stepSize * (LowerValue - Minimum) - 10;
			SelectedRangeMarginValue = new Thickness(left, 0, right, 0);
		}

		private void SetRangeValues()
		{
			ValidateRangeValues();

			// Unlike the selected range, the fixed range spans the whole ActualWidth with no inset
			// or offset. For example, width 200, bounds 0..100 and range 20..80 give width 120 and
			// margins of 40 on both sides.
			var stepSize = ActualWidth / (Maximum - Minimum);
			RangeWidth = (RangeMax - RangeMin) * stepSize;

			var right = ActualWidth - stepSize * (RangeMax - Minimum);
			var left = stepSize * (RangeMin - Minimum);
			RangeMarginValue = new Thickness(left, 0, right, 0);
		}

		public double Minimum
		{
			get { return (double)GetValue(MinimumProperty); }
			set { SetValue(MinimumProperty, value); }
		}

		public double LowerValue
		{
			get { return (double)GetValue(LowerValueProperty); }
			set { SetValue(LowerValueProperty, value); }
		}

		public double UpperValue
		{
			get { return (double)GetValue(UpperValueProperty); }
			set { SetValue(UpperValueProperty, value); }
		}

		public double Maximum
		{
			get { return (double)GetValue(MaximumProperty); }
			set { SetValue(MaximumProperty, value); }
		}

		public double RangeMin
		{
			get { return (double)GetValue(RangeMinProperty); }
			set { SetValue(RangeMinProperty, value); }
		}

		public double RangeMax
		{
			get { return (double)GetValue(RangeMaxProperty); }
			set { SetValue(RangeMaxProperty, value); }
		}

		public Thickness RangeMarginValue
		{
			get { return (Thickness)GetValue(RangeMarginProperty); }
			set { SetValue(RangeMarginProperty, value); }
		}

		public double RangeWidth
		{
			get { return (double)GetValue(RangeWidthProperty); }
			set { SetValue(RangeWidthProperty, value); }
		}

		/// <summary>
		/// Lower thumb position in pixels, computed on every read rather than stored; it uses the
		/// same formula as the left margin.
		/// </summary>
		public double SelectedRangeMin =>
			(ActualWidth - 20) / (Maximum - Minimum) * (LowerValue - Minimum) - 10;

		public double SelectedRangeMax =>
			(ActualWidth - 20) / (Maximum - Minimum) * (UpperValue - Minimum) - 10;

		public Thickness SelectedRangeMarginValue
		{
			get { return (Thickness)GetValue(SelectedRangeMarginProperty); }
			set { SetValue(SelectedRangeMarginProperty, value); }
		}

		public double SelectedRangeWidth
		{
			get { return (double)GetValue(SelectedRangeWidthProperty); }
			set { SetValue(SelectedRangeWidthProperty, value); }
		}
	}
}
