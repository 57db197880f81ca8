/*
 * Runs the step response test on a valve device and turns the recorded trend into chart points.
 * StartTest unlocks the device, writes the diagnosis mode and the user mode, and then locks the
 * device again. It stops at the first error or abort. GetTrend then reads how many samples were
 * recorded and fetches seven series through FrameAndReadValues: the X axis and six signals. It
 * trims each series to that count, and ExtractTrendValues joins them row by row into DataPoints.
 * Initialize must run before StartTest because it fills TestResultDataItem, and StepResponseTrend
 * sets Controller and Container on this model before calling it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SOLRELIO;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class StepResponseTrendViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing store for DataPoints. Assigning a new collection raises a property change so the
        /// chart binding follows it, while adding items raises the collection's own change events.
        /// </summary>
        private ObservableCollection<StepResponseData>  _DataPoints;
        public ObservableCollection<StepResponseData> DataPoints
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

        /// <summary>
        /// Starts with an empty collection so the binding and ExtractTrendValues begin from an
        /// empty list rather than null.
        /// </summary>
        public StepResponseTrendViewModel()
        {
            DataPoints = new ObservableCollection<StepResponseData>();
        }

        internal override void Initialize()
        {
            base.Initialize();
            // The 'as' cast leaves TestResultDataItem null when the item is missing or is not an
            // EnumDataItem, and StartTest calls SetValue on it.
            TestResultDataItem = Controller.GetItem("StepResponseTestResult") as SOLRELIO.Data.EnumDataItem;
        }

        /// <summary>
        /// Step response test start method
        /// </summary>
        /// <param name="testItem"> test item </param>
        /// <returns></returns>
        internal SOLRELIO.Common.StatusCode StartTest(TestItem testItem)
        {
            // Every device step uses the same check: an error status or an abort request reports
            // through HandleStatusCode and returns that status, so the later device calls are
            // skipped.
            SOLRELIO.Common.StatusCode statusCode = UnLock();
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted)
            {
                // Only the unlock failure builds its own message, and it formats the status code
                // cast to UInt32.
                string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", statusCode.Message, (UInt32)statusCode.Code);
                HandleStatusCode(message, statusCode, testItem, true);                
                return statusCode;
            }

            statusCode = Controller.Device.Write("ValveDiagnosisMode", 3); // Integer enum = 3(STEP_RESPONSE)
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, true);
                return statusCode;
            }

            statusCode = Controller.Device.Write("UserMode", 19); // Integer enum = 19, Step response test mode
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, true);
                return statusCode;
            }

            // Locking is the last device call, and its failure passes false as the last
            // HandleStatusCode argument, unlike the three steps before it.
            statusCode = Lock();
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, false);
                return statusCode;
            }
            // Both items are set only after all four device calls have succeeded without an abort.
            TestResultDataItem.SetValue(5);
            testItem.TestProgressDataItem.SetValue(5);
            return statusCode;
        }

        /// <summary>
        /// Step response test get trend method
        /// </summary>
        internal SOLRELIO.Common.StatusCode GetTrend(TestItem testItem)
        {
            // One buffer per series, the X axis followed by six Y signals, filled in this order by
            // the reads below.
            List<double> cordXAxisBuffer = new List<double>();
            List<double> cordYUniversalInputBuffer = new List<double>();
            List<double> cordY1PressureOut1InputBuffer = new List<double>();
            List<double> cordY2PressureOut2InputBuffer = new List<double>();
            List<double> cordY3SupplyPressureBuffer = new List<double>();
            List<double> cordY4SetpointBuffer = new List<double>();
            List<double> cordY5PositionBuffer = new List<double>();

            int bufferCount = 0;
            object result = null;
            testItem.TestProgressDataItem.SetValue(2);
            // The device reports how many samples the test recorded, and that count bounds every
            // series read below.
            SOLRELIO.Common.StatusCode statusCode = Controller.Device.Read(Definitions.s_BufferNumberValues, out result);
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted )
            {
                HandleStatusCode("Failed to read valueBufferNumValues from device", statusCode, testItem);
                return statusCode;
            }

            // A successful read can still give no value. This branch returns the status of that
            // read, which is not an error.
            if (result == null)
            {
                HandleStatusCode("BufferNumber value is empty", statusCode, testItem);
                Log.Error("BufferNumber value is null");
                return statusCode;
            }

            //Getting Number of Data points count from device and calculating till end of the buffer, where buffer value represents each data points values like X, Y, Y1, Y2...
            int.TryParse(result.ToString(), out bufferCount);
            // If the count text does not parse, TryParse leaves bufferCount at 0. The trimming
            // below then empties every buffer, and no points are added.
            statusCode = FrameAndReadValues(Definitions.s_StepResponseCordX1, Definitions.s_StepResponseCordX2, bufferCount,
                                         cordXAxisBuffer, true, true, false);
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted )
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem);
                return statusCode;
            }
            else
            {
                // Each of the seven successful reads adds 3 to testItem.Value, so a full run adds
                // 21.
                testItem.Value += 3;
            }

            statusCode = FrameAndReadValues(Definitions.s_StepResponseCord_Y1, Definitions.s_StepResponseCord_Y2, bufferCount,
                                             cordYUniversalInputBuffer, false, false, false);
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted )
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem);
                return statusCode;
            }
            else
            {
                testItem.Value += 3;
            }

            statusCode = FrameAndReadValues(Definitions.s_StepResponseCord_Y3, Definitions.s_StepResponseCord_Y4, bufferCount,
                                             cordY1PressureOut1InputBuffer, false, false, true);
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted )
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem); 
                return statusCode;
            }
            else
            {
                testItem.Value += 3;
            }

            statusCode = FrameAndReadValues(Definitions.s_StepResponseCord_Y5, Definitions.s_StepResponseCord_Y6, bufferCount,
                                             cordY2PressureOut2InputBuffer, false, false, true);
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted )
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem); 
                return statusCode;
            }
            else
            {
                testItem.Value += 3;
            }

            statusCode = FrameAndReadValues(Definitions.s_StepResponseCord_Y7, Definitions.s_StepResponseCord_Y8, bufferCount,
                                             cordY3SupplyPressureBuffer, false, false, true);
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted )
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem);
                return statusCode;
            }
            else
            {
                testItem.Value += 3;
            }

            statusCode = FrameAndReadValues(Definitions.s_StepResponseCord_Y9, Definitions.s_StepResponseCord_Y10, bufferCount,
                                             cordY4SetpointBuffer, false, false, false);
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted )
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem);
                return statusCode;
            }
            else
            {
                testItem.Value += 3;
            }

            statusCode = FrameAndReadValues(Definitions.s_StepResponseCord_Y11, Definitions.s_StepResponseCord_Y12, bufferCount,
                                             cordY5PositionBuffer, false, false, false);
            if (SOLRELIO.Common.StatusCode.IsError(statusCode) || IsAborted )
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem); 
                return statusCode;
            }
            else
            {
                testItem.Value += 3;
            }

            // A buffer may hold more values than bufferCount, so each one is cut back by removing
            // from the end. For example, with bufferCount 5 and 8 values, indices 7, 6 and 5 are
            // removed, leaving 5.
            if (cordXAxisBuffer.Count > bufferCount)
            {
                for (int i = cordXAxisBuffer.Count; i > bufferCount; i--)
                    cordXAxisBuffer.RemoveAt(i - 1);
            }

            if (cordYUniversalInputBuffer.Count > bufferCount)
            {
                for (int i = cordYUniversalInputBuffer.Count; i > bufferCount; i--)
                    cordYUniversalInputBuffer.RemoveAt(i - 1);
            }

            if (cordY1PressureOut1InputBuffer.Count > bufferCount)
            {
                for (int i = cordY1PressureOut1InputBuffer.Count; i > bufferCount; i--)
                    cordY1PressureOut1InputBuffer.RemoveAt(i - 1);
            }

            if (cordY2PressureOut2InputBuffer.Count > bufferCount)
            {
                for (int i = cordY2PressureOut2InputBuffer.Count; i > bufferCount; i--)
                    cordY2PressureOut2InputBuffer.RemoveAt(i - 1);
            }

            if (cordY3SupplyPressureBuffer.Count > bufferCount)
            {
                for (int i = cordY3SupplyPressureBuffer.Count; i > bufferCount; i--)
                    cordY3SupplyPressureBuffer.RemoveAt(i - 1);
            }

            if (cordY4SetpointBuffer.Count > bufferCount)
            {
                for (int i = cordY4SetpointBuffer.Count; i > bufferCount; i--)
                    cordY4SetpointBuffer.RemoveAt(i - 1);
            }

            if (cordY5PositionBuffer.Count > bufferCount)
            {
                for (int i = cordY5PositionBuffer.Count; i > bufferCount; i--)
                    cordY5PositionBuffer.RemoveAt(i - 1);
            }

            // Points are built only when every series holds at least one value. Otherwise
            // DataPoints stays as it was, and the status of the last read is returned.
            if (cordXAxisBuffer.Count > 0 && cordYUniversalInputBuffer.Count > 0 
                && cordY1PressureOut1InputBuffer.Count > 0 && cordY2PressureOut2InputBuffer.Count > 0 
                && cordY3SupplyPressureBuffer.Count > 0 && cordY4SetpointBuffer.Count > 0 
                && cordY5PositionBuffer.Count > 0)
            {
                ExtractTrendValues(cordXAxisBuffer, cordYUniversalInputBuffer, cordY1PressureOut1InputBuffer,
                      cordY2PressureOut2InputBuffer, cordY3SupplyPressureBuffer, cordY4SetpointBuffer, cordY5PositionBuffer);
            }
            return statusCode;
        }

        /// <summary>
        /// Extracting Step Response trend values
        /// </summary>
        /// <param name="cordXList"></param>
        /// <param name="cordYList"></param>
        /// <param name="cordY1List"></param>
        /// <param name="cordY2List"></param>
        /// <param name="cordY3List"></param>
        /// <param name="cordY4List"></param>
        /// <param name="cordY5List"></param>
        protected void ExtractTrendValues(List<double> cordXList, List<double> cordYList, List<double> cordY1List,
                                               List<double> cordY2List, List<double> cordY3List, List<double> cordY4List,
                                               List<double> cordY5List)
        {
            // The row count comes from the X list alone, so every other list must hold at least as
            // many values. FirstOrDefault gives 0 on an empty list, but RemoveAt(0) throws.
            int index = cordXList.Count;
            while (index != 0)
            {
                StepResponseData values_obj = new StepResponseData();
                values_obj.XAxisValue = cordXList.FirstOrDefault();
                values_obj.UniversalInputOpen = cordYList.FirstOrDefault();
                values_obj.PressureOutPutOneOpen = cordY1List.FirstOrDefault();
                values_obj.PressureOutPutTwoOpen = cordY2List.FirstOrDefault();
                values_obj.SupplyPressureOpen = cordY3List.FirstOrDefault();
                values_obj.SetPoint = cordY4List.FirstOrDefault();
                values_obj.Position = cordY5List.FirstOrDefault();
                // Deviation is position minus setpoint; for example, position 52.0 and setpoint
                // 50.0 give 2.0.
                values_obj.Deviation = cordY5List.FirstOrDefault() - cordY4List.FirstOrDefault();
                // Differential pressure is output two minus output one; for example, 4.5 and 3.0
                // give 1.5.
                values_obj.DifferentialPressure = cordY2List.FirstOrDefault() - cordY1List.FirstOrDefault();
                // Points are appended, so anything already in DataPoints from an earlier trend is
                // kept.
                DataPoints.Add(values_obj);

                // Removing the head of each list brings the next row to index 0, so the caller's
                // buffers are consumed and end up empty.
                cordXList.RemoveAt(0);
                cordYList.RemoveAt(0);
                cordY1List.RemoveAt(0);
                cordY2List.RemoveAt(0);
                cordY3List.RemoveAt(0);
                cordY4List.RemoveAt(0);
                cordY5List.RemoveAt(0);
                index--;
            }
        }
    }
}
