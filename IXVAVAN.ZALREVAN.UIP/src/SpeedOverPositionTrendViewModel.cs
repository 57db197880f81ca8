/*
 * Runs a speed-over-position test on a device and turns the device's two buffered value series
 * into chart points. StartTest unlocks the device, writes two settings, locks it again, then marks
 * the test result and progress items. GetTrend reads how many values are buffered and fills one
 * list from each buffer range through FrameAndReadValues. It cuts both lists to that count and
 * pairs them into DataPoints. Every step stops at the first error status or once IsAborted is set,
 * and passes the status to HandleStatusCode.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SOLRELIO.Common;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class SpeedOverPositionTrendViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for DataPoints; ExtractTrendValues appends to it and nothing here clears
        /// it, so points from repeated GetTrend calls add up.
        /// </summary>
        private ObservableCollection<SpeedOverPositionData> _DataPoints;

        public ObservableCollection<SpeedOverPositionData> DataPoints
        {
            get { return _DataPoints; }
            // Raising the notification here lets bindings pick up a replaced collection, while
            // adding items to the existing collection raises the collection's own change events
            // instead.
            set
            {
                _DataPoints = value;
                base.OnPropertyChanged("DataPoints");
            }
        }

        public SpeedOverPositionTrendViewModel()
        {
            DataPoints = new ObservableCollection<SpeedOverPositionData>();
        }

        internal override void Initialize()
        {
            base.Initialize();
            // Looked up by name; the `as` cast leaves TestResultDataItem null if the item is
            // missing or is not an EnumDataItem.
            TestResultDataItem = Controller.GetItem("SpeedOverPositionTestResult") as global::SOLRELIO.Data.EnumDataItem;
        }

        /// <summary>
        /// The steps run in a fixed order: unlock, write ValveDiagnosisMode, write UserMode, lock.
        /// The two writes pass true as the last HandleStatusCode argument and the unlock and lock
        /// steps pass false.
        /// </summary>
        internal StatusCode StartTest(TestItem testItem)
        {
            StatusCode statusCode = UnLock();
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                HandleStatusCode(message, statusCode, testItem, false);
                return statusCode;
            }

            statusCode = Controller.Device.Write("ValveDiagnosisMode", 5);
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, true);
                return statusCode;
            }

            statusCode = Controller.Device.Write("UserMode", 19);
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, true);
                return statusCode;
            }

            statusCode = Lock();
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, false);
                return statusCode;
            }

            ((DataItemBase)TestResultDataItem).SetValue(5);
            ((DataItemBase)testItem.TestProgressDataItem).SetValue(5);
            return statusCode;
        }

        internal StatusCode GetTrend(TestItem testItem)
        {
            List<double> positionValues = new List<double>();
            List<double> speedValues = new List<double>();
            int bufferCount = 0;
            // Starts as a boxed 0 and is overwritten by the out argument of Read.
            object bufferValue = 0;

            ((DataItemBase)testItem.TestProgressDataItem).SetValue(2);

            StatusCode statusCode = Controller.Device.Read("BufferNumberValues", out bufferValue);
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode("Failed to read valueBufferNumValues from device", statusCode, testItem, false);
                return statusCode;
            }

            // A successful read can still return null, so it is checked before ToString is called
            // on it.
            if (bufferValue == null)
            {
                HandleStatusCode("BufferNumber value is empty", statusCode, testItem, false);
                global::SOLRELIO.Log.Error("BufferNumber value is null");
                return statusCode;
            }

            // If parsing fails, bufferCount stays 0 and the trim loops below empty both lists, so
            // no points are added.
            int.TryParse(bufferValue.ToString(), out bufferCount);

            statusCode = FrameAndReadValues(1, 0, bufferCount, positionValues, true, false, false);
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem, false);
                return statusCode;
            }

            statusCode = FrameAndReadValues(1001, 1000, bufferCount, speedValues, false, false, false);
            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode("Failed to read values from device", statusCode, testItem, false);
                return statusCode;
            }

            // Drops trailing entries past bufferCount; for example, 1200 read values with
            // bufferCount 1000 lose their last 200.
            int index = positionValues.Count;
            while (index > bufferCount)
            {
                positionValues.RemoveAt(index - 1);
                index--;
            }

            index = speedValues.Count;
            while (index > bufferCount)
            {
                speedValues.RemoveAt(index - 1);
                index--;
            }

            // Pairing runs only when both series have values.
            if (positionValues.Count > 0 && speedValues.Count > 0)
            {
                ExtractTrendValues(positionValues, speedValues);
            }

            return statusCode;
        }

        /// <summary>
        /// Pairs the lists by position, emptying both as it goes: x [1, 2] and y [10, 20] give
        /// points (1,10) and (2,20). The loop runs once per x entry, so it relies on the y list
        /// being at least as long.
        /// </summary>
        private void ExtractTrendValues(List<double> cordXList, List<double> cordYList)
        {
            int remaining = cordXList.Count;
            while (remaining != 0)
            {
                DataPoints.Add(new SpeedOverPositionData
                {
                    XAxis = cordXList.FirstOrDefault(),
                    YAxis = cordYList.FirstOrDefault()
                });
                cordXList.RemoveAt(0);
                cordYList.RemoveAt(0);
                remaining--;
            }
        }
    }
}
