using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Threading;
using SOLRELIO;
using SOLRELIO.FDI;
using SOLRELIO.Common;
using System.Windows.Ink;
using SOLRELIO.Core;
using SOLRELIO.Controls;
using Syncfusion.UI.Xaml.Charts;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for ValveSignatureTrend.xaml
    /// </summary>
    /// 
    #region ValveSignatureTrend class
    public partial class ValveSignatureTrend : CustomUserControl
    {
        #region Private attributes

        private NumericalAxis _pressChartXAxisBase2D;
        ValveSignatureTrendViewModel ct;
        #endregion

        #region Public attributes

        /// <summary>
        /// Getter & Setter for viewmodel
        /// </summary>
        public ValveSignatureTrendViewModel ViewModel
        {
            get { return ct; }
            set { ct = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor1
        /// </summary>
        public ValveSignatureTrend()
        {
            this.InitializeComponent();
            // The same instance becomes both the DataContext and the ViewModel. Assigning
            // ViewModel later changes only the field, so bindings keep using the first instance.
            this.DataContext = ViewModel = new ValveSignatureTrendViewModel();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Initialize the graph with default values
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // The view model gets Controller and Container before its own Initialize runs, so that
            // it can use them there.
            ViewModel.Controller = Controller;
            ViewModel.Container = Container;
            ViewModel.Initialize();
            // This sets the default orientation: position on the primary axis and pressure on the
            // opposed Y axis. It also sets the axis intervals, which the XAML leaves unset.
            FlipGraphAxis(false);
           // Visibility follows the definition once, at initialisation. Later changes to
           // Definition.Visible are not picked up here.
           this.Visibility = Definition.Visible ? Visibility.Visible:Visibility.Collapsed;
           
        }

        /// <summary>
        /// Apply labels for language localization
        /// </summary>
        public override void ApplyLabels()
        {
            // Every label is looked up again on each call, so switching language only needs this
            // method to run again. The axis headers set here match the unflipped layout.
            txtValveSignature.Text = Controller.ResourceProvider.GetString ("res_ValveSignatureTest");
            lnsUniversalInputOpen.Label = Controller.ResourceProvider.GetString("res_UniversalInputOpen");
            lnsPressureOutPut1Open.Label = Controller.ResourceProvider.GetString("res_PressureOutPut1Open");
            lnsPressureOutPut2Open.Label = Controller.ResourceProvider.GetString("res_PressureOutPut2Open");
            lnsSupplyPressureOpen.Label = Controller.ResourceProvider.GetString("res_SupplyPressureOpen");
            lnsUniversalInputClose.Label = Controller.ResourceProvider.GetString("res_UniversalInputClose");
            lnsPressureOutPut1Close.Label = Controller.ResourceProvider.GetString("res_PressureOutPut1Close");
            lnsPressureOutPut2Close.Label = Controller.ResourceProvider.GetString("res_PressureOutPut2Close");
            lnsSupplyPressureClose.Label = Controller.ResourceProvider.GetString("res_SupplyPressureClose");
            secondaryAxis.Header = Controller.ResourceProvider.GetString("res_UniversalInputPercentage");
            primaryAxis.Header = Controller.ResourceProvider.GetString("res_Position");
        }

        /// <summary>
        /// Save the graph
        /// </summary>
        internal void SaveGraphControl()
        {
            // The file name is the same text as VALVE_SIGN_IMAGE_PATH. Each save writes to that
            // one fixed path under the application folder.
            string tempPath = string.Format("{0}{1}", ((IDPIApplication)FDIApplication).Package.AppplicationPath, "\\AppData\\Images\\ValveSiagnatureGraph.jpg");
            // The chart is captured as it is currently shown, including the current axis
            // orientation and any hidden axes.
            byte[] data = (Screenshot.GetJpgImage(valveSignatureChart, 1,90));
            SaveStearmAsImage(tempPath, data);
        }

        /// <summary>
        /// Start the test
        /// </summary>
        /// <param name="testItem">TestItem</param>
        /// <returns>StatusCode</returns>
        internal StatusCode StartTest(TestItem testItem)
        {
            // The view model runs the test, and its status code is passed back unchanged.
            return ViewModel.StartTest(testItem);
        }

        /// <summary>
        /// Get trend test result
        /// </summary>
        /// <param name="testItem">TestItem</param>
        /// <returns>StatusCode</returns>
        internal StatusCode GetTrend(TestItem testItem)
        {
            // This fetches the stored trend through the view model without starting a new test.
            // The status code is passed back unchanged.
            return ViewModel.GetTrend(testItem);
        }

        /// <summary>
        /// Flip Graph axis
        /// </summary>
        /// <param name="isFlip">bool type</param>
        internal void FlipGraphAxis(bool isFlip)
        {
            // Headers here are read through Device.ResourceProvider, while ApplyLabels uses
            // Controller.ResourceProvider. A later ApplyLabels always writes the unflipped
            // headers, whatever the current orientation.
            primaryAxis.Header = (isFlip) ? Device.ResourceProvider.GetString("res_UniversalInputPercentage") : Device.ResourceProvider.GetString("res_Position");
            // Position uses ticks every 20 and input uses ticks every 0.1, so the two intervals
            // swap axes together with the headers. For example, 0 to 100 gives 5 ticks for
            // position, and 0 to 1 gives 10 ticks for input.
            primaryAxis.Interval = (isFlip) ? 0.1 : 20;
            secondaryAxis.Header = (isFlip) ? Device.ResourceProvider.GetString("res_Position") : Device.ResourceProvider.GetString("res_UniversalInputPercentage");
            secondaryAxis.Interval = (isFlip) ? 20 : 0.1;

            // In every series, position and the measured value trade the X and Y roles. The same
            // source property names are used; only which axis they drive changes.
            lnsUniversalInputOpen.XBindingPath = (isFlip) ? EDPConstants.VS_UIPOPEN : EDPConstants.VS_POSITION;
            lnsUniversalInputOpen.YBindingPath = (isFlip) ? EDPConstants.VS_POSITION : EDPConstants.VS_UIPOPEN;
            // Open and close series bind to the same property names, such as "UniversalInput". So
            // each stroke is told apart only by the data source its series is given, not by the
            // binding path.
            lnsUniversalInputClose.XBindingPath = (isFlip) ? EDPConstants.VS_UIPCLOSE : EDPConstants.VS_POSITION;
            lnsUniversalInputClose.YBindingPath = (isFlip) ? EDPConstants.VS_POSITION : EDPConstants.VS_UIPCLOSE;
            
            // When flipped, pressure moves to a horizontal axis, so the right-hand pressure Y axis
            // is collapsed. Its header and ticks would otherwise still show beside the position
            // axis.
            numericalPressureYAxis.Visibility = (isFlip) ? Visibility.Collapsed : Visibility.Visible;
            if (isFlip)
            {
                // A new pressure axis is built on every flip to true, and the field then points at
                // the newest one. Only that latest axis is hidden again when the chart flips back.
                _pressChartXAxisBase2D = new NumericalAxis();
                _pressChartXAxisBase2D.Interval= 5;
                _pressChartXAxisBase2D.Header = ViewModel.PressureUnit;
                // Round padding extends the pressure range to whole multiples of the 5-unit
                // interval. For example, data from 1.3 to 6.8 gets an axis from 0 to 10.
                _pressChartXAxisBase2D.RangePadding = NumericalPadding.Round;
                // Opposed position puts this axis at the top, away from the input axis at the
                // bottom, so the two horizontal scales do not overlap.
                _pressChartXAxisBase2D.OpposedPosition = true;
                _pressChartXAxisBase2D.ShowGridLines = false;

                lnsPressureOutPut1Open.XAxis = _pressChartXAxisBase2D;
                lnsPressureOutPut2Open.XAxis = _pressChartXAxisBase2D;
                lnsSupplyPressureOpen.XAxis = _pressChartXAxisBase2D;
                lnsPressureOutPut1Close.XAxis = _pressChartXAxisBase2D;
                lnsPressureOutPut2Close.XAxis = _pressChartXAxisBase2D;
                lnsSupplyPressureClose.XAxis = _pressChartXAxisBase2D;

                lnsPressureOutPut1Open.YAxis = secondaryAxis;
                lnsPressureOutPut2Open.YAxis = secondaryAxis;
                lnsSupplyPressureOpen.YAxis = secondaryAxis;
                lnsPressureOutPut1Close.YAxis = secondaryAxis;
                lnsPressureOutPut2Close.YAxis = secondaryAxis;
                lnsSupplyPressureClose.YAxis = secondaryAxis;
            }
            else
            {
                // This is null until the chart has been flipped at least once, including on the
                // first call from Initialize.
                if (_pressChartXAxisBase2D != null)
                {
                    // The axis object is kept rather than dropped, and is only hidden. The
                    // pressure series go back to the shared Y axis in the statements below.
                    _pressChartXAxisBase2D.Visibility = Visibility.Hidden;
                    _pressChartXAxisBase2D.Interval = 20;
                }

                // The pressure series are put back on the opposed Y axis declared in XAML, so
                // pressure and position keep separate vertical scales.
                lnsPressureOutPut1Open.YAxis = numericalPressureYAxis;
                lnsPressureOutPut2Open.YAxis = numericalPressureYAxis;
                lnsSupplyPressureOpen.YAxis = numericalPressureYAxis;
                lnsPressureOutPut1Close.YAxis = numericalPressureYAxis;
                lnsPressureOutPut2Close.YAxis = numericalPressureYAxis;
                lnsSupplyPressureClose.YAxis = numericalPressureYAxis;

                lnsPressureOutPut1Open.XAxis = primaryAxis;
                lnsPressureOutPut2Open.XAxis = primaryAxis;
                lnsSupplyPressureOpen.XAxis = primaryAxis;
                lnsPressureOutPut1Close.XAxis = primaryAxis;
                lnsPressureOutPut2Close.XAxis = primaryAxis;
                lnsSupplyPressureClose.XAxis = primaryAxis;
            }

            // These bindings must match the axis assignment above. A pressure binding on X while
            // the series still uses a vertical pressure axis would plot pressure against the wrong
            // scale.
            lnsPressureOutPut1Open.XBindingPath = (isFlip) ? EDPConstants.VS_POPONEOPEN : EDPConstants.VS_POSITION;
            lnsPressureOutPut1Open.YBindingPath = (isFlip) ? EDPConstants.VS_POSITION : EDPConstants.VS_POPONEOPEN;
            lnsPressureOutPut2Open.XBindingPath = (isFlip) ? EDPConstants.VS_POPTWOOPEN : EDPConstants.VS_POSITION;
            lnsPressureOutPut2Open.YBindingPath = (isFlip) ? EDPConstants.VS_POSITION : EDPConstants.VS_POPTWOOPEN;
            lnsSupplyPressureOpen.XBindingPath = (isFlip) ? EDPConstants.VS_SPOPEN : EDPConstants.VS_POSITION;
            lnsSupplyPressureOpen.YBindingPath = (isFlip) ? EDPConstants.VS_POSITION : EDPConstants.VS_SPOPEN;
            lnsPressureOutPut1Close.XBindingPath = (isFlip) ? EDPConstants.VS_POPONECLOSE : EDPConstants.VS_POSITION;
            lnsPressureOutPut1Close.YBindingPath = (isFlip) ? EDPConstants.VS_POSITION : EDPConstants.VS_POPONECLOSE;
            lnsPressureOutPut2Close.XBindingPath = (isFlip) ? EDPConstants.VS_POPTWOCLOSE : EDPConstants.VS_POSITION;
            lnsPressureOutPut2Close.YBindingPath = (isFlip) ? EDPConstants.VS_POSITION : EDPConstants.VS_POPTWOCLOSE;
            lnsSupplyPressureClose.XBindingPath = (isFlip) ? EDPConstants.VS_SPCLOSE : EDPConstants.VS_POSITION;
            lnsSupplyPressureClose.YBindingPath = (isFlip) ? EDPConstants.VS_POSITION : EDPConstants.VS_SPCLOSE;
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// ZALREVAN UIP constant values
    /// </summary>
    public class EDPConstants
    {
        #region Date Formats

        /// <summary>
        /// Image Path of the Valve Signature Graph Picture
        /// </summary>
        internal const string VALVE_SIGN_IMAGE_PATH = "\\AppData\\Images\\ValveSiagnatureGraph.jpg";

        /// <summary>
        /// Image Path of the Step Response Graph Picture
        /// </summary>
        internal const string STEP_RESP_IMAGE_PATH = "\\AppData\\Images\\StepResponseGraph.jpg";

        /// <summary>
        /// Image Path of the Speed Response Graph Picture
        /// </summary>
        internal const string SPEED_OVER_IMAGE_PATH = "\\AppData\\Images\\SpeedResponseGraph.jpg";

        /// <summary>
        /// Date Format with msec
        /// </summary>
        internal const string DATE_FMT_MSEC = "HH:mm:ss fff";

        /// <summary>
        /// Date Format
        /// </summary>
        internal const string DATE_FMT_SEC = "HH:mm:ss";

        /// <summary>
        /// Date Format with min only
        /// </summary>
        internal const string DATE_FMT_MIN = DATE_FMT_SEC;

        /// <summary>
        /// Date Format with hour, min only
        /// </summary>
        internal const string DATE_FMT_HOUR = "MMM-dd HH:mm";

        /// <summary>
        /// Date Format with Day only
        /// </summary>
        internal const string DATE_FMT_MONTH_DAY = "MMM-dd";

        /// <summary>
        /// Date Format with Month year only
        /// </summary>
        internal const string DATE_FMT_MON_YEAR = "MMM-yyyy";

        /// <summary>
        /// Date Format with month day hour month
        /// </summary>
        internal const string DATE_FMT_MONTH = "dd/MM HH:mm:ss";
    
        /// <summary>
        /// Date Format with year day hour min sec
        /// </summary>
        internal const string DATE_FMT_YEAR_1 = "dd/MM/yy HH:mm:ss";

        /// <summary>
        /// Date Format with year day hour min sec msec
        /// </summary>
        internal const string DATE_FMT_YEAR = "dd/MM/yy HH:mm:ssfff";

        /// <summary>
        /// Date String format
        /// </summary>
        internal const string DATE_FORMAT_CHAR = "d";
        #endregion

        #region DateTime zoom

        /// <summary>
        /// 100 Msecond One unit
        /// </summary>
        internal const long MSECOND_ONE = 100;

        /// <summary>
        /// Second One unit
        /// </summary>
        internal const long SECOND = 1;

        /// <summary>
        /// 15 seconds
        /// </summary>
        internal const long SECONDS_15 = 15;

        /// <summary>
        /// Five seconds
        /// </summary>
        internal const long SECONDS_5 = 5;

        /// <summary>
        /// Minutes one unit
        /// </summary>
        internal const long MINUTE = 60;

        /// <summary>
        /// Five minutes one unit
        /// </summary>
        internal const long MINUTE_5 = 300;

        /// <summary>
        /// Half hour one unit
        /// </summary>
        internal const long MINUTE_10 = 1800;

        /// <summary>
        /// Five Hour one unit
        /// </summary>
        internal const long HOUR_5 = 18000;

        /// <summary>
        /// Hour one unit
        /// </summary>
        internal const long HOUR = 3600;

        /// <summary>
        /// Day one unit
        /// </summary>
        internal const long DAY = 86400;

        /// <summary>
        /// Week one unit
        /// </summary>
        internal const long WEEK = 604800;

        /// <summary>
        /// Month one unit
        /// </summary>
        internal const long MONTH = 2592000;

        /// <summary>
        /// Year one unit
        /// </summary>
        internal const long YEAR = 33696000;
        #endregion

        #region Zoom value

        /// <summary>
        /// Zoom in Millisecond
        /// </summary>
        internal const double ZOOM_MSEC = 1000;

        /// <summary>
        /// Zoom in Second
        /// </summary>
        internal const double ZOOM_SEC = 60;

        /// <summary>
        /// Zoom in minute
        /// </summary>
        internal const double ZOOM_MINUTE = 3600;

        /// <summary>
        /// Zoom in hour
        /// </summary>
        internal const double ZOOM_HOUR = 86400;

        /// <summary>
        /// Zoom in day
        /// </summary>
        internal const double ZOOM_DAY = ZOOM_HOUR * 30;

        /// <summary>
        /// Zoom in month
        /// </summary>
        internal const double ZOOM_MONTH = ZOOM_DAY * 13;

        /// <summary>
        /// Ten Percentage
        /// </summary>
        internal const double TEN_PERCENTAGE = 0.1;
        #endregion

        #region Valve Signature value bindings
        /// <summary>
        /// VS_POSITION
        /// </summary>
        internal const string VS_POSITION = "XAxisValue";

        /// <summary>
        /// VS_UIPOPEN
        /// </summary>
        internal const string VS_UIPOPEN = "UniversalInput";

        /// <summary>
        /// VS_POPONEOPEN
        /// </summary>
        internal const string VS_POPONEOPEN = "PressureOutPutOne";

        /// <summary>
        /// VS_POPTWOOPEN
        /// </summary>
        internal const string VS_POPTWOOPEN = "PressureOutPutTwo";

        /// <summary>
        /// VS_UIPCLOSE
        /// </summary>
        internal const string VS_UIPCLOSE = "UniversalInput";

        /// <summary>
        /// VS_SPOPEN
        /// </summary>
        internal const string VS_SPOPEN = "SupplyPressure";

        /// <summary>
        /// VS_POPONECLOSE
        /// </summary>
        internal const string VS_POPONECLOSE = "PressureOutPutOne";

        /// <summary>
        /// VS_POPTWOCLOSE
        /// </summary>
        internal const string VS_POPTWOCLOSE = "PressureOutPutTwo";

        /// <summary>
        /// VS_SPCLOSE
        /// </summary>
        internal const string VS_SPCLOSE = "SupplyPressure";

        #endregion

        #region Double
        /// <summary>
        /// Small value
        /// </summary>
        internal const double EPSILON_DOUBLE = double.Epsilon;

        #endregion
    }
   
}
