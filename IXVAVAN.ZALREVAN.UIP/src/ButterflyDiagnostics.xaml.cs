/*
 * Draws a butterfly diagnostic chart on a 200 by 300 frame. Four values (left and right, up and
 * down) become pixel offsets from the horizontal midline. Two diagonals join left-up to right-down
 * and left-down to right-up, and the crossed area between them is filled blue. The triangle
 * between the crossing point and the midline is filled red when the crossing lies above the
 * midline and green otherwise. DrawRectangle runs the whole pipeline: it scales the values so the
 * largest reaches half the height, then DrawMain builds the shapes, each step reading points the
 * previous one stored in fields. The file also adds a JPEG screenshot extension for any UIElement.
 */
namespace IXVAVAN.ZALREVAN.UIP
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Shapes;
    using SOLRELIO.Client;
    using SOLRELIO.UI;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for ButterflyDiagnostics.xaml
    /// </summary>
    public partial class ButterflyDiagnostics : System.Windows.Controls.UserControl, IControl, IDisposable, SOLRELIO.UI.IContainerControl, SOLRELIO.Controls.IControlEx
    {
        /// <summary>
        /// Frame of the chart; its size and canvas position are the reference for every computed
        /// point.
        /// </summary>
        private Rectangle _ValveFrictionRect;
        private System.Windows.Controls.Canvas _Canvas;
        /// <summary>
        /// Ends of the two diagonals in canvas coordinates, where Y grows downward;
        /// DrawButterflyLines sets them and the intersection and fill steps read them.
        /// </summary>
        private Point _PointBtrFlyRightUp;
        private Point _PointBtrFlyLeftUp;
        private Point _PointBtrFlyArchiveLeftDown;
        private Point _PointBtrFlyArchiveRightDown;

        /// <summary>
        /// Where the diagonals cross and where each diagonal meets the midline; these three points
        /// are the corners of the colored triangle.
        /// </summary>
        private Point _PtInterSectionofBtrflyLines;
        private Point _PtIntSectionMidlineandLine1, _PtIntSectionMidlineandLine2;
        public bool _Enabled;
        public bool _Visible;
        private SOLRELIO.UI.IDPIContainer _Container;
        private SOLRELIO.UI.ControlCollection _ControlList;
        private SOLRELIO.Common.ControlDefinition _Definition;
        private SOLRELIO.UI.IWidgetController _Controller;
        private SOLRELIO.UI.IWizardContainer _WizardContainer;
        /// <summary>
        /// Raw values as set through the public properties.
        /// </summary>
        private double _LeftUPValueTemp = 0;
        private double _RightUpValueTemp = 0;
        private double _LeftDownValueTemp = 0;
        private double _RightDownValueTemp = 0;
        /// <summary>
        /// The raw values scaled to pixels by CalculateProportion; the points are positioned from
        /// these, not from the raw ones.
        /// </summary>
        private double _LeftUPValue = 0;
        private double _RightUpValue = 0;
        private double _LeftDownValue = 0;
        private double _RightDownValue = 0;
        /// <summary>
        /// Triangle colors, chosen by whether the crossing point lies above or below the midline.
        /// </summary>
        private System.Windows.Media.Color _ColorBelowMidLine = Colors.Green;
        private System.Windows.Media.Color _ColorAboveMidLine = Colors.Red;
        private System.Windows.Media.Color _ColorButterflyArea = Colors.Blue;

        #region Constructor
        public ButterflyDiagnostics()
        {
            InitializeComponent();
            // The first drawing uses all-zero values. Setting the value properties later does not
            // redraw, so DrawRectangle must be called again to show them.
            DrawRectangle();
        }
        #endregion
        #region Public Methods

        public SOLRELIO.UI.IDPIContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }


        public SOLRELIO.UI.ControlCollection ControlList
        {
            get { return _ControlList; }
            set { _ControlList = value; }
        }


        public SOLRELIO.Common.ControlDefinition Definition
        {
            get { return _Definition; }
            set { _Definition = value; }
        }


        public SOLRELIO.UI.IWidgetController Controller
        {
            get { return _Controller; }
            set { _Controller = value; }
        }

        public SOLRELIO.UI.IWizardContainer WizardContainer
        {
            get { return _WizardContainer; }
            set { _WizardContainer = value; }
        }
        private SOLRELIO.Network.IDevice _Device = null;

        public SOLRELIO.Network.IDevice Device
        {
            get { return _Device; }
            set { _Device = value; }
        }

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                // Writes from other threads are marshalled to the control's dispatcher with a
                // blocking Invoke.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() => { _Enabled = value; }));
                }
                else
                {
                    _Enabled = value;
                }
            }

        }

        /// <summary>
        /// returns <see cref="_Visible"/>
        /// </summary>
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // The field changes at once on the calling thread, while Visibility is updated on
                // the UI thread; false collapses the control so it takes no layout space.
                _Visible = value;
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        Visibility = value ?
                            Visibility.Visible :
                            Visibility.Collapsed;
                    }));
                }
                else
                {
                    Visibility = value ?
                        Visibility.Visible :
                        Visibility.Collapsed;
                }
            }
        }

        private bool _EnableCloseWidget = false;

        public bool EnableCloseWidget
        {
            get { return _EnableCloseWidget; }
            set { _EnableCloseWidget = value; }
        }

        public bool IsDirty
        {
            get
            {
                // Always reports unsaved changes.
                return true;
            }
        }

        /// <summary>
        /// Stores the raw value only; nothing is redrawn until DrawRectangle runs.
        /// </summary>
        public double LeftUpValue
        {
            get { return _LeftUPValueTemp; }
            set { _LeftUPValueTemp = value; }
        }

        public double RightUpValue
        {
            get { return _RightUpValueTemp; }
            set { _RightUpValueTemp = value; }
        }

        public double LeftDownValue
        {
            get { return _LeftDownValueTemp; }
            set { _LeftDownValueTemp = value; }
        }

        public double RightDownValue
        {
            get { return _RightDownValueTemp; }
            set { _RightDownValueTemp = value; }
        }

        private void ApplyLabels()
        {
             

        }


            public void DrawRectangle()
        {
             
            // Each call builds a fresh canvas and replaces the content, so repeated calls redraw
            // from scratch instead of stacking shapes.
            _Canvas = new System.Windows.Controls.Canvas();

            _ValveFrictionRect = new Rectangle();
            _ValveFrictionRect.Width = 200;
            _ValveFrictionRect.Height = 300;
            _ValveFrictionRect.Stroke = new SolidColorBrush(Colors.Black);
            _ValveFrictionRect.StrokeThickness = 1;
            Canvas.SetTop(_ValveFrictionRect, 0);
            Canvas.SetLeft(_ValveFrictionRect, 0);
            double[] dArr = new double[] { _LeftUPValueTemp, _RightUpValueTemp, _LeftDownValueTemp, _RightDownValueTemp };
            double maxVal = GetMaxVal(dArr);
            CalculateProportion(maxVal);
            // Scaling must come before DrawMain, which reads the scaled fields.
            DrawMain();

            // The frame is added last, so it draws on top of the fills.
            _Canvas.Children.Add(_ValveFrictionRect);
            btrContent.Content = _Canvas;
        }

        private void DrawMain()
        {
            // Order matters: the lines store the end points, the fill uses them, the intersection
            // step derives the crossing points from them, and the triangle uses those.
            DrawButterflyLines();
            FillButterflyAreaColors();
            PointOfIntersectionOfTwoLines();
            FillInterSectionColor();
        }

        private void FillInterSectionColor()
        {
            // The midline Y is half the frame height plus its top: 150 for the 300-pixel frame at
            // top 0.
            double height = (float)_ValveFrictionRect.Height / 2.0f;
            double fMidLineY = height + Canvas.GetTop(_ValveFrictionRect);

            System.Windows.Media.PointCollection polygonPoints = new System.Windows.Media.PointCollection();
            polygonPoints.Add(_PtIntSectionMidlineandLine1);
            polygonPoints.Add(_PtInterSectionofBtrflyLines);
            polygonPoints.Add(_PtIntSectionMidlineandLine2);

            Polygon polygon = new Polygon();
            // A smaller Y is higher on screen, so a crossing above the midline gets red; a
            // crossing exactly on the midline gets green.
            SolidColorBrush brush = _PtInterSectionofBtrflyLines.Y < fMidLineY ? new SolidColorBrush(_ColorAboveMidLine) : new SolidColorBrush(_ColorBelowMidLine);
            if (null != brush)
                polygon.Fill = brush;

            polygon.Points = polygonPoints;
            _Canvas.Children.Add(polygon);
        }

        private void PointOfIntersectionOfTwoLines()
        {

            //Formula for a Straight Line is expressed in 
            //Y=mX+K
            // m is tangent i.e.change in Y /change in X
            // K is Y - intercept when X is 0

            // Straight Line 1 get the Value of K
            // Slope of Line is m
            double Slope1 = (float)(_PointBtrFlyArchiveRightDown.Y - _PointBtrFlyLeftUp.Y) / (_PointBtrFlyArchiveRightDown.X - _PointBtrFlyLeftUp.X);

            // Slope1 - With Respect to X get the Y INtercept = Y-K
            double fYIntercept1 = -(Slope1 * _PointBtrFlyLeftUp.X) + _PointBtrFlyLeftUp.Y;

            double Slope2 = (float)(_PointBtrFlyRightUp.Y - _PointBtrFlyArchiveLeftDown.Y) / (_PointBtrFlyRightUp.X - _PointBtrFlyArchiveLeftDown.X);

            // Slope2 - With Respect to X get the Y INtercept = Y-K
            double fYIntercept2 = -Slope2 * _PointBtrFlyArchiveLeftDown.X + _PointBtrFlyArchiveLeftDown.Y;

            //Equating both 1st and 2nd Straight Lines
            // Y=mx+k
            // => (m2*Y-K2)/m2 = (m1*Y-K1)/m1
            // => (y-K2)/m2=(y-K1)/m1
            // BY Cross multiplying
            //=> (m1*y-m1*K2)=(m2*Y-m2*K1)
            double x = (fYIntercept2 - fYIntercept1) / (Slope1 - Slope2);
            // Setting m1*x + k1 equal to m2*x + k2 gives this x. Double division does not throw,
            // so equal slopes, as with all four values zero, give NaN or infinity here and in the
            // midline points.
            double y = Slope1 * x + fYIntercept1;

            double height = (float)_ValveFrictionRect.Height / 2.0f;
            double offset = 0;
            double fMidLineY = height + Canvas.GetTop(_ValveFrictionRect);

            // Solves y = midline on each line; offset is zero, so the divisor is just the slope,
            // and the Y computed back equals the midline up to rounding.
            double midLineFirstXCoordinate = (fMidLineY - fYIntercept1) / (Slope1 - offset);
            double midLineFirstYCoordinate = Slope1 * midLineFirstXCoordinate + fYIntercept1;

            double midLineSecondXCoordinate = (fMidLineY - fYIntercept2) / (Slope2 - offset);
            double midLineSecondYCoordinate = Slope2 * midLineSecondXCoordinate + fYIntercept2;

            // Coordinates pass through float before being stored, which rounds them to single
            // precision.
            _PtInterSectionofBtrflyLines = new Point((float)x, (float)y);
            _PtIntSectionMidlineandLine1 = new Point((float)midLineFirstXCoordinate, (float)midLineFirstYCoordinate);
            _PtIntSectionMidlineandLine2 = new Point((float)midLineSecondXCoordinate, (float)midLineSecondYCoordinate);

        }

        /// <summary>
        /// Vertices run left-up, left-down, right-up, right-down, so the outline crosses itself
        /// where the diagonals meet. The polygon therefore renders as two triangles, one on each
        /// side of the crossing.
        /// </summary>
        private void FillButterflyAreaColors()
        {
            System.Windows.Media.PointCollection polygonPoints = new System.Windows.Media.PointCollection();
            polygonPoints.Add(_PointBtrFlyLeftUp);
            polygonPoints.Add(_PointBtrFlyArchiveLeftDown);
            polygonPoints.Add(_PointBtrFlyRightUp);
            polygonPoints.Add(_PointBtrFlyArchiveRightDown);
            Polygon polygon = new Polygon();
            polygon.Points = polygonPoints;
            polygon.Fill = new SolidColorBrush(Colors.Blue);
            _Canvas.Children.Add(polygon);
        }

        private void DrawButterflyLines()
        {
            //Horizontal Center Line
            float fMidHeight = (float)_ValveFrictionRect.Height / 2.0f;

            // Midline: X1 is the frame width and X2 defaults to 0, and Canvas.SetTop moves the
            // line down to half the height.
            Line middleLine = new Line();
            middleLine.Stroke = new System.Windows.Media.SolidColorBrush(Colors.Black);
            middleLine.StrokeThickness = 1;
            middleLine.Height = 1;
            middleLine.X1 = _ValveFrictionRect.Width;

            Canvas.SetTop(middleLine, fMidHeight);
            _Canvas.Children.Add(middleLine);

            //Left Up Line
            float fLeftUpY = ((float)(Canvas.GetTop(_ValveFrictionRect))) + fMidHeight - (float)_LeftUPValue;
            // Up values are subtracted from the midline Y because canvas Y grows downward; left
            // points sit on the frame's left edge.
            _PointBtrFlyLeftUp = new Point((float)Canvas.GetLeft(_ValveFrictionRect), fLeftUpY);

            //Right Down Line
            float fRectangleRight = (float)(Canvas.GetLeft(_ValveFrictionRect) + _ValveFrictionRect.Width);
            float fMidHeightWithTop = (float)(fMidHeight + Canvas.GetTop(_ValveFrictionRect));

            // Down values are added to the midline Y; right points sit on the frame's right edge,
            // at left plus width.
            float fArchieveRightDownY = fMidHeightWithTop + (float)_RightDownValue;
            _PointBtrFlyArchiveRightDown = new Point(fRectangleRight, fArchieveRightDownY);
            // First diagonal, from left-up to right-down.
            Line rightDownArchieveLine = new Line();
            rightDownArchieveLine.Stroke = new System.Windows.Media.SolidColorBrush(Colors.Black);
            rightDownArchieveLine.StrokeThickness = 1;
            rightDownArchieveLine.X1 = _PointBtrFlyLeftUp.X;
            rightDownArchieveLine.Y1 = _PointBtrFlyLeftUp.Y;
            rightDownArchieveLine.X2 = _PointBtrFlyArchiveRightDown.X;
            rightDownArchieveLine.Y2 = _PointBtrFlyArchiveRightDown.Y;
            _Canvas.Children.Add(rightDownArchieveLine);

            //LeftDown
            float fLeftDownY = (float)Canvas.GetTop(_ValveFrictionRect) + fMidHeight + (float)_LeftDownValue;
            _PointBtrFlyArchiveLeftDown = new Point((float)Canvas.GetLeft(_ValveFrictionRect), fLeftDownY);

            //Right UP
            float fRightUpY = (float)Canvas.GetTop(_ValveFrictionRect) + fMidHeight - (float)_RightUpValue;
            _PointBtrFlyRightUp = new Point(fRectangleRight, fRightUpY);

            // Second diagonal, from left-down to right-up.
            Line leftDownArchiveLine = new Line();
            leftDownArchiveLine.Stroke = new System.Windows.Media.SolidColorBrush(Colors.Black);
            leftDownArchiveLine.StrokeThickness = 1;
            leftDownArchiveLine.X1 = _PointBtrFlyArchiveLeftDown.X;
            leftDownArchiveLine.Y1 = _PointBtrFlyArchiveLeftDown.Y;
            leftDownArchiveLine.X2 = _PointBtrFlyRightUp.X;
            leftDownArchiveLine.Y2 = _PointBtrFlyRightUp.Y;
            _Canvas.Children.Add(leftDownArchiveLine);
        }

        /// <summary>
        /// Returns double.MinValue for an empty array. When all values are negative the result is
        /// negative, and CalculateProportion then skips scaling.
        /// </summary>
        private double GetMaxVal(double[] doubleCollection)
        {
            double maxval = double.MinValue;
            foreach (double val in doubleCollection)
            {
                if (val > maxval)
                {
                    maxval = val;
                }
            }
            return maxval;
        }

        private void CalculateProportion(double maxVal)
        {
            // Each value becomes value * (height / 2) / max, so the largest reaches half the frame
            // height. Example: raw 40, 20, 10, 20 with height 300 give the factor 150 / 40 = 3.75
            // and scaled 150, 75, 37.5, 75. With max zero or below, the scaled fields keep their
            // earlier values.
            if (maxVal > 0)
            {
                _LeftUPValue = (double)((_LeftUPValueTemp * ((double)_ValveFrictionRect.Height / 2.0)) / maxVal);
                _RightUpValue = (double)(_RightUpValueTemp * ((double)_ValveFrictionRect.Height / 2.0) / maxVal);
                _LeftDownValue = (double)(_LeftDownValueTemp * ((double)_ValveFrictionRect.Height / 2.0) / maxVal);
                _RightDownValue = (double)(_RightDownValueTemp * ((double)_ValveFrictionRect.Height / 2.0) / maxVal);
            }
        }
        #endregion

        #region IControl Methods
        public void Initialize()
        {
             ApplyLabels();
        }

        public void Close()
        {
        }

        public void AddControl(SOLRELIO.Common.ControlDefinition controlDefinition)
        {
        }

        public void RemoveControl(string name)
        {
        }

        public void Dispose()
        {
            // Removes every drawn shape and drops the canvas and device references; a later
            // DrawRectangle builds a new canvas.
            if (_Canvas != null && _Canvas.Children != null)
            {
                _Canvas.Children.Clear();
                _Canvas = null;
            }


            if (_Device != null)
            {
                _Device = null;
            }

        }
        #endregion
    }
    public static class Screenshot
    {
        /// <summary>
        /// Extension that captures the element as it currently renders and returns JPEG bytes. The
        /// output is RenderSize times scale, truncated to whole pixels; for example, 200 by 300 at
        /// scale 2 gives 400 by 600. The element must already be laid out, because RenderSize is
        /// zero before layout.
        /// </summary>
        public static byte[] GetJpgImage(this UIElement source, double scale, int quality)
        {
            double actualHeight = source.RenderSize.Height;
            double actualWidth = source.RenderSize.Width;
            double renderHeight = actualHeight * scale;
            double renderWidth = actualWidth * scale;
            int pixWidth = (int)renderWidth;
            int pixHeight = (int)renderHeight;

            // At 96 DPI one device-independent unit is one pixel, so the bitmap size matches the
            // scaled render size.
            System.Windows.Media.Imaging.RenderTargetBitmap render_target = new System.Windows.Media.Imaging.RenderTargetBitmap(pixWidth, pixHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            // The VisualBrush paints the element where it is, so the element is not moved or
            // re-parented.
            System.Windows.Media.VisualBrush brush = new System.Windows.Media.VisualBrush(source);
            System.Windows.Media.DrawingVisual drawing_visual = new System.Windows.Media.DrawingVisual();

            using (System.Windows.Media.DrawingContext drawing_context = drawing_visual.RenderOpen())
            {
                // The scale transform stretches a rectangle of the element's own size to the
                // bitmap's pixel size.
                drawing_context.PushTransform(new System.Windows.Media.ScaleTransform(scale, scale));
                drawing_context.DrawRectangle(brush, null, new System.Windows.Rect(new System.Windows.Point(0.0, 0.0), new System.Windows.Point(actualWidth, actualHeight)));
            }

            render_target.Render(drawing_visual);

            System.Windows.Media.Imaging.JpegBitmapEncoder jpg_encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
            // JpegBitmapEncoder accepts quality levels from 1 to 100.
            jpg_encoder.QualityLevel = quality;
            jpg_encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(render_target));
            byte[] _imageArray;

            using (System.IO.MemoryStream outputStream = new System.IO.MemoryStream())
            {
                jpg_encoder.Save(outputStream);
                _imageArray = outputStream.ToArray();
            }
            return _imageArray;
        }
    }

}
