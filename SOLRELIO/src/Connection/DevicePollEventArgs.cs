using System;
using System.Collections.Generic;
using SOLRELIO.Common;

namespace SOLRELIO.Connection
{
    /// <summary>
    /// Event argument definitions used in polling.
    /// </summary>
    public class DevicePollEventArgs : EventArgs
    {
        /// <summary>
        /// Informs the completion percentage.
        /// </summary>
        private int _Progress;

        /// <summary>
        /// Informs about polling stutus. eg. "Discovering device at Port 5"
        /// </summary>
        private string _Status;

        /// <summary>
        /// Informs whether the process in progress. Initially its false.
        /// </summary>
        private bool _IsInProgress;

        /// <summary>
        /// Informs number of seconds remaining till the progress ends. Initially its null.
        /// </summary>
        private int? _TimeRemaining;


        /// <summary>
        /// List of supported devices of which the info is available in the device Identity.
        /// </summary>
        private DeviceIdentifierList _DeviceDinfoList;


        /// <summary>
        /// Info about the device currently being polled.
        /// </summary>
        private string _currentPollDevice;

        /// <summary>
        /// Indicates whether polling is stopped.
        /// </summary>
        private bool _isPollStoped;

        /// <summary>
        /// Initializes a new instance of the <see cref="DevicePollEventArgs"/> class.
        /// </summary>
        public DevicePollEventArgs()
        {
            // Only this constructor sets IsPollStoped explicitly; the others keep the default of
            // false.
            this.IsPollStoped = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DevicePollEventArgs"/> class.
        /// </summary>
        /// <param name="status">Contains information about polling status.</param>
        public DevicePollEventArgs(string status)
        {
            this.Status = status;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DevicePollEventArgs"/> class.
        /// </summary>
        /// <param name="progress">Completion percentage.</param>
        /// <param name="status">Polling status.</param>
        public DevicePollEventArgs(int progress, string status)
        {
            this.Progress = progress;
            this.Status = status;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DevicePollEventArgs"/> class.
        /// </summary>
        /// <param name="progress">Completion percentage.</param>
        public DevicePollEventArgs(int progress)
        {
            this.Progress = progress;
        }

        /// <summary>
        /// Gets or sets value to reflect current polling device info.
        /// </summary>
        /// <value>The current active device.</value>
        public string CurrentPollDevice
        {
            get { return _currentPollDevice; }
            set { _currentPollDevice = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect polling status.
        /// </summary>
        /// <value></value>
        public bool IsPollStoped
        {
            get { return _isPollStoped; }
            set { _isPollStoped = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect polling progress percentage.
        /// </summary>
        /// <value></value>
        public int Progress
        {
            // No range check is applied; the percentage is stored exactly as given.
            get { return _Progress; }
            set { _Progress = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect polling status. eg. "Discovering device at Port 5"
        /// </summary>
        /// <value></value>
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect  whether the process is in progress. Initially its false.
        /// </summary>
        /// <value></value>
        public bool IsInProgress
        {
            get { return _IsInProgress; }
            set { _IsInProgress = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect number of seconds remaining till the progress ends. Initially its null.
        /// </summary>
        /// <value></value>
        public int? TimeRemaining
        {
            get { return _TimeRemaining; }
            // Null means no estimate is available.
            set { _TimeRemaining = value; }
        }

        /// <summary>
        /// Gets or sets current polling device list.
        /// </summary>
        public DeviceIdentifierList DeviceList
        {
            // Null unless a caller assigns a list.
            get { return _DeviceDinfoList; }
            set { _DeviceDinfoList = value; }
        }
    }
}
