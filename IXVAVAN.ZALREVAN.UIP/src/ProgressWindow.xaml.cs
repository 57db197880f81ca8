using System.Windows;

namespace IXVAVAN.ZALREVAN.UIP {
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : Window
    {
        public ProgressWindow(SOLRELIO.UI.IWidgetController controller, bool isAbortRequired = true)
        {
            InitializeComponent();
            // Without a resource provider, the button caption and title keep their XAML defaults.
            if (null != controller && null != controller.Device && null != controller.Device.ResourceProvider)
            {
                btnAbort.Content = controller.Device.ResourceProvider.GetString("res_Abort");
                this.Title = controller.Device.ResourceProvider.GetString("res_EDP300UIP");
            }
            btnAbort.Visibility = isAbortRequired ? Visibility.Visible : Visibility.Collapsed;
            var owner = 0;
            // This window is already last in Application.Windows, so Count - 2 picks the window
            // opened just before it; with two or fewer windows, index 0 is used unless it is this window.
            if (Application.Current.Windows.Count > 2)
            {
                owner = Application.Current.Windows.Count - 2;
            }
            if (Application.Current.Windows[owner] != this)
            {
                this.Owner = Application.Current.Windows[owner];
            }
        }
    }
}
