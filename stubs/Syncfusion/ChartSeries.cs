// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace Syncfusion.UI.Xaml.Charts
{
    /// <summary>
    /// A series of a chart: its points are the items of <see cref="ItemsSource"/>, read through
    /// <see cref="XBindingPath"/> and <see cref="YBindingPath"/>. An axis set on the series is its
    /// logical child, so it takes the series' DataContext.
    /// </summary>
    public abstract class ChartSeries : FrameworkElement
    {
        /// <summary>Identifies the <see cref="ItemsSource"/> property.</summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(ChartSeries));

        /// <summary>Identifies the <see cref="XBindingPath"/> property.</summary>
        public static readonly DependencyProperty XBindingPathProperty = DependencyProperty.Register(
            "XBindingPath", typeof(string), typeof(ChartSeries));

        /// <summary>Identifies the <see cref="YBindingPath"/> property.</summary>
        public static readonly DependencyProperty YBindingPathProperty = DependencyProperty.Register(
            "YBindingPath", typeof(string), typeof(ChartSeries));

        /// <summary>Identifies the <see cref="Label"/> property.</summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(ChartSeries));

        /// <summary>Identifies the <see cref="XAxis"/> property.</summary>
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(
            "XAxis", typeof(ChartAxis), typeof(ChartSeries), new PropertyMetadata(null, OnAxisChanged));

        /// <summary>Identifies the <see cref="YAxis"/> property.</summary>
        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(
            "YAxis", typeof(ChartAxis), typeof(ChartSeries), new PropertyMetadata(null, OnAxisChanged));

        private readonly List<object> _ownedAxes = new List<object>();

        /// <summary>The items that are the points of the series.</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>Name of the item property that holds the x value.</summary>
        public string XBindingPath
        {
            get { return (string)GetValue(XBindingPathProperty); }
            set { SetValue(XBindingPathProperty, value); }
        }

        /// <summary>Name of the item property that holds the y value.</summary>
        public string YBindingPath
        {
            get { return (string)GetValue(YBindingPathProperty); }
            set { SetValue(YBindingPathProperty, value); }
        }

        /// <summary>The name of the series in the legend.</summary>
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>The horizontal axis of the series, or null for the chart's primary axis.</summary>
        public ChartAxis XAxis
        {
            get { return (ChartAxis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        /// <summary>The vertical axis of the series, or null for the chart's secondary axis.</summary>
        public ChartAxis YAxis
        {
            get { return (ChartAxis)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        /// <inheritdoc />
        protected override IEnumerator LogicalChildren
        {
            get { return _ownedAxes.ToArray().GetEnumerator(); }
        }

        private static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = (ChartSeries)d;
            // An axis shared by several series keeps its first logical parent.
            if (e.OldValue != null && series._ownedAxes.Remove(e.OldValue))
            {
                series.RemoveLogicalChild(e.OldValue);
            }
            ChartAxis axis = e.NewValue as ChartAxis;
            if (axis != null && axis.Parent == null)
            {
                series._ownedAxes.Add(axis);
                series.AddLogicalChild(axis);
            }
        }
    }

    /// <summary>A series drawn as a line.</summary>
    public class FastLineSeries : ChartSeries
    {
    }
}
