/*
 * Shows a live trend of position and set point read from a device, can log each point to a
 * semicolon-separated file, and can reload such a file. StartSubcription reads a coordinator time,
 * then subscribes to a buffer state, a timestamp and six three-byte value pairs. Each subscription
 * notification passes through CycleTrendSubscription_DeviceSubscriptionEvent into
 * CalculateDataPointsAndUpdate, which dates the pairs and decodes them in UpdateTrendData. Points
 * are added to DataPoints on the UI dispatcher, and the resulting DataPoints property change makes
 * OnViewModelPropertyChanged append a CSV row while LogChecked is on. The stopwatch, XAxisValues
 * and the buffer-empty flag carry state from one notification to the next.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using SOLRELIO;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Data;
using FDIApplication = SOLRELIO.FDI.FDIApplication;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class FastTrendViewModel : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// Scratch text for the next file write; LogChecked and each logged row replace it, so rows
        /// never pile up in it across points.
        /// </summary>
        private StringBuilder _StringBuilder = null;
        /// <summary>
        /// Stream of the latest file write; each write wraps it in a StreamWriter whose using block
        /// closes it, and ReleaseLogFile closes whatever is still held.
        /// </summary>
        private FileStream _FileStream = null;
        /// <summary>
        /// Time since the subscription started; added to the coordinator time, it estimates the
        /// device's current time in CalculateDataPointsAndUpdate.
        /// </summary>
        private Stopwatch _StopWatch;
        /// <summary>
        /// Coordinator time read at start, multiplied by 100 to give milliseconds; stays 0 if the
        /// read value does not parse.
        /// </summary>
        private int _CoordinatorTimeValue = 0;
        /// <summary>
        /// Time for the next point; set from the device timestamp on each notification and moved
        /// 100 ms on for each further value pair.
        /// </summary>
        private DateTime _XAxisValues;
        /// <summary>
        /// Kept between notifications, so a notification without BufferState reuses the last known
        /// state.
        /// </summary>
        private bool _IsBufferStateEmpty = false;
        private ObservableCollection<TrendAreaData> _DataPoints;
        /// <summary>
        /// Fixed culture used both to write and to parse the timestamp column, so rows written here
        /// parse back in LoadDataPoints whatever the current culture is.
        /// </summary>
        private CultureInfo _CultureInfo = new CultureInfo(1033);
        /// <summary>
        /// Target of the CSV log; when it is empty, UpdateDataToCSV writes nothing.
        /// </summary>
        public string FilePath = string.Empty;
        #endregion

        #region Public Properties
        public DateTime XAxisValues
        {
            get
            {
                return _XAxisValues;
            }

            set
            {
                _XAxisValues = value;
            }
        }

        public ObservableCollection<TrendAreaData> DataPoints
        {
            get
            {
                return _DataPoints;
            }
            set
            {
                _DataPoints = value;
            }
        }
        private bool _IsLogChecked = false;
        public bool LogChecked
        {
            get
            {
                return _IsLogChecked;
            }
            set
            {
                _IsLogChecked = value;
                // Turning logging on rewrites the file header first, truncating an existing file,
                // so a new log always starts with the three lines LoadDataPoints skips.
                if (_IsLogChecked)
                {
                    UpdateDataToCSV();
                }
                // The header text is dropped after writing; each row is built afresh in
                // OnViewModelPropertyChanged.
                if (_StringBuilder != null)
                {
                    _StringBuilder.Clear();
                    _StringBuilder = null;
                }
            }
        }
        private string _PositionValue = string.Empty;
        public string PositionValue
        {
            get
            {
                return _PositionValue;
            }
            set
            {
                _PositionValue = value;
                OnPropertyChanged("PositionValue");
            }
        }
        private string _SetPointValue = string.Empty;
        public string SetPointValue
        {
            get
            {
                return _SetPointValue;
            }
            set
            {
                _SetPointValue = value;
                OnPropertyChanged("SetPointValue");
            }
        }
        #endregion
        #region Public Methods

        public FastTrendViewModel()
        {
            DataPoints = new ObservableCollection<TrendAreaData>();
            // Listening to its own PropertyChanged lets every DataPoints notification be logged;
            // Dispose detaches this handler again.
            PropertyChanged += new PropertyChangedEventHandler(OnViewModelPropertyChanged);
            _StopWatch = new Stopwatch();
        }
        /// <summary>
        /// Initial setup for getting the data
        /// </summary>
        public void StartSubcription()
        {
            //INITIAL READ CALL TO GET THE COORDINATOR TIME VALUE
            ItemValueResultCollection itemValueResultCollection = new ItemValueResultCollection();
            DiagnosticInfoCollection diagnosticInfoCollection = new DiagnosticInfoCollection();
            ItemCollection itemCollection = new ItemCollection();
            itemCollection.Add(new Item("CoordinatorTimeValue"));
            StatusCode status = Controller.Device.Read(new OperationContext(), itemCollection, out itemValueResultCollection, out diagnosticInfoCollection);
            // A failed read leaves the view without a subscription, since nothing in the else
            // branch runs.
            if (StatusCode.IsError(status))
            {
                Log.Error("Error occured while reading CoordinatorTimeValue parameter.");
                Controller.ShowErrorMessage(status.Message);
            }
            else
            {
                // If the value does not parse, TryParse leaves 0 and point times rest on the
                // stopwatch alone.
                Int32.TryParse(itemValueResultCollection[0].Value.ToString(), out _CoordinatorTimeValue);
                //Converting to milli second
                _CoordinatorTimeValue = _CoordinatorTimeValue * 100;
                // Results are later looked up by these names, not by position; the six pairs are
                // dated in index order below.
                ItemCollection trendItemCollection = new ItemCollection();
                trendItemCollection.Add(new Item("BufferState"));
                trendItemCollection.Add(new Item("TimeStampHART"));
                trendItemCollection.Add(new Item("ValuePair0Byte1"));
                trendItemCollection.Add(new Item("ValuePair0Byte2"));
                trendItemCollection.Add(new Item("ValuePair0Byte3"));
                trendItemCollection.Add(new Item("ValuePair1Byte1"));
                trendItemCollection.Add(new Item("ValuePair1Byte2"));
                trendItemCollection.Add(new Item("ValuePair1Byte3"));
                trendItemCollection.Add(new Item("ValuePair2Byte1"));
                trendItemCollection.Add(new Item("ValuePair2Byte2"));
                trendItemCollection.Add(new Item("ValuePair2Byte3"));
                trendItemCollection.Add(new Item("ValuePair3Byte1"));
                trendItemCollection.Add(new Item("ValuePair3Byte2"));
                trendItemCollection.Add(new Item("ValuePair3Byte3"));
                trendItemCollection.Add(new Item("ValuePair4Byte1"));
                trendItemCollection.Add(new Item("ValuePair4Byte2"));
                trendItemCollection.Add(new Item("ValuePair4Byte3"));
                trendItemCollection.Add(new Item("ValuePair5Byte1"));
                trendItemCollection.Add(new Item("ValuePair5Byte2"));
                trendItemCollection.Add(new Item("ValuePair5Byte3"));
                DeviceSubscription = new DeviceDataIntervalSubscription("CycleTrendSubscription", Controller.Device, Guid.NewGuid());
                DeviceSubscription.PublishingInterval = 1;
                DeviceSubscription.Priority = 0;
                DeviceSubscription.AddItems(trendItemCollection);
                // Every notification of this subscription arrives in
                // CycleTrendSubscription_DeviceSubscriptionEvent.
                DeviceSubscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(CycleTrendSubscription_DeviceSubscriptionEvent);
                Controller.Device.AddSubscription(DeviceSubscription);
                DeviceSubscription.Subscribe();
                // The stopwatch starts once the subscription is set up, so its elapsed time counts
                // from the same moment as the coordinator time read above.
                _StopWatch.Start();
            }
        }
        private void CycleTrendSubscription_DeviceSubscriptionEvent(object sender, SubscriptionEvent eventArgs)
        {
            if (eventArgs == null || eventArgs.Response == null || eventArgs.Response.ResultCollection == null)
            {
                return;
            }

            // Resumes the stopwatch after StopDeviceSubscription stopped it; Start does not reset,
            // so the stopped interval is simply not counted.
            if (!_StopWatch.IsRunning)
            {
                _StopWatch.Start();
            }

            if (eventArgs.Response.ResultCollection.Contains("BufferState") && eventArgs.Response.ResultCollection["BufferState"].Value != null)
            {
                Int32 bufferStateValue = 0;
                bool result = Int32.TryParse(eventArgs.Response.ResultCollection["BufferState"].Value.ToString(), out bufferStateValue);
                // An unparsable BufferState drops the whole notification, value pairs included.
                if (!result)
                {
                    return;
                }
                _IsBufferStateEmpty = bufferStateValue == 17 ? true : false; //17-> Buffer State Value: Empty
            }
            CalculateDataPointsAndUpdate(eventArgs.Response.ResultCollection);
        }
        /// <summary>
        /// Dates the notification, then either decodes up to six value pairs or, when the buffer is
        /// empty, repeats the last point 100 ms later.
        /// </summary>
        private void CalculateDataPointsAndUpdate(ItemValueResultCollection itemValueResultCollection)
        {
            if (itemValueResultCollection.Contains("TimeStampHART") && itemValueResultCollection["TimeStampHART"].Value != null)
            {
                Int32 TimeStampHART = 0;
                bool result = Int32.TryParse(itemValueResultCollection["TimeStampHART"].Value.ToString(), out TimeStampHART);
                if (!result)
                {
                    Log.Error("FastTrend::Failed to parse the timestamp_Onlinemonitor value");
                    return;
                }

                // Estimated device time minus the sample's timestamp gives how long ago the sample
                // was taken. Example: coordinator 50 gives 5000 ms, plus 2000 ms elapsed gives
                // 7000; TimeStampHART 60 gives 6000, so remainingTimeValue is 1000 and the first
                // pair is dated one second before now.
                long interval = _StopWatch.ElapsedMilliseconds;
                int intervalInInt = Convert.ToInt32(_CoordinatorTimeValue + interval);
                int remainingTimeValue = (intervalInInt - TimeStampHART * 100);
                DateTime DTTimeStamp = DateTime.Now;
                XAxisValues = DTTimeStamp.AddMilliseconds(-remainingTimeValue);

            }

            // Pair 0 takes the timestamp; each later pair with all three bytes present moves 100
            // ms on from the previous point, so a skipped pair leaves no gap. Example: with pairs
            // 0, 1 and 3 present, points land at t, t+100 and t+200 ms.
            if (!_IsBufferStateEmpty)
            {
                if (itemValueResultCollection["ValuePair0Byte1"].Value != null && itemValueResultCollection["ValuePair0Byte2"].Value != null && itemValueResultCollection["ValuePair0Byte3"].Value != null)
                {
                    // Byte1 stays signed as the whole part of the set point; bytes 2 and 3 are
                    // cast to byte so their bit patterns feed the nibble arithmetic.
                    sbyte byte1 = GetSByteValue(itemValueResultCollection["ValuePair0Byte1"].Value);
                    byte byte2 = (byte)GetSByteValue(itemValueResultCollection["ValuePair0Byte2"].Value);
                    byte byte3 = (byte)GetSByteValue(itemValueResultCollection["ValuePair0Byte3"].Value);
                    UpdateTrendData(byte1, byte2, byte3);
                }
                if (itemValueResultCollection["ValuePair1Byte1"].Value != null && itemValueResultCollection["ValuePair1Byte2"].Value != null && itemValueResultCollection["ValuePair1Byte3"].Value != null)
                {
                    XAxisValues = XAxisValues.AddMilliseconds(100);
                    sbyte byte1 = GetSByteValue(itemValueResultCollection["ValuePair1Byte1"].Value);
                    byte byte2 = (byte)GetSByteValue(itemValueResultCollection["ValuePair1Byte2"].Value);
                    byte byte3 = (byte)GetSByteValue(itemValueResultCollection["ValuePair1Byte3"].Value);
                    UpdateTrendData(byte1, byte2, byte3);
                }
                if (itemValueResultCollection["ValuePair2Byte1"].Value != null && itemValueResultCollection["ValuePair2Byte2"].Value != null && itemValueResultCollection["ValuePair2Byte3"].Value != null)
                {
                    XAxisValues = XAxisValues.AddMilliseconds(100);
                    sbyte byte1 = GetSByteValue(itemValueResultCollection["ValuePair2Byte1"].Value);
                    byte byte2 = (byte)GetSByteValue(itemValueResultCollection["ValuePair2Byte2"].Value);
                    byte byte3 = (byte)GetSByteValue(itemValueResultCollection["ValuePair2Byte3"].Value);
                    UpdateTrendData(byte1, byte2, byte3);
                }
                if (itemValueResultCollection["ValuePair3Byte1"].Value != null && itemValueResultCollection["ValuePair3Byte2"].Value != null && itemValueResultCollection["ValuePair3Byte3"].Value != null)
                {
                    XAxisValues = XAxisValues.AddMilliseconds(100);
                    sbyte byte1 = GetSByteValue(itemValueResultCollection["ValuePair3Byte1"].Value);
                    byte byte2 = (byte)GetSByteValue(itemValueResultCollection["ValuePair3Byte2"].Value);
                    byte byte3 = (byte)GetSByteValue(itemValueResultCollection["ValuePair3Byte3"].Value);
                    UpdateTrendData(byte1, byte2, byte3);
                }
                if (itemValueResultCollection["ValuePair4Byte1"].Value != null && itemValueResultCollection["ValuePair4Byte2"].Value != null && itemValueResultCollection["ValuePair4Byte3"].Value != null)
                {
                    XAxisValues = XAxisValues.AddMilliseconds(100);
                    sbyte byte1 = GetSByteValue(itemValueResultCollection["ValuePair4Byte1"].Value);
                    byte byte2 = (byte)GetSByteValue(itemValueResultCollection["ValuePair4Byte2"].Value);
                    byte byte3 = (byte)GetSByteValue(itemValueResultCollection["ValuePair4Byte3"].Value);
                    UpdateTrendData(byte1, byte2, byte3);
                }
                if (itemValueResultCollection["ValuePair5Byte1"].Value != null && itemValueResultCollection["ValuePair5Byte2"].Value != null && itemValueResultCollection["ValuePair5Byte3"].Value != null)
                {
                    XAxisValues = XAxisValues.AddMilliseconds(100);
                    sbyte byte1 = GetSByteValue(itemValueResultCollection["ValuePair5Byte1"].Value);
                    byte byte2 = (byte)GetSByteValue(itemValueResultCollection["ValuePair5Byte2"].Value);
                    byte byte3 = (byte)GetSByteValue(itemValueResultCollection["ValuePair5Byte3"].Value);
                    UpdateTrendData(byte1, byte2, byte3);
                }
                return;
            }

            // skipping the empty time values
            TrendAreaData lastTrendAreaData = DataPoints.LastOrDefault();
            // With no point yet there is nothing to hold, so an empty buffer adds nothing.
            if (lastTrendAreaData == null) return;
            // The held point sits 100 ms after the last one, so the trend line runs on flat while
            // the device has no new data.
            XAxisValues = GetBufferEmptyTimeValue();

            // A new object is built instead of adding the last one again, so each entry keeps its
            // own time.
            lastTrendAreaData = new TrendAreaData()
            {
                Position = lastTrendAreaData.Position,
                SetPoint = lastTrendAreaData.SetPoint,
                XAxisValue = XAxisValues
            };

            // Dispatcher.Invoke runs the update on the UI thread and waits until it finishes.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Removing one point before adding keeps at most 10001: at 10001 one is removed,
                // then one is added.
                if (DataPoints.Count > 10000) //CYCLETREND-10000 is the maximum limit in SelfMonitoring
                {
                    DataPoints.RemoveAt(0);
                }
                DataPoints.Add(lastTrendAreaData);
                // Position and set point are set before DataPoints is raised, so the CSV row
                // written by OnViewModelPropertyChanged carries this point's values.
                PositionValue = lastTrendAreaData.Position.ToString() + "%";
                SetPointValue = lastTrendAreaData.SetPoint.ToString() + "%";
                OnPropertyChanged("DataPoints");
            }));
        }

        /// <summary>
        /// Decodes two fixed-point values, each a signed whole part plus a four-bit fraction in
        /// sixteenths (0.0625). Set point is byte1 plus the high nibble of byte2; position joins
        /// the low nibble of byte2 and the high nibble of byte3 into one byte, passes it through
        /// GetSByteValue, then adds the low nibble of byte3. Example: 50, 0x82, 0x54 give set point
        /// 50 + 8 × 0.0625 = 50.5 and position GetSByteValue(0x25) + 4 × 0.0625.
        /// </summary>
        private void UpdateTrendData(sbyte byte1, byte byte2, byte byte3)
        {
            // Shift binds tighter than &, so this reads as (byte2 >> 4) & 0xf, the high nibble.
            double byte2Complement = byte2 >> 4 & 0xf;
            double setPoint = byte1 + byte2Complement * 0.0625;
            // The cast to byte drops bits shifted past eight, leaving byte2's low nibble in the
            // high half.
            double byte3Complement = (byte)((byte2 & 0xf) << 4);
            double byte4Complement = (byte)((byte3 >> 4) & 0xf);
            byte4Complement = byte3Complement + byte4Complement;
            sbyte sbyte4Value = GetSByteValue(byte4Complement);
            double position = sbyte4Value + ((byte3 & 0xf) * 0.0625);

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (DataPoints.Count > 10000) //CYCLETREND-10000 is the maximum limit in SelfMonitoring
                {
                    DataPoints.RemoveAt(0);
                }
                DataPoints.Add(new TrendAreaData()
                {
                    XAxisValue = XAxisValues,
                    Position = position,
                    SetPoint = setPoint
                });
                PositionValue = position.ToString() + "%";
                SetPointValue = setPoint.ToString() + "%";
                OnPropertyChanged("DataPoints");
            }));
        }

        /// <summary>
        /// Starts the log afresh with three header lines, truncating an existing file or creating a
        /// missing one; LoadDataPoints skips exactly three lines, so the two must stay in step.
        /// </summary>
        public void UpdateDataToCSV()
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                return;
            }
            _StringBuilder = new StringBuilder();
            _StringBuilder.AppendLine("XYPlot");
            _StringBuilder.AppendLine("Fast Trend");
            _StringBuilder.AppendLine("Time;Position%;SetPoint%");
            FileMode filemode = FileMode.Truncate;
            if (!File.Exists(FilePath))
                filemode = FileMode.CreateNew;
            _FileStream = new FileStream(FilePath, filemode, FileAccess.ReadWrite);
            using (StreamWriter sw = new StreamWriter(_FileStream))
            {
                sw.Write(_StringBuilder.ToString());
            }
        }

        /// <summary>
        /// Runs on every property change of this view model; only a DataPoints change with logging
        /// on writes a row.
        /// </summary>
        public void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName)) return;
            if (e.PropertyName == "DataPoints")
            {
                if (_IsLogChecked)
                {
                    try
                    {
                        // Row layout must match LoadDataPoints: timestamp in the fixed culture
                        // with seconds and milliseconds run together, then the position and set
                        // point text with their % suffix.
                        string value = string.Format("{0};{1};{2}",
 XAxisValues.ToString("dd/MM/yy HH:mm:ssfff",
_CultureInfo),
PositionValue,
SetPointValue
);
                        _StringBuilder = new StringBuilder();
                        _StringBuilder.AppendLine(value);
                        // Append keeps earlier rows; if the file has gone since, a new file is
                        // started without a header.
                        FileMode filemode = FileMode.Append;
                        if (!File.Exists(FilePath))
                            filemode = FileMode.CreateNew;
                        _FileStream = new FileStream(FilePath, filemode, FileAccess.Write);
                        using (StreamWriter sw = new StreamWriter(_FileStream))
                        {
                            sw.Write(_StringBuilder.ToString());
                        }
                    }
                    catch (Exception exception)
                    {
                        // On a write failure the user is told, the error is logged and any held
                        // stream is released; logging stays on, so the next point tries again.
                        FDIApplication.Frame.FrameUi.ShowMessageBox("Error occured while writing data to file.", Controller.ResourceProvider.GetString("res_EDP300UIP"));
                        Log.Error(exception.Message);
                        ReleaseLogFile();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no stream is held, so it can be called more than once.
        /// </summary>
        public void ReleaseLogFile()
        {
            if (_FileStream != null)
            {
                _FileStream.Close();
                _FileStream.Dispose();
                _FileStream = null;
            }
        }
        /// <summary>
        /// Picks the left edge of the shown time range for the range chosen by cmbIndex, measured
        /// from the first point to XAxisValues; with no points it returns the current time, and an
        /// unknown index returns the first point's time.
        /// </summary>
        public DateTime GetInitialValue(int cmbIndex)
        {
            DateTime initialDateValue = DateTime.Now; //Default DateTime.Now
            if (DataPoints.Count > 0)
            {
                initialDateValue = DataPoints[0].XAxisValue;
                long dtDifference = GetTimeDifference(initialDateValue, XAxisValues);
                switch (cmbIndex)
                {
                    case 0:
                        if (dtDifference >= 60)
                        {
                            // Keeps the last 58 s in view: first point at T and latest at T+100 s
                            // give a difference of 100 and a start of T+42 s.
                            initialDateValue = initialDateValue.AddSeconds(dtDifference - 58);
                        }
                        break;
                    // Cases 1 to 4 move the start forward by one fixed step once the span reaches
                    // the threshold, not to a set distance from the latest point.
                    case 1:
                        if (dtDifference >= 3600)
                        {
                            initialDateValue = initialDateValue.AddSeconds(1 * 60); //60 secs
                        }
                        break;
                    case 2:
                        if (dtDifference >= 86400)
                        {
                            initialDateValue = initialDateValue.AddSeconds(1 * 3600); //3600 secs
                        }
                        break;
                    case 3:
                        if (dtDifference >= 2592000)
                        {
                            initialDateValue = initialDateValue.AddSeconds(24 * 3600); //86400 secs
                        }
                        break;
                    case 4:
                        if (dtDifference >= 33696000)
                        {
                            initialDateValue = initialDateValue.AddSeconds(720 * 3600); //2592000 secs
                        }
                        break;
                    default:
                        // Do Nothing
                        break;
                }
            }
            return initialDateValue;
        }

        /// <summary>
        /// Whole seconds from start to end, negative when end is earlier; Convert.ToInt64 rounds
        /// half to even, so 58.5 s gives 58 and 59.5 s gives 60.
        /// </summary>
        public long GetTimeDifference(DateTime dtStrartTime, DateTime dtEndTime)
        {
            TimeSpan span = dtEndTime - dtStrartTime;
            long totalSec = Convert.ToInt64(span.TotalSeconds);
            return totalSec;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Time 100 ms after the last point; with no points it is 100 ms after DateTime.MinValue,
        /// though the only caller returns before this when DataPoints is empty.
        /// </summary>
        private DateTime GetBufferEmptyTimeValue()
        {
            DateTime dtTimeValue = new DateTime();
            TrendAreaData trendAreaData = DataPoints.LastOrDefault();
            if (trendAreaData != null)
            {
                dtTimeValue = trendAreaData.XAxisValue;
            }
            return dtTimeValue.AddMilliseconds(100);
        }
        /// <summary>
        /// Replaces DataPoints with rows read from a log written by this class; the first three
        /// lines are the header, and lines without a semicolon, such as a trailing blank one, are
        /// skipped.
        /// </summary>
        internal void LoadDataPoints(string filePath)
        {
            int iCntr = 0;
            DataPoints.Clear();
            try
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    while (!reader.EndOfStream)
                    {
                        string aLine = reader.ReadLine();
                        if (aLine == null) continue;

                        string[] parts = aLine.Split(';');
                        //skipping first 3 lines
                        if (iCntr > 2 && parts.Count() > 1) //Check last line o value is null.
                        {
                            try
                            {
                                // Position and set point drop their % suffix and parse in the
                                // current culture, as ToString wrote them.
                                DataPoints.Add(new TrendAreaData()
                                {
                                    XAxisValue = DateTime.ParseExact(parts[0].ToString(), "dd/MM/yy HH:mm:ssfff", _CultureInfo),
                                    Position = Convert.ToDouble(parts[1].Split('%')[0]),
                                    SetPoint = Convert.ToDouble(parts[2].Split('%')[0])
                                });
                            }
                            catch (Exception e)
                            {
                                Log.Error("FastTrendControl::Failed to parse the value to DateTime", e);
                                FDIApplication.Frame.FrameUi.ShowMessageBox("Data points are not in correct format.", Controller.ResourceProvider.GetString("res_EDP300UIP"));
                                // The first malformed row ends the load after a message; rows read
                                // before it stay in DataPoints.
                                break;
                            }
                        }
                        iCntr++;
                    }
                    // Refresh makes bound views read the collection again after the bulk load.
                    CollectionViewSource.GetDefaultView(DataPoints).Refresh();
                }
            }
            catch (Exception e)
            {
                // Failures opening or reading the file, such as a missing path, are logged and
                // leave whatever was loaded so far.
                Log.Fatal("FastTrendControl::Exception thrown while loading the history data", e);
            }
        }

        /// <summary>
        /// Stops the stopwatch without resetting it, so a later notification resumes it from the
        /// same elapsed time.
        /// </summary>
        internal override void StopDeviceSubscription()
        {
            if (_StopWatch.IsRunning)
            {
                _StopWatch.Stop();
            }
            base.StopDeviceSubscription();
        }
        #endregion

        #region DISPOSABLE
        /// <summary>
        /// Tears down in order: unsubscribe, detach the handler, remove the subscription from the
        /// device, then dispose it. Removing with a new delegate works because delegates compare
        /// equal by target and method.
        /// </summary>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (DeviceSubscription != null)
                {
                    DeviceSubscription.Unsubscribe();
                    DeviceSubscription.DeviceSubscriptionEvent -= new DeviceSubscriptionEventDelegate(CycleTrendSubscription_DeviceSubscriptionEvent);
                    Controller.Device.RemoveSubscription(DeviceSubscription);
                    DeviceSubscription.Dispose();
                    DeviceSubscription = null;
                }
                if (DataPoints != null)
                {
                    DataPoints.Clear();
                    DataPoints = null;
                }
                PropertyChanged -= new PropertyChangedEventHandler(OnViewModelPropertyChanged);
            }
            base.Dispose(isDisposable);
        }
        #endregion
    }
}
