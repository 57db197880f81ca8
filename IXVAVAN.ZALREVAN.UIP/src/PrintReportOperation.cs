/*
 * Builds a PDF report of a device's settings and valve test results from a local RDLC report,
 * saves it to a user-chosen path and opens it. Execute starts a BackgroundWorker whose DoWork
 * pushes all the real work back onto the UI dispatcher, then blocks in a modal progress window
 * until the completion handler closes it. The work finds the install folder, tries to register two
 * ReportViewer assemblies in the GAC, and then BuildPrintReport fills every report parameter.
 * Parameter values come from the widget's data items, from one device read stored in
 * _ValueResultCollection, and from device enumerations. The helpers share _Path,
 * _ValueResultCollection and _ImageName, and GetTestResult sets _ImageName as a side effect that
 * its caller reads right away.
 */
using System;
using System.Linq;
using System.Text;
using SOLRELIO.FDI;
using SOLRELIO;
using SOLRELIO.DeviceUI;
using SOLRELIO.Common;
using SOLRELIO.UI;
using SOLRELIO.Data;
using SOLRELIO.Controls;
using SOLRELIO.Configuration;
using System.Reflection;
using System.Reflection.Emit;
using System.IO;
using Microsoft.Reporting.WinForms;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows;
using System.EnterpriseServices.Internal;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Implements the print report process
    /// </summary>
    internal class PrintReportOperation : OperationBase, IOperation, IDisposable
    {
        #region Private Members

        /// <summary>
        /// Device values read in BuildPrintReport. The constructor creates it empty, and
        /// Device.Read replaces it through its out argument. The value helpers fall back to it when
        /// a widget data item has no user value.
        /// </summary>
        private ItemValueResultCollection _ValueResultCollection;
        private ProgressInfoData _ProgressInfoData;
        private ProgressWindow _ProgressControl;

        /// <summary>
        /// Install folder with any "file:\" prefix removed. It is set in OnProgressDoWork before
        /// the report is built, and the report file path and every image path are built from it, so
        /// no helper gives usable paths before that step.
        /// </summary>
        private string _Path = string.Empty;
        /// <summary>
        /// Image path for the test whose result was looked up most recently. GetTestResult clears
        /// it and then sets it, so it is valid only until the next GetTestResult call.
        /// </summary>
        private string _ImageName = string.Empty;

        /// <summary>
        /// Worker used only to sequence the progress window and the report work; its handlers are
        /// detached again in Dispose.
        /// </summary>
        private BackgroundWorker _ProgressWorker;
        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the IXVAVAN.ZALREVAN.UIP.PrintReportOperation class.
        /// </summary>
        /// <param name="operationalDefinition">The definition for this operation.</param>
        /// <param name="widgetController">The controller for the widget which requested this operation.</param>
        public PrintReportOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
            // An empty collection rather than null, so that helpers called before the device read
            // (name, company, address and so on) look in it, find nothing, and use only the widget
            // data items.
            _ValueResultCollection = new ItemValueResultCollection();
        }

        /// <summary>
        /// This method generates the report while a progress window is shown.
        /// </summary>
        /// <returns>Always true.</returns>
        public bool Execute()
        {
            #region Progress Bar

            // The worker starts before the dialog exists, but its DoWork only queues a delegate on
            // the UI dispatcher with a blocking Invoke. That delegate cannot run until this UI
            // thread is free, which happens once ShowDialog enters its message loop.
            _ProgressWorker = new BackgroundWorker();
            _ProgressWorker.WorkerSupportsCancellation = true;
            _ProgressWorker.WorkerReportsProgress = true;
            _ProgressWorker.DoWork += new DoWorkEventHandler(this.OnProgressDoWork);
            _ProgressWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnProgressWorkCompleted);
            _ProgressWorker.RunWorkerAsync();

            // The abort button is hidden because the work runs as one dispatcher call and cannot
            // be cancelled once it has started.
            this._ProgressControl = new ProgressWindow(Controller, true);
            this._ProgressControl.btnAbort.Visibility = System.Windows.Visibility.Collapsed;
            // An indeterminate bar is used because the report build reports no progress steps.
            this._ProgressControl.DataContext = this._ProgressInfoData = new ProgressInfoData()
            {
                IsIndeterminate = true,
                ProgressStatus = ResourceProvider.GetString("res_GeneratingReportInProgress"),
            };
            // Blocks this method until OnProgressWorkCompleted closes the window. The report is
            // built on this same UI thread inside the dialog's message loop.
            this._ProgressControl.ShowDialog();

            #endregion

            // True is returned even when the report failed, because OnProgressDoWork catches and
            // logs every exception and shows a message instead of passing it on.
            return true;
        }

        /// <summary>
        /// Works to be performed in worker thread.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The arguments of event.</param>
        private void OnProgressDoWork(object sender, DoWorkEventArgs e)
        {
            // Invoke runs the delegate on the UI thread and keeps the worker thread waiting until
            // it finishes, so RunWorkerCompleted fires only after the report has been built, saved
            // or abandoned. This is needed because the report reads widget controls that belong to
            // the UI thread.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // CodeBase is a URI, so taking its directory yields text such as
                    // "file:\C:\Tools". The replace step turns that into "C:\Tools" so it can be
                    // joined with the report and image file names.
                    _Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                    if (_Path.Contains("file:\\"))
                    {
                        _Path = _Path.Replace("file:\\", string.Empty);
                    }
                    // Both registrations run before BuildPrintReport. A failed registration is
                    // only logged inside CheckAndRegisterInGAC, so the build is still attempted.
                    CheckAndRegisterInGAC(_Path + @"\Microsoft.ReportViewer.Common.dll");
                    CheckAndRegisterInGAC(_Path + @"\Microsoft.ReportViewer.ProcessingObjectModel.dll");
                    BuildPrintReport();
                }
                catch (Exception exception)
                {
                    // Any failure while resolving the path or building, rendering or writing the
                    // report ends up here. The user gets a generic message and the details go only
                    // to the log.
                    Controller.Frame.FrameUi.ShowMessageBox(Controller.ResourceProvider.GetString("res_UnableToProcessThePrint"), Controller.ResourceProvider.GetString("res_EDP300UIP"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    Log.Error("Print report :: " + exception.Message, exception);
                }
            }));
        }

        /// <summary>
        /// The method is used to register for missing references while rendering a pdf file 
        /// from local report viewer.
        /// </summary>
        /// <param name="fullPath">The full path of dll file.</param>
        private void CheckAndRegisterInGAC(string fullPath)
        {
            try
            {
                // GacInstall is tried on every print. Any exception it throws is swallowed here,
                // so the caller continues regardless of the outcome.
                new System.EnterpriseServices.Internal.Publish().GacInstall(fullPath);
            }
            catch (Exception)
            {
                // Only the path is logged here; the exception details are dropped.
                Log.Error("Exception accured while registering path :: " + fullPath);
            }
        }

        /// <summary>
        /// After performing backgrond operation
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The arguments of event.</param>
        private void OnProgressWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BeginInvoke queues the close on the dispatcher, which the dialog's message loop then
            // processes to end ShowDialog in Execute. Setting the field to null also guards
            // against closing the window twice.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_ProgressControl != null)
                {
                    _ProgressControl.Close();
                    _ProgressControl = null;
                }
            }));
        }

        /// <summary>
        /// This method creates the report file
        /// </summary>
        private void BuildPrintReport()
        {
            // The viewer is never shown on screen. It exists only to drive LocalReport, which
            // loads Report.rdlc from the Repositories folder under _Path.
            ReportViewer ReportView = new ReportViewer();
            ReportView.ProcessingMode = ProcessingMode.Local;
            ReportView.Visible = true;
            ReportView.LocalReport.ReportPath = _Path + @"\Repositories\" + "Report.rdlc";
            // This is needed because the result, status and graph image parameters below are
            // "file:\" paths to external image files.
            ReportView.LocalReport.EnableExternalImages = true;
            // The date defaults to now and is replaced only when a "Creation" DateControl exists
            // and has a selected date. Because of that default, the .Value calls below cannot
            // fail.
            DateTime? creationDate = new Nullable<DateTime>(DateTime.Now);

            IControl ctrl = Controller.GetControl("Creation");
            DateControl dateControl;
            if (ctrl != null)
            {
                dateControl = ctrl as DateControl;
                if (dateControl != null && dateControl.Date != null && dateControl.Date.SelectedDate.HasValue)
                {
                    creationDate = dateControl.Date.SelectedDate;
                }
            }

            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Name", "Name", string.Empty));
            // In this custom format "/" is the current culture's date separator, so 4 March prints
            // as 03/04/yyyy with the culture's separator. The same date fills both the creation
            // and the test-performed parameters.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_Creation", creationDate.Value.ToString("MM/dd/yyyy")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_TestPerformedDate", creationDate.Value.ToString("MM/dd/yyyy")));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Department", "Department", string.Empty));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Company", "Company", string.Empty));

            // Each address line goes through GetParameterValue with no format, no unit and -1
            // spaces, so it comes back as raw text or empty. Empty lines are then dropped before
            // the lines are joined.
            string[] address = new string[]{ GetParameterValue("AddressLineOne", string.Empty, string.Empty, -1),
                GetParameterValue("AddressLineTwo", string.Empty, string.Empty, -1),
                GetParameterValue("AddressLineThree", string.Empty, string.Empty, -1),
                GetParameterValue("AddressLineFour", string.Empty, string.Empty, -1)};
            // All four address lines go into one parameter named after the first line.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_AddressLineOne", GetCommaSeperatedAdress(address)));

            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Telephone", "Telephone", string.Empty));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Email", "Email", string.Empty));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_PlantTag", "PlantTag", string.Empty));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_ActuatorTypeInfo", "TestDetailsActuatorType", string.Empty));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Serialnumber", "Serialnumber", string.Empty));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Version", "Version", string.Empty));

            // One device read fills _ValueResultCollection with every name in this list. The calls
            // below rely on the names matching exactly; AcceptableMin, StartPosition and similar
            // names are not in the list, so those values can come only from widget data items.
            DiagnosticInfoCollection inf = new DiagnosticInfoCollection();
            ItemCollection itemCollection = new ItemCollection();
            string[] items = new string[]{    "Tag",
                                        "LongTag",
                                        "Descriptor",
                                        "Message",
                                        "DeviceType",
                                        "FinalAssemblyNumber",
                                        "DeviceRevision",
                                        "HartRevision",
                                        "HardwareRevision",
                                        "SoftwareRevision",
                                        "PneumaticType",
                                        "DeviceOptions",
                                        "ActuatorType",
                                        "VentPosition",
                                        "SetPointDirection",
                                        "CharacteristicCurve",
                                        "LowerValveRange",
                                        "UpperValveRange",
                                        "LowerWorkingRange",
                                        "UpperWorkingRange",
                                        "TightShutEndPosition0",
                                        "TightShutEndPosition100",
                                        "DeadAngleEndPosition0",
                                        "DeadAngleEndPosition100",
                                        "KPUp",
                                        "KPDown",
                                        "TVUp",
                                        "TVDown",
                                        "YOffSetUp",
                                        "YOffSetDown",
                                        "Deadband",
                                        "Zone",
                                        "SupplyPressure",
                                        "DeviceSerialNumber",
                                        "PressureUnit"};

            itemCollection.AddItems(items);
            // The returned status and diagnostics are not checked. Only whether the out collection
            // is null decides if the device-dependent parameters below are set.
            StatusCode status = Device.Read(new OperationContext(), itemCollection, out _ValueResultCollection, out inf);

            // The parameters inside this block are set only when the read produced a collection.
            // The parameters after the block are always set and fall back to widget data items.
            if (_ValueResultCollection != null)
            {
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Tag", "Tag", string.Empty));
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_LongTag", "LongTag", string.Empty));
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Descriptor", "Descriptor", string.Empty));
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Message", "Message", string.Empty));
                string deviceType = string.Empty;
                if (_ValueResultCollection.Contains("DeviceType") && _ValueResultCollection["DeviceType"].Value != null)
                {
                    // The device type text is filled only for the one known HART type; any other
                    // code gives an empty string.
                    int enumValue = GetIntegerValue(_ValueResultCollection["DeviceType"].Value);
                    deviceType = enumValue == (int)HartDeviceType.Edp300Hart7 ? Controller.Device.ResourceProvider.GetString("res_EDP300Hart7") : string.Empty;
                }
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_DeviceType", deviceType));

                string pneumaticType = string.Empty;
                if (_ValueResultCollection.Contains("PneumaticType") && _ValueResultCollection["PneumaticType"].Value != null)
                {
                    int enumValue = GetIntegerValue(_ValueResultCollection["PneumaticType"].Value);
                    // GetPneumaticType returns empty for codes it does not know. The same local
                    // variable is reused below for the options, actuator, vent, set point and
                    // curve texts.
                    pneumaticType = GetPneumaticType(enumValue);
                }
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_PneumaticType", pneumaticType));

                pneumaticType = string.Empty;
                if (_ValueResultCollection.Contains("DeviceOptions") && _ValueResultCollection["DeviceOptions"].Value != null)
                {
                    int enumValue = GetIntegerValue(_ValueResultCollection["DeviceOptions"].Value);
                    // DeviceOptions is a bit field, so several localized option names can appear,
                    // joined with commas.
                    pneumaticType = GetDeviceOptions(enumValue);
                }
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_DeviceOptions", pneumaticType));

                pneumaticType = string.Empty;
                if (_ValueResultCollection.Contains("ActuatorType") && _ValueResultCollection["ActuatorType"].Value != null)
                {
                    int enumValue = GetIntegerValue(_ValueResultCollection["ActuatorType"].Value);
                    // 0 maps to linear and every other value to rotary. GetIntegerValue returns 0
                    // for text that is not an integer, so such values also print as linear.
                    pneumaticType = enumValue == 0 ? Controller.Device.ResourceProvider.GetString("res_Linear") : Controller.Device.ResourceProvider.GetString("res_Rotary");
                }
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ActuatorType", pneumaticType));

                pneumaticType = string.Empty;
                if (_ValueResultCollection.Contains("VentPosition") && _ValueResultCollection["VentPosition"].Value != null)
                {
                    int enumValue = GetIntegerValue(_ValueResultCollection["VentPosition"].Value);
                    // As with the actuator type, 0 gives the position-0 text and any other value
                    // gives the position-100 text.
                    pneumaticType = enumValue == 0 ? Controller.Device.ResourceProvider.GetString("res_Position0") : Controller.Device.ResourceProvider.GetString("res_Position100");
                }
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_VentPosition", pneumaticType));

                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_HartRevision", "HartRevision", string.Empty));
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_HardwareRevision", "HardwareRevision", string.Empty));
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_SoftwareRevision", "SoftwareRevision", string.Empty));
                // The format "0.0" gives one decimal and the unit is padded to width 3. For
                // example 2.345 becomes "2.3" followed by the percent text padded to 3 characters.
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_DeadBand", GetParameterValue("Deadband", "0.0", "res_Percentage", 3)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_Zone", GetParameterValue("Zone", "0.0", "res_Percentage", 3)));
                // The supply pressure text is built from two read items: the value and its
                // pressure unit code.
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_SupplyPressure", GetParameterValueWithUnit("SupplyPressure", "PressureUnit")));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_LowerValveRange", GetParameterValue("LowerValveRange", "0.0", "res_Degree", 3)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_Uppervalverange", GetParameterValue("UpperValveRange", "0.0", "res_Degree", 3)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_LowerWorkingRange", GetParameterValue("LowerWorkingRange", "0.0", "res_Percentage", 3)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_UpperWorkingRange", GetParameterValue("UpperWorkingRange", "0.0", "res_Percentage", 3)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_TightShutEndPosition0", GetParameterValue("TightShutEndPosition0", "0.0", "res_Percentage", 3)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_TightShutEndPostion100", GetParameterValue("TightShutEndPosition100", "0.0", "res_Percentage", 3)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_DeadAngleEndPosition0", GetParameterValue("DeadAngleEndPosition0", "0.0", "res_Percentage", 3)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_DeadAngleEndPosition100", GetParameterValue("DeadAngleEndPosition100", "0.0", "res_Percentage", 3)));
                // KP values get one decimal plus the unit from the data item's definition, if one
                // is defined.
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_KpUp", "KPUp", "0.0"));
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_KPDown", "KPDown", "0.0"));
                // Times use width 6 for the unit text, so a short unit label gets more leading
                // spaces than the percent fields.
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_TVUp", GetParameterValue("TVUp", "0.0", "res_Ms", 6)));
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_TVDown", GetParameterValue("TVDown", "0.0", "res_Ms", 6)));

                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_DeviceSerialNo", "DeviceSerialNumber", string.Empty));
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_FinalAssemblyNo", "FinalAssemblyNumber", string.Empty));
                ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_DeviceRevision", "DeviceRevision", string.Empty));

                pneumaticType = string.Empty;
                if (_ValueResultCollection.Contains("SetPointDirection") && _ValueResultCollection["SetPointDirection"].Value != null)
                {
                    int enumValue = GetIntegerValue(_ValueResultCollection["SetPointDirection"].Value);
                    // 0 means direct and every other value means reverse.
                    pneumaticType = enumValue == 0 ? Controller.Device.ResourceProvider.GetString("res_Direct") : Controller.Device.ResourceProvider.GetString("res_Reverse");
                }
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_SetpointDirection", pneumaticType));

                pneumaticType = string.Empty;
                if (_ValueResultCollection.Contains("CharacteristicCurve") && _ValueResultCollection["CharacteristicCurve"].Value != null)
                {
                    int enumValue = GetIntegerValue(_ValueResultCollection["CharacteristicCurve"].Value);
                    // 0 means linear and every other value means the user-configurable curve.
                    pneumaticType = enumValue == 0 ? Controller.Device.ResourceProvider.GetString("res_Linear") : Controller.Device.ResourceProvider.GetString("res_UserConfigurableCurve");
                }
                ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_CharacteristicCurve", pneumaticType));
            }

            // "0.00" gives two decimals: 1.237 becomes "1.24" followed by the padded unit.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_YOffSetupUP", GetParameterValue("YOffSetUp", "0.00", "res_Percentage", 3)));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_YOffSetupDown", GetParameterValue("YOffSetDown", "0.00", "res_Percentage", 3)));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_AcceptableTolerenceMin", "AcceptableMin", "0.0"));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_AcceptableTolerenceMax", "AcceptableMax", "0.0"));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_AcceptableUIInputMin", "AcceptableUniversalMin", "0.0"));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_AcceptableUIInputMax", "AcceptableUniversalMax", "0.0"));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_StartPosition", "StartPosition", "0.00"));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_EndPosition", "EndPosition", "0.00"));
            // With an empty format string only the second branch of GetParameterValue runs: the
            // raw value plus the unit text padded to width 7, with no rounding.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_TimeInterval", GetParameterValue("TimeInterval", string.Empty, "res_20ms", 7)));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_AirCapacity", "AirCapacity", string.Empty));
            ReportView.LocalReport.SetParameters(SetReportParamValue("DRAVEVIO_Steps", "Steps", string.Empty));

            // GetTestResult sets _ImageName as a side effect, so each image parameter must follow
            // the result call for the same test; if the result is not found, the image name is
            // empty.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSignatureTest", GetTestResult("ValveSignatureResult")));
            // Must stay right after the matching GetTestResult call, because _ImageName is
            // overwritten by the next one.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSignatureTestResultImage", _ImageName));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_SpeedOverPositionTest", GetTestResult("SpeedOverPositionTestResult")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_SpeedOverPositionTestResultImage", _ImageName));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_StepResponseTest", GetTestResult("StepResponseTestResult")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_StepResponseTestResultImage", _ImageName));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_LeakageTest", GetTestResult("LeakageTestResult")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_LeakageTestResultImages", _ImageName));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSeatTest", GetTestResult("ValveSeatTestResult")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSeatTestResultImage", _ImageName));

            // Unlike GetTestResult, this gives text only for passed or failed outcomes, and it
            // does not touch _ImageName.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_LeakageTestResults", GetLeakageValveLeakPassFailedTestResult("LeakageTestResult")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSeatTestResults", GetLeakageValveLeakPassFailedTestResult("ValveSeatTestResult")));

            // Check whether test Results are to be shown.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_TestResults", GetRectangleResults()));

            // Check status as per selection
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSignatureSelection", GetSelectedTestStatus("ValveSignature")));
            // Each selection flag is "False" when the test's data item text is "True", and "True"
            // otherwise, including when the item is missing.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_StepResponseSelection", GetSelectedTestStatus("StepResponseTest")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_SpeedOverPoitionSelection", GetSelectedTestStatus("SpeedOverPositionTest")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_LeakageTestSelection", GetSelectedTestStatus("LeakageTest")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSeatTestSelection", GetSelectedTestStatus("ValveSeatTest")));



            //Check whether the graph should be displayed or not
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSigantureGraphDisplay", GetGraphDisplayStatus("ValveSignature", "ValveSignatureResult")));
            // Only three tests have graph flags and graph images. The leakage and valve seat tests
            // show only result images.
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_StepResponseGraphDisplay", GetGraphDisplayStatus("StepResponseTest", "StepResponseTestResult")));
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_SpeedOverPositionGraphDisplay", GetGraphDisplayStatus("SpeedOverPositionTest", "SpeedOverPositionTestResult")));

            // These are fixed file names under AppData\Images, passed whether or not the file
            // exists. The display flags above decide separately whether the graph is used.
            string valveSeigantureImage = @"file:\" + _Path + @"\AppData\Images\ValveSiagnatureGraph.jpg";
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_ValveSignatureGraph", valveSeigantureImage));

            string stepResponseImages = @"file:\" + _Path + @"\AppData\Images\StepResponseGraph.jpg";
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_StepResponseGraph", stepResponseImages));

            string speedResponseImagePath = @"file:\" + _Path + @"\AppData\Images\SpeedResponseGraph.jpg";
            ReportView.LocalReport.SetParameters(new ReportParameter("DRAVEVIO_SpeedResponseGraph", speedResponseImagePath));

            // No data sources are bound; the report is driven only by the parameters set above.
            // Refresh comes after all parameters have been set.
            ReportView.LocalReport.DataSources.Clear();
            ReportView.LocalReport.Refresh();

            // The output path comes from the "SelectReportPath" text control. If the control is
            // missing or its text is empty, the method returns without writing anything, and the
            // only visible effect is the progress window closing.
            IControl ctrl1 = Controller.GetControl("SelectReportPath");
            TextControl textControl;
            if (ctrl1 == null)
                return;

            textControl = ctrl1 as TextControl;

            if (string.IsNullOrEmpty(textControl.txtValue.Text))
            {
                return;
            }
            // Renders to PDF bytes in memory before the file is opened, so a render failure leaves
            // any existing file untouched.
            byte[] bytes = ReportView.LocalReport.Render("PDF", string.Empty);
            // FileMode.Create replaces an existing file at that path.
            using (var stream = new System.IO.FileStream(textControl.txtValue.Text, System.IO.FileMode.Create))
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            // Opens the written file with the shell's default handler for its extension.
            System.Diagnostics.Process.Start(textControl.txtValue.Text);

        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Helper method to set report parameter for the rdlc report file.
        /// </summary>
        /// <param name="parameterName">Name of the report parameter.</param>
        /// <param name="deviceItemName">The DTM device item name.</param>
        /// <param name="valueTobeFormatt">The value to be formated.</param>
        /// <returns>The report parameter object.</returns>
        private ReportParameter SetReportParamValue(string parameterName, string deviceItemName, string valueTobeFormatt)
        {
            // Starts as an empty string, not null, so the string.Empty check below tells whether
            // either source supplied a value.
            object variableValue = string.Empty;
            DataItem dataItem = Controller.GetItem(deviceItemName);
            string deviceVariableUnitTxt = string.Empty;
            // A widget data item with a user value wins over the device read, so values the user
            // edited on screen take priority over what the device reported.
            if (dataItem != null && dataItem.UserValue != null)
            {
                variableValue = dataItem.UserValue;
            }
            else if (_ValueResultCollection != null && _ValueResultCollection.Contains(deviceItemName) &&
                                    _ValueResultCollection[deviceItemName].Value != null)
            {
                variableValue = _ValueResultCollection[deviceItemName].Value;
            }

            // A unit is appended only when a value was found and the data item defines a unit that
            // resolves to a variable definition. Its localized label is padded to width 3, so "%"
            // becomes "  %" and a three-letter unit gets no padding.
            if (!variableValue.Equals(string.Empty) && dataItem != null && dataItem.Definition != null && !string.IsNullOrEmpty(dataItem.Definition.Unit)
                && Device != null && Device.ResourceProvider != null && variableValue != null)
            {
                VariableDefinition variable = Device.GetVariableDefinition(dataItem.Definition.Unit);
                if (variable != null)
                {
                    deviceVariableUnitTxt = Device.ResourceProvider.GetString(variable.Label).PadLeft(3);
                }
            }

            if (!string.IsNullOrEmpty(valueTobeFormatt))
            {
                // The format must contain a '.'; the length from the '.' to the end picks the
                // precision. "0.0" gives ".0", length 2, one decimal; "0.00" gives ".00", length
                // 3, two decimals. A string value is not affected by the numeric format, and an
                // empty value stays empty.
                int count = valueTobeFormatt.Substring(valueTobeFormatt.IndexOf('.')).Length;
                if (count == 2)
                {
                    variableValue = string.Format("{0:0.0}",
                                                variableValue);
                }
                else
                {
                    variableValue = string.Format("{0:0.00}",
                        variableValue);
                }
            }
            // The result is the value followed directly by the padded unit, so an item with no
            // value and no unit gives an empty parameter.
            return new ReportParameter(parameterName, (variableValue + deviceVariableUnitTxt));
        }

        /// <summary>
        /// Helper method to get the pneumatic type as text.
        /// </summary>
        /// <param name="value">The pneumatic type enumeration value.</param>
        /// <returns>The pneumatic type text.</returns>
        private string GetPneumaticType(int value)
        {
            // Codes outside the four listed pneumatic types give an empty string.
            string pneumaticType = string.Empty;
            switch (value)
            {
                case (int)EnumPneumatictype.SingleActFailSafe:
                    pneumaticType = Device.ResourceProvider.GetString("res_SingleActFailSafe");
                    break;
                case (int)EnumPneumatictype.SingleActFailFreeze:
                    pneumaticType = Device.ResourceProvider.GetString("res_SingleActFailFreeze");
                    break;
                case (int)EnumPneumatictype.DoubleActFailSafe:
                    pneumaticType = Device.ResourceProvider.GetString("res_DoubleActFailSafe");
                    break;
                case (int)EnumPneumatictype.DoubleActFailFreeze:
                    pneumaticType = Device.ResourceProvider.GetString("res_DoubleActFailFreeze");
                    break;
            }
            return pneumaticType;
        }

        /// <summary>
        /// To retrieve the value in float from the object
        /// </summary>
        /// <param name="variableValue">The object containing device item value</param>
        /// <returns>The float</returns>
        private float GetFloatValue(object variableValue)
        {
            float value;
            if (!float.TryParse(variableValue.ToString(), out value))
            {
                return value;
            }
            return value;
        }

        /// <summary>
        /// To retrieve the value in integer from the object
        /// </summary>
        /// <param name="variableValue">The object containing device item value</param>
        /// <returns>The integer</returns>
        private int GetIntegerValue(object variableValue)
        {
            // If parsing fails, TryParse sets the out value to 0, so this returns 0 and not the -1
            // it starts with. The argument must not be null, because ToString is called on it.
            int value = -1;
            if (!int.TryParse(variableValue.ToString(), out value))
            {
                return value;
            }
            return value;
        }

        /// <summary>
        /// To retrieve the equavalent text form enumeration for given Item
        /// </summary>
        /// <param name="testResultName">The test result to be formatted</param>
        /// <returns>The text</returns>
        private string GetTestResult(string testResultName)
        {
            // The result text and the image name both come from the same enumeration entry, so
            // they always describe the same outcome.
            string testresult = string.Empty;
            DataItemCollection itemCollection = Controller.BindableItemCollection;
            // Cleared first, so a lookup that fails for any reason leaves no image from the
            // previous test.
            _ImageName = string.Empty;
            // Returns empty when the result item is absent or its value is not an integer; in
            // those cases _ImageName is left empty.
            if (itemCollection == null || !itemCollection.Contains(testResultName))
            {
                return testresult;
            }

            object testTresultValue = string.Empty;
            // Results are read from the widget's bindable items, not from the device read.
            EnumDataItem testResult = itemCollection[testResultName] as EnumDataItem;
            if (testResult.Value != null)
            {
                testTresultValue = testResult.Value;
            }
            int valueEnum;
            // A value that is not an integer gives an empty result and an empty image.
            if (!int.TryParse(testTresultValue.ToString(), out valueEnum))
            {
                return testresult;
            }
            // The label is found by matching the integer, as a string, against each entry's Value
            // in the leakage status enumeration. All five tests share that enumeration, and the
            // first match wins.
            EnumerationDefinition definition = Controller.Device.GetEnumeration("LeakageTestStatus_Enumeration");
            EnumItemDefinition itemDefinition;
            foreach (IConfigurationElement config in definition.Children)
            {
                itemDefinition = (EnumItemDefinition)config;
                if (itemDefinition != null && itemDefinition.Value.Equals(valueEnum.ToString()))
                {
                    testresult = Controller.Device.ResourceProvider.GetString(itemDefinition.Label);
                    _ImageName = GetTestResultImage(valueEnum);
                    break;
                }
            }
            return testresult;
        }

        /// <summary>
        /// To retrieve the selected test status for specific Test
        /// </summary>
        /// <param name="parameterName">The test status name </param>
        /// <returns>The text</returns>
        private string GetSelectedTestStatus(string parameterName)
        {
            // The returned flag is the inverse of the item's text: "True" gives "False". A missing
            // item or any other text gives "True".
            string testresult = "True";
            DataItem dataItem = Controller.GetItem(parameterName);
            if ((dataItem != null) && ((dataItem.Text.Equals("True"))))
            {
                testresult = "False";
            }
            return testresult;
        }

        /// <summary>
        /// To retrieve the value when read from device as item data
        /// </summary>
        /// <param name="deviceItemName">The device contsant for conparing with devicev value </param>
        /// <returns>The text</returns>
        private string GetParameterValue(string deviceItemName, string valueTobeFormatt, string unit, int spaces)
        {
            // Looks up the value the same way SetReportParamValue does: the widget user value
            // first, then the device read. Unlike SetReportParamValue, it takes the unit from the
            // unit argument rather than from the item definition.
            object variableValue = string.Empty;
            if (Controller == null)
                return string.Empty;

            DataItem dataItem = Controller.GetItem(deviceItemName);

            if (dataItem != null && dataItem.UserValue != null)
            {
                variableValue = dataItem.UserValue;
            }
            else if (_ValueResultCollection != null && _ValueResultCollection.Contains(deviceItemName) &&
                _ValueResultCollection[deviceItemName].Value != null)
            {
                variableValue = _ValueResultCollection[deviceItemName].Value;
            }


            // Rounding happens only when a value, a format, a unit and a positive width are all
            // given. With a value, a unit and a positive width but no format, the raw value gets
            // the unit. Otherwise the value is returned unchanged, as with the address lines that
            // pass -1.
            if (!variableValue.Equals(string.Empty) && !string.IsNullOrEmpty(valueTobeFormatt) && !string.IsNullOrEmpty(unit) && spaces > 0)
            {
                int count = valueTobeFormatt.Substring(valueTobeFormatt.IndexOf('.')).Length;
                if (count == 2)
                {
                    variableValue = string.Format("{0:0.0}",
                        variableValue);
                }
                else
                {
                    variableValue = string.Format("{0:0.00}",
                                                variableValue);
                }
                // PadLeft pads to a total width, not a number of spaces. With "0.0" and width 3,
                // 12.345 becomes "12.3" followed by the unit padded to 3 characters.
                variableValue = variableValue + Controller.Device.ResourceProvider.GetString(unit).PadLeft(spaces);

            }
            else if (!variableValue.Equals(string.Empty) && !string.IsNullOrEmpty(unit) && spaces > 0)
            {
                variableValue = variableValue + Controller.Device.ResourceProvider.GetString(unit).PadLeft(spaces);
            }
            return variableValue.ToString();

        }

        /// <summary>
        /// To retrieve the test result, whether it is pass of fail, for valve leak and leakage test
        /// </summary>
        /// <param name="deviceItemName">The device item constant </param>
        /// <returns>The text</returns>
        private string GetLeakageValveLeakPassFailedTestResult(string deviceItemName)
        {
            string testresult = string.Empty;
            DataItemCollection itemCollection = Controller.BindableItemCollection;
            // Returns empty when the bindable items or the named result are missing.
            if (itemCollection == null || !itemCollection.Contains(deviceItemName) || Controller == null ||
                Controller.Device == null)
            {
                return testresult;
            }

            object testTresultValue = null;
            EnumDataItem testResult = itemCollection[deviceItemName] as EnumDataItem;
            if (testResult.Value != null)
            {
                testTresultValue = testResult.Value;
            }
            // Only the passed and failed codes are translated. Codes for not selected, aborted or
            // not started give an empty string, so the report shows no pass or fail text for them.
            if (testTresultValue != null &&
                (((testResult.Value).ToString().Equals(((int)DeviceUkeyValuesEnum.TestPassed).ToString())) ||
                ((testResult.Value).ToString().Equals(((int)DeviceUkeyValuesEnum.TestFailed).ToString()))))
            {
                EnumerationDefinition definition = Controller.Device.GetEnumeration("LeakageTestStatus_Enumeration");
                EnumItemDefinition itemDefinition;
                foreach (IConfigurationElement config in definition.Children)
                {
                    itemDefinition = (EnumItemDefinition)config;
                    if (itemDefinition != null && itemDefinition.Value.ToString().Equals((testResult.Value).ToString()))
                    {
                        testresult = Controller.Device.ResourceProvider.GetString(itemDefinition.Label);
                        break;
                    }
                }
            }
            return testresult;
        }

        /// <summary>
        /// To retrieve the address fields in comma seperated form
        /// </summary>
        /// <param name="address">The address in string array</param>
        /// <returns>The address concatinated together as string</returns>
        private string GetCommaSeperatedAdress(string[] address)
        {
            StringBuilder commaSeperatedAddress = new StringBuilder();
            foreach (string item in address)
            {
                // Null or empty entries are skipped, and the rest are joined with "," and no
                // space. For example {"A", "", "B", null} gives "A,B", and all-empty input gives
                // "".
                if (!string.IsNullOrEmpty(item))
                {
                    commaSeperatedAddress.Append(item).
                        Append(",");
                }
            }
            // The trailing comma added after the last kept entry is removed here.
            return commaSeperatedAddress.ToString().TrimEnd(',');
        }

        /// <summary>
        /// To retrieve the status, whether the result should be displayed or not.
        /// </summary>
        /// <returns>The text</returns>
        private string GetRectangleResults()
        {
            // "True" only when both the LeakageTest and ValveSeatTest items exist and their text
            // is exactly "False". Any other combination, including a missing item, gives "False".
            string result = "False";
            DataItem testResultLeakageTest = Controller.GetItem("LeakageTest");
            DataItem testResultValveSeatTest = Controller.GetItem("ValveSeatTest");
            if ((testResultLeakageTest != null) && (testResultLeakageTest.Text.Equals("False"))
                && (testResultValveSeatTest != null) && (testResultValveSeatTest.Text.Equals("False")))
            {
                result = "True";
            }
            return result;
        }

        /// <summary>
        /// To retrieve the test result image path for various tests
        /// </summary>
        /// <returns>The text</returns>
        public string GetTestResultImage(int value)
        {
            // The base folder is built from _Path, so this depends on OnProgressDoWork having set
            // it. A code outside 0 to 4 returns just the folder path with no file name.
            string imageName = @"file:\" + _Path + @"\AppData\Images\";
            // Convert.ToInt16 throws OverflowException for a value outside the short range. Here
            // the value has already matched an enumeration entry in GetTestResult.
            switch (Convert.ToInt16(value))
            {
                case 0://0x00 - TestNotSelected
                    imageName += "TestNotSelected.png";
                    break;
                case 1://0x01 - TestPassed
                    imageName += "TestPassed.jpg";
                    break;
                case 2://0x02 - TestFailed
                    imageName += "TestFailed.gif";
                    break;
                case 3://0x03 - TestAborted
                    imageName += "TestAborted.png";
                    break;
                case 4://0x04 - TestNotStarted
                    imageName += "TestNotStarted.png";
                    break;
            }
            return imageName;
        }

        /// <summary>
        /// Method to retrieve the arrayed String from device options enum
        /// </summary>
        /// <param name="value">The options enum</param>
        /// <returns>The string array value</returns>
        private string GetDeviceOptions(int value)
        {
            StringBuilder deviceOptions = new StringBuilder();

            // Each entry keeps one of the low eight bits, either 0 or the bit's own value. For
            // example, value 0x05 gives 0x1 and 0x4 in slots 0 and 2 and zeros elsewhere. Bits
            // above 0x80 are ignored.
            int[] options = new int[] { (value & 0x1), (value & 0x2), (value & 0x4), (value & 0x8), (value & 0x10), (value & 0x20), (value & 0x40), (value & 0x80)};
            for (int index = 0; index < options.Length; index++)
            {
                // Zero entries are skipped. A set bit that matches no DeviceOptions case adds
                // nothing, so unknown bits vanish quietly.
                if (Convert.ToBoolean(options[index]))
                {
                    switch (options[index])
                    {
                        case (int)DeviceOptions.AnalogFeedbackModule:
                            deviceOptions.Append(Device.ResourceProvider.GetString("res_AnalogFeedbackModule")).Append(",");
                            break;
                        case (int)DeviceOptions.DigitalFeedbackModule:
                            deviceOptions.Append(Device.ResourceProvider.GetString("res_DigitalFeedbackModule")).Append(",");
                            break;
                        case (int)DeviceOptions.PressureSensors:
                            deviceOptions.Append(Device.ResourceProvider.GetString("res_PressureSensors")).Append(",");
                            break;
                        case (int)DeviceOptions.UniversalInputModule:
                            deviceOptions.Append(Device.ResourceProvider.GetString("res_UniversalInputModule")).Append(",");
                            break;
                        case (int)DeviceOptions.Hartcommunication:
                            deviceOptions.Append(Device.ResourceProvider.GetString("res_HARTCommunication")).Append(",");
                            break;
                        case (int)DeviceOptions.RemotePositionSensor:
                            deviceOptions.Append(Device.ResourceProvider.GetString("res_RemotePositionSensor")).Append(",");
                            break;
                        case (int)DeviceOptions.ContactlessPositionSensor:
                            deviceOptions.Append(Device.ResourceProvider.GetString("res_ContactlessPositionSensor")).Append(",");
                            break;
                        case (int)DeviceOptions.Shutdownmodule:
                            deviceOptions.Append(Device.ResourceProvider.GetString("res_ShutdownModule")).Append(",");
                            break;
                    }
                }
            }
            // The trailing comma is removed, so a value with no matching bits gives "".
            return deviceOptions.ToString().TrimEnd(',');
        }

        /// <summary>
        /// To determine the text value to be set for given Graph
        /// </summary>
        /// <param name="parameterName">The dataItem Key to identiiy the selection</param>
        /// <param name="testResult">The dataitem Key for test result</param>
        /// <returns>The text value</returns>
        private string GetGraphDisplayStatus(string parameterName, string testResult)
        {
            // The first step inverts the selection item, as GetSelectedTestStatus does. This
            // result is kept only when no result name is passed or the controller has no bindable
            // items.
            string testresult = "True";
            DataItem testResultStatus = Controller.GetItem(parameterName);
            if ((testResultStatus != null) && (testResultStatus.Text.Equals("True")))
            {
                testresult = "False";
            }

            if (!string.IsNullOrEmpty(testResult))
            {
                if ((Controller != null) && (Controller.BindableItemCollection != null))
                {
                    DataItemCollection itemCollection = Controller.BindableItemCollection;
                    // Without the result item the graph flag stays "True".
                    if (!itemCollection.Contains(testResult))
                    {
                        return "True";
                    }

                    EnumDataItem testResultCode = itemCollection[testResult] as EnumDataItem;
                    if ((testResultCode == null) || ((testResultCode.Value) == null))
                    {
                        return "True";
                    }

                    bool isFailed;
                    // Only the passed code gives "False". Every other code, such as failed,
                    // aborted or not started, gives "True".
                    if (Convert.ToInt32(testResultCode.Value) == (int)DeviceUkeyValuesEnum.TestPassed)
                    {
                        isFailed = false;
                    }
                    else
                    {
                        isFailed = true;
                    }
                    testresult = isFailed ? "True" : "False";
                }
            }
            return testresult;
        }

        /// <summary>
        /// To retrieve the text for parameter value along with the unit and spaces.
        /// </summary>
        /// <param name="parameterName">The parameter name</param>
        /// <param name="parameterUnitName">The parameterunit Name</param>
        /// <returns>The text value to be returned</returns>
        private string GetParameterValueWithUnit(string parameterName, string parameterUnitName)
        {
            object variableValue = string.Empty;
            int unitCode = -1;
            string testresult = string.Empty;
            // The value text is built only when the device read holds the named item; otherwise it
            // stays empty and only the unit text is returned.
            if (_ValueResultCollection != null && _ValueResultCollection.Contains(parameterName) &&
                                _ValueResultCollection[parameterName].Value != null)
            {
                if ((int)DeviceUnitCodeEnum.PressureBar == (int)DeviceUnitCodeEnum.PressureBar)
                {
                    variableValue = (int)DeviceUnitCodeEnum.PressureBar;
                    if (_ValueResultCollection[parameterName].Value != variableValue)
                    {
                        variableValue = string.Format("{0:0.00}", _ValueResultCollection[parameterName].Value);
                    }
                    else
                    {
                        variableValue = string.Format("{0:0.0000}", _ValueResultCollection[parameterName].Value);
                    }
                }
            }


            // The unit code stays -1 when the read has no unit item. In that case no enumeration
            // entry matches and the unit text stays empty.
            if (_ValueResultCollection != null && _ValueResultCollection.Contains(parameterUnitName) &&
                                    _ValueResultCollection[parameterUnitName].Value != null)
            {
                unitCode = Convert.ToInt32(_ValueResultCollection[parameterUnitName].Value);
            }

            // The numeric unit code is turned into a localized label through the device's pressure
            // unit enumeration. A missing enumeration makes the whole parameter empty, even if a
            // value was read.
            EnumerationDefinition definition = Controller.Device.GetEnumeration("PressureUnit_Enumeration");

            if (definition == null)
            {
                return string.Empty;
            }

            EnumItemDefinition itemDefinition;
            foreach (IConfigurationElement config in definition.Children)
            {
                itemDefinition = (EnumItemDefinition)config;
                if (itemDefinition != null && itemDefinition.Value != null && itemDefinition.Value.Equals(unitCode.ToString()))
                {
                    testresult = Controller.Device.ResourceProvider.GetString(itemDefinition.Label);
                    break;
                }
            }
            // The unit label is padded to width 7. When no unit matched, seven spaces follow the
            // value.
            return (variableValue + testresult.PadLeft(7));
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Invoked when this instance is being disposed.
        /// </summary>
        /// <param name="disposable">True if this instance is being disposed via Dispose()</param>
        protected override void Dispose(bool disposable)
        {
            // Only explicit disposal releases the worker and the progress data.
            if (disposable)
            {
                if (_ProgressWorker != null)
                {
                    // Requests cancellation and detaches both handlers before dropping the worker,
                    // so a late completion no longer calls back into this instance.
                    _ProgressWorker.CancelAsync();
                    _ProgressWorker.DoWork -= new DoWorkEventHandler(this.OnProgressDoWork);
                    _ProgressWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.OnProgressWorkCompleted);
                    _ProgressWorker = null;
                }

                if (_ProgressInfoData != null)
                {
                    // The progress data is disposed here, while the window it was bound to is
                    // closed separately by OnProgressWorkCompleted.
                    _ProgressInfoData.Dispose();
                    _ProgressInfoData = null;
                }
            }

            base.Dispose(disposable);
        }
        #endregion

        #region IOperation Members

        /// <summary>
        /// This and the following explicit IOperation members only forward to the matching members
        /// of OperationBase.
        /// </summary>
        string SOLRELIO.Common.IOperation.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        OperationDefinition SOLRELIO.Common.IOperation.OperationDefinition
        {
            get
            {
                return base.OperationDefinition;
            }
            set
            {
                base.OperationDefinition = value;
            }
        }

        SOLRELIO.Network.IDevice SOLRELIO.Common.IOperation.Device
        {
            get
            {
                return base.Device;
            }
            set
            {
                base.Device = value;
            }
        }

        SOLRELIO.Localization.IResourceProvider SOLRELIO.Common.IOperation.ResourceProvider
        {
            get { return base.ResourceProvider; }
        }

        ControlDefinition SOLRELIO.Common.IOperation.ControlDefinition
        {
            get
            {
                return base.ControlDefinition;
            }
            set
            {
                base.ControlDefinition = value;
            }
        }

        /// <summary>
        /// Explicit IDisposable entry point; it forwards to OperationBase.Dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            base.Dispose();
        }

        #endregion
    }
}
