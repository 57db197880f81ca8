/*
 * Copies the step-response point collection from the control registered as "StepResponseTrend" to
 * the one registered as "StepResponseGraph", so both controls hold the same collection, then
 * refreshes that collection's default view. When the graph control raises Loaded, a modal
 * indeterminate progress window with the localized updating-graph text is shown. OnNext closes
 * that window before letting the wizard continue. The stored progress window is the only state
 * that OnLoaded and OnNext share.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Common;
using SOLRELIO.Controls;
using SOLRELIO.UI;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class AutoStepResponsePage : SOLRELIO.Controls.MethodPage
    {
        IControl _StepResponseTrend;
        ProgressWindow _ProgressControl;

        #region Page Methods

        public override void Enter()
        {
            base.Enter();

            // Starts as an empty collection, so the graph is still given a non-null collection
            // when no source trend control is registered.
            ObservableCollection<StepResponseData> dataCollection = new ObservableCollection<StepResponseData>();

            IControl templControl = this.Controller.GetControl("StepResponseTrend");
            if (templControl != null)
            {
                dataCollection = (templControl as StepResponseTrend).ViewModel.DataPoints;
            }

            _StepResponseTrend = this.Controller.GetControl("StepResponseGraph");
            if (_StepResponseTrend != null && dataCollection != null)
            {
                (_StepResponseTrend as StepResponseTrend).ViewModel.DataPoints = dataCollection;
            }

            // Invalidate the graph after changes are made.
            if (_StepResponseTrend != null)
            {
                System.Windows.Data.CollectionViewSource.GetDefaultView((_StepResponseTrend as StepResponseTrend).ViewModel.DataPoints).Refresh();

                (_StepResponseTrend as StepResponseTrend).Loaded+=  OnLoaded;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The window is kept in a field so that OnNext can close it later.
            _ProgressControl = new ProgressWindow(Controller, false);
            _ProgressControl.DataContext = new ProgressInfoData()
            {
                IsIndeterminate = true,
                ProgressStatus = Controller.Device.ResourceProvider.GetString("res_UpdatingGraph")
            };
            _ProgressControl.ShowDialog();
        }

        public override void OnNext(LoadNextCallback nextCallback)
        {
            if (_ProgressControl != null)
            {
                // Clearing the field after closing means a second OnNext, or one where Loaded
                // never fired, skips straight to the callback.
                _ProgressControl.Close();
                _ProgressControl = null;
            }
            nextCallback.Invoke();
        }


        #endregion Page Methods
    }
}
