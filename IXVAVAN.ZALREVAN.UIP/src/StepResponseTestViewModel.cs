using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using SOLRELIO.Common;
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

        /// <summary>
        /// The three pressures are read with the valve's special scaling.
        /// </summary>
        private static readonly bool[] s_IsValveSpecial = { false, false, true, true, true, false, false };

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
            return StartManualTest(s_SettingItems, ValveDiagnosisMode.StepResponseTest);
        }

        /// <summary>
        /// Reads the seven trend buffers of the test and builds the points of the chart.
        /// </summary>
        internal override StatusCode GetTrend(int bufferNumberValue, bool isValueAssigned)
        {
            List<double>[] channels;
            StatusCode statusCode = ReadTrendChannels(bufferNumberValue, isValueAssigned, s_Channels, true, s_IsValveSpecial, out channels);
            if (channels != null)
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
            try
            {
                List<double>[] columns = ReadCsvColumns(filePath, 7);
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
