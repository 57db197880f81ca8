// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System.Windows;

namespace Syncfusion.UI.Xaml.Charts
{
    /// <summary>
    /// How a numerical axis widens the range of its data.
    /// </summary>
    public enum NumericalPadding
    {
        /// <summary>Same as <see cref="Round"/>.</summary>
        Auto,
        /// <summary>The range is the data range.</summary>
        None,
        /// <summary>The range is widened outwards to whole multiples of the interval.</summary>
        Round,
        /// <summary>The rounded range is widened by one more interval at each end.</summary>
        Additional
    }

    /// <summary>
    /// Base of the chart axes: a header, the side it is drawn on and whether it draws grid lines.
    /// An axis is not in the visual tree; the chart draws it. It takes its DataContext from its
    /// logical parent (the chart, or the series it was first given to), so <c>Header</c> can be bound.
    /// </summary>
    public abstract class ChartAxis : FrameworkElement
    {
        /// <summary>Identifies the <see cref="Header"/> property.</summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(ChartAxis), new PropertyMetadata(null, OnAxisChanged));

        /// <summary>Identifies the <see cref="OpposedPosition"/> property.</summary>
        public static readonly DependencyProperty OpposedPositionProperty = DependencyProperty.Register(
            "OpposedPosition", typeof(bool), typeof(ChartAxis), new PropertyMetadata(false, OnAxisChanged));

        /// <summary>Identifies the <see cref="ShowGridLines"/> property.</summary>
        public static readonly DependencyProperty ShowGridLinesProperty = DependencyProperty.Register(
            "ShowGridLines", typeof(bool), typeof(ChartAxis), new PropertyMetadata(true, OnAxisChanged));

        /// <summary>Text (or any object, shown with ToString) written along the axis.</summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>True draws the axis on the far side: top for a horizontal axis, right for a vertical one.</summary>
        public bool OpposedPosition
        {
            get { return (bool)GetValue(OpposedPositionProperty); }
            set { SetValue(OpposedPositionProperty, value); }
        }

        /// <summary>True (the default) draws a grid line across the plot at every label.</summary>
        public bool ShowGridLines
        {
            get { return (bool)GetValue(ShowGridLinesProperty); }
            set { SetValue(ShowGridLinesProperty, value); }
        }

        /// <summary>Redraws the chart when the axis is shown or hidden.</summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty)
            {
                SfChart.InvalidateOwner(this);
            }
        }

        /// <summary>Asks the chart that owns this axis to draw again.</summary>
        protected static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfChart.InvalidateOwner(d);
        }
    }

    /// <summary>
    /// An axis of double values. The range comes from the data of the series that use the axis,
    /// widened as <see cref="RangePadding"/> says; labels are placed every <see cref="Interval"/>.
    /// </summary>
    public class NumericalAxis : ChartAxis
    {
        /// <summary>Identifies the <see cref="Interval"/> property.</summary>
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(
            "Interval", typeof(double), typeof(NumericalAxis), new PropertyMetadata(double.NaN, OnAxisChanged));

        /// <summary>Identifies the <see cref="RangePadding"/> property.</summary>
        public static readonly DependencyProperty RangePaddingProperty = DependencyProperty.Register(
            "RangePadding", typeof(NumericalPadding), typeof(NumericalAxis), new PropertyMetadata(NumericalPadding.Auto, OnAxisChanged));

        /// <summary>Distance between two labels; NaN or not positive (the default) picks about five labels.</summary>
        public double Interval
        {
            get { return (double)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        /// <summary>How the data range is widened (default <see cref="NumericalPadding.Auto"/>).</summary>
        public NumericalPadding RangePadding
        {
            get { return (NumericalPadding)GetValue(RangePaddingProperty); }
            set { SetValue(RangePaddingProperty, value); }
        }
    }
}
