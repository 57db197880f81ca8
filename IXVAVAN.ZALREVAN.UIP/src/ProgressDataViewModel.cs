/*
 * Holds the state of an automatic run of five valve tests and drives them on a BackgroundWorker.
 * The constructor builds one TestItem per test from the controller's result and progress data
 * items; the selected items are then run one after another by the worker, in a fixed order. Every
 * test writes its outcome through the shared TestResultDataItem property and through the item's
 * own progress data item, and updates the item's 0 to 100 Value as it goes. SetAbort sets
 * IsAborted, which each polling loop and each step boundary checks. When the worker finishes, the
 * completion handler turns Abort off and Close on.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;
using SOLRELIO.UI;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.FDI;
using SOLRELIO.Controls;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// The run flow starts with the constructor, which builds the list, then InitializeTest.
    /// SetAbort, StopProgress or Dispose may follow while it runs.
    /// </summary>
    public class ProgressDataViewModel : BaseViewModel
    {
        #region Fields & Predicates

        /// <summary>
        /// Holds the five TestItems built in the constructor, in the order they were added. Tests
        /// are looked up by Name, not by position.
        /// </summary>
        private List<TestItem> _ProgressDataCollection;

        #endregion

        #region Properties

        public List<TestItem> ProgressDataCollection
        {
            get
            {
                return _ProgressDataCollection;
            }
            set
            {
                _ProgressDataCollection = value;
                // The notification uses the literal property name, so renaming the property means
                // updating this string too.
                OnPropertyChanged("ProgressDataCollection");
            }
        }

        /// <summary>
        /// Stays null until InitializeTest creates it. StopProgress and Dispose set it back to null
        /// after unhooking and disposing it.
        /// </summary>
        private BackgroundWorker _BackgroundWorker = null;

        /// <summary>
        /// Starts false and becomes true only in the worker's completion handler, so Close is
        /// offered only after the run ends.
        /// </summary>
        public bool IsCloseEnable
        {
            get
            {
                return _IsCloseEnable;
            }
            set
            {
                _IsCloseEnable = value;
                OnPropertyChanged("IsCloseEnable");
            }
        }

        /// <summary>
        /// Starts true and becomes false in the completion handler once the test sequence returns.
        /// </summary>
        public bool IsAbortEnable
        {
            get
            {
                return _IsAbortEnable;
            }
            set
            {
                _IsAbortEnable = value;
                OnPropertyChanged("IsAbortEnable");
            }
        }

        /// <summary>
        /// These are the backing fields for the two flags above. Abort starts enabled and Close
        /// starts disabled.
        /// </summary>
        bool _IsCloseEnable = false;
        bool _IsAbortEnable = (bool)true;

        #endregion

        #region Construction & Initialization

        /// <summary>
        /// To initialize ProgressDataViewModel class
        /// </summary>
        /// <param name="controller">Widget Controller</param>
        /// <param name="container">IDPIContainer</param>
        public ProgressDataViewModel(IWidgetController controller, IDPIContainer container)
        {
            // Both flags are cleared here, so a fresh view model starts neither aborted nor
            // stopped.
            IsProgressStopped = IsAborted = false;

            // Controller must be assigned before the AddItem calls below, because AddItem reads
            // its resource provider and bindable items.
            Controller = controller;
            Container = container;

            // The first argument of each AddItem call becomes the item's Name.
            // OnAutomaticExecutionWork later searches for these exact strings, "LekageTest"
            // included.
            _ProgressDataCollection = new List<TestItem>();

            _ProgressDataCollection.Add(AddItem("ValveSignatureTest", "res_ValveSignatureTest", "ValveSignatureResult", "ValveSignatureProgress"));
            _ProgressDataCollection.Add(AddItem("StepResponseTest", "res_StepResponseTest", "StepResponseTestResult", "StepResponseTestProgress"));
            _ProgressDataCollection.Add(AddItem("SpeedOverPositionTest", "res_SpeedOverPositionTest", "SpeedOverPositionTestResult", "SpeedOverPositionTestProgress"));
            _ProgressDataCollection.Add(AddItem("LekageTest", "res_LeakageTest", "LeakageTestResult", "LeakageTestProgress"));
            _ProgressDataCollection.Add(AddItem("ValveSeatTest", "res_ValveSeatTest", "ValveSeatTestResult", "ValveSeatTestProgress"));

            // This is resolved after the list is built. It does not affect how the items are
            // initialised.
            FDIApplication = container.Resolve<IFDIApplication>();
        }

        /// <summary>
        /// To create Progress Status items
        /// </summary>
        /// <param name="testName">Name of method</param>
        /// <param name="resName">Name of resource file</param>
        /// <param name="itemName">Name of dataitem which holds pass/fail status</param>
        /// <param name="progressItemName">Name of dataitem which holds progress status</param>
        /// <returns>An instance of TestItem class</returns>
        TestItem AddItem(string testName, string resName, string itemName, string progressItemName)
        {
            // Builds one item from four names. The label comes from resources, and the result and
            // progress data items are taken from the controller when present. The stored result
            // decides both the starting progress state and whether the test is preselected.
            TestItem _testItem = new TestItem();
            _testItem.Name = testName;
            // The resource key is used as given; the label is whatever the provider returns for
            // it.
            _testItem.Label = Controller.ResourceProvider.GetString(resName);

            // -1 stands for "no result read". It stays -1 when the result item is missing, is not
            // an EnumDataItem, or has a null value.
            int _result = -1;

            // The key is built by concatenating empty strings around itemName, so it equals
            // itemName.
            if (Controller.BindableItemCollection.Contains(itemName))
            {
                EnumDataItem enumDataItem = Controller.BindableItemCollection["" + itemName + ""] as EnumDataItem;
                if (enumDataItem != null && enumDataItem.Value != null)
                {
                    // This unboxing cast requires the value to be a boxed int. The result data
                    // item is attached only on this path, so the item's TestResultDataItem stays
                    // unset otherwise.
                    _result = (int)enumDataItem.Value;
                    _testItem.TestResultDataItem = enumDataItem;
                }
            }

            // The progress data item is attached whenever it exists, even if the result item was
            // not found.
            if (Controller.BindableItemCollection.Contains(progressItemName))
            {
                EnumDataItem enumDataItem = Controller.BindableItemCollection["" + progressItemName + ""] as EnumDataItem;
                if (enumDataItem != null)
                {
                    _testItem.TestProgressDataItem = enumDataItem;

                    // The result decides the initial progress. A stored result of 0 gives progress
                    // 0 ("not started"); any other result, including the -1 default, gives 4.
                    if (_result == 0)
                    {
                        _testItem.TestProgressDataItem.SetValue(0);//Not started
                    }
                    else
                    {
                        _testItem.TestProgressDataItem.SetValue(4);//Aborted
                    }
                }
            }

            _testItem.ProgressInformation = Controller.ResourceProvider.GetString("res_NotStarted");
            // The selection follows the same rule. A result of 0 leaves the test unselected, while
            // -1, 1 or 2 select it. For example, a missing result item gives -1, so the test is
            // selected with progress 4.
            _testItem.IsSeleted = (_result == 0) ? false : true;
            // Value is the 0 to 100 progress bar figure that each test method raises while it
            // runs.
            _testItem.Value = 0;

            return _testItem;
        }

        #endregion

        #region Test Methods

        /// <summary>
        /// Each call clears IsAborted and builds a new worker, so a new run is not blocked by an
        /// earlier abort. The same handlers are removed again in StopProgress and Dispose.
        /// </summary>
        internal void InitializeTest()
        {
            IsAborted = false;
            _BackgroundWorker = new BackgroundWorker();
            _BackgroundWorker.WorkerSupportsCancellation = true;
            _BackgroundWorker.WorkerReportsProgress = true;
            _BackgroundWorker.DoWork += new DoWorkEventHandler(OnAutomaticExecutionWork);
            _BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnAutomaticExecutionWorkCompleted);
            // Starts OnAutomaticExecutionWork on a thread-pool thread and returns at once. The
            // completion handler runs after the work method returns.
            _BackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// To execute the selected tests
        /// </summary>
        /// <param name="sender">Object which raises the event</param>
        /// <param name="e">The event data</param>
        private void OnAutomaticExecutionWork(object sender, DoWorkEventArgs e)
        {
            // Runs the selected tests in a fixed order: signature, step response, speed over
            // position, leakage, then valve seat. Before each later test, the code checks
            // IsAborted and stops the whole sequence if it is set.
            TestItem _testItem = _ProgressDataCollection.Where(PD => PD.Name.Equals("ValveSignatureTest")).FirstOrDefault() as TestItem;
            if (_testItem != null && _testItem.IsSeleted && !IsAborted)
            {
                // The tests run strictly one after another on the worker thread, so their polling
                // loops leave the window free for Abort. Only the trend fetch, which fills the
                // chart's collections, is sent to the dispatcher.
                ValveSignatureTest(_testItem);
            }

            // This check between tests makes an abort during one test also skip all the following
            // tests.
            if (IsAborted) return;
            _testItem = _ProgressDataCollection.Where(PD => PD.Name.Equals("StepResponseTest")).FirstOrDefault() as TestItem;
            if (_testItem != null && _testItem.IsSeleted && !IsAborted)
            {
                // Every test after the signature test first waits in CheckForActualMode until the
                // device's ActualMode reads as 1.
                CheckForActualMode();
                StepResponseTest(_testItem);
            }

            if (IsAborted) return;
            _testItem = _ProgressDataCollection.Where(PD => PD.Name.Equals("SpeedOverPositionTest")).FirstOrDefault() as TestItem;
            if (_testItem != null && _testItem.IsSeleted && !IsAborted)
            {
                CheckForActualMode();
                SpeedOverPositionTest(_testItem);
            }

            if (IsAborted) return;
            _testItem = _ProgressDataCollection.Where(PD => PD.Name.Equals("LekageTest")).FirstOrDefault() as TestItem;
            if (_testItem != null && _testItem.IsSeleted && !IsAborted)
            {
                CheckForActualMode();
                StartLeakageTest(_testItem);
            }

            if (IsAborted) return;
            _testItem = _ProgressDataCollection.Where(PD => PD.Name.Equals("ValveSeatTest")).FirstOrDefault() as TestItem;
            if (_testItem != null && _testItem.IsSeleted && !IsAborted)
            {
                CheckForActualMode();
                StartValveSeatTest(_testItem);
            }
        }

        /// <summary>
        /// Blocks the calling worker thread until the ActualMode item's value, converted to a
        /// string, equals "1". The loop has no delay and no abort check, so it returns only when
        /// the device reports 1.
        /// </summary>
        private void CheckForActualMode()
        {
            // Starting at -1 guarantees at least one read, since "-1" never matches "1".
            object _actualModeValue = -1;

            while (!_actualModeValue.ToString().Equals("1"))
            {
                DataItem actualModeDataItem = Controller.GetItem("ActualMode");

                // A missing item or a null value keeps the previous value, so the loop simply
                // reads again.
                if (actualModeDataItem != null && actualModeDataItem.Value != null)
                {
                    _actualModeValue = actualModeDataItem.Value;
                }
            }
        }

        /// <summary>
        /// Valve Signature test
        /// </summary>
        private void ValveSignatureTest(TestItem testItem)
        {
            // The trend control is fetched by name and cast with "as". Its StartTest and GetTrend
            // calls carry the device-side start and the chart data fetch.
            IControl valSigContainerControl = Controller.GetControl("ValveSignatureTrend");
            ValveSignatureTrend _ValveSignatureTrend = valSigContainerControl as ValveSignatureTrend;

            // Progress state 5 marks this item in progress before anything is sent to the device.
            testItem.TestProgressDataItem.SetValue(5); //In Progress

            // TestResultDataItem is shared by all the tests. Each test method points it at its own
            // item's result item before writing any outcome.
            TestResultDataItem = testItem.TestResultDataItem;

            #region Start Test
            ItemCollection _ItemCollection = new ItemCollection();
            ItemValueResultCollection _ItemValueCollection;
            DiagnosticInfoCollection _DiagnosticInfoCollection;
            bool _IsTestCompleted = false;
            bool _IsGetDataCompleted = false;
            double _result = 0;

            // Only if the control's StartTest returns a good status does the method poll the
            // device. Otherwise it falls to the else branch below.
            StatusCode _StatusCode = _ValveSignatureTrend.StartTest(testItem);

            if (StatusCode.IsGood(_StatusCode))
            {
                _ItemCollection.Add(new Item("ValveDiagnosisProgress"));

                // First phase: repeatedly reads ValveDiagnosisProgress until it reaches 100 or an
                // abort is seen. A read with a bad status is just retried.
                while (!_IsTestCompleted && !IsAborted)
                {
                    _StatusCode = Controller.Device.Read(new OperationContext(), _ItemCollection, out _ItemValueCollection, out _DiagnosticInfoCollection);

                    if (StatusCode.IsGood(_StatusCode))
                    {
                        // If the value does not parse as a number, TryParse sets the result to 0,
                        // so the bar drops to 0 for that read.
                        double.TryParse(_ItemValueCollection["ValveDiagnosisProgress"].Value.ToString(), out _result);
                        // Device progress 0 to 100 is scaled to 0 to 70 on the bar, leaving the
                        // rest for the data phase. For example, 50 becomes 35, and 100 becomes 70.
                        testItem.Value = (_result * 7) / 10;

                        if (_result >= 100)
                        {
                            _IsTestCompleted = true;
                        }
                    }
                }

                // On abort the item is shown fully at 100 with result 3 and progress 1. The method
                // returns without setting IsCompleted.
                if (IsAborted)
                {
                    testItem.Value = 100;
                    TestResultDataItem.SetValue(3);//Aborted
                    testItem.TestProgressDataItem.SetValue(1);//Completed
                    return;
                }

                #region Read progress

                // Second phase uses a new collection so that only ValveDiagnosisState is read.
                _ItemCollection = new ItemCollection();
                _ItemCollection.Add(new Item("ValveDiagnosisState"));

                // Waits for ValveDiagnosisState to read "10", which permits the trend fetch. Any
                // other value except "11" keeps the loop polling.
                while (!_IsGetDataCompleted && !IsAborted)
                {
                    _StatusCode = Controller.Device.Read(new OperationContext(), _ItemCollection, out _ItemValueCollection, out _DiagnosticInfoCollection);

                    if (StatusCode.IsGood(_StatusCode))
                    {
                        if (_ItemValueCollection["ValveDiagnosisState"].Value.ToString().Equals("10"))
                        {
                            _IsGetDataCompleted = true;
                        }
                        else if (_ItemValueCollection["ValveDiagnosisState"].Value.ToString().Equals("11"))
                        {
                            // State "11" leaves _IsGetDataCompleted false and forces a Bad status.
                            // The trend fetch is then skipped, and the ending below records
                            // Failed.
                            _IsGetDataCompleted = false;
                            _StatusCode = StatusCode.Bad;
                            break;
                        }
                    }
                }

                if (IsAborted)
                {
                    testItem.Value = 100;
                    TestResultDataItem.SetValue(3);//Aborted
                    testItem.TestProgressDataItem.SetValue(1);//Completed
                    return;
                }

                #endregion
            }
            else
            {
                // When StartTest fails, result 3 is written here. Because the status is not good
                // and no data phase ran, the common ending below then overwrites it with 2
                // (Failed) and marks the item completed.
                testItem.Value = 100;
                TestResultDataItem.SetValue(3);//Aborted
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }

            #endregion

            #region Get Trend Data

            // The trend is fetched only after state "10" was seen. In every other case the status
            // already set decides the result.
            if (_IsGetDataCompleted)
            {
                // Dispatcher.Invoke runs GetTrend on the UI thread and blocks this worker until it
                // returns. The delegate replaces the captured _StatusCode, so the trend's status
                // decides Passed or Failed.
                Application.Current.Dispatcher.Invoke(new Action(delegate { _StatusCode = _ValveSignatureTrend.GetTrend(testItem); }));
            }

            #endregion

            // Result 1 means Passed and 2 means Failed. Either way progress becomes 1 (completed).
            if (StatusCode.IsGood(_StatusCode))
            {
                TestResultDataItem.SetValue(1);//Passed
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }
            else
            {
                TestResultDataItem.SetValue(2);//Failed
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }

            // Only this path and the leakage and valve seat terminal branches set IsCompleted.
            // Abort returns leave it unchanged.
            testItem.Value = 100;
            testItem.IsCompleted = true;
        }

        /// <summary>
        /// Step Response test
        /// </summary>
        private void StepResponseTest(TestItem testItem)
        {
            // Same two-phase scheme as the signature test, driven through the step response trend
            // control.
            IControl stepResControl = Controller.GetControl("StepResponseTrend");
            StepResponseTrend stepResponseTrend = stepResControl as StepResponseTrend;

            // The shared TestResultDataItem is repointed here, before the progress state is set,
            // so the outcome writes below go to this test's result item.
            TestResultDataItem = testItem.TestResultDataItem;
            testItem.TestProgressDataItem.SetValue(5); //In Progress

            #region Start Test

            ItemCollection _ItemCollection = new ItemCollection();
            ItemValueResultCollection _ItemValueCollection;
            DiagnosticInfoCollection _DiagnosticInfoCollection;
            double _result = 0;

            //Indicates step response test is completed.
            bool _IsTestCompleted = false;

            //Indicates read progress is completed.
            bool _IsGetDataCompleted = false;

            StatusCode _StatusCode = stepResponseTrend.StartTest(testItem);

            if (StatusCode.IsGood(_StatusCode))
            {
                _ItemCollection.Add(new Item("ValveDiagnosisProgress"));

                while (!_IsTestCompleted && !IsAborted)
                {
                    // A bad read is retried without a pause, and the loop ends only at progress
                    // 100 or on abort.
                    _StatusCode = Controller.Device.Read(new OperationContext(), _ItemCollection, out _ItemValueCollection, out _DiagnosticInfoCollection);

                    if (StatusCode.IsGood(_StatusCode))
                    {
                        double.TryParse(_ItemValueCollection["ValveDiagnosisProgress"].Value.ToString(), out _result);
                        testItem.Value = (_result * 7) / 10;

                        if (_result >= 100)
                        {
                            _IsTestCompleted = true;
                        }
                    }
                }

                // On abort during the progress phase the result becomes 3. The method returns
                // before the state phase and the trend fetch.
                if (IsAborted)
                {
                    testItem.Value = 100;
                    TestResultDataItem.SetValue(3);//Aborted
                    testItem.TestProgressDataItem.SetValue(1);//Completed
                    return;
                }

                #region Read progress

                _ItemCollection = new ItemCollection();
                _ItemCollection.Add(new Item("ValveDiagnosisState"));

                while (!_IsGetDataCompleted && !IsAborted)
                {
                    _StatusCode = Controller.Device.Read(new OperationContext(), _ItemCollection, out _ItemValueCollection, out _DiagnosticInfoCollection);

                    if (StatusCode.IsGood(_StatusCode))
                    {
                        // As in the signature test, state "10" ends this wait and state "11" ends
                        // it with a Bad status, which marks the test Failed below.
                        if (_ItemValueCollection["ValveDiagnosisState"].Value.ToString().Equals("10"))
                        {
                            _IsGetDataCompleted = true;
                        }
                        else if (_ItemValueCollection["ValveDiagnosisState"].Value.ToString().Equals("11"))
                        {
                            _IsGetDataCompleted = false;
                            _StatusCode = StatusCode.Bad;
                            break;
                        }
                    }
                }

                if (IsAborted)
                {
                    testItem.Value = 100;
                    TestResultDataItem.SetValue(3);//Aborted
                    testItem.TestProgressDataItem.SetValue(1);//Completed
                    return;
                }

                #endregion
            }
            else
            {
                // Unlike the signature test, a failed StartTest writes Failed (2) directly. The
                // ending below writes 2 again, since the status is not good.
                testItem.Value = 100;
                TestResultDataItem.SetValue(2);//Failed
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }

            #endregion

            #region Get Trend Data

            // This is reached with _IsGetDataCompleted true only after state "10". After state
            // "11" the Bad status skips the fetch.
            if (_IsGetDataCompleted)
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate { _StatusCode = stepResponseTrend.GetTrend(testItem); }));
            }

            #endregion

            // The trend fetch status, or the Bad or failed start status, picks Passed or Failed
            // here.
            if (StatusCode.IsGood(_StatusCode))
            {
                TestResultDataItem.SetValue(1);//Passed
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }
            else
            {
                TestResultDataItem.SetValue(2);//Failed
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }

            testItem.Value = 100;
            testItem.IsCompleted = true;
        }

        /// <summary>
        /// Speed over position test
        /// </summary>
        private void SpeedOverPositionTest(TestItem testItem)
        {
            // Same two-phase scheme again, driven through the speed over position trend control.
            IControl speedOverPostionContainerControl = Controller.GetControl("SpeedOverPositionTrend");
            SpeedOverPositionTrend _SpeedOverPositionTrend = speedOverPostionContainerControl as SpeedOverPositionTrend;

            TestResultDataItem = testItem.TestResultDataItem;
            testItem.TestProgressDataItem.SetValue(5); //In Progress

            #region Start Test

            ItemCollection _ItemCollection = new ItemCollection();
            ItemValueResultCollection _ItemValueCollection;
            DiagnosticInfoCollection _DiagnosticInfoCollection;
            double _result = 0;

            //Indicates speedoverposition test is completed.
            bool _IsTestCompleted = false;

            //Indicates read progress is completed.
            bool _IsGetDataCompleted = false;

            // A failed start goes to the else branch, which writes Failed before the common
            // ending.
            StatusCode _StatusCode = _SpeedOverPositionTrend.StartTest(testItem);

            if (StatusCode.IsGood(_StatusCode))
            {
                _ItemCollection.Add(new Item("ValveDiagnosisProgress"));

                while (!_IsTestCompleted && !IsAborted)
                {
                    _StatusCode = Controller.Device.Read(new OperationContext(), _ItemCollection, out _ItemValueCollection, out _DiagnosticInfoCollection);

                    if (StatusCode.IsGood(_StatusCode))
                    {
                        double.TryParse(_ItemValueCollection["ValveDiagnosisProgress"].Value.ToString(), out _result);
                        testItem.Value = (_result * 7) / 10;

                        if (_result >= 100)
                        {
                            _IsTestCompleted = true;
                        }
                    }
                }

                if (IsAborted)
                {
                    testItem.Value = 100;
                    TestResultDataItem.SetValue(3);//Aborted
                    testItem.TestProgressDataItem.SetValue(1);//Completed
                    return;
                }

                #region Read progress

                _ItemCollection = new ItemCollection();
                _ItemCollection.Add(new Item("ValveDiagnosisState"));

                while (!_IsGetDataCompleted && !IsAborted)
                {
                    _StatusCode = Controller.Device.Read(new OperationContext(), _ItemCollection, out _ItemValueCollection, out _DiagnosticInfoCollection);

                    if (StatusCode.IsGood(_StatusCode))
                    {
                        if (_ItemValueCollection["ValveDiagnosisState"].Value.ToString().Equals("10"))
                        {
                            _IsGetDataCompleted = true;
                        }
                        else if (_ItemValueCollection["ValveDiagnosisState"].Value.ToString().Equals("11"))
                        {
                            _IsGetDataCompleted = false;
                            _StatusCode = StatusCode.Bad;
                            break;
                        }
                    }
                }

                if (IsAborted)
                {
                    testItem.Value = 100;
                    TestResultDataItem.SetValue(3);//Aborted
                    testItem.TestProgressDataItem.SetValue(1);//Completed
                    return;
                }

                #endregion
            }
            else
            {
                // Here too a failed start ends as Failed, with Value set to 100 twice and
                // IsCompleted set by the ending.
                testItem.Value = 100;
                TestResultDataItem.SetValue(2);//Failed
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }

            #endregion

            #region Get Trend Data

            // GetTrend runs on the UI thread through Dispatcher.Invoke, as in the other trend
            // tests.
            if (_IsGetDataCompleted)
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate { _StatusCode = _SpeedOverPositionTrend.GetTrend(testItem); }));
            }

            #endregion

            if (StatusCode.IsGood(_StatusCode))
            {
                TestResultDataItem.SetValue(1);//Passed
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }
            else
            {
                TestResultDataItem.SetValue(2);//Failed
                testItem.TestProgressDataItem.SetValue(1);//Completed
            }

            testItem.Value = 100;
            testItem.IsCompleted = true;
        }

        /// <summary>
        /// Leakage test
        /// </summary>
        public void StartLeakageTest(TestItem testItem)
        {
            // Value moves in fixed steps, 10, 15, 35, 65 and 75, as each device step succeeds. The
            // device reports pass or fail rather than a progress figure.
            testItem.Value = 10;
            TestResultDataItem = testItem.TestResultDataItem;
            testItem.TestProgressDataItem.SetValue(5); //In Progress

            StatusCode statusCode;

            #region Unlock the device

            // Each step below is followed by a check for an error status or an abort. Either one
            // makes the test stop at that point through HandleStatusCode and log an error.
            statusCode = statusCode = UnLock();

            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                // The message includes the status message and the numeric status code cast to
                // uint.
                string strerrormsg = "Failed to unlock device. \nError message = " + statusCode.Message + ". \nError code = " + (uint)statusCode.Code + ".";
                HandleStatusCode(strerrormsg, testItem, true);
                SOLRELIO.Log.Error("Leakage test :: Error occured while unlocking device");
                return;
            }

            #endregion

            #region Set Leakage test mode with coordinator user mode

            //Update 15% in progress
            testItem.Value = 15;

            // This puts the device in diagnosis mode 1 before the user mode write. The valve seat
            // test writes 6 to the same item.
            statusCode = Controller.Device.Write("ValveDiagnosisMode", (int)1);

            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, true);
                SOLRELIO.Log.Error("Leakage test :: Error occured while writing Vavle Diagnosis Mode");
                return;
            }

            //Update 35% in progress
            testItem.Value = 35;

            // UserMode 19 is written by both the leakage and the valve seat tests.
            statusCode = Controller.Device.Write("UserMode", (int)19);

            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, true);
                SOLRELIO.Log.Error("Leakage test :: Error occured while Coordinator User Mode");
                return;
            }

            #endregion

            #region Start Leakage test

            // Result 5 is one of the two values that SetAbort turns into 3. An abort from now on
            // therefore shows this test as Aborted.
            TestResultDataItem.SetValue(5);//Execution ongoing
            //Update 65% in progress
            testItem.Value = 65;

            #endregion

            #region Lock device

            // The device is locked again before polling. This failure path passes false to
            // HandleStatusCode, while the earlier steps pass true.
            statusCode = Lock();

            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, false);
                SOLRELIO.Log.Error("Leakage test :: Error occured while locking device");
                return;
            }

            #endregion

            #region Read progress

            ItemCollection _ItemCollection = new ItemCollection();
            testItem.Value = 75;//Update 75% in progress
            ItemValueResultCollection _ItemValueCollection;
            DiagnosticInfoCollection _DiagnosticInfoCollection;
            bool IsTestCompleted = false;

            // The result item is added first, so index 0 in the read values below is
            // LeakageTestResult.
            _ItemCollection.Add(new Item("LeakageTestResult"));
            _ItemCollection.Add(new Item("ValveDiagnosisProgress"));

            // Polls until the device reports a final result or an abort is seen. On abort the loop
            // exits without writing a result here, leaving whatever SetAbort wrote.
            while (!IsTestCompleted && !IsAborted)
            {
                statusCode = Controller.Device.Read(new OperationContext(), _ItemCollection, out _ItemValueCollection, out _DiagnosticInfoCollection);

                if (StatusCode.IsGood(statusCode))
                {
                    // A result of "1" is recorded as Failed, with the bar left at 80 rather than
                    // 100.
                    if (_ItemValueCollection[0].Value.ToString().Equals("1"))
                    {
                        testItem.Value = 80;
                        TestResultDataItem.SetValue(2);//Failed
                        testItem.TestProgressDataItem.SetValue(1);//Completed
                        testItem.IsCompleted = IsTestCompleted = true;
                        return;
                    }

                    // A result of "4" is recorded as Passed, with the bar at 100.
                    if (_ItemValueCollection[0].Value.ToString().Equals("4"))
                    {
                        testItem.Value = 100;
                        TestResultDataItem.SetValue(1);//Passed
                        testItem.TestProgressDataItem.SetValue(1);//Completed
                        testItem.IsCompleted = IsTestCompleted = true;
                        return;
                    }

                    // A result of "5" is recorded as Failed. Any other value keeps the loop
                    // polling.
                    if (_ItemValueCollection[0].Value.ToString().Equals("5"))
                    {
                        testItem.Value = 100;
                        TestResultDataItem.SetValue(2);//Failed
                        testItem.TestProgressDataItem.SetValue(1);//Completed
                        testItem.IsCompleted = IsTestCompleted = true;
                        return;
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Follows the leakage test's unlock, mode writes, lock and poll sequence, using diagnosis
        /// mode 6 and its own result codes. Value goes 10, 20, 30, 40, 60, 70 through the setup
        /// steps.
        /// </summary>
        public void StartValveSeatTest(TestItem testItem)
        {
            testItem.Value = 10;
            TestResultDataItem = testItem.TestResultDataItem;
            testItem.TestProgressDataItem.SetValue(5); //In Progress

            // An unlock error or an abort stops the test here, with a message built from the
            // status.
            StatusCode statusCode = UnLock();

            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                string strerrormsg = "Failed to unlock device. \nError message = " + statusCode.Message + ". \nError code = " + (uint)statusCode.Code + ".";
                HandleStatusCode(strerrormsg, testItem, true);
                SOLRELIO.Log.Error("Valve seat test :: Error occured while unlocking device");
                return;
            }

            #region Set Valve Seat test mode with coordinator user mode

            //Update 20% in progress
            testItem.Value = 20;

            // Diagnosis mode 6 selects this test, where the leakage test writes 1.
            statusCode = Controller.Device.Write("ValveDiagnosisMode", (int)6);

            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                // The message and the status code are both passed to the HandleStatusCode overload
                // that takes a string, a status and the item.
                string strmessage = "Failed to write " + "ValveDiagnosis_offlineDiagnosisMode" + " parameter. " + "\n" + "Error message = " + statusCode.Message + ". \nError code = " + (uint)statusCode.Code + ".";
                HandleStatusCode(strmessage, statusCode, testItem, true);
                SOLRELIO.Log.Error("Valve seat test :: Error occured while writing Valve Diagnosis Mode");
                return;
            }

            //Update 30% in progress
            testItem.Value = 30;

            // An error or abort after this write uses the same message-plus-status handling as the
            // mode write.
            statusCode = Controller.Device.Write("UserMode", (int)19);

            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                string strmessage = "Failed to write " + "Coordinator_userMode" + " parameter. " + "\n" + "Error message = " + statusCode.Message + ". \nError code = " + (uint)statusCode.Code + ".";
                HandleStatusCode(strmessage, statusCode, testItem, true);
                SOLRELIO.Log.Error("Valve seat test :: Error occured while writing Cordinator User Mode");
                return;
            }

            #endregion

            #region Start Valve seat test

            // Result 5 marks execution as ongoing, so SetAbort will turn it into 3 if an abort
            // arrives.
            TestResultDataItem.SetValue(5);//Execution ongoing

            //Update 40% in progress
            testItem.Value = 40;

            #endregion

            #region Lock device

            // A lock failure goes to HandleStatusCode with false, as in the leakage test.
            statusCode = Lock();

            if (StatusCode.IsError(statusCode) || IsAborted)
            {
                HandleStatusCode(statusCode, testItem, false);
                SOLRELIO.Log.Error("Valve seat test :: Error occured while locking device");
                return;
            }

            #endregion

            #region Read progress

            //Update 60% in progress
            testItem.Value = 60;
            bool _IsTestCompleted = false;
            ItemCollection _ItemCollection = new ItemCollection();

            //Update 70% in progress
            testItem.Value = 70;

            // ValveSeatTestResult is added first, so index 0 below refers to it.
            _ItemCollection.Add(new Item("ValveSeatTestResult"));
            _ItemCollection.Add(new Item("ValveDiagnosisProgress"));

            // Each pass declares new out variables and reads both items. Only a good read with a
            // final result ends the loop.
            while (!_IsTestCompleted && !IsAborted)
            {
                ItemValueResultCollection _ItemValueCollection;
                DiagnosticInfoCollection _DiagnosticInfoCollection;

                statusCode = Controller.Device.Read(new OperationContext(), _ItemCollection, out _ItemValueCollection, out _DiagnosticInfoCollection);

                if (StatusCode.IsGood(statusCode))
                {
                    // A result of "1" is recorded as Failed.
                    if (_ItemValueCollection[0].Value.ToString().Equals("1"))
                    {
                        testItem.Value = 100;
                        TestResultDataItem.SetValue(2);//Failed
                        testItem.TestProgressDataItem.SetValue(1);//Completed
                        testItem.IsCompleted = _IsTestCompleted = true;
                        return;
                    }

                    // A result of "2" is recorded as Passed.
                    if (_ItemValueCollection[0].Value.ToString().Equals("2"))
                    {
                        testItem.Value = 100;
                        TestResultDataItem.SetValue(1);//Passed
                        testItem.TestProgressDataItem.SetValue(1);//Completed
                        testItem.IsCompleted = _IsTestCompleted = true;
                        return;
                    }

                    // A result of "3" is recorded as Failed. Any other value, for example 0 or 5,
                    // keeps the loop polling.
                    if (_ItemValueCollection[0].Value.ToString().Equals("3"))
                    {
                        testItem.Value = 100;
                        TestResultDataItem.SetValue(2);//Failed
                        testItem.TestProgressDataItem.SetValue(1);//Completed
                        testItem.IsCompleted = _IsTestCompleted = true;
                        return;
                    }
                }
            }

            #endregion
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised after OnAutomaticExecutionWork returns, whether the sequence finished, stopped on
        /// abort, or threw. The event args are not examined.
        /// </summary>
        private void OnAutomaticExecutionWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Disabling Abort and enabling Close here lets the window be closed only after the
            // worker has returned.
            IsAbortEnable = (bool)false;
            IsCloseEnable = true;
        }

        #endregion

        #region Stop Threads & Dispose

        /// <summary>
        /// To stop background worker
        /// </summary>
        public void StopProgress()
        {
            // IsProgressStopped is set even when no worker exists.
            IsProgressStopped = true;

            if (_BackgroundWorker != null)
            {
                if (_BackgroundWorker.IsBusy)
                {
                    // CancelAsync only sets the worker's cancellation flag. The test loops watch
                    // IsAborted, so SetAbort is what actually halts them.
                    _BackgroundWorker.CancelAsync();
                }

                // Removing the handlers with new delegate instances works because delegate
                // equality compares the target and the method.
                _BackgroundWorker.DoWork -= new DoWorkEventHandler(OnAutomaticExecutionWork);
                _BackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(OnAutomaticExecutionWorkCompleted);
                _BackgroundWorker.Dispose();
                _BackgroundWorker = null;
            }
        }

        /// <summary>
        /// To set tests as aborted
        /// </summary>
        internal void SetAbort()
        {
            // Setting IsAborted first makes every polling loop and every step check in the running
            // test see the abort.
            IsAborted = true;

            foreach (TestItem _TestItem in _ProgressDataCollection)
            {
                // object.Equals matches only boxed values equal to int 4 or 5. Result 5, written
                // while the leakage or valve seat test runs, therefore becomes 3 (Aborted).
                if (Equals(_TestItem.TestResultDataItem.Value, 4) || Equals(_TestItem.TestResultDataItem.Value, 5))
                {
                    _TestItem.TestResultDataItem.SetValue(3);
                }
            }
        }


        /// <summary>
        /// To release the instances of the class
        /// </summary>
        /// <param name="isDisposable">To ensure thee class instances</param>
        protected override void Dispose(bool isDisposable)
        {
            // Only a call with true releases the worker and the list. The base class is called in
            // both cases.
            if (isDisposable)
            {
                // Does the same worker teardown as StopProgress, but does not set
                // IsProgressStopped.
                if (_BackgroundWorker != null)
                {
                    if (_BackgroundWorker.IsBusy)
                    {
                        _BackgroundWorker.CancelAsync();
                    }
                    _BackgroundWorker.DoWork -= new DoWorkEventHandler(OnAutomaticExecutionWork);
                    _BackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(OnAutomaticExecutionWorkCompleted);
                    _BackgroundWorker.Dispose();
                    _BackgroundWorker = null;
                }

                // Clears the list and sets the field to null, so ProgressDataCollection returns
                // null after disposal.
                if (_ProgressDataCollection != null)
                {
                    _ProgressDataCollection.Clear();
                    _ProgressDataCollection = null;
                }
            }
            // The base class's own disposal runs last, after this class's resources are released.
            base.Dispose(isDisposable);
        }
        #endregion
    }
}
