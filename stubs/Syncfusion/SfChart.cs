// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Syncfusion.UI.Xaml.Charts
{
    /// <summary>
    /// The series of a chart; the chart follows every change.
    /// </summary>
    public class ChartSeriesCollection : ObservableCollection<ChartSeries>
    {
    }

    /// <summary>
    /// A plain two-dimensional chart: a header on top, an optional legend on one side and a plot
    /// in which every visible series is drawn as a line against its axes. The series written as
    /// XAML content go to <see cref="Series"/>. Series, axes, header and legend are logical
    /// children of the chart, so they take its DataContext.
    /// </summary>
    [ContentProperty("Series")]
    public class SfChart : Control
    {
        /// <summary>Identifies the <see cref="Header"/> property.</summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(SfChart), new PropertyMetadata(null, OnHeaderChanged));

        /// <summary>Identifies the <see cref="Legend"/> property.</summary>
        public static readonly DependencyProperty LegendProperty = DependencyProperty.Register(
            "Legend", typeof(object), typeof(SfChart), new PropertyMetadata(null, OnLegendChanged));

        /// <summary>Identifies the <see cref="PrimaryAxis"/> property.</summary>
        public static readonly DependencyProperty PrimaryAxisProperty = DependencyProperty.Register(
            "PrimaryAxis", typeof(ChartAxis), typeof(SfChart), new PropertyMetadata(null, OnAxisChanged));

        /// <summary>Identifies the <see cref="SecondaryAxis"/> property.</summary>
        public static readonly DependencyProperty SecondaryAxisProperty = DependencyProperty.Register(
            "SecondaryAxis", typeof(ChartAxis), typeof(SfChart), new PropertyMetadata(null, OnAxisChanged));

        private readonly ChartSeriesCollection _series = new ChartSeriesCollection();
        private readonly List<ChartSeries> _seriesChildren = new List<ChartSeries>();
        private readonly List<object> _ownedAxes = new List<object>();
        private readonly ChartPlotArea _plot;
        private UIElement _headerElement;
        private UIElement _legendElement;

        static SfChart()
        {
            // No theme style: the chart lays out and draws its own children.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SfChart), new FrameworkPropertyMetadata(typeof(SfChart)));
            BackgroundProperty.OverrideMetadata(typeof(SfChart), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        /// <summary>Creates an empty chart.</summary>
        public SfChart()
        {
            _plot = new ChartPlotArea(this);
            AddVisualChild(_plot);
            _series.CollectionChanged += (s, e) => SyncSeries();
        }

        /// <summary>Shown above the plot: an element as it is, any other object as text.</summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>The legend, normally a <see cref="ChartLegend"/>; an empty <see cref="ChartLegend"/> lists the series labels.</summary>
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

        /// <summary>The series, drawn in this order.</summary>
        public ChartSeriesCollection Series
        {
            get { return _series; }
        }

        /// <summary>
        /// Prints the chart as it is shown, on one page, through the standard print dialog (nothing
        /// is printed when the dialog is cancelled or the chart has not been laid out).
        /// </summary>
        /// <param name="horizontalAlignment">Place of the chart across the page.</param>
        /// <param name="verticalAlignment">Place of the chart down the page.</param>
        /// <param name="margin">Space kept free at the page edges, in device-independent units.</param>
        /// <param name="landscape">True prints in landscape orientation.</param>
        /// <param name="fitToPage">True scales the chart to fill the page; false only shrinks a chart larger than the page.</param>
        public void Print(HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, Thickness margin, bool landscape, bool fitToPage)
        {
            Size size = RenderSize;
            if (size.Width <= 0 || size.Height <= 0)
            {
                return;
            }
            PrintDialog dialog = new PrintDialog();
            dialog.PrintTicket.PageOrientation = landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            double areaWidth = Math.Max(1, dialog.PrintableAreaWidth - margin.Left - margin.Right);
            double areaHeight = Math.Max(1, dialog.PrintableAreaHeight - margin.Top - margin.Bottom);
            double scale = Math.Min(areaWidth / size.Width, areaHeight / size.Height);
            if (!fitToPage)
            {
                scale = Math.Min(1, scale);
            }
            double width = size.Width * scale;
            double height = size.Height * scale;
            double x = margin.Left + Offset(areaWidth - width, horizontalAlignment == HorizontalAlignment.Left, horizontalAlignment == HorizontalAlignment.Right);
            double y = margin.Top + Offset(areaHeight - height, verticalAlignment == VerticalAlignment.Top, verticalAlignment == VerticalAlignment.Bottom);

            DrawingVisual page = new DrawingVisual();
            using (DrawingContext dc = page.RenderOpen())
            {
                dc.DrawRectangle(new VisualBrush(this) { Stretch = Stretch.Fill }, null, new Rect(x, y, width, height));
            }
            dialog.PrintVisual(page, "Chart");
        }

        private static double Offset(double free, bool start, bool end)
        {
            return start ? 0 : end ? free : free / 2;
        }

        /// <summary>Asks the chart that (logically) holds this series or axis to draw its plot again.</summary>
        internal static void InvalidateOwner(DependencyObject element)
        {
            for (DependencyObject d = element; d != null; d = LogicalTreeHelper.GetParent(d))
            {
                SfChart chart = d as SfChart;
                if (chart != null)
                {
                    chart._plot.Refresh();
                    return;
                }
            }
        }

        /// <inheritdoc />
        protected override int VisualChildrenCount
        {
            get { return 1 + (_headerElement != null ? 1 : 0) + (_legendElement != null ? 1 : 0); }
        }

        /// <inheritdoc />
        protected override Visual GetVisualChild(int index)
        {
            if (index == 0)
            {
                return _plot;
            }
            if (index == 1 && _headerElement != null)
            {
                return _headerElement;
            }
            if (_legendElement != null && index == VisualChildrenCount - 1)
            {
                return _legendElement;
            }
            throw new ArgumentOutOfRangeException("index");
        }

        /// <inheritdoc />
        protected override IEnumerator LogicalChildren
        {
            get
            {
                List<object> children = new List<object>();
                if (Header is UIElement)
                {
                    children.Add(Header);
                }
                if (_legendElement != null)
                {
                    children.Add(_legendElement);
                }
                children.AddRange(_ownedAxes);
                children.AddRange(_seriesChildren);
                return children.GetEnumerator();
            }
        }

        /// <inheritdoc />
        protected override Size MeasureOverride(Size constraint)
        {
            Size rest = constraint;
            double width = 0, height = 0;
            if (_headerElement != null)
            {
                _headerElement.Measure(rest);
                height += _headerElement.DesiredSize.Height;
                width = _headerElement.DesiredSize.Width;
                rest.Height = Math.Max(0, rest.Height - _headerElement.DesiredSize.Height);
            }
            if (_legendElement != null)
            {
                _legendElement.Measure(rest);
                Size legend = _legendElement.DesiredSize;
                if (IsLegendVertical())
                {
                    rest.Width = Math.Max(0, rest.Width - legend.Width);
                    width = Math.Max(width, legend.Width);
                }
                else
                {
                    rest.Height = Math.Max(0, rest.Height - legend.Height);
                    height += legend.Height;
                }
            }
            _plot.Measure(rest);
            // A chart wants a plain 400 x 300 plot when it is given infinite room.
            double plotWidth = double.IsInfinity(rest.Width) ? 400 : rest.Width;
            double plotHeight = double.IsInfinity(rest.Height) ? 300 : rest.Height;
            return new Size(Math.Max(width, plotWidth), height + plotHeight);
        }

        /// <inheritdoc />
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            Rect rest = new Rect(arrangeSize);
            if (_headerElement != null)
            {
                double h = Math.Min(rest.Height, _headerElement.DesiredSize.Height);
                _headerElement.Arrange(new Rect(rest.X, rest.Y, rest.Width, h));
                rest = new Rect(rest.X, rest.Y + h, rest.Width, Math.Max(0, rest.Height - h));
            }
            if (_legendElement != null)
            {
                Size legend = _legendElement.DesiredSize;
                ChartDock dock = GetLegendDock();
                if (dock == ChartDock.Left || dock == ChartDock.Right)
                {
                    double w = Math.Min(rest.Width, legend.Width);
                    double x = dock == ChartDock.Left ? rest.X : rest.Right - w;
                    _legendElement.Arrange(new Rect(x, rest.Y, w, rest.Height));
                    rest = new Rect(dock == ChartDock.Left ? rest.X + w : rest.X, rest.Y, Math.Max(0, rest.Width - w), rest.Height);
                }
                else
                {
                    double h = Math.Min(rest.Height, legend.Height);
                    double y = dock == ChartDock.Top ? rest.Y : rest.Bottom - h;
                    _legendElement.Arrange(new Rect(rest.X, y, rest.Width, h));
                    rest = new Rect(rest.X, dock == ChartDock.Top ? rest.Y + h : rest.Y, rest.Width, Math.Max(0, rest.Height - h));
                }
            }
            _plot.Arrange(rest);
            return arrangeSize;
        }

        /// <inheritdoc />
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Background != null)
            {
                drawingContext.DrawRectangle(Background, null, new Rect(RenderSize));
            }
        }

        private ChartDock GetLegendDock()
        {
            ChartLegend legend = _legendElement as ChartLegend;
            return legend != null ? legend.DockPosition : ChartDock.Top;
        }

        private bool IsLegendVertical()
        {
            ChartDock dock = GetLegendDock();
            return dock == ChartDock.Left || dock == ChartDock.Right;
        }

        private void SyncSeries()
        {
            foreach (ChartSeries old in _seriesChildren.ToArray())
            {
                if (!_series.Contains(old))
                {
                    _seriesChildren.Remove(old);
                    RemoveLogicalChild(old);
                }
            }
            foreach (ChartSeries series in _series)
            {
                if (series != null && !_seriesChildren.Contains(series))
                {
                    _seriesChildren.Add(series);
                    AddLogicalChild(series);
                }
            }
            _plot.Refresh();
        }

        private static void OnHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfChart chart = (SfChart)d;
            if (chart._headerElement != null)
            {
                chart.RemoveVisualChild(chart._headerElement);
                if (e.OldValue is UIElement)
                {
                    chart.RemoveLogicalChild(e.OldValue);
                }
                chart._headerElement = null;
            }
            UIElement element = e.NewValue as UIElement;
            if (element != null)
            {
                chart.AddLogicalChild(element);
            }
            else if (e.NewValue != null)
            {
                element = new TextBlock { Text = e.NewValue.ToString(), FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center };
            }
            if (element != null)
            {
                chart._headerElement = element;
                chart.AddVisualChild(element);
            }
            chart.InvalidateMeasure();
        }

        private static void OnLegendChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfChart chart = (SfChart)d;
            if (chart._legendElement != null)
            {
                chart.RemoveVisualChild(chart._legendElement);
                chart.RemoveLogicalChild(chart._legendElement);
                chart._legendElement = null;
            }
            UIElement element = e.NewValue as UIElement;
            if (element != null)
            {
                chart._legendElement = element;
                chart.AddLogicalChild(element);
                chart.AddVisualChild(element);
            }
            chart.InvalidateMeasure();
            chart._plot.Refresh();
        }

        private static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SfChart chart = (SfChart)d;
            if (e.OldValue != null && chart._ownedAxes.Contains(e.OldValue)
                && e.OldValue != chart.PrimaryAxis && e.OldValue != chart.SecondaryAxis)
            {
                chart._ownedAxes.Remove(e.OldValue);
                chart.RemoveLogicalChild(e.OldValue);
            }
            ChartAxis axis = e.NewValue as ChartAxis;
            if (axis != null && axis.Parent == null)
            {
                chart._ownedAxes.Add(axis);
                chart.AddLogicalChild(axis);
            }
            chart._plot.Refresh();
        }
    }
}
