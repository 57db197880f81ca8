/*
 * Method page that shows the speed-over-position graph. On entry the graph control is given the
 * trend control's point collection. Once the graph is loaded, a modal "updating graph" progress
 * dialog opens and stays open until OnNext closes it and lets the wizard move on.
 */
using System.Text;
using System.Xml.Serialization;

namespace IXVAVAN.ZALREVAN.UIP
{
    using IXVAVAN.ZALREVAN.UIP;
    using SOLRELIO.FDI;
    using SOLRELIO.UI;
    using SOLRELIO.Common;
    using System.Windows;
    using System.Windows.Data;
    using SOLRELIO.Data;
    using SOLRELIO.Controls;
    using SOLRELIO.DeviceUI.Mediators;
    using SOLRELIO.Client;
    using System.Windows.Threading;
    using System.Collections.ObjectModel;

    public class AutoSpeedOverPositionPage : MethodPage
    {
        private IControl _SpeedOverPosition;
        private ProgressWindow _ProgressControl;


        public override void Enter()
        {
            base.Enter();
            // Starts as an empty collection, so the graph still receives a non-null list when no
            // trend control exists.
            ObservableCollection<SpeedOverPositionData> dataPoint = new ObservableCollection<SpeedOverPositionData>();
            IControl speedPositionTrend = Controller.GetControl("SpeedOverPositionTrend");
            if(speedPositionTrend != null)
            {
                // The control must be a SpeedOverPositionTrend; otherwise the as-cast yields null
                // and this line throws.
                dataPoint = (speedPositionTrend as SpeedOverPositionTrend).ViewModel.DataPoints;
            }
            _SpeedOverPosition = Controller.GetControl("SpeedOverPositionGraph");
            // Assigning the same collection instance makes the graph and the trend show the same
            // points, so a change to one list appears in both.
            if(_SpeedOverPosition!=null && dataPoint != null)
            {
                (_SpeedOverPosition as SpeedOverPositionTrend).ViewModel.DataPoints = dataPoint;
            }
            if (_SpeedOverPosition != null)
            {
                // Refresh re-reads the default collection view so bound views pick up the swapped
                // collection.
                CollectionViewSource.GetDefaultView((_SpeedOverPosition as SpeedOverPositionTrend).ViewModel.DataPoints).Refresh();
                (_SpeedOverPosition as SpeedOverPositionTrend).Loaded += new RoutedEventHandler(OnLoaded);
            }
        }
        /// <summary>
        /// ShowDialog is modal, so this handler does not return until OnNext closes the window.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _ProgressControl = new ProgressWindow(this.Controller, false);
            ProgressInfoData InfoData = new ProgressInfoData { IsIndeterminate = true };
            InfoData.ProgressStatus = this.Controller.Device.ResourceProvider.GetString("res_UpdatingGraph");
            _ProgressControl.DataContext = InfoData;
            _ProgressControl.ShowDialog();
        }

        public override void OnNext(SOLRELIO.UI.LoadNextCallback nextCallback)
        {
            if (_ProgressControl != null)
            {
                // Close ends the modal ShowDialog started in OnLoaded, and the field is cleared so
                // a repeated OnNext does not close it again.
                _ProgressControl.Close();
                _ProgressControl = null;            }
            nextCallback.Invoke();
        }
    }
   
}
