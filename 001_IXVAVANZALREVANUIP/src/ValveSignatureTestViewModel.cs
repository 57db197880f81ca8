// The view model of the manual valve signature test, modelled on SpeedOverPositionTestViewModel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using SOLRELIO.Common;
using SOLRELIO.Data;
using Log = SOLRELIO.Log;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// This ViewModel class defines the properties and methods to run the valve signature test by
    /// hand and to display, save and load its trend. The opening (X1) and closing (X2) points and
    /// their split come from <see cref="ValveSignatureTrendViewModel"/>.
    /// </summary>
    public class ValveSignatureTestViewModel : ValveSignatureTrendViewModel
    {
        #region "Methods"

        /// <summary>
        /// This method gets the handle to the result item of the test.
        /// </summary>
        internal override void Initialize()
        {
            base.Initialize();
            TestResultDataItem.SetValue((int)ButterflyTestResult.NotExecuted);
        }

        /// <summary>
        /// Writes the test settings, puts the device into the valve signature test mode and
        /// starts the test. This method is called from the Start button at the view level.
        /// </summary>
        internal StatusCode StartTest()
        {
            X1DataPoints.Clear();
            X2DataPoints.Clear();
            StatusCode lastStatusCode = StatusCode.Bad;
            DataItem stepsDataItem = Controller.GetItem("Steps");

            if (stepsDataItem == null || stepsDataItem.UserValue == null)
            {
                Log.Error("Steps value is null");
                return lastStatusCode;
            }

            lastStatusCode = UnLock();
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.",
                    lastStatusCode.Message, (uint)lastStatusCode.Code);
                HandleStatusCode(message, lastStatusCode, true);
                return lastStatusCode;
            }

            lastStatusCode = Controller.Device.Write(stepsDataItem.Name, stepsDataItem.UserValue);
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                string message = string.Format("Failed to write {0} parameter. \nError message = {1}. \nError code = {2}.",
                    stepsDataItem.Name, lastStatusCode.Message, (uint)lastStatusCode.Code);
                HandleStatusCode(message, lastStatusCode, true);
                return lastStatusCode;
            }
            stepsDataItem.IsHot = false;

            lastStatusCode = Controller.Device.Write("ValveDiagnosisMode", (int)ValveDiagnosisMode.ValveSignatureTest);
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                HandleStatusCode(lastStatusCode, true);
                return lastStatusCode;
            }

            lastStatusCode = Controller.Device.Write("UserMode", (int)UserMode.Service);
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                HandleStatusCode(lastStatusCode, true);
                return lastStatusCode;
            }

            lastStatusCode = Lock();
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                HandleStatusCode(lastStatusCode, false);
                return lastStatusCode;
            }
            TestResultDataItem.SetValue((int)ButterflyTestResult.InProgress);
            return lastStatusCode;
        }

        /// <summary>
        /// Reads the trend buffers of the position, the universal input and the three pressures
        /// and splits the points into the opening and closing curves.
        /// </summary>
        internal override StatusCode GetTrend(int bufferNumberValue, bool isValueAssigned)
        {
            StatusCode statusCode = StatusCode.Bad;

            if (!isValueAssigned)
            {
                object valueBufferNumValues = null;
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
                bufferNumberValue = 0;
                int.TryParse(valueBufferNumValues.ToString(), out bufferNumberValue);
            }

            // The five channels lie 1000 buffer indexes apart; the pressures are read with the
            // valve's special scaling.
            List<double>[] channels = new List<double>[5];
            for (int channel = 0; channel < channels.Length; channel++)
            {
                channels[channel] = new List<double>();
                statusCode = FrameAndReadValues(channel * 1000 + 1, channel * 1000, bufferNumberValue, channels[channel], channel == 0, false, channel >= 2);
                if (StatusCode.IsError(statusCode) || IsAborted)
                {
                    HandleStatusCode("Failed to read values from device", statusCode, false);
                    return statusCode;
                }
                if (channels[channel].Count > bufferNumberValue)
                {
                    channels[channel].RemoveRange(bufferNumberValue, channels[channel].Count - bufferNumberValue);
                }
            }

            if (channels.All(C => C.Count > 0))
            {
                ExtractTrendValues(channels[0], channels[1], channels[2], channels[3], channels[4]);
            }
            return statusCode;
        }

        /// <summary>
        /// Saves the opening and then the closing points to a CSV file: two header lines, then one
        /// line of position, universal input and pressures per point.
        /// </summary>
        internal void SaveDataPoints(string filePath)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("XYPlot");
            sb.AppendLine("Position%;UniversalInput;PressureOutPut1;PressureOutPut2;SupplyPressure");
            foreach (ValveSignatureData item in X1DataPoints.Concat(X2DataPoints))
            {
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4}", item.XAxisValue, item.UniversalInput,
                    item.PressureOutPutOne, item.PressureOutPutTwo, item.SupplyPressure));
            }
            File.WriteAllText(filePath, sb.ToString());
        }

        /// <summary>
        /// Loads the points of a CSV file written by <see cref="SaveDataPoints"/> and splits them
        /// into the opening and closing curves again.
        /// </summary>
        internal void LoadDataPoints(string filePath)
        {
            X1DataPoints.Clear();
            X2DataPoints.Clear();
            List<double>[] columns = Enumerable.Range(0, 5).Select(I => new List<double>()).ToArray();
            try
            {
                // The first two lines are the headers; a line with fewer columns is skipped.
                foreach (string line in File.ReadAllLines(filePath).Skip(2))
                {
                    string[] values = line.Split(';');
                    if (values.Length < columns.Length)
                        continue;
                    for (int column = 0; column < columns.Length; column++)
                    {
                        columns[column].Add(ConvertGraphValue(values[column]));
                    }
                }
                ExtractTrendValues(columns[0], columns[1], columns[2], columns[3], columns[4]);
            }
            catch (Exception ex)
            {
                Log.Error("ValveSignatureTestViewModel::LoadDataPoints: Failed to load " + filePath, ex);
                FDIApplication.Frame.FrameUi.ShowMessageBox("Error occured while fetching data", Controller.ResourceProvider.GetString("res_EDP300UIP"));
            }
        }

        /// <summary>
        /// User has aborted the valve signature test.
        /// </summary>
        internal override void OnAbortClick(object sender, RoutedEventArgs e)
        {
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

            StatusCode statusCode = StopTest();
            if (StatusCode.IsGood(statusCode))
            {
                TestResultDataItem.SetValue((int)ButterflyTestResult.Aborted);
            }
            IsAborted = true;
            CloseProgressWindow();
        }

        /// <summary>
        /// Method frees all unmanaged resources held by the ViewModel.
        /// </summary>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                X1DataPoints.Clear();
                X2DataPoints.Clear();
            }
            base.Dispose(isDisposable);
        }
        #endregion
    }
}
