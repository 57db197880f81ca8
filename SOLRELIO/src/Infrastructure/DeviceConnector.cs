/*
 * Connects one or more devices on a BackgroundWorker and reports progress and completion to
 * subscribers through two events. ConnectDevice packs the server URL and connection strings into
 * an argument dictionary and starts the worker. DoWork creates a connector for each string,
 * initializes them all, then connects each in turn and collects the resulting data sources. The
 * completion handler sets up each collected device, or disconnects them when a stop was requested.
 * IsStopConnection is the shared stop flag: ConnectDevice clears it, StopDeviceConnection sets it,
 * and both the worker and the completion handler read it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;

using SOLRELIO.Network;
using System.Diagnostics;
using SOLRELIO.Common;
using SOLRELIO.Connection;

namespace SOLRELIO.Infrastructure
{
    public class DeviceConnector
    {
        protected SOLRELIO.Connection.IConnectionService _ConnectionService;
        private SOLRELIO.UI.IDPIContainer _Container = null;
        private SOLRELIO.Localization.IResourceProvider _ResourceProvider = null;
        /// <summary>
        /// Replaced on every ConnectDevice call and starts null, so StopDeviceConnection needs
        /// ConnectDevice to have run at least once.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _ConnectionBackgroundWorker = null;

        /// <summary>
        /// Both services are resolved once here and used later from the worker thread and from the
        /// completion handler.
        /// </summary>
        public DeviceConnector(SOLRELIO.UI.IDPIContainer container)
        {
            _Container = container;
            _ConnectionService = _Container.Resolve<SOLRELIO.Connection.IConnectionService>();
            _ResourceProvider = _Container.Resolve<SOLRELIO.Localization.IResourceProvider>();
        }

        /// <summary>
        /// This event is raised by the device connector to inform the app of the progress of connection
        /// this event is meant to allow the object that can't provide it, to give some information feedback to the user
        /// </summary>
        public event SOLRELIO.Connection.DeviceConnectionDelegate ConnectionInProgress
        {
            add
            {
                _ConnectionInProgress += value;
            }
            remove
            {
                _ConnectionInProgress -= value;
            }
        }
        /// <summary>
        /// Holds the subscribers added above; OnConnectionInProgress invokes it, and the worker's
        /// progress reports reach it through that method.
        /// </summary>
        private SOLRELIO.Connection.DeviceConnectionDelegate _ConnectionInProgress = null;

        /// <summary>
        /// This event is raised by the device connector to inform the app of the completion of the connection
        /// </summary>
        public event SOLRELIO.Connection.DeviceConnectionDelegate ConnectionCompleted
        {
            add
            {
                _ConnectionCompleted += value;
            }
            remove
            {
                _ConnectionCompleted -= value;
            }
        }
        /// <summary>
        /// Invoked only from the completion handler, once per worker run, with a "Cancelled" or a
        /// "Completed" status.
        /// </summary>
        private SOLRELIO.Connection.DeviceConnectionDelegate _ConnectionCompleted = null;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="deviceConnectionString"></param>
        /// <returns></returns>
        public SOLRELIO.Common.StatusCode ConnectDevice(string serverUrl, string deviceConnectionString)
        {
            // Wraps the single string in a one-element list; connectFirstDevice keeps its default
            // of false.
            List<string> lstDevices = new List<string>();
            lstDevices.Add(deviceConnectionString);
            return ConnectDevice(serverUrl,lstDevices);
        }

        /// <summary>
        /// This method would launch the connection to one or more devices
        /// </summary>
        /// <param name="connections"></param>
        /// <returns></returns>
        public SOLRELIO.Common.StatusCode ConnectDevice(string serverUrl, List<string> connections, bool connectFirstDevice = false)
        {
            // Clears a stop request left from an earlier run; otherwise the new worker would abort
            // at its first stop check.
            IsStopConnection = false;
            // DoWork reads these entries back by key name, so a renamed key must be renamed there
            // as well.
            Dictionary<string, object> argument = new Dictionary<string, object>();
            argument["ServerUrl"] = serverUrl;
            argument["ConnectionStrings"] = connections;
            argument["ConnectFirstDevice"] = connectFirstDevice;
            _ConnectionBackgroundWorker = new BackgroundWorker();

            // initialization
            _ConnectionBackgroundWorker.WorkerReportsProgress = true;
            // BackgroundWorker throws InvalidOperationException from CancelAsync unless this is
            // true, and from ReportProgress unless WorkerReportsProgress is true.
            _ConnectionBackgroundWorker.WorkerSupportsCancellation = true;
            _ConnectionBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(_ConnectionBackgroundWorker_ProgressChanged);
            _ConnectionBackgroundWorker.DoWork += new DoWorkEventHandler(_ConnectionBackgroundWorker_DoWork);
            _ConnectionBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_ConnectionBackgroundWorker_RunWorkerCompleted);

            // Returns at once. DoWork runs on a thread-pool thread, while ProgressChanged and
            // RunWorkerCompleted are raised through the synchronization context captured here,
            // which is the UI thread when this is called from one.
            _ConnectionBackgroundWorker.RunWorkerAsync(argument);

            // Good only means the attempt was started; the real outcome arrives later through
            // ConnectionCompleted.
            return StatusCode.Good;
        }

        /// <summary>
        /// this method signals the event that everything is in place
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ConnectionBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            try
            {
                // Reading e.Result does not throw, because DoWork catches its own exceptions and
                // never sets e.Cancel; CancelAsync only sets CancellationPending.
                DataSourceCollection dataSource = e.Result as DataSourceCollection;
                
                // Null when DoWork returned before setting a result: the argument was missing, the
                // list was null or empty, or a stop came while connectors were being created.
                if (dataSource == null)
                {
                    // well, there was an issue in the connection, we don't have any device to use
                    DeviceConnectionEventArgs eventArgs = new DeviceConnectionEventArgs(100, "Cancelled");
                    // This flag separates a stop requested by the user (true) from an empty or
                    // missing connection list (false).
                    eventArgs.IsConnectionCancelled = IsStopConnection;
                    if (_ConnectionCompleted != null)
                    {
                        _ConnectionCompleted(this, eventArgs);
                    }
                    return;
                }

                // Raised directly rather than through ReportProgress, because this handler already
                // runs on the context that started the worker.
                if (dataSource.Count > 0)
                {
                    // inform the user about the next important stuff that the preparing for the display
                    OnConnectionInProgress(new DeviceConnectionEventArgs() { Progress = 60, IsInProgress = true, Status = _ResourceProvider.GetString("res_LoadingUserInterface") });
                }

                // setup the device if needed
                if (!IsStopConnection)
                {
                    foreach (IDataSource workingDevice in dataSource)
                    {
                        _ConnectionService.SetupDevice(workingDevice);
                    }
                }
                else
                {
                    // A stop that arrives after some devices connected leaves them in the result
                    // list; they are disconnected here rather than set up.
                    foreach (IDataSource workingDevice in dataSource)
                    {
                        workingDevice.Disconnect();
                    }
                }
                
                // the connection as been completed since this point so it'd be a good idea to send an event about it
                if (_ConnectionCompleted != null)
                {
                    DeviceConnectionEventArgs eventArgs = new DeviceConnectionEventArgs(100, "Completed");
                    // True when at least one device connected, even if other connection strings
                    // failed.
                    if (dataSource.Count == 0)
                        eventArgs.IsDeviceConnected = false;
                    else
                        eventArgs.IsDeviceConnected = true;

                    eventArgs.IsConnectionCancelled = IsStopConnection;

                    _ConnectionCompleted(this, eventArgs);
                }
            }
            catch (Exception ex)
            {
                // An exception from SetupDevice or from a subscriber ends here, so
                // ConnectionCompleted may not be raised for this run.
                Debug.Assert(false, ex.Message);
                Log.Error("Error while completing connection to device", ex);
            }
       }

        /// <summary>
        /// this method does the actual job of connecting all the devices then setting them up 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ConnectionBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Created before the try so the catch block can still hand back whatever devices had
            // connected before the error.
            DataSourceCollection result = new DataSourceCollection();
            try
            {
                Dictionary<string, object> argument = e.Argument as Dictionary<string, object>;

                if (argument == null)
                {
                    Debug.Assert(false);
                    // Returning without setting e.Result leaves it null, which the completion
                    // handler reports as "Cancelled".
                    return;
                }

                // extracting the input parameters
                #region Extracting input parameters
                bool connectFirstDevice = false;
                if (argument.ContainsKey("ConnectFirstDevice"))
                {
                    connectFirstDevice = Convert.ToBoolean(argument["ConnectFirstDevice"]);
                }

                // The dictionary indexer throws KeyNotFoundException if this key is absent; the
                // catch below then returns an empty result.
                string serverUrl = Convert.ToString(argument["ServerUrl"]);
                List<string> connections = argument["ConnectionStrings"] as List<string>;

                if (connections == null)
                {
                    return;
                }

                if (connections.Count == 0)
                {
                    return;
                }
                #endregion

                int progress = 10;
                int TimeMax = 15000 * connections.Count;
                int TimeStep = 0;
                // Builds a time estimate in milliseconds. Strings are lowercased, so the match
                // ignores case, and "bell" is tested first, so a string holding both "bell" and
                // "rtu" adds 30000. Any other string adds 10000; for example, one bell string plus
                // one rtu string gives 40000.
                foreach (string ConnectionType in connections)
                {
                    if (ConnectionType.ToLower().Contains("bell"))
                    {
                        TimeStep = TimeStep + 30000;
                    }
                    else if (ConnectionType.ToLower().Contains("rtu"))
                    {
                        TimeStep = TimeStep + 10000;
                    }
                    else if (ConnectionType.ToLower().Contains("ascii"))
                    {
                        TimeStep = TimeStep + 10000;
                    }
                    else if (ConnectionType.ToLower().Contains("rs485"))
                    {
                        TimeStep = TimeStep + 10000;
                    }
                    else
                    {
                        TimeStep = TimeStep + 10000;
                    }
                }

                List<ConnectionPair> connectors = new List<ConnectionPair>();

                #region Creating the connector object
                // The first report, at 10%, carries that estimate as TimeRemaining.
                _ConnectionBackgroundWorker.ReportProgress(progress, new DeviceConnectionEventArgs()
                {
                    IsDeviceConnected = false,
                    IsInProgress = true,
                    Status = _ResourceProvider.GetString("res_ConnectionToServer_Message"),
                    TimeRemaining = TimeStep
                });

                foreach (string connectionString in connections)
                {
                    // A stop here returns before e.Result is set, so the completion handler
                    // receives null and reports "Cancelled" with IsConnectionCancelled true.
                    if (IsStopConnection)
                    {
                        _ConnectionBackgroundWorker.CancelAsync();
                        return;
                    }

                    IDataSourceConnector tempConnector = null;
                    // The returned status is not examined; only a non-null connector keeps its
                    // string, so strings that give no connector are dropped without a report.
                    SOLRELIO.Common.StatusCode tempStatus = _ConnectionService.ConnectDevice(serverUrl, connectionString, out tempConnector);

                    if (tempConnector != null)
                    {
                        // Keeps each connection string with its connector so the wait loop below
                        // can pick a time budget from the string.
                        connectors.Add(new ConnectionPair()
                        {
                            ConnectingString = connectionString,
                            Connector = tempConnector,
                            MaxTime = tempConnector.GetTimeRemaining()
                        });
                    }
                }
                #endregion

                // Still reported at 10%, because progress changes only on the next step.
                _ConnectionBackgroundWorker.ReportProgress(progress, new DeviceConnectionEventArgs()
                {
                    IsDeviceConnected = false,
                    IsInProgress = true,
                    Status = _ResourceProvider.GetString("res_Initializingtheconnectionparameters")
                });

                progress = 30;

                // connect the device system, in such a manner so we can play with them
                if (connectors != null && connectors.Count > 0)
                {
                    _ConnectionBackgroundWorker.ReportProgress(progress, new DeviceConnectionEventArgs()
                                                        {
                                                            IsDeviceConnected = false,
                                                            IsInProgress = true,
                                                            Status = _ResourceProvider.GetString("res_ConnectedToServer_Message")
                                                        });
                }

                foreach (ConnectionPair connector in connectors)
                {
                    // Every connector is initialized before any of them is connected, each with
                    // its own string split into named properties.
                    connector.Connector.Initialize(NamedProperties.Split(connector.ConnectingString));
                }

                // wait for all device to complete their initialization
                float TimeTotal = TimeStep;
                foreach (ConnectionPair connector in connectors)
                {
                    IDataSourceConnector tmpConnector = connector.Connector;

                    if (tmpConnector == null)
                    {
                        Debug.Assert(false);
                        continue;
                    }

                    // The starting 3000 is always overwritten: strings containing "bell" get
                    // 30000, all others get 10000.
                    int TimeMaxPerConnection = 3000;
                    if (connector.ConnectingString.ToLower().Contains("bell"))
                    {
                        TimeMaxPerConnection = 30000;
                    }
                    else if (connector.ConnectingString.ToLower().Contains("rtu"))
                    {
                        TimeMaxPerConnection = 10000;
                    }
                    else if (connector.ConnectingString.ToLower().Contains("ascii"))
                    {
                        TimeMaxPerConnection = 10000;
                    }
                    else if (connector.ConnectingString.ToLower().Contains("rs485"))
                    {
                        TimeMaxPerConnection = 10000;
                    }
                    else
                    {
                        TimeMaxPerConnection = 10000;
                    }

                    if (tmpConnector != null)
                    {
                        if (IsStopConnection)
                        {
                            // Unlike the earlier stop check, a result is set here, so the devices
                            // connected so far reach the completion handler and are disconnected
                            // there.
                            e.Result = result;
                            _ConnectionBackgroundWorker.CancelAsync();
                            return;
                        }
                        // Example trace: the first device reports 30 + 5 = 35, and progress is
                        // then set to 80 below; for each later device, 80 + 5 = 85 is capped to
                        // 60.
                        progress += 5;
                        if (progress >= 60)
                        {
                            progress = 60;
                        }

                        _ConnectionBackgroundWorker.ReportProgress(progress, new DeviceConnectionEventArgs()
                        {
                            IsDeviceConnected = false,
                            IsInProgress = true,
                            Status = _ResourceProvider.GetString("res_ConnectingToDevice_Message")
                        });

                        // Connect runs on the worker thread, and the loop moves to the next
                        // connector only after it returns, so devices connect one after another.
                        tmpConnector.Connect();

                        if (tmpConnector.IsConnected)
                        {
                            // some modification on the device must be done before it can be considered properly connected
                            if (tmpConnector.DataSource != null)
                            {
                                // The Contains check stops the same data source from being listed
                                // twice.
                                if (!result.Contains(tmpConnector.DataSource))
                                {
                                    result.Add(tmpConnector.DataSource);
                                }
                            }
                            if (IsStopConnection)
                            {
                                e.Result = result;
                                _ConnectionBackgroundWorker.CancelAsync();
                                return;
                            }
                        }
                    }
                    // Example with one bell string and one rtu string: 40000 becomes 10000 after
                    // the first device and 0 after the second, and the floor below then sets it to
                    // 100.
                    TimeStep = TimeStep - TimeMaxPerConnection;

                    // This condition holds for every value except exactly 100.
                    if (progress > 100 || progress < 100)
                    {
                        progress = 80;
                    }
                    if (TimeStep <= 1000)
                    {
                        TimeStep = 100;
                    }
                }

                // return the result
                e.Result = result;

                // Reported at 80%, with an estimate of 5000 ms for each connected device; two
                // devices give 10000.
                if (result.Count > 0)
                {
                    // inform the user about the next important stuff that the preparing for the display
                    _ConnectionBackgroundWorker.ReportProgress(80, new DeviceConnectionEventArgs()
                    {
                        IsDeviceConnected = false,
                        IsInProgress = true,
                        Status = _ResourceProvider.GetString("res_DeviceConnected") + " " + _ResourceProvider.GetString("res_LoadingUserInterface"),
                        TimeRemaining = result.Count * 5000
                    });
                }

            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Error while connecting to device", ex);
                // The partial list is still handed on, so devices that connected before the error
                // are set up, or disconnected if a stop was requested.
                e.Result = result;
            }
        }

        /// <summary>
        /// Raises the  onconncetioninoprogessevent
        /// </summary>
        /// <param name="args"></param>
        protected void OnConnectionInProgress(DeviceConnectionEventArgs args)
        {
            if (_ConnectionInProgress != null)
            {
                _ConnectionInProgress(this, args);
            }
        }

        /// <summary>
        /// tis method uses the poller to determine what's the progress information that has to be updated in the 
        /// interface       
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ConnectionBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Percentage values from ReportProgress overwrite any Progress already set in the
                // args. A UserState of another type would reach subscribers as null, but every
                // report in this class passes DeviceConnectionEventArgs.
                DeviceConnectionEventArgs args = e.UserState as DeviceConnectionEventArgs;
                if (args != null)
                {
                    args.Progress = e.ProgressPercentage;
                }
                OnConnectionInProgress(args);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Error while connection progress changed ", ex);
            }
        }

        public void StopDeviceConnection()
        {
            IsStopConnection = true;
            // CancelAsync only sets CancellationPending, which DoWork never reads, so the worker
            // actually stops on the flag set above, at its next check. A Connect call that is
            // already running finishes first.
            _ConnectionBackgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Shared between the calling thread and the worker thread, without locking.
        /// </summary>
        public bool IsStopConnection { get; set; }

        /// <summary>
        /// Pairs each connector with the string that created it; MaxTime stores the connector's own
        /// remaining-time estimate from the moment it was created.
        /// </summary>
        internal class ConnectionPair
        {
            internal IDataSourceConnector Connector { get; set; }
            internal string ConnectingString { get; set; }
            internal int MaxTime { get; set; }
        }
    }
}
