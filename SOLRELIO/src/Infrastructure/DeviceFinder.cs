/*
 * Runs device discovery on a BackgroundWorker and reports progress and results through two events.
 * PollDevices packs the server URL and the connection strings into a dictionary. The worker asks
 * the connection service for one finder per string, then waits on each finder in turn, sampling
 * its device list once a second and raising each sample on DevicePollInProgress with a percentage.
 * When every finder has finished, or IsStopPolling is set, the combined list goes out on
 * DevicePollCompleted. IsStopPolling is shared by the caller and the worker thread and is the only
 * way to end a poll early.
 */
namespace SOLRELIO.Infrastructure 
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Threading;

    #region Poll Argument
    public class DeviceFinder
    {
        internal class PollPair
        {
            internal Network.IDeviceFinder DeviceFinder { get; set; }
            internal string ConnectingString { get; set; }
            internal int MaxTime { get; set; }
        }
        #endregion


        protected Connection.IConnectionService _ConnectionService;
        private BackgroundWorker _PollWorker = new BackgroundWorker();

        Connection.DevicePollDelegate _DevicePollInProgress = null;
        Connection.DevicePollDelegate _DevicePollCompleted = null;
        UI.IDPIContainer _Container;

        /// <summary>
        /// The connection service is resolved once, here, so the container must already hold a
        /// registration for it when this object is built.
        /// </summary>
        public DeviceFinder(UI.IDPIContainer container)
        {
            _Container = container;
            _ConnectionService = _Container.Resolve <Connection.IConnectionService>();
        }

        public void PollDevice(string serverUrl, string connectionString)
        {
            List<String> list = new List<String>();
            list.Add(connectionString);
            PollDevices(serverUrl, list);
        }

        /// <summary>
        /// Each call resets IsStopPolling and builds a fresh worker with new handlers, so a stop
        /// requested before this call has no effect on the new poll.
        /// </summary>
        public void PollDevices(string serverUrl, List<string> connectionStrings)
        {
            IsStopPolling = false;
            Dictionary<string, object> args = new Dictionary<string,object>();
            args["ServerUrl"] = serverUrl;
            args["PollStrings"] = connectionStrings;

            _PollWorker = new BackgroundWorker();
            _PollWorker.WorkerReportsProgress = true;
            _PollWorker.ProgressChanged += new ProgressChangedEventHandler(_PollWorker_ProgressChanged);
            _PollWorker.DoWork += new DoWorkEventHandler(_PollWorker_DoWork);
            _PollWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_PollWorker_RunWorkerCompleted);
            _PollWorker.RunWorkerAsync(args);
        }

        /// <summary>
        /// Runs after the worker ends. The list is null when no finder was obtained or when the
        /// worker caught an error. IsPollStoped is always true because IsStopPolling is set just
        /// before the event is raised.
        /// </summary>
        void _PollWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Common.DeviceIdentifierList list = e.Result as Common.DeviceIdentifierList;
                IsStopPolling = true;
                if (_DevicePollCompleted != null)
                {
                    _DevicePollCompleted(
                                this, 
                                new Connection.DevicePollEventArgs() { DeviceList = list, IsInProgress = false, Progress = 100, IsPollStoped = IsStopPolling});
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Debug.Assert(false, exc.Message);
                Log.Error("Error in Pollworker completed", exc);
            }
        }

        public Boolean IsStopPolling { get; set; }
        void _PollWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The ServerUrl and PollStrings keys must match the ones PollDevices writes.
                Dictionary<string, object> args = e.Argument as Dictionary<string, object>;
                if (args == null)
                {
                    System.Diagnostics.Debug.Assert(false);
                    return;
                }
                string url = args["ServerUrl"] as string;
                List<String> connectionStrings = args["PollStrings"] as List<string>;

                if(connectionStrings == null)
                {
                    return;
                }

                List<PollPair> polls = new List<PollPair>();

                Network.IDeviceFinder finder;
                SOLRELIO.Common.StatusCode status;
                foreach (string con in connectionStrings)
                {
                    finder = null;
                    // A connection string is kept only when Poll hands back a finder, whatever
                    // status it returns.
                    status = _ConnectionService.Poll(url, con, out finder);
                    if (finder != null)
                    {
                        polls.Add(new PollPair()
                        {
                            ConnectingString = con,
                            DeviceFinder = finder,
                            MaxTime = finder.GetTimeRemaining()
                        });
                    }
                }

                float total = 0;
                PollPair pp;
                int etime;
                foreach (PollPair item in polls)
                {
                    pp = item;
                    total += pp.DeviceFinder.GetTimeRemaining();
                }
                // The sum of the finders' starting remaining times is the denominator of the
                // progress figure; 5 is used when that sum is zero or less, which also keeps the
                // division from being by zero.
                if (total <= 0)
                {
                    total = 5;
                }

                int progress = 0;
                Common.DeviceIdentifierList list = null;
                Common.DeviceIdentifierList found = new Common.DeviceIdentifierList();
                foreach (PollPair item in polls)
                {
                    pp = item;
                    finder = pp.DeviceFinder;
                    if (finder != null)
                    {
                        etime = finder.GetTimeRemaining();
                        // Each pass waits one second first, so a stop request is noticed within
                        // about a second.
                        while (finder.IsInProgress() && !IsStopPolling)
                        {
                            Thread.Sleep(1000);
                            // The serialize and deserialize round trip yields a separate copy of
                            // the finder's current list, so listeners on another thread do not
                            // receive the finder's own objects.
                            System.String xml = Util.Serializer<Common.DeviceIdentifierList>.SerializeObject(finder.GetDeviceList());
                            list = Util.Serializer<Common.DeviceIdentifierList>.DeserializeObject(xml);
                            int time = finder.GetTimeRemaining();
                            string currentDevice = finder.GetCurrentPollDevice();
                            // Uses only the current finder's remaining time against the overall
                            // total: with two finders of 10 seconds each, total is 20, and when
                            // the first has 5 seconds left, progress is (20 - 5) / 20 * 100 = 75.
                            progress = (int)((((Convert.ToSingle(total - time) / Convert.ToSingle(total))) * 100d));
                            _PollWorker.ReportProgress(
                                    progress,
                                    new Connection.DevicePollEventArgs() { DeviceList = list, CurrentPollDevice = currentDevice, IsInProgress = true, TimeRemaining = finder.GetTimeRemaining()});
                        }
                        // After a stop, later finders skip the wait loop, but they are still
                        // stopped and their device lists are still collected.
                        if (IsStopPolling)
                        {
                            finder.Stop();
                        }
                        // Each finder's devices are added to those of the finders before it, so
                        // the result holds the devices of every finder polled.
                        found.AddRange(finder.GetDeviceList());
                        list = found;
                    }
                }
                // The final 100 report goes out before Result is set; if no finders were obtained,
                // list is still null here.
                progress = 100;
                _PollWorker.ReportProgress(
                                    progress,
                                    new Connection.DevicePollEventArgs() { DeviceList = list, IsInProgress = true});
                e.Result = list;
            }
            catch (Exception exc)
            {
                System.Diagnostics.Debug.Assert(false, exc.Message);
                Log.Error("Error in poll dowork", exc);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context of the thread that started
        /// it, so handlers can update the UI there. The percentage is copied into the args object
        /// that the worker built.
        /// </summary>
        void _PollWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                Connection.DevicePollEventArgs args = e.UserState as Connection.DevicePollEventArgs;
                if (args != null)
                {
                    args.Progress = e.ProgressPercentage;
                    OnDevicePollInProgress(args);
                }
            }
            catch(Exception exc)
            {
                System.Diagnostics.Debug.Assert(false, exc.Message);
                Log.Error("error in poll progress changed", exc);
            }
        }

        protected void OnDevicePollInProgress(SOLRELIO.Connection.DevicePollEventArgs args)
        {
            if (_DevicePollInProgress != null)
            {
                _DevicePollInProgress(this, args);
            }
        }

        /// <summary>
        /// The custom accessors store subscribers in the private delegate fields that
        /// OnDevicePollInProgress and the completion handler invoke.
        /// </summary>
        public event Connection.DevicePollDelegate DevicePollInProgress
        {
            add { _DevicePollInProgress += value; }
            remove { _DevicePollInProgress -= value; }
        }

        public event Connection.DevicePollDelegate DevicePollCompleted
        {
            add { _DevicePollCompleted += value; }
            remove { _DevicePollCompleted -= value; }
        }
    }
}
