using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;
using SOLRELIO.Controls;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Browse Button operation lets the user choose the report file name
    /// and shows it in the SelectReportPath text control
    /// </summary>
    internal class BrowseButtonOperation : OperationBase, IOperation, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public BrowseButtonOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
        }

        #endregion
        #region IOperation Members

        /// <summary>
        /// Opens the browse window to select the path where the commissioning report need to be created
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            IControl selectReportPath = Controller.GetControl("SelectReportPath");

            if (selectReportPath == null)
                return false;

            // Tag and serial number are reduced to letters, digits and spaces, which keeps them
            // usable inside a file name.
            String tag = GetTagValue();
            DateTime? currentTime = GetDateValue();
            String serialNumber = GetSerialNumber();

            // CodeBase is a URI, so GetDirectoryName leaves a "file:\" prefix that must be removed
            // to get a plain path.
            String directory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            if (directory.Contains(@"file:\"))
            {
                directory = directory.Replace(@"file:\", String.Empty);
            }

            // For example, tag "V1" on 2024 03 05 at 9:07:03 with serial "A1" gives "V1 2024 03 05
            // 9 7 3 A1.pdf". Hours, minutes and seconds are not zero-padded, and they come from
            // the clock even when a date was picked.
            String fileName = directory + @"\" + tag + @" " + currentTime.Value.ToString("yyyy MM dd") + @" "
                            + DateTime.Now.TimeOfDay.Hours + @" " + DateTime.Now.TimeOfDay.Minutes + @" "
                            + DateTime.Now.TimeOfDay.Seconds + @" " + serialNumber + @".pdf";

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.FileName = fileName;
            saveFileDialog.InitialDirectory = directory;
            saveFileDialog.Filter = @"PDF File(*.pdf)|*.pdf";

            //Show save file dialog box
            Nullable<bool> result = saveFileDialog.ShowDialog();

            //Check if user has selected either Cancel or the close button
            if (result.Value && !String.IsNullOrEmpty(saveFileDialog.FileName))
            {
                // Assumes SelectReportPath is a TextControl; the text is only replaced when the
                // user confirms a name.
                TextControl textValue = selectReportPath as TextControl;
                textValue.txtValue.Text = saveFileDialog.FileName;
            }
            return true;
        }

        /// <summary>
        /// Get serial number.
        /// </summary>
        /// <returns>serial number.</returns>
        private String GetSerialNumber()
        {
            // Fallback used when the item is missing or its value has characters outside the
            // allowed set.
            String serialNumber = "SerialNumber";

            DataItem serialNumberItem = Controller.GetItem("DeviceSerialNumber");

            if ((serialNumberItem != null) && (serialNumberItem.Value != null))
            {
                serialNumber = serialNumberItem.Value.ToString();
            }
            // An empty serial number also matches, so the name may contain consecutive spaces.
            Regex regExp = new Regex(@"^[a-zA-Z0-9 ]*$");
            Boolean isCorrectFormat = regExp.IsMatch(serialNumber);
            if (!isCorrectFormat)
            {
                serialNumber = "SerialNumber";
            }
            return serialNumber;
        }

        /// <summary>
        /// Get value from date control.
        /// </summary>
        /// <returns>value from date control.</returns>
        private DateTime? GetDateValue()
        {
            // Defaults to now, so the result is never null and the caller can read .Value safely.
            DateTime? currentDate = DateTime.Now;

            IControl dateControl = Controller.GetControl("Creation");
            if (dateControl != null)
            {
                DateControl date = dateControl as DateControl;
                if (date != null && date.Date != null && date.Date.SelectedDate.HasValue)
                    currentDate = date.Date.SelectedDate;
            }
            return currentDate;
        }

        /// <summary>
        /// Get file name from tag value.
        /// </summary>
        /// <returns>file name.</returns>
        private String GetTagValue()
        {
            // Fallback used when the Tag item is missing or its value fails the character check.
            String tag = "Tag";

            DataItem tagItem = Controller.GetItem("Tag");

            if ((tagItem != null) && (tagItem.Value != null))
            {
                tag = tagItem.Value.ToString();
            }
            Regex regExp = new Regex(@"^[a-zA-Z0-9 ]*$");
            Boolean isCorrectFormat = regExp.IsMatch(tag);
            if (!isCorrectFormat)
            {
                tag = "Tag";
            }
            return tag;
        }
        #endregion
    }
}
