using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows;
using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Data;
using SOLRELIO.Client;
using SOLRELIO.Common;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// This ViewModel class defines the properties and methods to display Speed Over Position test 
    /// </summary>
    public class SpeedOverPositionTestViewModel : BaseViewModel
    {


        #region Variables

        /// <summary>
        /// Observable list of SpeedOverPositionData objects used to display 
        /// SpeedOverPositionTest result in a chart.
        /// </summary>
        private ObservableCollection<SpeedOverPositionData> _DataPoints;
        #endregion

        #region Properties


        /// <summary>
        /// Gets or sets the observable list of SpeedOverPositionData objects 
        /// </summary>
        public ObservableCollection<SpeedOverPositionData> DataPoints
        {
            get
            {
                return _DataPoints;
            }
            set
            {
                _DataPoints = value;
                OnPropertyChanged("DataPoints");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Public constructor for SpeedOverPositionTestViewModel and intializes 
        /// the variables.
        /// </summary>
        public SpeedOverPositionTestViewModel()
            : base()
        {
            DataPoints = new ObservableCollection<SpeedOverPositionData>();
        }
        #endregion

        #region "Methods"
        /// <summary>
        ///  This method gets the handle to the UIP controller
        /// </summary>
        internal override void Initialize()
        {
            base.Initialize();
            TestResultDataItem = Controller.GetItem("SpeedOverPositionTestResult") as EnumDataItem;
            TestResultDataItem.SetValue((int)ButterflyTestResult.NotExecuted);
        }
        
        /// <summary>
        /// This method ensures the device is in the Speed Over Position Test mode
        /// This method is called from Start button click at the view level
        /// </summary>
        internal StatusCode StartTest()
        {
            // Clears previous points first so a rerun never plots old and new results together.
            DataPoints.Clear();
            return StartManualTest(new string[] { "AirCapacity" }, ValveDiagnosisMode.SpeedOverPositionTest);
        }

        /// <summary>
        /// This method is used to fetch the X-Axis and Y-Axis based on 
        /// BufferNumber and eFactors response from the device
        /// </summary>
        internal override StatusCode GetTrend(int bufferNumberValue, bool isValueAssigned)
        {
            // X values are read from the base at 1 and offset 0, and Y values from 1001 and 1000;
            // each axis has its own address range.
            List<double>[] channels;
            StatusCode statusCode = ReadTrendChannels(bufferNumberValue, isValueAssigned, new int[,] { { 1, 0 }, { 1001, 1000 } }, false, new bool[2], out channels);

            // Converting the values to data points
            if (channels != null)
                ExtractTrendValues(channels[0], channels[1]);

            return statusCode;
        }

        /// <summary>
        /// This method is used to update XAxis and YAxis lists, which will be used 
        /// to plot the graph for Speed Over Position Test.
        /// </summary>
        private void ExtractTrendValues(List<double> cordXList, List<double> cordYList)
        {
            // The loop runs cordXList.Count times and pairs items by position, so cordYList needs
            // at least that many items.
            int count = cordXList.Count;

            for (int i = count; i > 0; --i)
            {               
                DataPoints.Add(new SpeedOverPositionData()
                {
                    XAxis = cordXList.FirstOrDefault(),
                    YAxis = cordYList.FirstOrDefault()
                });

                // The first items are removed after each point is built, so both lists are empty
                // when the loop ends.
                cordXList.RemoveAt(0);
                cordYList.RemoveAt(0);
            }
        }

        /// <summary>
        /// User has aborted the Speed Over Position Test
        /// </summary>
        internal override void OnAbortClick(object sender, RoutedEventArgs e)
        {
            // Unbind the event handler, Stop the subscription
            if (DeviceSubscription != null)
            {
                DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                StopDeviceSubscription();
            }
            if (DiagnosisStateSubscription != null)
            {
                DiagnosisStateSubscription.DeviceSubscriptionEvent -= OnStateSubscriptionEvent;
                StopDiagnosisStateSubscription();
            }

            // Call the StopTest method which changes the service mode
            StatusCode statusCode = StopTest();

            // Aborted is recorded only when StopTest succeeds, but IsAborted is always set and the
            // window always closes.
            if (StatusCode.IsGood(statusCode))
            {
                TestResultDataItem.SetValue((int)ButterflyTestResult.Aborted);
            }
            // Show Test as Aborted
            IsAborted = true;
            CloseProgressWindow();
        }

        /// <summary>
        /// Method frees all unmanaged resources held by the ViewModel.
        /// </summary>
        /// <param name="isDisposable">False mean it was called via GC.</param>
        protected override void Dispose(bool isDisposable)
        {
            // DataPoints is cleared and released only on explicit disposal, not on the finalizer
            // path.
            if (isDisposable)
            {
                if (DataPoints != null)
                {
                    DataPoints.Clear();
                    DataPoints = null;
                }
            }
            // Dispose all props
            base.Dispose(isDisposable);
        }
#endregion
    }
}
