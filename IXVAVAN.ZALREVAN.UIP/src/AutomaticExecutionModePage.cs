/*
 * Shows the automatic run screen with one group box per test and hides the group of each test
 * whose selection item in the controller's bindable collection holds false. The layout pass runs
 * on Enter and again on ReEnter, so coming back to the page re-applies the hiding. Next appends
 * the "TestSummaryWidget" dynamic path before the base handling runs. Back leaves only the Back
 * button enabled. Cancel clears the shared item collection, empties the wizard and restarts it on
 * the "LinearFlow" path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using SOLRELIO.Data;
using SOLRELIO.Controls;
using SOLRELIO.UI;
using SOLRELIO.Common;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class AutomaticExecutionModePage : SOLRELIO.Controls.MethodPage
    {
        public override void Enter()
        {
            base.Enter();
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next | MethodPageButtonState.Cancel);
            
            ConfigureLayout();
        }

        private void ConfigureLayout()
        {
            // With no controller or collection the method returns, and every group stays visible.
            if(this.Controller == null || this.Controller.BindableItemCollection == null)
                return;

            DataItemCollection iCollection = this.Controller.BindableItemCollection;
            if(iCollection == null)
                return;

            DataItem dataItem = iCollection["ValveSignature"] as DataItem;
            // Only an explicit false hides a group; a missing item or a null value leaves it
            // shown.
            if (dataItem != null && dataItem.UserValue != null && dataItem.UserValue.Equals(false))
            {
                ((GroupBoxLayout)this.Controller.GetControl("ValveSignatureLayout")).Visible = false;
            }

            dataItem = iCollection["StepResponseTest"] as DataItem;
            if (dataItem != null && dataItem.UserValue != null && dataItem.UserValue.Equals(false))
            {
                ((GroupBoxLayout)this.Controller.GetControl("StepResponseTestLayout")).Visible = false;
            }

            bool isAirCapacitySelected = false;
            dataItem = iCollection["SpeedOverPositionTest"] as DataItem;
            if(dataItem != null && dataItem.UserValue != null && dataItem.UserValue.Equals(false))
            {
                isAirCapacitySelected = true;
                ((GroupBoxLayout)this.Controller.GetControl("SpeedOverPositionTestLayout")).Visible = false;
                
                // This grid is only touched when speed-over-position is deselected; otherwise its
                // column widths are left as they were.
                IControl control = this.Controller.GetControl("AircapacityLayout");
                if (control != null)
                {
                    GridLayout grid = control as GridLayout;
                    // Inside this branch the flag is already true, so the first grid column gets
                    // zero width and collapses together with the hidden speed-over-position group.
                    grid.ColumnDefinitions[0].Width = (isAirCapacitySelected == true) ? new System.Windows.GridLength(0) : new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
                } 
            }

            dataItem = iCollection["ValveSeatTest"] as DataItem;
            if (dataItem != null && dataItem.UserValue != null && dataItem.UserValue.Equals(false))
            {
                ((GroupBoxLayout)this.Controller.GetControl("ValveSeatTestLayout")).Visible = false;
            }
        }

        public override void OnNext(LoadNextCallback callback)
        {
            this.Wizard.AddDynamicPath("TestSummaryWidget");
            base.OnNext(callback);
        }

        public override void OnBack()
        {
            // Only the button state changes here; the base back handling is not called.
            this.Wizard.SetButtonState(MethodPageButtonState.Back);
        } 

        public override void ReEnter()
        {
            ConfigureLayout();
        }

        public override void OnCancel(LoadCancelCallback cancelCallback)
        {
            if (this.Controller != null && this.Controller.BindableItemCollection != null)
            {
                // Clearing drops every selection, result and progress item, so the next run's
                // pages create them again.
                this.Controller.BindableItemCollection.Clear();
            }

            this.Wizard.RemoveAllPages();
            this.Wizard.AddMethodPath("LinearFlow");
            cancelCallback.Invoke();
        }
    }
}
