using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows;
using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO;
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
            StatusCode lastStatusCode = StatusCode.Bad;
            DataItem airCapacityDataItem = Controller.GetItem("AirCapacity");

            // The test cannot start without a value for AirCapacity, so this returns Bad before
            // the device is unlocked or anything is written.
            if (airCapacityDataItem == null || airCapacityDataItem.UserValue == null)
            {
                Log.Error("AirCapacity value is null");
                return lastStatusCode;
            }

            lastStatusCode = UnLock();

            // A user abort counts as failure at every step, so the sequence stops at the first
            // write that follows an abort.
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.",
                    lastStatusCode.Message, (uint)lastStatusCode.Code);

               HandleStatusCode(message,lastStatusCode, true);
                return lastStatusCode;
            }
            // Write the respective parameter aka Air Capacity
            lastStatusCode = Controller.Device.Write(airCapacityDataItem.Name, airCapacityDataItem.UserValue);
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                string message = string.Format("Failed to write {0} parameter. \nError message = {1}. \nError code = {2}.",
                    airCapacityDataItem.Name, lastStatusCode.Message, (uint)lastStatusCode.Code);

                HandleStatusCode(message, lastStatusCode, true);
                return lastStatusCode;
            }
            // Clearing IsHot only after a successful write keeps the value marked pending if the
            // device rejected it.
            airCapacityDataItem.IsHot = false;

            // set to Diagnostic Method
            lastStatusCode = Controller.Device.Write("ValveDiagnosisMode",
                                                      (int)ValveDiagnosisMode.SpeedOverPositionTest);
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                HandleStatusCode(lastStatusCode, true);
                return lastStatusCode;
            }

            // set to User Mode
            lastStatusCode = Controller.Device.Write("UserMode", (int)UserMode.Service);
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                HandleStatusCode(lastStatusCode, true);
                return lastStatusCode;
            }

            // A failed Lock passes false to HandleStatusCode, unlike the earlier steps, which pass
            // true.
            lastStatusCode = Lock();
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {

                HandleStatusCode(lastStatusCode, false);
                return lastStatusCode;
            }
            // InProgress is set only after every step succeeds, so any early return leaves the
            // value set in Initialize or by an earlier run.
            TestResultDataItem.SetValue((int)ButterflyTestResult.InProgress);
            return lastStatusCode;
        }

        /// <summary>
        /// This method is used to fetch the X-Axis and Y-Axis based on 
        /// BufferNumber and eFactors response from the device
        /// </summary>
        internal override StatusCode GetTrend(int bufferNumberValue, bool isValueAssigned)
        {
            List<double> cordXList = new List<double>();
            List<double> cordYList = new List<double>();
            StatusCode statusCode = StatusCode.Bad;

            if (!isValueAssigned)
            {
                // This placeholder is replaced by the device read; only the result of the ref
                // argument is used.
                object valueBufferNumValues = 00;

                statusCode = Controller.Device.Read("BufferNumberValues", out valueBufferNumValues);
                if (StatusCode.IsError(statusCode) || IsAborted)
                {
                    HandleStatusCode("Failed to read valueBufferNumValues from device", statusCode, false);
                    return statusCode;
                }

                if (valueBufferNumValues == null)
                {
                    HandleStatusCode("BufferNumber value is empty", statusCode, false);
                    Log.Error("BufferNumber value is null");
                    return statusCode;
                }

                // If the value does not parse, bufferNumberValue stays 0, so both lists are
                // trimmed to empty and no points are added.
                bufferNumberValue = 0;
                int.TryParse(valueBufferNumValues.ToString(), out bufferNumberValue);
            }

            // X values are read from the base at 1 and offset 0, and Y values from 1001 and 1000;
            // each axis has its own address range.
            statusCode = FrameAndReadValues(1, 0, bufferNumberValue, cordXList, true);
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", statusCode, false);
                return statusCode;
            }
            statusCode = FrameAndReadValues(1001, 1000, bufferNumberValue, cordYList);
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", statusCode, false);
                return statusCode;
            }
            //In some cases the extracted buffer numbers are more, so removing the extra values at the end
            if (cordXList.Count > (int)bufferNumberValue)
            {
                for (int i = cordXList.Count; i > (int)bufferNumberValue; --i)
                    cordXList.RemoveAt(i - 1);
            }
            if (cordYList.Count > (int)bufferNumberValue)
            {
                for (int i = cordYList.Count; i > (int)bufferNumberValue; --i)
                    cordYList.RemoveAt(i - 1);
            }

            // Converting the values to data points
            if (cordXList.Count > 0 && cordYList.Count > 0)
                ExtractTrendValues(cordXList, cordYList);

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
