using System;
using SOLRELIO.Network;

namespace SOLRELIO.Connection
{
    /// <summary>
    /// Event argument definitions used in connecting.
    /// </summary>
    public class DeviceConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Informs the completion percentage.
        /// </summary>
        private int _Progress;

        /// <summary>
        /// Informs about connecting status.
        /// </summary>
        private string _Status;

        /// <summary>
        /// Inform the connected device, if exists else could be <code>null</code>.
        /// </summary>
        private IDevice _Device;

        /// <summary>
        /// Informs whether the process in progress. Initially its false.
        /// </summary>
        private bool _IsInProgress;

        /// <summary>
        /// Informs numer of seconds remaining till the progress end. Initially its null.
        /// </summary>
        private int? _TimeRemaining;

        /// <summary>
        ///The destination device is connected successfully.
        /// </summary>
        private bool _isDeviceConnected;

        /// <summary>
        /// The user has cancelled the connection operation.
        /// </summary>
        private bool _isConnectionCancelled;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectionEventArgs"/> class.
        /// </summary>
        public DeviceConnectionEventArgs()
        {
            // Every constructor clears the cancel flag, so a new argument never starts out
            // cancelled.
            IsConnectionCancelled = false;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="status">Contains information about connection status.</param>
        public DeviceConnectionEventArgs(string status)
        {
            Status = status;
            IsConnectionCancelled = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="device">Device that is connected.</param>
        public DeviceConnectionEventArgs(IDevice device)
        {
            Device = device;
            IsConnectionCancelled = false;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="status">Connection status.</param>
        /// <param name="device">Device that is connected.</param>
        public DeviceConnectionEventArgs(string status, IDevice device)
        {
            Status = status;
            Device = device;
            IsConnectionCancelled = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="progress">Completion percentage.</param>
        /// <param name="status">Connection status.</param>
        public DeviceConnectionEventArgs(int progress, string status)
        {
            Progress = progress;
            Status = status;
            IsConnectionCancelled = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="progress">Completion percentage.</param>
        /// <param name="device">Device that is connected.</param>
        public DeviceConnectionEventArgs(int progress, IDevice device)
        {
            Progress = progress;
            Device = device;
            IsConnectionCancelled = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="progress">Completion percentage.</param>
        /// <param name="status">Connection status.</param>
        /// <param name="device">Device that is connected.</param>
        public DeviceConnectionEventArgs(int progress, string status, IDevice device)
        {
            Progress = progress;
            Status = status;
            Device = device;
            IsConnectionCancelled = false;
        }

        /// <summary>
        /// Gets or sets value to reflect connection progress percentage.
        /// </summary>
        public int Progress
        {
            get { return _Progress; }
            set { _Progress = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect connection status.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect connecting device.
        /// </summary>
        public IDevice Device
        {
            // May be null when the event only reports status or progress.
            get { return _Device; }
            set { _Device = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect  whether the process is in progress. Initially its false.
        /// </summary>
        public bool IsInProgress
        {
            get { return _IsInProgress; }
            set { _IsInProgress = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect number of seconds remaining till the progress ends. Initially its null.
        /// </summary>
        public int? TimeRemaining
        {
            get { return _TimeRemaining; }
            set { _TimeRemaining = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect whether the destination device is connected successfully.
        /// </summary>
        public bool IsDeviceConnected
        {
            // Set only by callers; no constructor sets it, so it starts false.
            get { return _isDeviceConnected; }
            set { _isDeviceConnected = value; }
        }

        /// <summary>
        /// Gets or sets value to reflect whether the user has cancelled the connection process.
        /// </summary>
        public bool IsConnectionCancelled
        {
            get { return _isConnectionCancelled; }
            set { _isConnectionCancelled = value; }
        }
    }
}
