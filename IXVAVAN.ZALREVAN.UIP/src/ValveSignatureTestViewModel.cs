using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using SOLRELIO.Common;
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
        #region Variables

        /// <summary>
        /// The settings of the test, written to the device before it starts.
        /// </summary>
        private static readonly string[] s_SettingItems = { "Steps" };

        /// <summary>
        /// First item and start index of each trend channel, 1000 buffer indexes apart: position,
        /// universal input, pressure outputs 1 and 2 and supply pressure.
        /// </summary>
        private static readonly int[,] s_Channels = { { 1, 0 }, { 1001, 1000 }, { 2001, 2000 }, { 3001, 3000 }, { 4001, 4000 } };

        /// <summary>
        /// The pressures are read with the valve's special scaling.
        /// </summary>
        private static readonly bool[] s_IsValveSpecial = { false, false, true, true, true };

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
        /// Writes the test settings, puts the device into the valve signature test mode and
        /// starts the test. This method is called from the Start button at the view level.
        /// </summary>
        internal StatusCode StartTest()
        {
            X1DataPoints.Clear();
            X2DataPoints.Clear();
            return StartManualTest(s_SettingItems, ValveDiagnosisMode.ValveSignatureTest);
        }

        /// <summary>
        /// Reads the trend buffers of the position, the universal input and the three pressures
        /// and splits the points into the opening and closing curves.
        /// </summary>
        internal override StatusCode GetTrend(int bufferNumberValue, bool isValueAssigned)
        {
            List<double>[] channels;
            StatusCode statusCode = ReadTrendChannels(bufferNumberValue, isValueAssigned, s_Channels, false, s_IsValveSpecial, out channels);
            if (channels != null)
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
            try
            {
                List<double>[] columns = ReadCsvColumns(filePath, 5);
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
