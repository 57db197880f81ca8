using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for AutomaticProgressWindow.xaml
    /// </summary>
    public partial class AutomaticProgressWindow : System.Windows.Window, IDisposable
    {
        #region Private Members
        private ProgressDataViewModel _ProgressDataViewModel;
        /// <summary>
        /// Set by Abort so the closing handler does not send a second stop request for a test that
        /// is already stopping.
        /// </summary>
        private bool _IsTestStoped = false;
        #endregion

        #region Constructor
        public AutomaticProgressWindow(IWidgetController controller)
        {
            InitializeComponent();
            // The same view model serves as the binding source and as the target of the Abort,
            // Next and closing handlers.
            DataContext = _ProgressDataViewModel = new ProgressDataViewModel(controller, controller.Container);
            gbProgressInformation.Header = controller.ResourceProvider.GetString("res_TestProgress");
            btnClose.Content = controller.ResourceProvider.GetString("res_Next");
            btnAbort.Content = controller.ResourceProvider.GetString("res_Abort");
            Title = controller.ResourceProvider.GetString("res_AutomaticDiagnosticTestExecution");
            // With more than two open windows, the owner is the second to last one. For example, 4
            // windows gives index 2. Otherwise the owner is the first window, unless it is this one.
            int nIndex = 0;
            if (System.Windows.Application.Current.Windows.Count > 2)
            {
                nIndex = System.Windows.Application.Current.Windows.Count - 2;
            }
            if (System.Windows.Application.Current.Windows[nIndex] != this)
            {
                this.Owner = System.Windows.Application.Current.Windows[nIndex];
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// This method will initialize the test.
        /// </summary>
        internal void InitializeTest()
        {
            _ProgressDataViewModel.InitializeTest();
        }
        #endregion

        #region MessageBox Events
        /// <summary>
        /// Abort Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAbort(object sender, RoutedEventArgs e)
        {
            // The stop flag is set and Abort disabled before the stop request, so a second click
            // cannot repeat it. If the stop is not good, the window stays open with Abort
            // disabled.
            _ProgressDataViewModel.IsAbortEnable = !(_IsTestStoped = true);
            SOLRELIO.Common.StatusCode status = _ProgressDataViewModel.StopTest();
            if (SOLRELIO.Common.StatusCode.IsGood(status))
            {
                if (_ProgressDataViewModel != null)
                {
                    _ProgressDataViewModel.SetAbort();
                    Close();
                }
            }
        }

        /// <summary>
        /// Close Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClose(object sender, RoutedEventArgs e)
        {
            // Next stops the progress display and closes. The closing handler then still sends a
            // stop request unless Abort already did.
            if (_ProgressDataViewModel != null)
            {
                _ProgressDataViewModel.StopProgress();
                Close();
            }
        }
        #endregion

        #region Private Methods

        //Handled Window Closing event
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Closing is never cancelled. A stop request is sent only if Abort has not run, and on
            // error Abort is enabled again.
            if (_ProgressDataViewModel != null && !_IsTestStoped)
            {
                SOLRELIO.Common.StatusCode status = _ProgressDataViewModel.StopTest();
                if (SOLRELIO.Common.StatusCode.IsError(status))
                {
                    if (_ProgressDataViewModel != null)
                    {
                        _ProgressDataViewModel.IsAbortEnable = true;
                    }
                }
            }
            // Progress is stopped only if it is still running, so StopProgress runs once even
            // after Next.
            if (_ProgressDataViewModel != null && _ProgressDataViewModel.IsProgressStopped == false)
            {
                _ProgressDataViewModel.StopProgress();
            }
            if (_ProgressDataViewModel != null)
            {
                _ProgressDataViewModel.Dispose();
                // Cleared after disposal, so a later Dispose call finds nothing to release.
                _ProgressDataViewModel = null;
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Release the resource acquire and  maintained by an instnace of the class. 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method will free the resource associated with this instance
        /// </summary>
        /// <param name="isDisposable">If true, disposes the object</param>
        public void Dispose(bool isDisposable)
        {
            // Check deterministic finalization
            if (isDisposable)
            {
                //Releasing Managed Resources
                if (_ProgressDataViewModel != null)
                {
                    // Releases the view model only if the closing handler has not already done so.
                    _ProgressDataViewModel.Dispose();
                    _ProgressDataViewModel = null;
                }
            }

        }
        #endregion
    }
}
