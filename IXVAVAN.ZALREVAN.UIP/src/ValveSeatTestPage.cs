/*
 * Drives the valve seat test step. Entry enables Back, Next and Cancel and resets the
 * "ValveSeatTestResult" item to NotStarted. Next continues at once, and Cancel clears the
 * controller's shared items and restarts the wizard on the "LinearFlow" path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Controls;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class ValveSeatTestPage : SOLRELIO.Controls.MethodPage
    {
        public override void Enter()
        {
            base.Enter();
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next | MethodPageButtonState.Cancel);
            EnumDataItem valveSeatTestResult = this.Controller.GetItem("ValveSeatTestResult") as EnumDataItem;
            if (valveSeatTestResult != null)
            {
                // Reset on every entry, so a result from an earlier pass through this page is
                // replaced by NotStarted.
                valveSeatTestResult.SetValue((int)ValveSeatTestStatus.NotStarted);
            }
        }

        public override void OnNext(LoadNextCallback callback)
        {
            // Nothing is saved before continuing; the result item keeps whatever the test set.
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
