/*
 * Prepares the result items that the test pages and the summary page share. On entry it makes sure
 * five result items and five progress items exist in the controller's bindable collection. It then
 * sets each result to NotStarted when that test's selection item is true, and to NotSelected
 * otherwise. The leakage and valve seat pages later reset these same result items, and the summary
 * page reads them. ReEnter only restores Back and Next without touching results. Cancel clears all
 * items and restarts the wizard on "LinearFlow".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.UI;
using SOLRELIO.Controls;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class TestDetailesPage : SOLRELIO.Controls.MethodPage
    {
        public override void Enter()
        {
            base.Enter();
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next);
            // Each item is created if absent, so the result lookups below expect an EnumDataItem
            // under these names; the progress items are only created here, never set.
            this.Controller.GetOrCreateBindableDataItem("ValveSignatureResult");
            this.Controller.GetOrCreateBindableDataItem("StepResponseTestResult");
            this.Controller.GetOrCreateBindableDataItem("SpeedOverPositionTestResult");
            this.Controller.GetOrCreateBindableDataItem("LeakageTestResult");
            this.Controller.GetOrCreateBindableDataItem("ValveSeatTestResult");
            this.Controller.GetOrCreateBindableDataItem("ValveSignatureProgress");
            this.Controller.GetOrCreateBindableDataItem("StepResponseTestProgress");
            this.Controller.GetOrCreateBindableDataItem("SpeedOverPositionTestProgress");
            this.Controller.GetOrCreateBindableDataItem("ValveSeatTestProgress");
            this.Controller.GetOrCreateBindableDataItem("LeakageTestProgress");

            DataItem dataValveSignature = this.Controller.GetItem("ValveSignature");
            EnumDataItem dataValveSignatureResult = this.Controller.GetItem("ValveSignatureResult") as EnumDataItem;
            // Only a selection value equal to true counts. A missing selection item, a null value
            // or false all give NotSelected.
            if (dataValveSignature != null && dataValveSignature.UserValue != null && dataValveSignature.UserValue.Equals(true))
            {
                dataValveSignatureResult.SetValue((int)ValveSignatureTestStatus.NotStarted);
            }
            else
            {
                dataValveSignatureResult.SetValue((int)ValveSignatureTestStatus.NotSelected);
            }

            // The same true-only rule is applied to each of the remaining tests in turn.
            DataItem dataStepResponse = this.Controller.GetItem("StepResponseTest");
            EnumDataItem dataStepResponseResult = this.Controller.GetItem("StepResponseTestResult") as EnumDataItem;
            if (dataStepResponse != null && dataStepResponse.UserValue != null && dataStepResponse.UserValue.Equals(true))
            {
                dataStepResponseResult.SetValue((int)StepResponseTestStatus.NotStarted);
            }
            else
            {
                dataStepResponseResult.SetValue((int)StepResponseTestStatus.NotSelected);
            }

            DataItem dataSpeedOverPosition = this.Controller.GetItem("SpeedOverPositionTest");
            EnumDataItem dataSpeedOverPositionResult = this.Controller.GetItem("SpeedOverPositionTestResult") as EnumDataItem;
            if (dataSpeedOverPosition != null && dataSpeedOverPosition.UserValue != null && dataSpeedOverPosition.UserValue.Equals(true))
            {
                dataSpeedOverPositionResult.SetValue((int)SpeedOverPositionTestStatus.NotStarted);
            }
            else
            {
                dataSpeedOverPositionResult.SetValue((int)SpeedOverPositionTestStatus.NotSelected);
            }


            // The selection item for this test is named "LeakageTest", not "LeakageTestResult";
            // the result name is the one the leakage page resets.
            DataItem dataLeakageTest = this.Controller.GetItem("LeakageTest");
            EnumDataItem dataLeakageTestResult = this.Controller.GetItem("LeakageTestResult") as EnumDataItem;
            if (dataLeakageTest != null && dataLeakageTest.UserValue != null && dataLeakageTest.UserValue.Equals(true))
            {
                dataLeakageTestResult.SetValue((int)LeakageTestStatus.NotStarted);
            }
            else
            {
                dataLeakageTestResult.SetValue((int)LeakageTestStatus.NotSelected);
            }

            DataItem dataValveSeatTest = this.Controller.GetItem("ValveSeatTest");
            EnumDataItem dataValveSeatTestResult = this.Controller.GetItem("ValveSeatTestResult") as EnumDataItem;
            if (dataValveSeatTest != null && dataValveSeatTest.UserValue != null && dataValveSeatTest.UserValue.Equals(true))
            {
                dataValveSeatTestResult.SetValue((int)ValveSeatTestStatus.NotStarted);
            }
            else
            {
                dataValveSeatTestResult.SetValue((int)ValveSeatTestStatus.NotSelected);
            }
        }

        public override void OnNext(LoadNextCallback callback)
        {
            base.OnNext(callback);
        }

        public override void ReEnter()
        {
            // Returning to the page keeps the results already recorded, since only Enter sets
            // them.
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next);
        }

        public override void OnCancel(LoadCancelCallback cancelCallback)
        {
            if (this.Controller != null && this.Controller.BindableItemCollection != null)
            {
                this.Controller.BindableItemCollection.Clear();
            }

            this.Wizard.RemoveAllPages();
            this.Wizard.AddMethodPath("LinearFlow");
            cancelCallback.Invoke();
        }
    }
}
