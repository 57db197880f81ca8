/*
 * Builds the final report screen. On entry it derives a PDF report path from the assembly folder,
 * the device tag, the chosen creation date, the current time and the serial number, and stores it
 * in the "SelectReportPath" item. It then reads the result item of each selected test. Each result
 * drives the "PrintReport" control through HandlePrintButton and a status image through
 * HandleTestResult. The _TestCompleted flag, reset on each Enter, carries across those calls so
 * that one finished test keeps printing enabled. Finish clears the shared items and restarts the
 * wizard on "LinearFlow".
 */
using System;
using System.IO;
using System.Windows;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Threading;
using System.Text.RegularExpressions;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.UI;
using SOLRELIO.Controls;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class TestSummaryPage : SOLRELIO.Controls.MethodPage
    {
        /// <summary>
        /// Folder of the executing assembly with any "file:\" prefix removed; reused for both the
        /// report path and the image folder.
        /// </summary>
        string _Path = string.Empty;
        /// <summary>
        /// Becomes true once any result is Passed, Aborted or Failed, and then stops
        /// HandlePrintButton from disabling printing for later tests.
        /// </summary>
        bool _TestCompleted = false;

        public override void Enter()
        {
            base.Enter();
            _TestCompleted = false;
            
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next | MethodPageButtonState.Cancel);

            _Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            if (_Path.Contains("file:\\"))
            {
                _Path = _Path.Replace("file:\\", string.Empty);
            }

            if (this.Controller == null || this.Controller.BindableItemCollection == null || this.Controller.Device == null)
                return;

            // Fallback names used in the file name when the device read gives no usable value.
            string strTag = "Tag";
            string strSerialNumber = "SerialNumber";

            if (this.Controller == null || this.Controller.BindableItemCollection == null || this.Controller.Device == null)
                return;

            ItemValueResultCollection valueItems = null;
            DiagnosticInfoCollection diagnosticInfos = null;
            ItemCollection requiredItems = new ItemCollection();
            requiredItems.Add(new Item("Tag"));
            requiredItems.Add(new Item("DeviceSerialNumber"));


            // Whatever the returned status, only the values present in valueItems are used, and
            // anything missing keeps its fallback name.
            StatusCode status = this.Controller.Device.Read(new OperationContext(), requiredItems, out valueItems, out diagnosticInfos);
            if (valueItems != null)
            {
                if (valueItems.Contains("Tag") && valueItems["Tag"].Value != null)
                {
                    // A tag with characters other than letters, digits and spaces is replaced by
                    // "Tag", which keeps the file name to those characters.
                    strTag = GetTagValue(valueItems["Tag"].Value.ToString());
                }
                if (valueItems.Contains("DeviceSerialNumber") && valueItems["DeviceSerialNumber"].Value != null)
                {
                    strSerialNumber = GetSerialNumber(valueItems["DeviceSerialNumber"].Value.ToString());
                }

            }
            // GetDateValue starts from the current time and only replaces it with a selected date,
            // so .Value below always has a value.
            DateTime? dateValue = GetDateValue();
            // Parts are joined by spaces: tag, date as "yyyy MM dd", then hour, minute and second
            // without zero padding, then serial. For example, a time of 9:05:07 contributes "9 5
            // 7".
            string strCompletePath = _Path+ "\\" + strTag + " "+ dateValue.Value.ToString("yyyy MM dd") +" "+ DateTime.Now.TimeOfDay.Hours +" "+ DateTime.Now.TimeOfDay.Minutes +" "+ DateTime.Now.TimeOfDay.Seconds +" "+strSerialNumber + ".pdf";
            this.Controller.SetValue("SelectReportPath",strCompletePath);
         
            DataItemCollection bItemCollection = this.Controller.BindableItemCollection;
            if (bItemCollection == null)
                return;

            // -1 marks no result yet; when a result item's value is null, the value from the
            // previous test in this sequence is used instead.
            object objValue = -1;
            EnumDataItem dataItem;
            IControl control;

            //ValveSignature
            if(bItemCollection.Contains("ValveSignature") && bItemCollection.Contains("ValveSignatureResult"))                
	    {
                dataItem = bItemCollection["ValveSignatureResult"] as EnumDataItem;
                if (dataItem.Value != null)
                {                    
                    objValue = dataItem.Value;
                }
                
                control = this.Controller.GetControl("ValveSignatureTestImage");
                // A missing image control ends Enter here, so the remaining tests and the final
                // button state are skipped.
                if (control == null)
                    return;
                HandlePrintButton(objValue);
                HandleTestResult(objValue, control);
            }
            //StepResponse
            if(bItemCollection.Contains("StepResponseTest") && bItemCollection.Contains("StepResponseTestResult"))                
            {
                dataItem = bItemCollection["StepResponseTestResult"] as EnumDataItem;
                if (dataItem.Value != null)
                {
                    objValue = dataItem.Value;
                }

                control = this.Controller.GetControl("StepResponseTestImage");
                if (control == null)
                    return;
                HandlePrintButton(objValue);
                HandleTestResult(objValue, control);
            }
            //SpeedOverPosition
            if(bItemCollection.Contains("SpeedOverPositionTest") && bItemCollection.Contains("SpeedOverPositionTestResult"))
            {
                dataItem = bItemCollection["SpeedOverPositionTestResult"] as EnumDataItem;
                if (dataItem.Value != null)
                {
                    objValue = dataItem.Value;
                }

                control = this.Controller.GetControl("SpeedOverPositionTestImage");
                if (control == null)
                    return;
                HandlePrintButton(objValue);
                HandleTestResult(objValue, control);
            }
            // Leakage Test
            if (bItemCollection.Contains("LeakageTest") && bItemCollection.Contains("LeakageTestResult"))
            {
                dataItem = bItemCollection["LeakageTestResult"] as EnumDataItem;
                if (dataItem.Value != null)
                {
                    objValue = dataItem.Value;
                }

                control = this.Controller.GetControl("LeakageTestImage");
                if (control == null)
                    return;
                HandlePrintButton(objValue);
                HandleTestResult(objValue, control);
            }
            //ValveSeatTest
            if(bItemCollection.Contains("ValveSeatTest") && bItemCollection.Contains("ValveSeatTestResult"))
            {
                dataItem = bItemCollection["ValveSeatTestResult"] as EnumDataItem;
                if (dataItem.Value != null)
                {
                    objValue = dataItem.Value;
                }

                control = this.Controller.GetControl("ValveSeatTestImage");
                if (control == null)
                    return;
                HandlePrintButton(objValue);
                HandleTestResult(objValue, control);
            }
            
            // Reached only when every present test had its image control; Next is removed, leaving
            // Back and Cancel.
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Cancel); 
        }

        public override void OnFinish(LoadNextCallback finishCallback)
        {
            if (this.Controller != null && this.Controller.BindableItemCollection != null)
            {
                this.Controller.BindableItemCollection.Clear();
            }

            this.Wizard.RemoveAllPages();
            this.Wizard.AddMethodPath("LinearFlow");
            finishCallback.Invoke();
        }

        public override void ReEnter()
        {
            // Re-entry only reapplies Back and Cancel; the path, images and print state stay as
            // Enter left them.
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Cancel); 
        }

        /// <summary>
        /// Gives back the parsed status, or -1 when the value is null or not an integer. The print
        /// button is turned off for NotSelected or NotStarted and on for Passed, Aborted or Failed;
        /// once a completed test has been handled, later tests do not turn it off again.
        /// </summary>
        public int HandlePrintButton(object objValue)
        {
            int val = -1;
            if (objValue == null)
                return val;

            // Going through ToString lets boxed numbers and numeric strings both parse; any other
            // text returns -1 and leaves the print control untouched.
            if (!int.TryParse(objValue.ToString(), out val))
            {
                return val;
            }
            if (val.Equals((int)TestStatus.Passed) || val.Equals((int)TestStatus.Aborted) || val.Equals((int)TestStatus.Failed))
                _TestCompleted = true;
            IControl control = this.Controller.GetControl("PrintReport");
            if (control == null)
                return val;

            // Example: NotStarted with printing enabled turns it off. A later Passed sets the flag
            // and turns it back on, and a further NotStarted then leaves it on.
            if (control.Enabled && !_TestCompleted && (val.Equals((int)TestStatus.NotSelected) || val.Equals((int)TestStatus.NotStarted)))
            {
                control.Enabled = false;
            }
            else if (!control.Enabled && (val.Equals((int)TestStatus.Passed) || val.Equals((int)TestStatus.Aborted) || val.Equals((int)TestStatus.Failed)))
            {
                control.Enabled = true;
            }
            return val;
        }

        /// <summary>
        /// Maps a result value to an image file under the assembly folder's AppData\Images and sets
        /// it on the image control. A null value or a control that is not an ImageControl is
        /// ignored.
        /// </summary>
        public void HandleTestResult(object value, IControl control)
        {
            ImageControl imageControl = control as ImageControl;

            if (imageControl == null || value == null)
            {
                return;
            }   
            // The "file:\" prefix stripped from _Path is put back so the string can be turned into
            // a Uri.
            string imageName = "file:\\" + this._Path + "\\AppData\\Images\\";
            switch (Convert.ToInt16(value))
            {
                case (int)TestStatus.NotSelected:
                imageName = imageName + "TestNotSelected.png";
                break;
                case (int)TestStatus.Passed:
                imageName = imageName + "TestPassed.jpg";
                break;
                case (int)TestStatus.Failed:
                imageName = imageName + "TestFailed.gif";
                break;
                case (int)TestStatus.Aborted:
                imageName = imageName + "TestAborted.png";
                break;
                case (int)TestStatus.NotStarted:
                imageName = imageName + "TestNotStarted.png";
                break;
            }
            // BeginInvoke queues the assignment on the control's UI thread and returns at once, so
            // the image can appear after Enter has finished.
            imageControl.Dispatcher.BeginInvoke(
                new Action(delegate()
                {
                    imageControl.Source = GetImageSource(imageName);
                }));

        }
        private ImageSource GetImageSource(string resource)
        {
            // UriSource is set between BeginInit and EndInit so it takes effect during
            // initialization, and the bitmap is loaded from that file URI.
            System.Windows.Media.Imaging.BitmapImage imageSource = new System.Windows.Media.Imaging.BitmapImage();
            imageSource.BeginInit();
            imageSource.UriSource = new Uri(resource);
            imageSource.EndInit();
            return imageSource;
        }

        /// <summary>
        /// Returns the text unchanged when it holds only letters, digits and spaces, the empty
        /// string included; otherwise it returns "SerialNumber".
        /// </summary>
        private string GetSerialNumber(string value)
        {

            Regex regexSerialNumber = new Regex("^[a-zA-Z0-9 ]*$");
            bool SerialNumberCompare = regexSerialNumber.IsMatch(value);
            if (!SerialNumberCompare)
            {
    
                return "SerialNumber";
            }
            return value;
        }

        /// <summary>
        /// Defaults to the current moment and takes the "Creation" date control's selected date
        /// when one is set, reading it on the application's UI thread through a blocking Invoke.
        /// </summary>
        private DateTime? GetDateValue()
        {
            DateTime? dateValue = DateTime.Now;
            object dateString = dateValue.Value.ToString("hh mm ss");
            IControl control = this.Controller.GetControl("Creation");
            
            if (control != null)
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(delegate()
                    {
                        DateControl dateControl = control as DateControl;
                        if (dateControl != null && dateControl.Date != null && dateControl.Date.SelectedDate.HasValue)
                            dateValue = dateControl.Date.SelectedDate;
                    }));
            }          
            return dateValue;
        }             
                              
        /// <summary>
        /// Returns the text unchanged when it holds only letters, digits and spaces, the empty
        /// string included; otherwise it returns "Tag".
        /// </summary>
        private string GetTagValue(string value)
        {

            Regex regextag = new Regex("^[a-zA-Z0-9 ]*$");
            bool tagCompare = regextag.IsMatch(value);
            if (!tagCompare)
            {

                return "Tag";
            }
            return value;
        }

    }
}
