/*
 * Runs a valve signature test on the device and turns its recorded buffer into two observable
 * point series. StartTest unlocks the device, writes two mode values and locks it again, stopping
 * at the first failing or aborted step. GetTrend reads the buffer count, fetches one X channel and
 * four Y channels through FrameAndReadValues, trims each list to that count and passes them to
 * ExtractTrendValues. That method uses up the lists point by point, sending each point to
 * X1DataPoints or X2DataPoints according to its X value. StartTest uses TestResultDataItem, which
 * only Initialize assigns, so Initialize must run first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace IXVAVAN.ZALREVAN.UIP
{
    using SOLRELIO;
    using SOLRELIO.Common;
    using SOLRELIO.Data;

    public class ValveSignatureTrendViewModel : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// Holds the first point and every later point whose X value is not below the X value of
        /// the last point already in this collection.
        /// </summary>
        private ObservableCollection<ValveSignatureData> _X1DataPoints;
        /// <summary>
        /// Holds each point whose X value is below that of the last point in X1DataPoints at the
        /// time it is sorted.
        /// </summary>
        private ObservableCollection<ValveSignatureData> _X2DataPoints;
        #endregion

        public ObservableCollection<ValveSignatureData> X1DataPoints
        {
            get { return _X1DataPoints; }
            // Replacing the collection raises the change notification, so anything bound to the
            // old instance sees the new one; adding points to it raises only the collection's own
            // notifications.
            set { _X1DataPoints = value; OnPropertyChanged("X1DataPoints"); }
        }

        public ObservableCollection<ValveSignatureData> X2DataPoints
        {
            get { return _X2DataPoints; }
            set { _X2DataPoints = value; OnPropertyChanged("X2DataPoints"); }
        }

        public ValveSignatureTrendViewModel()
        {
            // Both collections start empty rather than null, because ExtractTrendValues reads
            // X1DataPoints.Count and adds to both without checking.
            X1DataPoints = new ObservableCollection<ValveSignatureData>();
            X2DataPoints = new ObservableCollection<ValveSignatureData>();
        }

        internal override void Initialize()
        {
            base.Initialize();
            // The "as" cast yields null if the item is not an EnumDataItem, and StartTest would
            // then fail when it sets the result value.
            TestResultDataItem = Controller.GetItem("ValveSignatureResult") as EnumDataItem;
        }

        internal StatusCode StartTest(TestItem testItem)
        {
            // Each of the four device steps is checked for an error status and for IsAborted
            // before the next one runs. An abort alone returns the last status, which may not be
            // an error. Only the two mode writes pass true as the last argument to
            // HandleStatusCode.
            StatusCode sc = UnLock();

            if (StatusCode.IsError(sc) || IsAborted)
            {
                string Message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", sc.Message, (uint)sc.Code);
                HandleStatusCode(Message, sc, testItem, false);
                return sc;
            }

            sc = Controller.Device.Write("ValveDiagnosisMode", 4);

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode(sc, testItem, true);
                return sc;
            }

            sc = Controller.Device.Write("UserMode", 19);

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode(sc, testItem, true);
                return sc;
            }

            sc = Lock();

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode(sc, testItem, false);
                return sc;
            }

            // Result and progress are set only after the lock succeeds.
            TestResultDataItem.SetValue(5);
            testItem.TestProgressDataItem.SetValue(5);

            return sc;
        }

        internal StatusCode GetTrend(TestItem testItem)
        {
            List<double> cordXList = new List<double>();
            List<double> cordY1List = new List<double>();
            List<double> cordY2List = new List<double>();
            List<double> cordY3List = new List<double>();
            List<double> cordY4List = new List<double>();

            int bufferNumValues = 0;
            object value = null;

            testItem.TestProgressDataItem.SetValue(2);

            // The buffer count bounds every channel read below and the trimming that follows.
            StatusCode sc = Controller.Device.Read("BufferNumberValues", out value);

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode("Failed to read valueBufferNumValues from device", sc, testItem, false);
                return sc;
            }

            if (value == null)
            {
                // The status returned here comes from a successful read, so the caller gets a
                // non-error status even though nothing is read or plotted.
                HandleStatusCode("BufferNumber value is empty", sc, testItem, false);
                Log.Error("BufferNumber value is null");
                return sc;
            }

            // If parsing fails, bufferNumValues stays 0, the trimming below empties every list,
            // and extraction is skipped.
            int.TryParse(value.ToString(), out bufferNumValues);

            // Channels are read in a fixed order: X first, then the four Y channels. The start
            // arguments step by 1000 for each channel, and only the last three calls pass true as
            // the final flag.
            sc = FrameAndReadValues(1, 0, bufferNumValues, cordXList, true, false, false);

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", sc, testItem, false);
                return sc;
            }

            // Progress rises by 3 after each successful channel read, so five reads add 15 in all.
            testItem.Value = testItem.Value + 3d;

            sc = FrameAndReadValues(1001, 1000, bufferNumValues, cordY1List, false, false, false);

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", sc, testItem, false);
                return sc;
            }

            testItem.Value = testItem.Value + 3d;

            sc = FrameAndReadValues(2001, 2000, bufferNumValues, cordY2List, false, false, true);

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", sc, testItem, false);
                return sc;
            }

            testItem.Value = testItem.Value + 3d;

            sc = FrameAndReadValues(3001, 3000, bufferNumValues, cordY3List, false, false, true);

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", sc, testItem, false);
                return sc;
            }

            testItem.Value = testItem.Value + 3d;

            sc = FrameAndReadValues(4001, 4000, bufferNumValues, cordY4List, false, false, true);

            if (StatusCode.IsError(sc) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", sc, testItem, false);
                return sc;
            }

            testItem.Value = testItem.Value + 3d;

            // Data extraction
            for (int i = cordXList.Count; i > bufferNumValues; i--)
            {
                // Each list keeps at most bufferNumValues entries, with extra entries removed from
                // the end. For example, with a count of 12 and a buffer of 10, indices 11 and then
                // 10 are removed.
                cordXList.RemoveAt(i - 1);
            }
            for (int i = cordY1List.Count; i > bufferNumValues; i--)
            {
                cordY1List.RemoveAt(i - 1);
            }
            for (int i = cordY2List.Count; i > bufferNumValues; i--)
            {
                cordY2List.RemoveAt(i - 1);
            }
            for (int i = cordY3List.Count; i > bufferNumValues; i--)
            {
                cordY3List.RemoveAt(i - 1);
            }
            for (int i = cordY4List.Count; i > bufferNumValues; i--)
            {
                cordY4List.RemoveAt(i - 1);
            }

            // Extraction needs at least one entry in every list. An empty channel means nothing is
            // added to either series.
            if (cordXList.Count > 0 && cordY1List.Count > 0 && cordY2List.Count > 0 && cordY3List.Count > 0 && cordY4List.Count > 0)
            {
                ExtractTrendValues(cordXList, cordY1List, cordY2List, cordY3List, cordY4List);
            }
            return sc;
        }

        /// <summary>
        /// Apply Trend X1 and X2 array extraction based on
        /// the XAxisValue
        /// </summary>
        protected void ExtractTrendValues(List<double> cordXList, List<double> cordY1List, List<double> cordY2List,
            List<double> cordY3List, List<double> cordY4List)
        {
            // The loop count comes from the X list. Each pass takes index 0 from every list and
            // then removes it, so the caller's lists are empty afterwards.
            int bufferNumValues = cordXList.Count;
            while (bufferNumValues != 0)
            {
                if (X1DataPoints.Count > 0)
                {
                    double xAxisValue = cordXList.FirstOrDefault();
                    double universalInput = cordY1List.FirstOrDefault();
                    double pressureOut1 = cordY2List.FirstOrDefault();
                    double pressureOut2 = cordY3List.FirstOrDefault();
                    double supplyPressure = cordY4List.FirstOrDefault();
                    ValveSignatureData lastItem = X1DataPoints.LastOrDefault();
                    // The comparison is always against the last X1 point, never the last X2 point.
                    // For X values 0, 10, 20, 15, 5, 25: X1 gets 0, 10, 20 and 25, and X2 gets 15
                    // and 5. Because 25 is not below 20, it goes back to X1, and an equal value
                    // also goes to X1.
                    if (lastItem.XAxisValue > xAxisValue)
                    {
                        X2DataPoints.Add(new ValveSignatureData()
                        {
                            XAxisValue = xAxisValue,
                            UniversalInput = universalInput,
                            PressureOutPutOne = pressureOut1,
                            PressureOutPutTwo = pressureOut2,
                            SupplyPressure = supplyPressure
                        });
                    }
                    else
                    {
                        X1DataPoints.Add(new ValveSignatureData()
                        {
                            XAxisValue = xAxisValue,
                            UniversalInput = universalInput,
                            PressureOutPutOne = pressureOut1,
                            PressureOutPutTwo = pressureOut2,
                            SupplyPressure = supplyPressure
                        });
                    }
                }
                else
                {
                    // With X1 empty there is nothing to compare against, so the first point always
                    // starts X1.
                    X1DataPoints.Add(new ValveSignatureData()
                    {
                        XAxisValue = cordXList.FirstOrDefault(),
                        UniversalInput = cordY1List.FirstOrDefault(),
                        PressureOutPutOne = cordY2List.FirstOrDefault(),
                        PressureOutPutTwo = cordY3List.FirstOrDefault(),
                        SupplyPressure = cordY4List.FirstOrDefault()
                    });
                }
                // All five lists shrink together, so the next pass sees the next point at index 0
                // in each.
                cordXList.RemoveAt(0);
                cordY1List.RemoveAt(0);
                cordY2List.RemoveAt(0);
                cordY3List.RemoveAt(0);
                cordY4List.RemoveAt(0);
                bufferNumValues--;
            }
        }
    }
}
