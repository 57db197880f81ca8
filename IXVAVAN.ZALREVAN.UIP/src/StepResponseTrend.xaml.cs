using System.Windows;
using System.Windows.Controls;
using SOLRELIO.Common;
using SOLRELIO.Data;
using Syncfusion.UI.Xaml.Charts;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for StepResponseTrend.xaml
    /// </summary>
    public partial class StepResponseTrend : CustomUserControl
    {
        /// <summary>
        /// The view model is created in the constructor and also serves as the DataContext for the
        /// chart bindings.
        /// </summary>
        public StepResponseTrendViewModel ViewModel { get; set; }
        public StepResponseTrend()
        {
            InitializeComponent();

            //Instance of model(class) created and assigned to local object and then assgined to DataContext for binding the data.
            this.DataContext = ViewModel = new StepResponseTrendViewModel();
        }

        /// <summary>
        /// Initializes step response widget
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // The controller and container must be copied to the view model before its Initialize,
            // which uses the controller to look up the result item.
            ViewModel.Controller = Controller;
            ViewModel.Container = Container;
            ViewModel.Initialize();
            // Definition must be assigned before Initialize is called.
            this.Visibility = Definition.Visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Method to assigning the labels for step response widget controls.
        /// </summary>
        public override void ApplyLabels()
        {
            txtStepResponseTest.Text = Controller.ResourceProvider.GetString("res_StepResponseTest");

            lnsUniversalInput.Label = Controller.ResourceProvider.GetString("res_UniversalInput");
            lnsPressureOutput1.Label = Controller.ResourceProvider.GetString("res_PressureOutPut1");
            lnsPressureOutput2.Label = Controller.ResourceProvider.GetString("res_PressureOutPut2");
            lnsSupplyPressure.Label = Controller.ResourceProvider.GetString("res_SupplyPressure");
            lnsPosition.Label = Controller.ResourceProvider.GetString("res_Position");
            lnsSetpoint.Label = Controller.ResourceProvider.GetString("res_Setpoint");
            lnsDeviation.Label = Controller.ResourceProvider.GetString("res_Deviation");
            lnsDifferentialPressure.Label = Controller.ResourceProvider.GetString("res_DifferentialPressure");

            numericalYAxisLabel.Header = Controller.ResourceProvider.GetString("res_Percentage");
            numericalXAxisLabel.Header = Controller.ResourceProvider.GetString("res_TimeInMs");
        }

        /// <summary>
        /// saves graph stylus in a file
        /// </summary>
        internal void SaveGraphControl()
        {
            // Every save writes to the same file name, replacing any earlier image.
            string graphPath = string.Format("{0}{1}", FDIApplication.Package.AppplicationPath, @"\AppData\Images\StepResponseGraph.jpg");
            // Captures the chart at scale 1 with a JPEG quality of 90.
            byte[] imgArray = Screenshot.GetJpgImage(stepResponseChart, 1d, 90);
            SaveStearmAsImage(graphPath, imgArray);
        }

        /// <summary>
        /// Step response test start method
        /// </summary>
        /// <param name="testItem"> test item </param>
        /// <returns></returns>
        internal StatusCode StartTest(TestItem testItem)
        {
            return ViewModel.StartTest(testItem);
        }

        /// <summary>
        /// Step response test get trend method
        /// </summary>
        internal StatusCode GetTrend(TestItem testItem)
        {
            return ViewModel.GetTrend(testItem);
        }
    }
}
