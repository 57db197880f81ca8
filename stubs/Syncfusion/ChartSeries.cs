// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace Syncfusion.UI.Xaml.Charts
{
    /// <summary>
    /// Base of the chart series: the items to draw, the names of the item properties that give the
    /// X and Y values, and optional own axes. A series is not in the visual tree; the chart draws it.
    /// It is a logical child of its chart, so it takes the chart's DataContext and its
    /// <c>ItemsSource</c> can be bound. Hiding it (Visibility) keeps its items.
    /// </summary>
    public abstract class ChartSeries : FrameworkElement
    {
        /// <summary>Identifies the <see cref="ItemsSource"/> property.</summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(ChartSeries), new PropertyMetadata(null, OnItemsSourceChanged));

        /// <summary>Identifies the <see cref="XBindingPath"/> property.</summary>
        public static readonly DependencyProperty XBindingPathProperty = DependencyProperty.Register(
            "XBindingPath", typeof(string), typeof(ChartSeries), new PropertyMetadata(null, OnSeriesChanged));

        /// <summary>Identifies the <see cref="YBindingPath"/> property.</summary>
        public static readonly DependencyProperty YBindingPathProperty = DependencyProperty.Register(
            "YBindingPath", typeof(string), typeof(ChartSeries), new PropertyMetadata(null, OnSeriesChanged));

        /// <summary>Identifies the <see cref="Label"/> property.</summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(ChartSeries), new PropertyMetadata(null, OnSeriesChanged));

        /// <summary>Identifies the <see cref="XAxis"/> property.</summary>
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(
            "XAxis", typeof(ChartAxis), typeof(ChartSeries), new PropertyMetadata(null, OnAxisChanged));

        /// <summary>Identifies the <see cref="YAxis"/> property.</summary>
        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(
            "YAxis", typeof(ChartAxis), typeof(ChartSeries), new PropertyMetadata(null, OnAxisChanged));

        private readonly List<object> _ownedAxes = new List<object>();

        /// <summary>The items to draw, one point per item. An <see cref="INotifyCollectionChanged"/> source is followed.</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>Name of the item property that gives the X value.</summary>
        public string XBindingPath
        {
            get { return (string)GetValue(XBindingPathProperty); }
            set { SetValue(XBindingPathProperty, value); }
        }

        /// <summary>Name of the item property that gives the Y value.</summary>
        public string YBindingPath
        {
            get { return (string)GetValue(YBindingPathProperty); }
            set { SetValue(YBindingPathProperty, value); }
        }

        /// <summary>Name of the series; an empty <see cref="ChartLegend"/> lists it next to the line colour.</summary>
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>Own horizontal axis; null uses the chart's <see cref="SfChart.PrimaryAxis"/>.</summary>
        public ChartAxis XAxis
        {
            get { return (ChartAxis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        /// <summary>Own vertical axis; null uses the chart's <see cref="SfChart.SecondaryAxis"/>.</summary>
        public ChartAxis YAxis
        {
            get { return (ChartAxis)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        /// <summary>The axes this series is the logical parent of.</summary>
        protected override IEnumerator LogicalChildren
        {
            get { return _ownedAxes.ToArray().GetEnumerator(); }
        }

        /// <summary>
        /// The (X, Y) values of the items; items whose values are missing or not numbers are skipped.
        /// </summary>
        public IList<Point> GetPoints()
        {
            List<Point> points = new List<Point>();
            IEnumerable source = ItemsSource;
            string xPath = XBindingPath;
            string yPath = YBindingPath;
            if (source == null || string.IsNullOrEmpty(xPath) || string.IsNullOrEmpty(yPath))
            {
                return points;
            }
            foreach (object item in source)
            {
                double x, y;
                if (TryGetValue(item, xPath, out x) && TryGetValue(item, yPath, out y))
                {
                    points.Add(new Point(x, y));
                }
            }
            return points;
        }

        /// <summary>Redraws the chart when the series is shown or hidden; its items are kept.</summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty)
            {
                SfChart.InvalidateOwner(this);
            }
        }

        private static bool TryGetValue(object item, string path, out double value)
        {
            value = double.NaN;
            if (item == null)
            {
                return false;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(path, false);
            if (property == null)
            {
                return false;
            }
            try
            {
                object raw = property.GetValue(item);
                if (raw == null || raw is DBNull)
                {
                    return false;
                }
                value = Convert.ToDouble(raw, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return false;
            }
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        private static void OnSeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfChart.InvalidateOwner(d);
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = (ChartSeries)d;
            INotifyCollectionChanged oldSource = e.OldValue as INotifyCollectionChanged;
            if (oldSource != null)
            {
                oldSource.CollectionChanged -= series.OnItemsChanged;
            }
            INotifyCollectionChanged newSource = e.NewValue as INotifyCollectionChanged;
            if (newSource != null)
            {
                newSource.CollectionChanged += series.OnItemsChanged;
            }
            SfChart.InvalidateOwner(series);
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SfChart.InvalidateOwner(this);
        }

        private static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeries series = (ChartSeries)d;
            // An axis shared by several series keeps its first logical parent.
            if (e.OldValue != null && series._ownedAxes.Contains(e.OldValue)
                && e.OldValue != series.XAxis && e.OldValue != series.YAxis)
            {
                series._ownedAxes.Remove(e.OldValue);
                series.RemoveLogicalChild(e.OldValue);
            }
            ChartAxis axis = e.NewValue as ChartAxis;
            if (axis != null && axis.Parent == null)
            {
                series._ownedAxes.Add(axis);
                series.AddLogicalChild(axis);
            }
            SfChart.InvalidateOwner(series);
        }
    }

    /// <summary>
    /// A series drawn as a plain line through its points in item order.
    /// </summary>
    public class FastLineSeries : ChartSeries
    {
    }
}
