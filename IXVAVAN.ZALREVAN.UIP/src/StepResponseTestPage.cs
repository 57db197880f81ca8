/*
 * Runs the step-response step. Entry enables Back, Next and Cancel, but only when a controller
 * with a device is present. Next saves the graph of the control registered as
 * "StepResponseControl" and only then invokes the wizard's callback. Cancel clears the shared
 * items and restarts the wizard on the "LinearFlow" path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO;
using SOLRELIO.Controls;
using SOLRELIO.UI;
using SOLRELIO.Common;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class StepResponseTestPage : SOLRELIO.Controls.MethodPage
    {
        public override void Enter()
        {
            // Without a controller or device, both the base entry and the button setup are
            // skipped, and the button state is left untouched.
            if (this.Controller == null || this.Controller.Device == null)
                return;

            base.Enter();

            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next | MethodPageButtonState.Cancel);
        }


        public override void OnNext(LoadNextCallback callback)
        {
            // A missing control or a failed cast logs an error and returns without invoking the
            // callback.
            IControl stepResponseControl = Controller.GetControl("StepResponseControl");
            if (stepResponseControl == null)
            {
                Log.Error("ManualTestExecution::StepResponse:Failed to get the StepResponseControl");
                return;
            }
            StepResponseControl sResponseControl = stepResponseControl as StepResponseControl;
            if (sResponseControl == null)
            {
                Log.Error("ManualTestExecution::StepResponse:Failed to cast the StepResponseControl");
                return;
            }

            // Saving precedes the callback so the graph is stored before the wizard loads the next
            // page.
            sResponseControl.SaveGraphControl();
            callback.Invoke();
        }

        public override void OnBack()
        {
            base.OnBack();         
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
