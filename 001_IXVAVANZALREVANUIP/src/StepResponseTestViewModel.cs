// The view model of the manual step response test, modelled on SpeedOverPositionTestViewModel.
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
    /// This ViewModel class defines the properties and methods to run the step response test by
    /// hand and to display, save and load its trend. The points and their derived values come
    /// from <see cref="StepResponseTrendViewModel"/>.
    /// </summary>
    public class StepResponseTestViewModel : StepResponseTrendViewModel
    {
        #region Variables

        /// <summary>
        /// The settings of the test, written to the device before it starts.
        /// </summary>
        private static readonly string[] s_SettingItems = { "StartPosition", "TimeInterval", "EndPosition" };

        /// <summary>
        /// First item and start index of each trend channel: time, universal input, pressure
        /// outputs 1 and 2, supply pressure, setpoint and position.
        /// </summary>
        private static readonly int[,] s_Channels =
        {
            { Definitions.s_StepResponseCordX1, Definitions.s_StepResponseCordX2 },
            { Definitions.s_StepResponseCord_Y1, Definitions.s_StepResponseCord_Y2 },
            { Definitions.s_StepResponseCord_Y3, Definitions.s_StepResponseCord_Y4 },
            { Definitions.s_StepResponseCord_Y5, Definitions.s_StepResponseCord_Y6 },
            { Definitions.s_StepResponseCord_Y7, Definitions.s_StepResponseCord_Y8 },
            { Definitions.s_StepResponseCord_Y9, Definitions.s_StepResponseCord_Y10 },
            { Definitions.s_StepResponseCord_Y11, Definitions.s_StepResponseCord_Y12 }
        };

        #endregion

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
        /// Writes the test settings, puts the device into the step response test mode and starts
        /// the test. This method is called from the Start button at the view level.
        /// </summary>
        internal StatusCode StartTest()
        {
            DataPoints.Clear();
            StatusCode lastStatusCode = StatusCode.Bad;
            List<DataItem> settings = s_SettingItems.Select(N => Controller.GetItem(N)).ToList();

            if (settings.Any(D => D == null || D.UserValue == null))
            {
                Log.Error("Step response settings value is null");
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

            foreach (DataItem setting in settings)
            {
                lastStatusCode = Controller.Device.Write(setting.Name, setting.UserValue);
                if (StatusCode.IsError(lastStatusCode) || IsAborted)
                {
                    string message = string.Format("Failed to write {0} parameter. \nError message = {1}. \nError code = {2}.",
                        setting.Name, lastStatusCode.Message, (uint)lastStatusCode.Code);
                    HandleStatusCode(message, lastStatusCode, true);
                    return lastStatusCode;
                }
                setting.IsHot = false;
            }

            lastStatusCode = Controller.Device.Write("ValveDiagnosisMode", (int)ValveDiagnosisMode.StepResponseTest);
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
        /// Reads the seven trend buffers of the test and builds the points of the chart.
        /// </summary>
        internal override StatusCode GetTrend(int bufferNumberValue, bool isValueAssigned)
        {
            StatusCode statusCode = StatusCode.Bad;

            if (!isValueAssigned)
            {
                object valueBufferNumValues = null;
                statusCode = Controller.Device.Read(Definitions.s_BufferNumberValues, out valueBufferNumValues);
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

            // The time axis is read as the step X axis; the three pressures with the valve's
            // special scaling.
            List<double>[] channels = new List<double>[s_Channels.GetLength(0)];
            for (int channel = 0; channel < channels.Length; channel++)
            {
                channels[channel] = new List<double>();
                statusCode = FrameAndReadValues(s_Channels[channel, 0], s_Channels[channel, 1], bufferNumberValue, channels[channel],
                                                channel == 0, channel == 0, channel >= 2 && channel <= 4);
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
                ExtractTrendValues(channels[0], channels[1], channels[2], channels[3], channels[4], channels[5], channels[6]);
            }
            return statusCode;
        }

        /// <summary>
        /// Saves the points to a CSV file: two header lines, then one line of time, universal
        /// input, pressures, setpoint and position per point.
        /// </summary>
        internal void SaveDataPoints(string filePath)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("XYPlot");
            sb.AppendLine("Time;UniversalInput;PressureOutPut1;PressureOutPut2;SupplyPressure;SetPoint;Position");
            foreach (StepResponseData item in DataPoints)
            {
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6}", item.XAxisValue, item.UniversalInputOpen, item.PressureOutPutOneOpen,
                    item.PressureOutPutTwoOpen, item.SupplyPressureOpen, item.SetPoint, item.Position));
            }
            File.WriteAllText(filePath, sb.ToString());
        }

        /// <summary>
        /// Loads the points of a CSV file written by <see cref="SaveDataPoints"/>; deviation and
        /// differential pressure are derived again.
        /// </summary>
        internal void LoadDataPoints(string filePath)
        {
            DataPoints.Clear();
            List<double>[] columns = Enumerable.Range(0, 7).Select(I => new List<double>()).ToArray();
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
                ExtractTrendValues(columns[0], columns[1], columns[2], columns[3], columns[4], columns[5], columns[6]);
            }
            catch (Exception ex)
            {
                Log.Error("StepResponseTestViewModel::LoadDataPoints: Failed to load " + filePath, ex);
                FDIApplication.Frame.FrameUi.ShowMessageBox("Error occured while fetching data", Controller.ResourceProvider.GetString("res_EDP300UIP"));
            }
        }

        /// <summary>
        /// User has aborted the step response test.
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
                DataPoints.Clear();
            }
            base.Dispose(isDisposable);
        }
        #endregion
    }
}
