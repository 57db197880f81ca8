/*
 * Hands the two valve-signature point collections, X1 and X2, from the control registered as
 * "ValveSignatureTrend" to the one registered as "ValveSignatureGraph". The graph then draws the
 * same data, and the default view of each collection is refreshed. Once the graph control raises
 * Loaded, a modal indeterminate progress window with the localized updating-graph text opens.
 * OnNext closes it and then invokes the wizard's callback. The stored progress window is the state
 * those two handlers share.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Common;
using SOLRELIO.Controls;
using SOLRELIO.Data;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class AutoValveTrendPage : SOLRELIO.Controls.MethodPage
    {
        IControl _ValveSignatureTrend;
        ProgressWindow _ProgressControl;

        #region Page Methods

        public override void Enter()
        {
            base.Enter();

            // Both start empty, so without a source trend control the graph gets two empty
            // collections in place of whatever it held before.
            ObservableCollection<ValveSignatureData> x1dataPoints = new ObservableCollection<ValveSignatureData>();
            ObservableCollection<ValveSignatureData> x2dataPoints = new ObservableCollection<ValveSignatureData>();

            IControl control = this.Controller.GetControl("ValveSignatureTrend");
            if (control != null)
            {
                x1dataPoints = (control as ValveSignatureTrend).ViewModel.X1DataPoints;
                x2dataPoints = (control as ValveSignatureTrend).ViewModel.X2DataPoints; 
            }

            // Assignment happens only when the graph control exists; the refresh below is guarded
            // by the same check.
            _ValveSignatureTrend = this.Controller.GetControl("ValveSignatureGraph");
            if (_ValveSignatureTrend != null)
            {
                (_ValveSignatureTrend as ValveSignatureTrend).ViewModel.X1DataPoints = x1dataPoints;
                (_ValveSignatureTrend as ValveSignatureTrend).ViewModel.X2DataPoints = x2dataPoints; 
            }

            // Invalidate the graph after changes are made.
            if (_ValveSignatureTrend != null)
            {
                System.Windows.Data.CollectionViewSource.GetDefaultView((_ValveSignatureTrend as ValveSignatureTrend).ViewModel.X1DataPoints).Refresh();
                // Both views are refreshed so the graph redraws with the new collections.
                System.Windows.Data.CollectionViewSource.GetDefaultView((_ValveSignatureTrend as ValveSignatureTrend).ViewModel.X2DataPoints).Refresh();

                (_ValveSignatureTrend as ValveSignatureTrend).Loaded+= OnLoaded;
            }

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The field holds the open window so that OnNext can close it.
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
                // Nulling the field after Close means a repeated OnNext, or one before Loaded
                // fired, just invokes the callback.
                _ProgressControl.Close();
                _ProgressControl = null;
            }
            nextCallback.Invoke();
        }


        #endregion Page Methods
    }
}
