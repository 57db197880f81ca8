/*
 * Declares the health wizard's screen elements as fields of this partial class, each built when
 * the object is constructed, and ConnectLayout attaches their event handlers. The elements fall
 * into groups: test mode and selection, operator and device details, the five manual tests,
 * automatic settings, the summary and report, navigation, progress, and stop buttons. Many
 * controls of the same kind share one handler, such as the manual start buttons, the archive
 * lists, the Y axis limit boxes and the legend check boxes. Those handlers must tell their source
 * apart from the sender argument. None of the subscriptions listed in ConnectLayout exist until
 * that method has run.
 */
using System.Windows.Controls;
using ABB.CommonUX.Controls.Notification;
using Charts = Infragistics.Controls.Charts;
using DataPresenter = Infragistics.Windows.DataPresenter;

namespace ZALREVAN_UIP.Control
{
    /// <summary>
    /// Screen elements of the health wizard: manual and automatic test settings,
    /// trend charts, test summary, report output and progress information.
    /// </summary>
    public partial class ZALREVAN
    {
        #region Screen elements

        /// <summary>
        /// Typed as the class itself and left null by its declaration. ConnectLayout points it at
        /// the current instance, after which it is only a second reference to this.
        /// </summary>
        internal ZALREVAN EDP300UIP;
        /// <summary>
        /// Created with the object like every other element here. ConnectLayout attaches no handler
        /// to it.
        /// </summary>
        internal NotificationArea NotificationArea = new NotificationArea();

        // Test mode and test selection
        internal GroupBox grpValueHealthWizard = new GroupBox();
        internal StackPanel stkpanelRadiobuttons = new StackPanel();
        /// <summary>
        /// Manual and automatic mode choices. ConnectLayout sends the Checked event of both radio
        /// buttons to the same handler and wires no Unchecked event, so that handler runs only when
        /// a button becomes selected.
        /// </summary>
        internal RadioButton radioManual = new RadioButton();
        internal RadioButton radioAuto = new RadioButton();
        internal GroupBox grpTestSelection = new GroupBox();
        /// <summary>
        /// One check box per test type. ConnectLayout attaches no handler to any of the five, so a
        /// change to them raises nothing wired in this class.
        /// </summary>
        internal CheckBox chkValveSignature = new CheckBox();
        internal CheckBox chkStepResponseTest = new CheckBox();
        internal CheckBox chkSpeedOverPositionTest = new CheckBox();
        internal CheckBox chkLeakageTest = new CheckBox();
        internal CheckBox chkValveSeatTest = new CheckBox();
        internal GroupBox grpTestInfo = new GroupBox();
        internal TextBlock txtTestExecutionBlock = new TextBlock();
        internal TextBlock txtTestExecutionBlockAuto = new TextBlock();
        internal Image imgDevice = new Image();

        // Test details
        internal GroupBox grpTestdetails = new GroupBox();
        /// <summary>
        /// The details fields from name to version are label and text box pairs. None of them gets
        /// an input filter or any handler in ConnectLayout, unlike the numeric settings boxes
        /// further down.
        /// </summary>
        internal Label lblName = new Label();
        internal TextBox txtName = new TextBox();
        internal Label lblCreated = new Label();
        /// <summary>
        /// A DatePicker rather than a text box, so the creation date is picked as a date value
        /// instead of being typed as free text.
        /// </summary>
        internal DatePicker dateCreated = new DatePicker();
        internal Label lblDept = new Label();
        internal TextBox txtDept = new TextBox();
        internal Label lblCompany = new Label();
        internal TextBox txtCompany = new TextBox();
        internal Label lblAddressL1 = new Label();
        internal TextBox txtAddressL1 = new TextBox();
        internal Label lblAddressL2 = new Label();
        internal TextBox txtAddressL2 = new TextBox();
        internal Label lblAddressL3 = new Label();
        internal TextBox txtAddressL3 = new TextBox();
        internal Label lblAddressL4 = new Label();
        internal TextBox txtAddressL4 = new TextBox();
        internal Label lblTelephone = new Label();
        internal TextBox txtTelephone = new TextBox();
        internal Label lblEmail = new Label();
        internal TextBox txtEmail = new TextBox();
        internal Label lblPlantag = new Label();
        internal TextBox txtPlantag = new TextBox();
        internal Label lblActuator = new Label();
        internal TextBox txtActuator = new TextBox();
        internal Label lblSerialno = new Label();
        internal TextBox txtSerialno = new TextBox();
        internal Label lblVersion = new Label();
        internal TextBox txtVersion = new TextBox();

        // Manual step response test
        internal Grid gridManualStepResponseTest = new Grid();
        internal TextBlock StepResponsetxtInfo = new TextBlock();
        internal GroupBox grpStepresponsesettings = new GroupBox();
        internal Label lblStepStartposition = new Label();
        /// <summary>
        /// The start, end and interval boxes each pass typed text through PreviewTextInputHandler,
        /// which sees every input before it is inserted into the box.
        /// </summary>
        internal TextBox txtManualStartposition = new TextBox();
        internal Label lblStepunit = new Label();
        internal Label lblStepEndposition = new Label();
        internal TextBox txtManualEndposition = new TextBox();
        internal Label lblStepEndunit = new Label();
        internal Label lblStepTimeInterval = new Label();
        internal TextBox txtManualTimeinterval = new TextBox();
        internal Label lblStepTimeintervalunit = new Label();
        internal Label lblstepPneumatic = new Label();
        /// <summary>
        /// Declared as a TextBlock despite its prefix, so it only shows text and offers the user
        /// nothing to pick. The pneumatic fields of the leakage, signature and automatic groups are
        /// TextBlocks in the same way.
        /// </summary>
        internal TextBlock cmbStepPneumatic = new TextBlock();
        internal GroupBox StepResponseSingleActingGroupBox = new GroupBox();
        internal Label lblStepSingleActingInfo = new Label();
        /// <summary>
        /// Its Checked and Unchecked events both go to one handler. That handler therefore runs on
        /// every change and has to read IsChecked to learn the new state.
        /// </summary>
        internal CheckBox chkManualStepResponseSingleActingValve = new CheckBox();
        internal Button btnStepDefault = new Button();
        internal Button btnStepStart = new Button();
        /// <summary>
        /// Private, unlike most fields here. A double click on it goes to OnMouseDoubleClick, which
        /// the speed over position and valve signature archive lists share.
        /// </summary>
        private ListBox lstManualStepResponseArchive = new ListBox();
        internal Button btnManualStepResponseUpdateList = new Button();
        internal TextBlock txtManualStepResponseArchiveSelection = new TextBlock();
        /// <summary>
        /// No handler is attached to this archive combo box. The save button beside it uses
        /// OnArchiveSaveClick, which the matching save buttons of the speed and signature groups
        /// also use.
        /// </summary>
        internal ComboBox cmbManualStepResponseArchive = new ComboBox();
        internal Button btnManualStepResponseSave = new Button();
        internal Label lblYaxisMin = new Label();
        /// <summary>
        /// The Y axis limit boxes are handled when they lose keyboard focus, not on each keystroke.
        /// The valve signature chart's two limit boxes use the same two handlers, so each handler
        /// serves two boxes.
        /// </summary>
        internal TextBox txtYaxisMin = new TextBox();
        internal Label lblYaxisMax = new Label();
        internal TextBox txtYaxisMax = new TextBox();
        internal GroupBox gridStepOverResponseGraph = new GroupBox();
        /// <summary>
        /// The save, print and load buttons of each of the three graph groups go to the same three
        /// handlers, OnSaveClick, OnPrintClick and OnLoadClick.
        /// </summary>
        private Button btnStepResponseGraphSave = new Button();
        private Button btnStepResponseGraphPrint = new Button();
        private Button btnStepResponseGraphLoad = new Button();
        /// <summary>
        /// Eight legend check boxes, matching the eight series declared below. ConnectLayout wires
        /// all eight in one loop to the shared legend handlers.
        /// </summary>
        internal CheckBox legendchkboxUniversalInput = new CheckBox();
        private CheckBox chkPressureOutput1 = new CheckBox();
        internal CheckBox chkPressureOutput2 = new CheckBox();
        private CheckBox chkSupplyPressure = new CheckBox();
        private CheckBox chkPosition = new CheckBox();
        private CheckBox chkSetpoint = new CheckBox();
        private CheckBox chkDeviation = new CheckBox();
        internal CheckBox chkDifferentialPressure = new CheckBox();
        /// <summary>
        /// The step response chart has one numeric X axis and two numeric Y axes, so series with
        /// different value ranges can be drawn against separate vertical scales.
        /// </summary>
        internal Charts.NumericXAxis NumericalXAxis = new Charts.NumericXAxis();
        internal Charts.NumericYAxis NumericalPressureYAxiss = new Charts.NumericYAxis();
        internal Charts.NumericYAxis NumericalYAxis = new Charts.NumericYAxis();
        /// <summary>
        /// Scatter line series place each point by its own X and Y values rather than by item
        /// index. Samples spaced unevenly along the X value still land at their true positions on
        /// the numeric axis.
        /// </summary>
        internal Charts.ScatterLineSeries lnsUniversalInput = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsPressureOutput1 = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsPressureOutput2 = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsSupplyPressure = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsPosition = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsSetpoint = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsDeviation = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsDifferentialPressure = new Charts.ScatterLineSeries();
        /// <summary>
        /// Legend for the step response series. Its visible entries are not driven from here but
        /// through the legend check boxes and their handlers.
        /// </summary>
        internal Charts.Legend StepLegend = new Charts.Legend();

        // Manual speed over position test
        internal Grid gridManualSpeedOverPositionTest = new Grid();
        internal TextBlock SpeedOverPositiontxtInfo = new TextBlock();
        internal Label lblManualSpeedOverAirCapacity = new Label();
        /// <summary>
        /// The air capacity value is filtered through the same preview input handler as the other
        /// numeric settings.
        /// </summary>
        internal TextBox txtManualSpeedOverAirCapacity = new TextBox();
        internal Label lblManualSpeedUnit = new Label();
        internal Button btnSpeedDefault = new Button();
        internal Button btnSpeedStartTest = new Button();
        private ListBox lstManualSpeedOverPositionArchive = new ListBox();
        internal Button btnManualSpeedoverpositionUpdateList = new Button();
        internal TextBlock txtManualSpeedoverpositionArchiveSelection = new TextBlock();
        internal ComboBox cmbManuaSpeedoverpositionArchive = new ComboBox();
        internal Button btnManualSpeedoverpositionSave = new Button();
        internal TextBlock txtYoffSetUp = new TextBlock();
        internal TextBlock YOffSetUp = new TextBlock();
        internal TextBlock txtYoffSetDown = new TextBlock();
        internal TextBlock YOffSetDown = new TextBlock();
        internal GroupBox gridSpeedOverGraph = new GroupBox();
        private Button btnSpeedOverGraphSave = new Button();
        private Button btnSpeedOverGraphPrint = new Button();
        private Button btnSpeedOverGraphLoad = new Button();
        /// <summary>
        /// Chart control of the speed over position group, declared with the numeric X and Y axes
        /// on the next lines.
        /// </summary>
        internal Charts.XamDataChart SpeedOverLineChart = new Charts.XamDataChart();
        internal Charts.NumericXAxis numericalXAxisLabel = new Charts.NumericXAxis();
        internal Charts.NumericYAxis numericalYAxisLabel = new Charts.NumericYAxis();

        // Manual leakage test
        internal GroupBox grpManualLeakageTest = new GroupBox();
        internal Label lblleakagePneumatic = new Label();
        /// <summary>
        /// Another TextBlock with a combo box prefix, so it is display only.
        /// </summary>
        internal TextBlock cmbleakagePneumatic = new TextBlock();
        internal GroupBox leakageTestSingleActingGroupBox = new GroupBox();
        internal Label lblSingleActingInfo = new Label();
        /// <summary>
        /// Checked and Unchecked both go to one handler. Note that the handler name spells Leakage
        /// with a capital L while this field does not.
        /// </summary>
        internal CheckBox chkManualleakageSingleActingValve = new CheckBox();
        internal Button btnStart = new Button();
        internal Label lblLeakageTestresult = new Label();
        /// <summary>
        /// The label beside the result caption, the one that holds the leakage outcome. No handler
        /// is attached to it.
        /// </summary>
        internal Label lblLeakageTestResultValue = new Label();
        internal GroupBox grpPressureTrend = new GroupBox();
        /// <summary>
        /// These two pressure output check boxes use the same legend handlers as the step response
        /// and signature boxes, eighteen legend check boxes in all.
        /// </summary>
        internal CheckBox leakageTestPressureOutput1open = new CheckBox();
        internal CheckBox leakageTestPressureOutput2open = new CheckBox();
        /// <summary>
        /// The leakage trend uses a category X axis, which spaces points evenly by their order in
        /// the data. It also uses plain line series instead of the scatter series of the step
        /// response chart.
        /// </summary>
        internal Charts.CategoryXAxis xaxis = new Charts.CategoryXAxis();
        internal Charts.NumericYAxis yaxis = new Charts.NumericYAxis();
        internal Charts.LineSeries TrendPressureOne = new Charts.LineSeries();
        internal Charts.LineSeries TrendPressureTwo = new Charts.LineSeries();
        internal Charts.Legend LeakageLegend = new Charts.Legend();
        /// <summary>
        /// Data grid of the leakage group, with no handler attached in ConnectLayout.
        /// </summary>
        internal DataPresenter.XamDataGrid leakageTestGrid = new DataPresenter.XamDataGrid();

        // Manual valve seat test
        internal GroupBox grpManualValveSeatTest = new GroupBox();
        internal Label lblManualAcceptableMin = new Label();
        internal TextBox txtManualAcceptableMin = new TextBox();
        internal Label lblManualAcceptableMax = new Label();
        internal TextBox txtManualAcceptableMax = new TextBox();
        /// <summary>
        /// The universal input limits form a separate group with their own min and max boxes. Both
        /// boxes are filtered like the other numeric settings.
        /// </summary>
        internal GroupBox grpAcceptableUniveralinputManual = new GroupBox();
        internal Label lblManualAcceptableUniversalMin = new Label();
        internal TextBox txtManualAcceptableUniversalMin = new TextBox();
        internal Label lblManualAcceptableUniversalMax = new Label();
        internal TextBox txtManualAcceptableUniversalMax = new TextBox();
        /// <summary>
        /// No handler is attached to this check box in ConnectLayout.
        /// </summary>
        internal CheckBox chkManualUniversalInput = new CheckBox();
        /// <summary>
        /// The start button shares StartManualTestButton_Click with the other manual start buttons.
        /// The default button shares the defaults handler.
        /// </summary>
        internal Button btnValveSeatTestStart = new Button();
        internal Button btnValveSeatTestDefault = new Button();
        internal Label lblValveSeatTestresult = new Label();
        internal Label lblValveSeatTestResultValue = new Label();
        internal GroupBox grpPositionTrend = new GroupBox();
        /// <summary>
        /// The valve seat position trend also uses a category X axis, so its points are spaced by
        /// order, not by a numeric value.
        /// </summary>
        internal Charts.CategoryXAxis Valvexaxis = new Charts.CategoryXAxis();
        internal Charts.NumericYAxis Valveyaxis = new Charts.NumericYAxis();
        internal Charts.Legend ValveSeatLegend = new Charts.Legend();

        // Manual valve signature test
        internal Grid grpManualValveSignatureTest = new Grid();
        internal TextBlock ValveSignaturetxtInfo = new TextBlock();
        internal Label lblManualSteps = new Label();
        /// <summary>
        /// Step count input, filtered through the shared preview input handler.
        /// </summary>
        internal TextBox txtManualSteps = new TextBox();
        internal Label lblPneumatic = new Label();
        /// <summary>
        /// Display-only TextBlock, like the other pneumatic fields.
        /// </summary>
        internal TextBlock cmbPneumatic = new TextBlock();
        internal GroupBox valveSignatureSingleActingGroupBox = new GroupBox();
        internal Label lblSignatureSingleActingInfo = new Label();
        /// <summary>
        /// Single-acting check box of the signature test. It uses one handler for both Checked and
        /// Unchecked, so that handler must read IsChecked.
        /// </summary>
        internal CheckBox chkManualValveSignatureSingleActingValve = new CheckBox();
        internal Button btnValveDefault = new Button();
        internal Button btnValveStartTest = new Button();
        private ListBox lstValveSignatureArchive = new ListBox();
        internal Button btnUpdateList = new Button();
        internal GroupBox gbArchiveLastTestResult = new GroupBox();
        internal TextBlock txtArchiveSelection = new TextBlock();
        /// <summary>
        /// Archive selection of the signature test. Like the other archive combo boxes it has no
        /// handler, while its save and update buttons share handlers with the other two archive
        /// groups.
        /// </summary>
        internal ComboBox cmbArchive = new ComboBox();
        internal Button btnSave = new Button();
        internal Label lblValveYaxisMin = new Label();
        /// <summary>
        /// Y axis limits of the signature chart. They reuse the step response chart's
        /// LostKeyboardFocus handlers.
        /// </summary>
        internal TextBox txtValveYaxisMin = new TextBox();
        internal Label lblValveYaxisMax = new Label();
        internal TextBox txtValveYaxisMax = new TextBox();
        internal GroupBox gridValveSignatureGraph = new GroupBox();
        private Button btnValveSignatureGraphSave = new Button();
        private Button btnValveSignatureGraphPrint = new Button();
        private Button btnValveSignatureGraphLoad = new Button();
        /// <summary>
        /// Eight legend check boxes in two sets of four, one set per direction, matching the eight
        /// series further down. A single loop in ConnectLayout wires them all.
        /// </summary>
        internal CheckBox legendchkboxUniversalInputopenvalve = new CheckBox();
        private CheckBox chkPressureOutPut1Open = new CheckBox();
        internal CheckBox chkPressureOutPut2Open = new CheckBox();
        private CheckBox chkSupplyPressOpen = new CheckBox();
        internal CheckBox legendchkboxUniversalInputclosevalve = new CheckBox();
        private CheckBox chkPressureOutPut1Close = new CheckBox();
        internal CheckBox chkPressureOutPut2Close = new CheckBox();
        internal CheckBox chkSupplyPressClose = new CheckBox();
        /// <summary>
        /// The signature chart repeats the step response layout: one numeric X axis and two numeric
        /// Y axes, so pressure and the other signals can use separate vertical ranges.
        /// </summary>
        internal Charts.NumericXAxis primaryAxis = new Charts.NumericXAxis();
        internal Charts.NumericYAxis secondaryAxis = new Charts.NumericYAxis();
        internal Charts.NumericYAxis numericalPressureYAxis = new Charts.NumericYAxis();
        /// <summary>
        /// Each signal has a separate open series and close series, so the two directions stay as
        /// distinct lines in the same chart.
        /// </summary>
        internal Charts.ScatterLineSeries lnsUniversalInputOpen = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsPressureOutPut1Open = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsPressureOutPut2Open = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsSupplyPressureOpen = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsUniversalInputClose = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsPressureOutPut1Close = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsPressureOutPut2Close = new Charts.ScatterLineSeries();
        internal Charts.ScatterLineSeries lnsSupplyPressureClose = new Charts.ScatterLineSeries();
        internal Charts.Legend ValveSignatureLegend = new Charts.Legend();

        // Automatic test settings
        internal Grid grpAutomaticTestSettings = new Grid();
        internal GroupBox grpOperationMode = new GroupBox();
        internal Label lblActualMode = new Label();
        /// <summary>
        /// Single-acting option of the automatic settings. Its check box has its own handler,
        /// separate from the three manual single-acting handlers.
        /// </summary>
        internal GroupBox AutomaticSingleActingValve = new GroupBox();
        internal CheckBox chkSingleActingValve = new CheckBox();
        /// <summary>
        /// Target mode choice with no handler of its own. Only the set mode button below reacts,
        /// through SetModeButton_Click.
        /// </summary>
        internal ComboBox cmbTargetMode = new ComboBox();
        private Button btnSetMode = new Button();
        internal Label lblAutoPneumatic = new Label();
        internal TextBlock cmbAutoPneumatic = new TextBlock();
        /// <summary>
        /// Message text of the automatic settings, with no handler attached.
        /// </summary>
        internal TextBlock TextMessage = new TextBlock();
        internal GroupBox grpValveSignaturetest = new GroupBox();
        internal Label lblSteps = new Label();
        /// <summary>
        /// Each automatic settings box from steps to air capacity is filtered by the same preview
        /// input handler as the manual boxes.
        /// </summary>
        internal TextBox txtSteps = new TextBox();
        internal GroupBox grpStepresponsetest = new GroupBox();
        internal Label lblStartposition = new Label();
        internal TextBox txtStartposition = new TextBox();
        internal Label lblAutoAtartpositionUnit = new Label();
        internal Label lblEndposition = new Label();
        internal TextBox txtEndposition = new TextBox();
        internal Label lblAutoEndpositionUnit = new Label();
        internal Label lblTimeinterval = new Label();
        internal TextBox txtTimeinterval = new TextBox();
        internal Label lblAutotimeIntervalUnit = new Label();
        internal GroupBox grpValveseattest = new GroupBox();
        internal Label lblAcceptableMin = new Label();
        internal TextBox txtAcceptableMin = new TextBox();
        internal Label lblAcceptableMax = new Label();
        internal TextBox txtAcceptableMax = new TextBox();
        /// <summary>
        /// Universal input limits for automatic mode, paired with the check box below in the same
        /// way as the manual valve seat group.
        /// </summary>
        internal GroupBox grpAcceptableUniveralinputAutomatic = new GroupBox();
        internal Label lblAcceptableUniversalMin = new Label();
        internal TextBox txtAcceptableUniversalMin = new TextBox();
        internal Label lblAcceptableUniversalMax = new Label();
        internal TextBox txtAcceptableUniversalMax = new TextBox();
        internal CheckBox chkUniversalInput = new CheckBox();
        internal GroupBox grpSpeedovertest = new GroupBox();
        internal Label lblAircapacity = new Label();
        internal TextBox txtAircapacity = new TextBox();
        internal Label lblAutoAircapacityUnit = new Label();
        /// <summary>
        /// The automatic defaults button shares its handler with four manual default buttons. The
        /// save and start buttons each have their own handler.
        /// </summary>
        internal Button btnAutoDefault = new Button();
        internal Button btnAutoSavesetting = new Button();
        internal Button btnAutoStarttest = new Button();

        // Test summary and report
        internal GroupBox grpTestsummary = new GroupBox();
        /// <summary>
        /// For each of the five tests the summary holds a name label, a result label and an image.
        /// ConnectLayout wires none of them.
        /// </summary>
        internal Label lblValveSignature = new Label();
        internal Label LblValveSignatureResult = new Label();
        internal Image ValveSignatureTestImage = new Image();
        internal Label StepResponseTest = new Label();
        internal Label LblStepResponseTestResult = new Label();
        internal Image StepResponseTestImage = new Image();
        internal Label SpeedOverPositionTest = new Label();
        internal Label LblSpeedOverPositionTestResult = new Label();
        internal Image SpeedOverPositionTestImage = new Image();
        internal Label LeakageTest = new Label();
        internal Label LblLeakageTestResult = new Label();
        internal Image LeakageTestImage = new Image();
        internal Label ValveSeatTest = new Label();
        internal Label LblValveSeatTestResult = new Label();
        internal Image ValveSeatTestImage = new Image();
        internal Label ReportPath = new Label();
        /// <summary>
        /// Report path text box, filled in by whatever Browse_Click does. The print button beside
        /// it has its own handler.
        /// </summary>
        internal TextBox SelectReportPath = new TextBox();
        internal Button Browse = new Button();
        internal Button PrintReport = new Button();
        /// <summary>
        /// Data grid of the summary section, with no handler attached in ConnectLayout.
        /// </summary>
        internal DataPresenter.XamDataGrid xamDataGrid = new DataPresenter.XamDataGrid();

        // Navigation
        internal StackPanel stkpanelNavigatebuttons = new StackPanel();
        /// <summary>
        /// Back, next and home buttons, each with its own click handler.
        /// </summary>
        internal Button btnBack = new Button();
        internal Button btnNext = new Button();
        internal Button btnHome = new Button();

        // Progress information
        internal GroupBox gbProgressInformation = new GroupBox();
        /// <summary>
        /// Close and abort in the progress panel go to OnClose and OnAbort, which are separate from
        /// the per-test stop handler.
        /// </summary>
        internal Button btnClose = new Button();
        internal Button btnAbort = new Button();
        internal GroupBox grpProgressbar = new GroupBox();
        internal Label Indicator = new Label();
        internal Label IndicatorValue = new Label();
        /// <summary>
        /// Two progress bars, plus a percentage text that sits beside the read bar. No handler is
        /// attached to any of them.
        /// </summary>
        internal ProgressBar BusyIndicator = new ProgressBar();
        internal ProgressBar ReadProgressBar = new ProgressBar();
        internal TextBlock ReadProgressBarPercentage = new TextBlock();

        // Stop buttons of the running tests
        internal Button btnTestAbort = new Button();
        /// <summary>
        /// Seven stop and abort buttons, all sent to StopManualTest. That handler does the same
        /// work for each button unless it checks the sender.
        /// </summary>
        internal Button btnStop = new Button();
        internal Button btnValveSeatTestStop = new Button();
        internal Button btnValveStopSignatureTestStop = new Button();
        internal Button btnStepResponseTestStop = new Button();
        internal Button btnSpeedOverPositionTestStop = new Button();
        internal Button btnLeakageTestStop = new Button();

        #endregion Screen elements

        /// <summary>
        /// Connects the screen elements to their event handlers.
        /// </summary>
        private void ConnectLayout()
        {
            // Set first, so the self reference already holds this instance by the time any handler
            // attached below can run. Each += adds a further subscription, so a second call of
            // ConnectLayout would make every handler run twice per event.
            EDP300UIP = this;

            // Test mode
            radioManual.Checked += radioAuto_Checked;
            // The manual radio button on the line above uses the same Checked handler. That
            // handler has to read which of the two is checked to know the chosen mode.
            radioAuto.Checked += radioAuto_Checked;

            // Manual step response test
            txtManualStartposition.PreviewTextInput += PreviewTextInputHandler;
            // Eighteen text boxes, nine manual and nine automatic, send PreviewTextInput to one
            // handler. That event fires before the text is inserted, so marking it handled there
            // keeps the input out of the box.
            txtManualEndposition.PreviewTextInput += PreviewTextInputHandler;
            txtManualTimeinterval.PreviewTextInput += PreviewTextInputHandler;
            chkManualStepResponseSingleActingValve.Checked += chkManualStepResponseSingleActingValve_Checked;
            // Unchecked goes to the same handler as Checked, so clearing the box also runs it.
            chkManualStepResponseSingleActingValve.Unchecked += chkManualStepResponseSingleActingValve_Checked;
            // Five default buttons, four manual and the automatic one, use the handler named for
            // automatic defaults. It has to pick which settings to reset from the sender.
            btnStepDefault.Click += AutoDefaulttestsettingsButton_Click;
            // Five manual start buttons, from step response, speed, leakage, valve seat and
            // signature, share this handler, so the sender decides which test starts.
            btnStepStart.Click += StartManualTestButton_Click;
            // Three archive lists share the double click handler, and their update and save
            // buttons likewise share one handler each.
            lstManualStepResponseArchive.MouseDoubleClick += OnMouseDoubleClick;
            btnManualStepResponseUpdateList.Click += OnUpdateListClick;
            btnManualStepResponseSave.Click += OnArchiveSaveClick;
            // The step response and signature limit boxes share these two handlers, so each
            // handler acts on whichever box lost focus.
            txtYaxisMin.LostKeyboardFocus += txtYaxisMin_LostKeyboardFocus;
            txtYaxisMax.LostKeyboardFocus += txtYaxisMax_LostKeyboardFocus;
            // Save, print and load of all three graph groups are wired to the same three handlers.
            btnStepResponseGraphSave.Click += OnSaveClick;
            btnStepResponseGraphPrint.Click += OnPrintClick;
            btnStepResponseGraphLoad.Click += OnLoadClick;
            // The array literal is typed as CheckBox[] because every element is a CheckBox. The
            // loop attaches both legend handlers to each of the eight boxes.
            foreach (CheckBox legendCheckBox in new[] { legendchkboxUniversalInput, chkPressureOutput1, chkPressureOutput2, chkSupplyPressure, chkPosition, chkSetpoint, chkDeviation, chkDifferentialPressure })
            {
                legendCheckBox.Checked += OnLegendChecked;
                legendCheckBox.Unchecked += OnLegendUnChecked;
            }

            // Manual speed over position test
            txtManualSpeedOverAirCapacity.PreviewTextInput += PreviewTextInputHandler;
            // The speed test wires no LostKeyboardFocus handler and no legend boxes, unlike the
            // step response and signature groups.
            btnSpeedDefault.Click += AutoDefaulttestsettingsButton_Click;
            btnSpeedStartTest.Click += StartManualTestButton_Click;
            lstManualSpeedOverPositionArchive.MouseDoubleClick += OnMouseDoubleClick;
            btnManualSpeedoverpositionUpdateList.Click += OnUpdateListClick;
            btnManualSpeedoverpositionSave.Click += OnArchiveSaveClick;
            btnSpeedOverGraphSave.Click += OnSaveClick;
            btnSpeedOverGraphPrint.Click += OnPrintClick;
            btnSpeedOverGraphLoad.Click += OnLoadClick;

            // Manual leakage test
            chkManualleakageSingleActingValve.Checked += chkManualLeakageSingleActingValve_Checked;
            // Unchecked reuses the Checked handler, as for the other single-acting boxes.
            chkManualleakageSingleActingValve.Unchecked += chkManualLeakageSingleActingValve_Checked;
            btnStart.Click += StartManualTestButton_Click;
            // The two leakage trend boxes join the shared legend handlers without a loop.
            leakageTestPressureOutput1open.Checked += OnLegendChecked;
            leakageTestPressureOutput1open.Unchecked += OnLegendUnChecked;
            leakageTestPressureOutput2open.Checked += OnLegendChecked;
            leakageTestPressureOutput2open.Unchecked += OnLegendUnChecked;

            // Manual valve seat test
            txtManualAcceptableMin.PreviewTextInput += PreviewTextInputHandler;
            txtManualAcceptableMax.PreviewTextInput += PreviewTextInputHandler;
            txtManualAcceptableUniversalMin.PreviewTextInput += PreviewTextInputHandler;
            txtManualAcceptableUniversalMax.PreviewTextInput += PreviewTextInputHandler;
            // The start button and the default button of the valve seat group go to the shared
            // start and defaults handlers.
            btnValveSeatTestStart.Click += StartManualTestButton_Click;
            btnValveSeatTestDefault.Click += AutoDefaulttestsettingsButton_Click;

            // Manual valve signature test
            txtManualSteps.PreviewTextInput += PreviewTextInputHandler;
            chkManualValveSignatureSingleActingValve.Checked += chkManualValveSignatureSingleActingValve_Checked;
            chkManualValveSignatureSingleActingValve.Unchecked += chkManualValveSignatureSingleActingValve_Checked;
            btnValveDefault.Click += AutoDefaulttestsettingsButton_Click;
            btnValveStartTest.Click += StartManualTestButton_Click;
            lstValveSignatureArchive.MouseDoubleClick += OnMouseDoubleClick;
            btnUpdateList.Click += OnUpdateListClick;
            btnSave.Click += OnArchiveSaveClick;
            // Same limit handlers as the step response chart, so the handlers must find the chart
            // from the sender.
            txtValveYaxisMin.LostKeyboardFocus += txtYaxisMin_LostKeyboardFocus;
            txtValveYaxisMax.LostKeyboardFocus += txtYaxisMax_LostKeyboardFocus;
            btnValveSignatureGraphSave.Click += OnSaveClick;
            btnValveSignatureGraphPrint.Click += OnPrintClick;
            btnValveSignatureGraphLoad.Click += OnLoadClick;
            // Second legend loop, wiring the eight open and close check boxes of the signature
            // chart.
            foreach (CheckBox legendCheckBox in new[] { legendchkboxUniversalInputopenvalve, chkPressureOutPut1Open, chkPressureOutPut2Open, chkSupplyPressOpen, legendchkboxUniversalInputclosevalve, chkPressureOutPut1Close, chkPressureOutPut2Close, chkSupplyPressClose })
            {
                legendCheckBox.Checked += OnLegendChecked;
                legendCheckBox.Unchecked += OnLegendUnChecked;
            }

            // Automatic test settings
            chkSingleActingValve.Checked += chkSingleActingValve_Checked;
            // The automatic single-acting box, like the manual ones, sends both state changes to
            // one handler.
            chkSingleActingValve.Unchecked += chkSingleActingValve_Checked;
            // Only the set mode button is wired, so picking a target mode alone raises nothing
            // here.
            btnSetMode.Click += SetModeButton_Click;
            txtSteps.PreviewTextInput += PreviewTextInputHandler;
            txtStartposition.PreviewTextInput += PreviewTextInputHandler;
            txtEndposition.PreviewTextInput += PreviewTextInputHandler;
            txtTimeinterval.PreviewTextInput += PreviewTextInputHandler;
            txtAcceptableMin.PreviewTextInput += PreviewTextInputHandler;
            txtAcceptableMax.PreviewTextInput += PreviewTextInputHandler;
            txtAcceptableUniversalMin.PreviewTextInput += PreviewTextInputHandler;
            txtAcceptableUniversalMax.PreviewTextInput += PreviewTextInputHandler;
            txtAircapacity.PreviewTextInput += PreviewTextInputHandler;
            btnAutoDefault.Click += AutoDefaulttestsettingsButton_Click;
            // Saving and starting the automatic tests each have a dedicated handler, while the
            // defaults button is shared.
            btnAutoSavesetting.Click += AutoSaveSettingButton_Click;
            btnAutoStarttest.Click += StartAutomaticButton_Click;

            // Report
            Browse.Click += Browse_Click;
            PrintReport.Click += PrintReport_Click;

            // Navigation
            btnBack.Click += btnBack_Click;
            btnNext.Click += btnNext_Click;
            btnHome.Click += btnHome_Click;

            // Progress information
            btnClose.Click += OnClose;
            btnAbort.Click += OnAbort;

            // Stop buttons
            btnTestAbort.Click += StopManualTest;
            // Every stop button, from the general abort through the five per-test ones, shares
            // StopManualTest.
            btnStop.Click += StopManualTest;
            btnValveSeatTestStop.Click += StopManualTest;
            btnValveStopSignatureTestStop.Click += StopManualTest;
            btnStepResponseTestStop.Click += StopManualTest;
            btnSpeedOverPositionTestStop.Click += StopManualTest;
            btnLeakageTestStop.Click += StopManualTest;
        }
    }
}
