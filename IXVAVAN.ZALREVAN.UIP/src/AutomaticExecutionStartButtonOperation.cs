/*
 * Starts the automatic test run from a button. When the device's ActualMode item reads "1", it
 * opens a modal AutomaticProgressWindow, whose Loaded handler starts the test. After that window
 * closes, it reads three result items to choose the next page of the method widget. Otherwise it
 * only shows a localized message box. Execute returns false only when there is no controller; both
 * branches return true.
 */
using System;
using System.Text;

using SOLRELIO.UI;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Client;
using SOLRELIO.Localization;
using System.Windows;
using SOLRELIO.DeviceUI;
using SOLRELIO.Controls;

namespace IXVAVAN.ZALREVAN.UIP
{
    class AutomaticExecutionStartButtonOperation : OperationBase, IOperation
    {
        public AutomaticExecutionStartButtonOperation(OperationDefinition operationalDefinition, SOLRELIO.UI.IWidgetController widgetController) : base(widgetController)
        {
        }
        public Boolean Execute()
        {
            if (Controller == null) return false;
            DataItem actualModeItem = Controller.GetItem("ActualMode");
            // The value is compared as text, so any value whose ToString gives "1" passes, and a
            // null value takes the message-box branch.
            if (actualModeItem.Value != null && actualModeItem.Value.ToString().Equals("1"))
            {
                AutomaticProgressWindow progressWindow = new AutomaticProgressWindow(Controller);
                // The handler is attached before ShowDialog, so InitializeTest runs only once the
                // window has loaded.
                progressWindow.Loaded += new RoutedEventHandler(OnControlLoaded);
                progressWindow.ShowDialog();
                // ShowDialog blocks until the window closes, so these items are read after the
                // test. The checks below run in a fixed priority. With step response at "1" and
                // speed over position also at "1", only StepResponseWidget is added. With none at
                // "1", TestSummaryWidget is used.
                SOLRELIO.Data.EnumDataItem valveSignatureResultItem = Controller.BindableItemCollection["ValveSignatureResult"] as SOLRELIO.Data.EnumDataItem;
                SOLRELIO.Data.EnumDataItem stepResponseResultItem = Controller.BindableItemCollection["StepResponseTestResult"] as SOLRELIO.Data.EnumDataItem;
                SOLRELIO.Data.EnumDataItem positionOverSpeedResultItem = Controller.BindableItemCollection["SpeedOverPositionTestResult"] as SOLRELIO.Data.EnumDataItem;

                if (valveSignatureResultItem != null && valveSignatureResultItem.Value != null && valveSignatureResultItem.Value.ToString().Equals("1"))
                    (Controller.Widget as MethodWidget).AddDynamicPath("ValveTrendWidget");
                else if (stepResponseResultItem != null && stepResponseResultItem.Value != null && stepResponseResultItem.Value.ToString().Equals("1"))
                    (Controller.Widget as MethodWidget).AddDynamicPath("StepResponseWidget");
                else if (positionOverSpeedResultItem != null && positionOverSpeedResultItem.Value != null && positionOverSpeedResultItem.Value.ToString().Equals("1"))
                    (Controller.Widget as MethodWidget).AddDynamicPath("SpeedOverPositionWidget");
                else
                    (Controller.Widget as MethodWidget).AddDynamicPath("TestSummaryWidget");

                (Controller.Widget as MethodWidget).LoadNextCallbackHandler();
            }
            else
            {
                Controller.Frame.FrameUi.ShowMessageBox(Controller.ResourceProvider.GetString("res_SetModeToControl"), Controller.ResourceProvider.GetString("res_EDP300UIP"), MessageBoxButton.OK, MessageBoxImage.Asterisk);

            }
            return true;
        }

        private void OnControlLoaded(object sender, RoutedEventArgs e)
        {
            AutomaticProgressWindow progressWnd = sender as AutomaticProgressWindow;
            progressWnd.InitializeTest();
        }
    }
}
