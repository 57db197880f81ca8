/*
 * A WPF user control that draws a butterfly diagram inside a 200 by 300 frame rectangle. Two
 * crossing lines run from the left edge to the right edge. A blue bow-tie fills the area between
 * them, and a triangle marks where they cross, coloured by whether the crossing sits above or
 * below the horizontal midline. The four public values only store raw inputs. DrawRectangle,
 * called by the constructor, scales them against their maximum, runs DrawMain to compute the
 * corner and crossing points in fixed order, and hands the finished canvas to btrContent. The
 * IControl members mostly store what the host assigns.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using uFdiUIP.Core;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.UI;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace ZALREVAN_ButterflyDiagnosticsUIP.Control
{
    /// <summary>
    /// Interaction logic for ButterflyDiagnostics.xaml
    /// </summary>
    public partial class ButterflyDiagnostics : System.Windows.Controls.UserControl, uFdiUIP.Core.UI.IControl, IDisposable
    {
        #region Properties declaration

        /// <summary>
        /// Raw input values as set through the public properties; DrawRectangle reads them to find
        /// the maximum and then scale them.
        /// </summary>
        private double _LeftUPValueTemp = 0;
        private double _RightUpValueTemp = 0;
        private double _LeftDownValueTemp = 0;
        private double _RightDownValueTemp = 0;

        //Proportional value for representing 
        private double _LeftUPValue = 0;
        /// <summary>
        /// Pixel offsets from the midline. For example, inputs 10, 20, 5 and 40 give a maximum of
        /// 40 and a factor of 150/40, so the offsets become 37.5, 75, 18.75 and 150.
        /// </summary>
        private double _RightUpValue = 0;
        private double _LeftDownValue = 0;
        private double _RightDownValue = 0;

        /// <summary>
        /// The frame's Height and its Canvas Top and Left drive every coordinate computed below, so
        /// changing its size or position moves the whole diagram.
        /// </summary>
        private Rectangle _ValveFrictionRect;
        private Canvas _Canvas;

        /// <summary>
        /// Line one runs from _PointBtrFlyLeftUp to _PointBtrFlyArchiveRightDown, and line two from
        /// _PointBtrFlyArchiveLeftDown to _PointBtrFlyRightUp.
        /// </summary>
        private Point _PointBtrFlyRightUp;
        private Point _PointBtrFlyLeftUp;
        private Point _PointBtrFlyArchiveLeftDown;
        private Point _PointBtrFlyArchiveRightDown;

        /// <summary>
        /// Set by PointOfIntersectionOfTwoLines and used as the three vertices of the crossing
        /// triangle.
        /// </summary>
        private Point _PtInterSectionofBtrflyLines;
        private Point _PtIntSectionMidlineandLine1;
        private Point _PtIntSectionMidlineandLine2;

        /// <summary>
        /// WPF's Y axis grows downward, so "above the midline" means a smaller Y value.
        /// </summary>
        private System.Windows.Media.Color _ColorBelowMidLine = System.Windows.Media.Colors.Green;
        private System.Windows.Media.Color _ColorAboveMidLine = System.Windows.Media.Colors.Red;
        private System.Windows.Media.Color _ColorButterflyArea = System.Windows.Media.Colors.Blue;
        private IDeviceModel _Device = null;
        private ILogger _Logger;

        /// <summary>
        /// Backing fields for Enabled and Visible; writing them directly skips the UI-thread
        /// marshalling done by the property setters.
        /// </summary>
        public bool _Enabled;
        public bool _Visible;
        #endregion

        #region Constructor
        public ButterflyDiagnostics()
        {
            // InitializeComponent must run first, because DrawRectangle assigns to btrContent,
            // which the XAML creates.
            InitializeComponent();
            DrawRectangle();
        }




        #endregion

        #region IControl implementation

        public IDPIContainer Container { get; set; }

        public ControlDefinition Definition { get; set; }

        public IWidgetController Controller { get; set; }

        public IDeviceModel Device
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
                // A setter called from a worker thread is marshalled synchronously onto the
                // control's dispatcher thread.
                if (!this.Dispatcher.CheckAccess())
                    this.Dispatcher.Invoke(() => _Enabled = value);
                else
                    _Enabled = value;
            }
        }
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // The flag changes on the calling thread right away, while Visibility changes on
                // the UI thread. Collapsed also removes the control from layout.
                _Visible = value;
                if (!this.Dispatcher.CheckAccess())
                    this.Dispatcher.Invoke(() => this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                else
                    this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }




        public bool EnableCloseWidget { get; set; }

        /// <summary>
        /// Always reports true, whatever has changed.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The setter only stores the raw value; nothing is redrawn until DrawRectangle runs again.
        /// </summary>
        public double LeftUpValue
        {
            get
            {
                return _LeftUPValueTemp;
            }
            set
            {
                _LeftUPValueTemp = value;
            }
        }
        public double RightUpValue
        {
            get
            {
                return _RightUpValueTemp;
            }
            set
            {
                _RightUpValueTemp = value;
            }
        }
        public double LeftDownValue
        {
            get
            {
                return _LeftDownValueTemp;
            }
            set
            {
                _LeftDownValueTemp = value;
            }
        }
        public double RightDownValue
        {
            get
            {
                return _RightDownValueTemp;
            }
            set
            {
                _RightDownValueTemp = value;
            }
        }
        #endregion



        /// <summary>
        /// Configure the diagram valve components labels and their text
        /// </summary>
        private void ApplyLabels()
        {

        }

        /// <summary>
        /// Draw a friction of the butterfly valve
        /// </summary>
        public void DrawRectangle()
        {
            //Initialize main canvas
            _Canvas = new Canvas();

            //Initialize Shape and its position
            _ValveFrictionRect = new System.Windows.Shapes.Rectangle();
            // With a height of 300, half the height is 150, and the largest input is drawn at that
            // full offset from the midline.
            _ValveFrictionRect.Width = 200;
            _ValveFrictionRect.Height = 300;
            _ValveFrictionRect.Stroke = new SolidColorBrush(Colors.Black);
            _ValveFrictionRect.StrokeThickness = 1;
            Canvas.SetTop(_ValveFrictionRect, 0);
            Canvas.SetLeft(_ValveFrictionRect, 0);

            //Find the max value among four values
            double[] Valuecollection = new double[] { _LeftUPValueTemp, _RightUpValueTemp, _LeftDownValueTemp, _RightDownValueTemp };
            // The maximum of the four raw values sets the scale, so the diagram shows the values
            // relative to each other, not as absolute amounts.
            double maxVal = GetMaxVal(Valuecollection);

            //Calculate the proportionate value to represent on the graph
            CalculateProportion(maxVal);


            // DrawMain reads the scaled offsets, so it must run after CalculateProportion.
            DrawMain();


            // The frame is added after the shapes, so it is drawn on top of them in the canvas.
            _Canvas.Children.Add(_ValveFrictionRect);


            // Each call builds a new canvas and replaces the previous content.
            btrContent.Content = _Canvas;




        }
        /// <summary>
        /// Draw butterfly lines
        /// </summary>
        private void DrawMain()
        {

            // DrawButterflyLines sets the four corner points that the fill and the crossing maths
            // read, and the triangle needs the crossing points. Reordering these calls would use
            // stale or default points.
            DrawButterflyLines();

            FillButterflyAreaColors();

            PointOfIntersectionOfTwoLines();

            FillInterSectionColor();

        }
        /// <summary>
        /// Fill color in the interesection
        /// </summary>
        private void FillInterSectionColor()
        {
            // YMid is 150 for the default frame; yPos converts it to canvas coordinates by adding
            // the frame's top.
            double YMid = (float)(_ValveFrictionRect.Height / 2);

            //Position of Y line from top of canvas
            double yPos = YMid + (double)Canvas.GetTop(_ValveFrictionRect);

            //Collection of points.
            System.Windows.Media.PointCollection pointcollection = new System.Windows.Media.PointCollection();
            pointcollection.Add(_PtIntSectionMidlineandLine1);
            pointcollection.Add(_PtInterSectionofBtrflyLines);
            pointcollection.Add(_PtIntSectionMidlineandLine2);

            //Polygon initialization
            Polygon butterflyPolygon = new Polygon();

            // For example, a crossing at Y 120 lies above a midline at 150 and is filled red; a
            // crossing at or below the midline is filled green.
            SolidColorBrush mycolor = _PtInterSectionofBtrflyLines.Y < yPos ? new SolidColorBrush(_ColorAboveMidLine) : new SolidColorBrush(_ColorBelowMidLine);
            if (mycolor != null)
            {
                //Color of the polygon
                butterflyPolygon.Fill = mycolor;
            }

            butterflyPolygon.Points = pointcollection;

            //Adding polygon to canvas
            _Canvas.Children.Add(butterflyPolygon);

        }

        /// <summary>
        /// Find the position of intersection of lines.
        /// </summary>
        private void PointOfIntersectionOfTwoLines()
        {
            //Slope of two lines
            double slopelineone = ((float)(_PointBtrFlyArchiveRightDown.Y - _PointBtrFlyLeftUp.Y)) / (_PointBtrFlyArchiveRightDown.X - _PointBtrFlyLeftUp.X);
            // With left down 18.75 and right up 75, line two runs from Y 168.75 to Y 75, a slope
            // of -0.46875.
            double slopeTwolineTwo = ((float)(_PointBtrFlyRightUp.Y - _PointBtrFlyArchiveLeftDown.Y)) / (_PointBtrFlyRightUp.X - _PointBtrFlyArchiveLeftDown.X);

            float YMid = (float)(_ValveFrictionRect.Height / 2);
            double Ypos = YMid + (double)Canvas.GetTop(_ValveFrictionRect);

            double bOfLineOne;
            double bOfLinetwo;

            double XOfTwolines;
            double Yoftwolines;

            double XOfMainLinecrossLineOne;
            double YOfMainLinecrossLineone;

            double XOfMainLineCrossLineTwo;
            double YOfMainLineCrossLineTwo;
            // Intercept b = y - m·x, taken from each line's left-edge point; here b is 112.5 and
            // 168.75.
            bOfLineOne = -(slopelineone * _PointBtrFlyLeftUp.X) + _PointBtrFlyLeftUp.Y;
            bOfLinetwo = -(slopeTwolineTwo * _PointBtrFlyArchiveLeftDown.X) + _PointBtrFlyArchiveLeftDown.Y;

            // Solving m1·x + b1 = m2·x + b2 gives x = (168.75 - 112.5) / (0.9375 + 0.46875) = 40
            // and y = 150. If the slopes are equal, double division yields an infinite or NaN
            // coordinate.
            XOfTwolines = (bOfLinetwo - bOfLineOne) / (slopelineone - slopeTwolineTwo);
            Yoftwolines = slopelineone * XOfTwolines + bOfLineOne;

            // The midline is horizontal (slope 0), so each line meets it at x = (Ypos - b) / m;
            // for line one that is (150 - 112.5) / 0.9375 = 40. A zero slope makes this division
            // non-finite.
            XOfMainLinecrossLineOne = (Ypos - bOfLineOne) / (slopelineone - 0);
            YOfMainLinecrossLineone = slopelineone * XOfMainLinecrossLineOne + bOfLineOne;

            XOfMainLineCrossLineTwo = (Ypos - bOfLinetwo) / (slopeTwolineTwo - 0);
            YOfMainLineCrossLineTwo = slopeTwolineTwo * XOfMainLineCrossLineTwo + bOfLinetwo;

            // Coordinates are rounded through float before they are stored.
            _PtInterSectionofBtrflyLines = new Point((float)XOfTwolines, (float)Yoftwolines);
            _PtIntSectionMidlineandLine1 = new Point((float)XOfMainLinecrossLineOne, (float)YOfMainLinecrossLineone);
            _PtIntSectionMidlineandLine2 = new Point((float)XOfMainLineCrossLineTwo, (float)YOfMainLineCrossLineTwo);

        }

        /// <summary>
        /// Fill butterfly area color
        /// </summary>
        private void FillButterflyAreaColors()
        {

            // The order LeftUp, LeftDown, RightUp, RightDown makes the edges cross, forming a
            // bow-tie. The Polygon's default even-odd fill rule still fills both lobes.
            System.Windows.Media.PointCollection pointcollection = new System.Windows.Media.PointCollection();
            pointcollection.Add(_PointBtrFlyLeftUp);
            pointcollection.Add(_PointBtrFlyArchiveLeftDown);
            pointcollection.Add(_PointBtrFlyRightUp);
            pointcollection.Add(_PointBtrFlyArchiveRightDown);


            Polygon polygon = new Polygon();
            polygon.Points = pointcollection;
            polygon.Fill = new SolidColorBrush(Colors.Blue);
            _Canvas.Children.Add(polygon);

        }

        /// <summary>
        /// Draw Butterfly lines using four point collections
        /// </summary>
        private void DrawButterflyLines()
        {
            // Every Y position is measured from this half height, so up offsets and down offsets
            // share one midline.
            float halfHeight = (float)(_ValveFrictionRect.Height / 2);

            //Draw Xaxis
            Line x_axis = new Line();
            x_axis.Stroke = new SolidColorBrush(Colors.Black);
            x_axis.StrokeThickness = 1;
            // With X1 at 200 and X2, Y1 and Y2 left at zero, the line runs horizontally from 0 to
            // 200 at the top offset set below.
            x_axis.Height = 1;
            x_axis.X1 = 200;
            Canvas.SetTop(x_axis, (double)halfHeight);

            _Canvas.Children.Add(x_axis);

            //Left Corner of the friction
            float yPos_Of_LeftCorner = (float)Canvas.GetTop(_ValveFrictionRect) + halfHeight - (float)_LeftUPValue;

            _PointBtrFlyLeftUp = new Point((float)Canvas.GetLeft(_ValveFrictionRect), yPos_Of_LeftCorner);

            //Right most top position of the friction rectangle
            float xPos_Of_rightCorner = (float)Canvas.GetLeft(_ValveFrictionRect) + (float)_ValveFrictionRect.Width;

            //Midline position of friction rectangle 
            float yPos_Of_Parent = (float)halfHeight + (float)Canvas.GetTop(_ValveFrictionRect);

            //Right bottom value
            float yPos_Of_RightCorner_RightDOwnProportion = yPos_Of_Parent + (float)_RightDownValue;

            _PointBtrFlyArchiveRightDown = new Point(xPos_Of_rightCorner, yPos_Of_RightCorner_RightDOwnProportion);

            //Draw first line as butterfly line
            Line butterflyLine = new Line();
            butterflyLine.Stroke = new SolidColorBrush(Colors.Black);
            butterflyLine.StrokeThickness = 1;
            butterflyLine.X1 = _PointBtrFlyLeftUp.X;
            butterflyLine.Y1 = _PointBtrFlyLeftUp.Y;
            butterflyLine.X2 = _PointBtrFlyArchiveRightDown.X;
            butterflyLine.Y2 = _PointBtrFlyArchiveRightDown.Y;

            _Canvas.Children.Add(butterflyLine);

            // Line two's corners are computed the same way, with left down added and right up
            // subtracted.
            float yPos_Of_BottomLeft = (float)Canvas.GetTop(_ValveFrictionRect) + halfHeight + (float)_LeftDownValue;
            _PointBtrFlyArchiveLeftDown = new Point((float)Canvas.GetLeft(_ValveFrictionRect), yPos_Of_BottomLeft);


            float yPos_Of_TopRight = (float)Canvas.GetTop(_ValveFrictionRect) + halfHeight - (float)_RightUpValue;
            _PointBtrFlyRightUp = new Point(xPos_Of_rightCorner, yPos_Of_TopRight);


            //2nd line drawn
            Line linetwo = new Line();
            linetwo.Stroke = new SolidColorBrush(Colors.Black);
            linetwo.StrokeThickness = 1;
            linetwo.X1 = _PointBtrFlyArchiveLeftDown.X;
            linetwo.Y1 = _PointBtrFlyArchiveLeftDown.Y;
            linetwo.X2 = _PointBtrFlyRightUp.X;
            linetwo.Y2 = _PointBtrFlyRightUp.Y;

            _Canvas.Children.Add(linetwo);
        }

        /// <summary>
        /// Starts from double.MinValue, so an empty array returns MinValue. NaN entries are never
        /// picked, because comparisons with NaN are false.
        /// </summary>
        private double GetMaxVal(double[] doubleCollection)
        {
            double maxValue = double.MinValue;

            foreach (var value in doubleCollection)
            {
                if (value > maxValue)
                {
                    maxValue = value;
                }
            }
            return maxValue;
        }

        private void CalculateProportion(double maxVal)
        {
            // Each value is scaled by (Height / 2) / maxVal, so the largest value maps to exactly
            // half the frame height.
            if (maxVal > 0)
            {
                _LeftUPValue = _LeftUPValueTemp * (_ValveFrictionRect.Height / 2) / (maxVal);
                _RightUpValue = _RightUpValueTemp * (_ValveFrictionRect.Height / 2) / (maxVal);
                _LeftDownValue = _LeftDownValueTemp * (_ValveFrictionRect.Height / 2) / (maxVal);
                _RightDownValue = _RightDownValueTemp * (_ValveFrictionRect.Height / 2) / (maxVal);
            }
            else if (maxVal == 0)
            {
                _LeftUPValue = 0;
                _RightUpValue = 0;
                _LeftDownValue = 0;
                _RightDownValue = 0;
            }

        }

        public void Initialize()
        {

            ApplyLabels();
        }



        public void Close()
        {
        }

        /// <summary>
        /// Explicit interface implementation: Logger is reachable only through an IControl
        /// reference.
        /// </summary>
        ILogger IControl.Logger
        {
            get { return _Logger; }
            set { _Logger = value; }
        }

        #region IControl

        public void AddControl(ControlDefinition controlDefinition)
        {
        }


        public void RemoveControl(String name)
        {
        }

        #endregion IControl

        /// <summary>
        /// Clears the shapes and drops the canvas and device references. A later DrawRectangle call
        /// builds a fresh canvas, so the control can still be redrawn.
        /// </summary>
        public void Dispose()
        {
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
    }

}
