/*
 * Runs the valve signature step. Entry enables Back, Next and Cancel, provided a controller with a
 * device exists. Next saves the graph of the control registered as "ValveSignatureControl" and
 * only then invokes the wizard's callback. Cancel clears the shared items and restarts the wizard
 * on "LinearFlow".
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO;
using SOLRELIO.Common;
using SOLRELIO.Controls;
using SOLRELIO.Data;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class ValveSignaturePage : SOLRELIO.Controls.MethodPage
    {
        public override void Enter()
        {
            // Without a controller or device, the base entry and the button setup are both
            // skipped.
            if (this.Controller == null || this.Controller.Device == null)
                return;

            base.Enter();

            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next | MethodPageButtonState.Cancel);
        }

        public override void OnNext(LoadNextCallback callback)
        {
            // With no controller the callback is not invoked, so the wizard is not told to move
            // on.
            if (this.Controller == null)
                return;

     
            // A missing control or a failed cast logs an error and returns without the callback.
            IControl valveSignatureControl = Controller.GetControl("ValveSignatureControl");
            if (valveSignatureControl == null)
            {
                Log.Error("ManualTestExecution::ValveSignature:Failed to get the valueSignatureControl");
                return;
            }
            ValveSignatureControl vSignatureControl = valveSignatureControl as ValveSignatureControl;
            if (vSignatureControl == null)
            {
                Log.Error("ManualTestExecution::ValveSignature:Failed to cast the valueSignatureControl");
                return;
            }
            // The graph is saved before the callback so it is stored before the next page is
            // loaded.
            vSignatureControl.SaveGraphControl();
            callback.Invoke();

          
        }

        public override void OnBack()
        {
            base.OnBack();
        }

        public override void ReEnter()
        {
            base.ReEnter();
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
