// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System;
using System.Windows;

namespace Syncfusion.UI.Xaml.Charts
{
    /// <summary>
    /// How a numerical axis widens the range of its data.
    /// </summary>
    public enum NumericalPadding
    {
        Round,
        Additional
    }

    /// <summary>
    /// Base of the chart axes: a header, its side and its grid lines. It takes its DataContext from
    /// its logical parent (the chart, or the series it was first given to), so <c>Header</c> can be bound.
    /// </summary>
    public abstract class ChartAxis : FrameworkElement
    {
        /// <summary>Identifies the <see cref="Header"/> property.</summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(ChartAxis), new PropertyMetadata(null));

        /// <summary>Identifies the <see cref="OpposedPosition"/> property.</summary>
        public static readonly DependencyProperty OpposedPositionProperty = DependencyProperty.Register(
            "OpposedPosition", typeof(bool), typeof(ChartAxis), new PropertyMetadata(false));

        /// <summary>Identifies the <see cref="ShowGridLines"/> property.</summary>
        public static readonly DependencyProperty ShowGridLinesProperty = DependencyProperty.Register(
            "ShowGridLines", typeof(bool), typeof(ChartAxis), new PropertyMetadata(true));

        /// <summary>The header of the axis.</summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>True puts the axis on the far side of the plot.</summary>
        public bool OpposedPosition
        {
            get { return (bool)GetValue(OpposedPositionProperty); }
            set { SetValue(OpposedPositionProperty, value); }
        }

        /// <summary>True (the default) shows grid lines.</summary>
        public bool ShowGridLines
        {
            get { return (bool)GetValue(ShowGridLinesProperty); }
            set { SetValue(ShowGridLinesProperty, value); }
        }
    }

    /// <summary>
    /// An axis of double values, with its label interval and range padding.
    /// </summary>
    public class NumericalAxis : ChartAxis
    {
        /// <summary>Identifies the <see cref="Interval"/> property.</summary>
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(
            "Interval", typeof(double), typeof(NumericalAxis), new PropertyMetadata(double.NaN));

        /// <summary>Identifies the <see cref="RangePadding"/> property.</summary>
        public static readonly DependencyProperty RangePaddingProperty = DependencyProperty.Register(
            "RangePadding", typeof(NumericalPadding), typeof(NumericalAxis), new PropertyMetadata(NumericalPadding.Round));

        /// <summary>Distance between two labels; NaN (the default) for automatic.</summary>
        public double Interval
        {
            get { return (double)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        /// <summary>How the data range is padded (default <see cref="NumericalPadding.Round"/>).</summary>
        public NumericalPadding RangePadding
        {
            get { return (NumericalPadding)GetValue(RangePaddingProperty); }
            set { SetValue(RangePaddingProperty, value); }
        }
    }

    /// <summary>
    /// An axis of date and time values, with the range it shows.
    /// </summary>
    public class DateTimeAxis : ChartAxis
    {
        /// <summary>Identifies the <see cref="Minimum"/> property.</summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(DateTime?), typeof(DateTimeAxis), new PropertyMetadata(null));

        /// <summary>Identifies the <see cref="Maximum"/> property.</summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(DateTime?), typeof(DateTimeAxis), new PropertyMetadata(null));

        /// <summary>Start of the shown range; null (the default) for the start of the data.</summary>
        public DateTime? Minimum
        {
            get { return (DateTime?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>End of the shown range; null (the default) for the end of the data.</summary>
        public DateTime? Maximum
        {
            get { return (DateTime?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
    }
}
