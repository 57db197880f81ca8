// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Syncfusion.UI.Xaml.Charts
{
    /// <summary>
    /// The series of a chart.
    /// </summary>
    public class ChartSeriesCollection : ObservableCollection<ChartSeries>
    {
    }

    /// <summary>
    /// A plain stand-in chart: it holds its header, legend, axes and series (the series written as
    /// XAML content go to <see cref="Series"/>, and keep their points in their items source) and
    /// draws nothing of them. Series, axes, header and legend are logical children of the chart, so
    /// they take its DataContext and find its named elements.
    /// </summary>
    [ContentProperty("Series")]
    public class SfChart : Control
    {
        /// <summary>Identifies the <see cref="Header"/> property.</summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(SfChart), new PropertyMetadata(null, OnChildChanged));

        /// <summary>Identifies the <see cref="Legend"/> property.</summary>
        public static readonly DependencyProperty LegendProperty = DependencyProperty.Register(
            "Legend", typeof(object), typeof(SfChart), new PropertyMetadata(null, OnChildChanged));

        /// <summary>Identifies the <see cref="PrimaryAxis"/> property.</summary>
        public static readonly DependencyProperty PrimaryAxisProperty = DependencyProperty.Register(
            "PrimaryAxis", typeof(ChartAxis), typeof(SfChart), new PropertyMetadata(null, OnChildChanged));

        /// <summary>Identifies the <see cref="SecondaryAxis"/> property.</summary>
        public static readonly DependencyProperty SecondaryAxisProperty = DependencyProperty.Register(
            "SecondaryAxis", typeof(ChartAxis), typeof(SfChart), new PropertyMetadata(null, OnChildChanged));

        private readonly ChartSeriesCollection _series = new ChartSeriesCollection();

        /// <summary>Creates an empty chart.</summary>
        public SfChart()
        {
            _series.CollectionChanged += (s, e) =>
            {
                foreach (object series in e.OldItems ?? new object[0]) RemoveLogicalChild(series);
                foreach (object series in e.NewItems ?? new object[0]) AddLogicalChild(series);
            };
        }

        /// <summary>The header of the chart.</summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>The legend, normally a <see cref="ChartLegend"/>.</summary>
        public object Legend
        {
            get { return GetValue(LegendProperty); }
            set { SetValue(LegendProperty, value); }
        }

        /// <summary>Horizontal axis of the series that have no <see cref="ChartSeries.XAxis"/>.</summary>
        public ChartAxis PrimaryAxis
        {
            get { return (ChartAxis)GetValue(PrimaryAxisProperty); }
            set { SetValue(PrimaryAxisProperty, value); }
        }

        /// <summary>Vertical axis of the series that have no <see cref="ChartSeries.YAxis"/>.</summary>
        public ChartAxis SecondaryAxis
        {
            get { return (ChartAxis)GetValue(SecondaryAxisProperty); }
            set { SetValue(SecondaryAxisProperty, value); }
        }

        /// <summary>The series of the chart.</summary>
        public ChartSeriesCollection Series
        {
            get { return _series; }
        }

        /// <summary>
        /// Prints the chart through the standard print dialog; the placement arguments are taken
        /// as given and not applied.
        /// </summary>
        public void Print(HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, Thickness margin, bool landscape, bool fitToPage)
        {
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintVisual(this, "Chart");
            }
        }

        /// <inheritdoc />
        protected override IEnumerator LogicalChildren
        {
            get
            {
                List<object> children = new List<object> { Header, Legend, PrimaryAxis, SecondaryAxis };
                children.AddRange(_series);
                children.RemoveAll(C => !(C is DependencyObject));
                return children.GetEnumerator();
            }
        }

        private static void OnChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfChart chart = (SfChart)d;
            if (e.OldValue is DependencyObject)
            {
                chart.RemoveLogicalChild(e.OldValue);
            }
            if (e.NewValue is DependencyObject && LogicalTreeHelper.GetParent((DependencyObject)e.NewValue) == null)
            {
                chart.AddLogicalChild(e.NewValue);
            }
        }
    }
}
