/*
 * Handles one batch of device read results for the pressure trend: it reports failures, turns the
 * PressureY1 and PressureY2 readings into one trend point and decides whether the timer runs on. A
 * bad-status result without diagnostic info is treated as lost communication and ends processing
 * at once. Bad-status results with diagnostic info are gathered into one title shown after the
 * loop. Any failure clears the three test result values and unloads the progress bar, while a
 * batch with no failures starts the timer if it is stopped.
 */
using ABB.CommonUX.Controls;
using Infragistics.Windows.DataPresenter;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Threading;
using uFdiUIP.Core;
using uFdiUIP.DataTypes;
using Infragistics.Controls.Charts;
using Infragistics.Windows.Reporting;
using System.Xml.Linq;
using System.Windows.Media.Animation;
using ZALREVAN_UIP.Control;
using ZALREVAN_UIP;

namespace ZALREVAN_UIP.Control
{
    public partial class ZALREVAN : DataControl, IExtractTrendValues
    {
        #region ProcessReadResponse
        /// <summary>
        /// This method  checks the status of each ReadResult
        /// and for Good Status adds the output pressures to the trend
        /// else displays a failure message with corresponding status
        /// </summary>
        /// <param name="readResponse">list of objects of type ReadResult</param>
        private void ProcessReadResponse(DpiList<ReadResult> readResponse)
        {
            // Without a controller and device the response is dropped with no logging and no
            // change to the progress bar.
            if (Controller == null || Controller.Device == null) return;
            if (readResponse == null)
            {
                UnLoadProgressbar();
                _Log.Error("ZALREVAN Valve Health Wizard UIP :: GetPressureTrendData : ReadAsync or ReadAsync.ResultCollection is Null.");
            }
            else
            {
                // An empty list falls through: no trend point, no message and no timer change.
                if (readResponse.Count > 0)
                {
                    // error records whether any failed result was seen; errorMessage keeps the
                    // generic response text unless communication is lost.
                    bool error = false;
                    string errorTitle = string.Empty;
                    string errorMessage = Device.ResourceProvider.GetString("res_ErrorResponseMsg"); // UI Error response msg.
                    foreach (ReadResult readResult in readResponse)
                    {
                        if (readResult.IsStatusBad() && readResult.DiagnosticInfo == null )
                        {
                            if(isAutoTestsStarted)
                                UnLoadProgressInformation();
                            errorTitle = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                            errorMessage = Device.ResourceProvider.GetString("res_CommunicationLostMsg");  //Communication Failed
                            _Log.Error("ZALREVAN Valve Health Wizard UIP - Communication Lost");
                            error = true;
                            DisplayNotificationMessage(errorTitle, errorMessage, "ErrorConfirmation");
                            UnLoadProgressbar();
                            LeakageTestResultValue = string.Empty;
                            ValveSeatTestResultValue = string.Empty;
                            PartialStrokeTestResultValue = string.Empty;
                            // Returning here skips the trend point and the timer, so only the
                            // communication-lost notification is shown for the batch.
                            return;
                        }
                        else if (readResult.IsStatusBad() && readResult.DiagnosticInfo != null)
                        {
                            _Log.Error("ZALREVAN Valve Health Wizard UIP :: Read Failed for Param: " + readResult.Name + ", Error: " + readResult.DiagnosticInfo.ErrorText.Text);
                            // The first failure sets the title; each later one is appended after a
                            // semicolon and line break, so two failed parameters give two entries
                            // in one title.
                            if (error)
                                errorTitle += ";\n" + Device.ResourceProvider.GetString("res_param") + readResult.Name + ", " + Device.ResourceProvider.GetString("res_Error") + readResult.DiagnosticInfo.ErrorText.Text;
                            else
                                errorTitle = Device.ResourceProvider.GetString("res_ReadFailedMsg") + " " + readResult.Name + ", " + Device.ResourceProvider.GetString("res_Error") + readResult.DiagnosticInfo.ErrorText.Text;

                            error = true;
                            // Unlike lost communication, the loop goes on so the remaining results
                            // are still logged.
                            UnLoadProgressbar();
                            LeakageTestResultValue = string.Empty;
                            ValveSeatTestResultValue = string.Empty;
                            PartialStrokeTestResultValue = string.Empty;
                        }                        
                    }

                    try
                    {
                        // Find returns null when no result carries the name, which the check below
                        // allows for.
                        ReadResult PressureY1 = readResponse.Find(R => R.Name.Equals("PressureY1"));
                        ReadResult PressureY2 = readResponse.Find(R => R.Name.Equals("PressureY2"));
                        if (PressureY1 != null && PressureY1.GetValue() != null || PressureY2?.GetValue() != null)
                        {

                            // Rounds to two decimals by formatting with F2 and parsing back, e.g.
                            // 3.14159 becomes 3.14.
                            double p1alues = Convert.ToDouble(Convert.ToDouble(PressureY1.GetValue()).ToString("F2"));
                            double p2alues = Convert.ToDouble(Convert.ToDouble(PressureY2.GetValue()).ToString("F2"));
                            // Unit scaling happens only while the manual leakage group is not
                            // visible; otherwise the rounded values are stored as read.
                            if (grpManualLeakageTest.Visibility != Visibility.Visible)
                            {
                                // Any unit text other than these four cases leaves the values
                                // unchanged, and matching is case-sensitive.
                                switch (PressureUnitString)
                                {
                                    case "bar":
                                        p1alues = Convert.ToDouble(p1alues * 1);
                                        p2alues = Convert.ToDouble(p2alues * 1);
                                        break;
                                    // For example, 2.00 read with psi selected is stored as 29.0.
                                    case "psi":
                                        p1alues = Convert.ToDouble((p1alues * 14.5));
                                        p2alues = Convert.ToDouble((p2alues * 14.5));
                                        break;
                                    case "kPA":
                                        p1alues = Convert.ToDouble((p1alues * 100));
                                        p2alues = Convert.ToDouble((p2alues * 100));
                                        break;
                                    case "MPA":
                                        p1alues = Convert.ToDouble((p1alues * 0.1));
                                        p2alues = Convert.ToDouble((p2alues * 0.1));
                                        break;
                                }
                            }
                            // The point is added even when earlier results failed, as long as a
                            // pressure value was present.
                            PressureTrendDataPointsClone.Add(new PressureTrendData
                            {
                                XAxisValue = DateTime.Now.ToString("hh:mm:ss"),  //set X-axis value as Time
                                PressureOutPutOne = p1alues,
                                PressureOutPutTwo = p2alues
                            });
                        }
                        // Failures gathered in the loop are reported once, after the point has
                        // been added.
                        if(error)
                        {
                            if (isAutoTestsStarted)
                                UnLoadProgressInformation();
                            UnLoadProgressbar();
                            DisplayNotificationMessage(errorTitle, errorMessage, "ErrorConfirmation");
                        }
                        else
                        {
                            // Start is called only on a stopped timer, so a running timer is left
                            // untouched.
                            if (!timer.IsEnabled)
                            {
                                timer.Start();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from lookup, conversion or adding the point ends up here;
                        // progress information is unloaded whether or not the automatic tests were
                        // started.
                        UnLoadProgressInformation();
                        _Log.Error("ZALREVAN Valve Health Wizard UIP :: GetPressureTrendData" + ex.StackTrace);
                        DisplayErrorMessage(Device.ResourceProvider.GetString("res_UnexpectedErrorMsg")); //display the unexpected error message
                        UnLoadProgressbar();
                    }
                }
            }
        }
        #endregion ProcessReadResponse       
    }
}
