using System.Windows;
using SOLRELIO.Common;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for SpeedOverPositionTrend.xaml
    /// </summary>
    public partial class SpeedOverPositionTrend : CustomUserControl
    {
        /// <summary>
        /// The view model is created in the constructor and also serves as the DataContext for the
        /// chart bindings.
        /// </summary>
        public SpeedOverPositionTrendViewModel ViewModel { get; set; }

        public SpeedOverPositionTrend()
        {
            InitializeComponent();
            this.DataContext = ViewModel = new SpeedOverPositionTrendViewModel();
        }

        /// <summary>
        /// Initializes the speed over position trend.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            ViewModel.Controller = Controller;
            ViewModel.Container = Container;
            ViewModel.Initialize();
            this.Visibility = Definition.Visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Assigns the labels of the chart.
        /// </summary>
        public override void ApplyLabels()
        {
            txtSpeedOverPositionTest.Text = Controller.ResourceProvider.GetString("res_SpeedOverPositionTest");
            lnsSpeed.Label = Controller.ResourceProvider.GetString("res_Speed");
            numericalYAxisLabel.Header = Controller.ResourceProvider.GetString("res_Speed");
            numericalXAxisLabel.Header = Controller.ResourceProvider.GetString("res_Position");
        }

        /// <summary>
        /// Saves the chart as the image the report shows.
        /// </summary>
        internal void SaveGraphControl()
        {
            string graphPath = string.Format("{0}{1}", FDIApplication.Package.AppplicationPath, @"\AppData\Images\SpeedResponseGraph.jpg");
            byte[] imgArray = Screenshot.GetJpgImage(speedOverPositionChart, 1d, 90);
            SaveStearmAsImage(graphPath, imgArray);
        }

        /// <summary>
        /// Starts the speed over position test.
        /// </summary>
        internal StatusCode StartTest(TestItem testItem)
        {
            return ViewModel.StartTest(testItem);
        }

        /// <summary>
        /// Reads the speed over position trend.
        /// </summary>
        internal StatusCode GetTrend(TestItem testItem)
        {
            return ViewModel.GetTrend(testItem);
        }
    }
}
