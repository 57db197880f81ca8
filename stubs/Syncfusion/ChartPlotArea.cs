// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Syncfusion.UI.Xaml.Charts
{
    /// <summary>
    /// The drawing part of a <see cref="SfChart"/>: axes with labels and headers, grid lines,
    /// one line per visible series and, for an empty <see cref="ChartLegend"/>, a key of the series labels.
    /// </summary>
    internal sealed class ChartPlotArea : FrameworkElement
    {
        private const double VerticalBand = 58;
        private const double HorizontalBand = 38;

        private static readonly Brush[] Palette = CreatePalette();
        private static readonly Pen BorderPen = Freeze(new Pen(Brushes.Gray, 1));
        private static readonly Pen GridPen = Freeze(new Pen(new SolidColorBrush(Color.FromRgb(0xE0, 0xE0, 0xE0)), 1));

        private readonly SfChart _chart;

        internal ChartPlotArea(SfChart chart)
        {
            _chart = chart;
            ClipToBounds = true;
        }

        /// <summary>Draws again on the next frame (from any thread).</summary>
        internal void Refresh()
        {
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(Refresh));
                return;
            }
            InvalidateVisual();
        }

        private sealed class AxisInfo
        {
            public ChartAxis Axis;
            public bool Vertical;
            public double Min = double.PositiveInfinity;
            public double Max = double.NegativeInfinity;
            public double Low;
            public double High;
            public double Interval;
            public double BandStart;

            public bool Visible { get { return Axis == null || Axis.Visibility == Visibility.Visible; } }
            public bool Opposed { get { return Axis != null && Axis.OpposedPosition; } }
        }

        private sealed class SeriesInfo
        {
            public ChartSeries Series;
            public IList<Point> Points;
            public AxisInfo X;
            public AxisInfo Y;
            public Brush Brush;
        }

        protected override void OnRender(DrawingContext dc)
        {
            Size size = RenderSize;
            if (size.Width < 40 || size.Height < 40)
            {
                return;
            }

            List<AxisInfo> axes = new List<AxisInfo>();
            GetAxis(axes, _chart.PrimaryAxis, false);
            GetAxis(axes, _chart.SecondaryAxis, true);
            List<SeriesInfo> lines = new List<SeriesInfo>();
            for (int i = 0; i < _chart.Series.Count; i++)
            {
                ChartSeries series = _chart.Series[i];
                if (series == null || series.Visibility != Visibility.Visible)
                {
                    continue;
                }
                SeriesInfo line = new SeriesInfo
                {
                    Series = series,
                    Points = series.GetPoints(),
                    X = GetAxis(axes, series.XAxis ?? _chart.PrimaryAxis, false),
                    Y = GetAxis(axes, series.YAxis ?? _chart.SecondaryAxis, true),
                    Brush = Palette[i % Palette.Length]
                };
                foreach (Point p in line.Points)
                {
                    line.X.Min = Math.Min(line.X.Min, p.X);
                    line.X.Max = Math.Max(line.X.Max, p.X);
                    line.Y.Min = Math.Min(line.Y.Min, p.Y);
                    line.Y.Max = Math.Max(line.Y.Max, p.Y);
                }
                lines.Add(line);
            }

            // Axis bands around the plot: left, right, bottom, top.
            double left = 0, right = 0, bottom = 0, top = 0;
            foreach (AxisInfo axis in axes)
            {
                ComputeRange(axis);
                if (!axis.Visible)
                {
                    continue;
                }
                if (axis.Vertical && !axis.Opposed) { axis.BandStart = left; left += VerticalBand; }
                else if (axis.Vertical) { axis.BandStart = right; right += VerticalBand; }
                else if (!axis.Opposed) { axis.BandStart = bottom; bottom += HorizontalBand; }
                else { axis.BandStart = top; top += HorizontalBand; }
            }
            left = Math.Max(left, 8);
            right = Math.Max(right, 8);
            top = Math.Max(top, 8);
            Rect plot = new Rect(left, top, Math.Max(1, size.Width - left - right), Math.Max(1, size.Height - top - bottom));

            foreach (AxisInfo axis in axes)
            {
                if (axis.Axis == null || axis.Axis.ShowGridLines)
                {
                    foreach (double value in Ticks(axis))
                    {
                        if (axis.Vertical)
                        {
                            double y = MapY(axis, value, plot);
                            dc.DrawLine(GridPen, new Point(plot.Left, y), new Point(plot.Right, y));
                        }
                        else
                        {
                            double x = MapX(axis, value, plot);
                            dc.DrawLine(GridPen, new Point(x, plot.Top), new Point(x, plot.Bottom));
                        }
                    }
                }
            }

            dc.PushClip(new RectangleGeometry(plot));
            foreach (SeriesInfo line in lines)
            {
                if (line.Points.Count == 0)
                {
                    continue;
                }
                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext ctx = geometry.Open())
                {
                    Point first = new Point(MapX(line.X, line.Points[0].X, plot), MapY(line.Y, line.Points[0].Y, plot));
                    ctx.BeginFigure(first, false, false);
                    for (int i = 1; i < line.Points.Count; i++)
                    {
                        ctx.LineTo(new Point(MapX(line.X, line.Points[i].X, plot), MapY(line.Y, line.Points[i].Y, plot)), true, false);
                    }
                }
                geometry.Freeze();
                dc.DrawGeometry(null, new Pen(line.Brush, 1.5), geometry);
                if (line.Points.Count == 1)
                {
                    dc.DrawEllipse(line.Brush, null, new Point(MapX(line.X, line.Points[0].X, plot), MapY(line.Y, line.Points[0].Y, plot)), 2, 2);
                }
            }
            dc.Pop();
            dc.DrawRectangle(null, BorderPen, plot);

            foreach (AxisInfo axis in axes)
            {
                if (axis.Visible)
                {
                    DrawAxis(dc, axis, plot);
                }
            }

            ChartLegend legend = _chart.Legend as ChartLegend;
            if (legend != null && legend.Content == null && legend.Visibility == Visibility.Visible)
            {
                DrawKey(dc, lines, plot);
            }
        }

        private static AxisInfo GetAxis(List<AxisInfo> axes, ChartAxis axis, bool vertical)
        {
            foreach (AxisInfo info in axes)
            {
                if (info.Axis == axis && info.Vertical == vertical)
                {
                    return info;
                }
            }
            AxisInfo created = new AxisInfo { Axis = axis, Vertical = vertical };
            axes.Add(created);
            return created;
        }

        private static void ComputeRange(AxisInfo axis)
        {
            double low = axis.Min, high = axis.Max;
            if (low > high)
            {
                low = 0;
                high = 10;
            }
            if (high - low < 1e-12)
            {
                low -= 1;
                high += 1;
            }
            NumericalAxis numerical = axis.Axis as NumericalAxis;
            double interval = numerical != null && numerical.Interval > 0 ? numerical.Interval : NiceInterval((high - low) / 5);
            NumericalPadding padding = numerical != null ? numerical.RangePadding : NumericalPadding.Auto;
            if (padding != NumericalPadding.None)
            {
                low = Math.Floor(low / interval + 1e-9) * interval;
                high = Math.Ceiling(high / interval - 1e-9) * interval;
                if (high <= low)
                {
                    high = low + interval;
                }
            }
            if (padding == NumericalPadding.Additional)
            {
                low -= interval;
                high += interval;
            }
            // Too many labels for the room: labels are spaced further apart, the range stays.
            if ((high - low) / interval > 20)
            {
                interval = NiceInterval((high - low) / 5);
            }
            axis.Low = low;
            axis.High = high;
            axis.Interval = interval;
        }

        private static double NiceInterval(double raw)
        {
            if (!(raw > 0) || double.IsInfinity(raw))
            {
                return 1;
            }
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double fraction = raw / magnitude;
            double nice = fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10;
            return nice * magnitude;
        }

        private static IEnumerable<double> Ticks(AxisInfo axis)
        {
            double first = Math.Ceiling(axis.Low / axis.Interval - 1e-9) * axis.Interval;
            for (int k = 0; k <= 100; k++)
            {
                double value = first + k * axis.Interval;
                if (value > axis.High + axis.Interval * 1e-9)
                {
                    yield break;
                }
                yield return Math.Abs(value) < axis.Interval * 1e-9 ? 0 : value;
            }
        }

        private static double MapX(AxisInfo axis, double value, Rect plot)
        {
            return plot.Left + (value - axis.Low) / (axis.High - axis.Low) * plot.Width;
        }

        private static double MapY(AxisInfo axis, double value, Rect plot)
        {
            return plot.Bottom - (value - axis.Low) / (axis.High - axis.Low) * plot.Height;
        }

        private void DrawAxis(DrawingContext dc, AxisInfo axis, Rect plot)
        {
            string header = axis.Axis != null && axis.Axis.Header != null ? axis.Axis.Header.ToString() : null;
            if (axis.Vertical)
            {
                double edge = axis.Opposed ? plot.Right + axis.BandStart : plot.Left - axis.BandStart;
                double sign = axis.Opposed ? 1 : -1;
                dc.DrawLine(BorderPen, new Point(edge, plot.Top), new Point(edge, plot.Bottom));
                foreach (double value in Ticks(axis))
                {
                    double y = MapY(axis, value, plot);
                    dc.DrawLine(BorderPen, new Point(edge, y), new Point(edge + sign * 4, y));
                    FormattedText text = Text(Label(value), Brushes.Black);
                    double x = axis.Opposed ? edge + 6 : edge - 6 - text.Width;
                    dc.DrawText(text, new Point(x, y - text.Height / 2));
                }
                if (!string.IsNullOrEmpty(header))
                {
                    FormattedText text = Text(header, _chart.Foreground);
                    double cx = edge + sign * (VerticalBand - text.Height / 2 - 2);
                    double cy = plot.Top + plot.Height / 2;
                    dc.PushTransform(new RotateTransform(-90, cx, cy));
                    dc.DrawText(text, new Point(cx - text.Width / 2, cy - text.Height / 2));
                    dc.Pop();
                }
            }
            else
            {
                double edge = axis.Opposed ? plot.Top - axis.BandStart : plot.Bottom + axis.BandStart;
                double sign = axis.Opposed ? -1 : 1;
                dc.DrawLine(BorderPen, new Point(plot.Left, edge), new Point(plot.Right, edge));
                foreach (double value in Ticks(axis))
                {
                    double x = MapX(axis, value, plot);
                    dc.DrawLine(BorderPen, new Point(x, edge), new Point(x, edge + sign * 4));
                    FormattedText text = Text(Label(value), Brushes.Black);
                    double y = axis.Opposed ? edge - 5 - text.Height : edge + 5;
                    dc.DrawText(text, new Point(x - text.Width / 2, y));
                }
                if (!string.IsNullOrEmpty(header))
                {
                    FormattedText text = Text(header, _chart.Foreground);
                    double y = axis.Opposed ? edge - HorizontalBand + 1 : edge + HorizontalBand - text.Height - 1;
                    dc.DrawText(text, new Point(plot.Left + (plot.Width - text.Width) / 2, y));
                }
            }
        }

        private void DrawKey(DrawingContext dc, List<SeriesInfo> lines, Rect plot)
        {
            double y = plot.Top + 4;
            foreach (SeriesInfo line in lines)
            {
                if (string.IsNullOrEmpty(line.Series.Label))
                {
                    continue;
                }
                FormattedText text = Text(line.Series.Label, _chart.Foreground);
                dc.DrawRectangle(line.Brush, null, new Rect(plot.Left + 6, y + text.Height / 2 - 1.5, 14, 3));
                dc.DrawText(text, new Point(plot.Left + 24, y));
                y += text.Height;
            }
        }

        private static string Label(double value)
        {
            return value.ToString("G6", CultureInfo.CurrentCulture);
        }

        private FormattedText Text(string text, Brush brush)
        {
            Typeface typeface = new Typeface(_chart.FontFamily, _chart.FontStyle, FontWeights.Normal, _chart.FontStretch);
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            return new FormattedText(text ?? string.Empty, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                typeface, Math.Max(6, _chart.FontSize - 1), brush ?? Brushes.Black, pixelsPerDip);
        }

        private static Brush[] CreatePalette()
        {
            Color[] colors =
            {
                Colors.RoyalBlue, Colors.OrangeRed, Colors.ForestGreen, Colors.DarkViolet,
                Colors.DarkGoldenrod, Colors.DeepPink, Colors.Teal, Colors.SaddleBrown
            };
            Brush[] brushes = new Brush[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                SolidColorBrush brush = new SolidColorBrush(colors[i]);
                brush.Freeze();
                brushes[i] = brush;
            }
            return brushes;
        }

        private static Pen Freeze(Pen pen)
        {
            pen.Freeze();
            return pen;
        }
    }
}
