using System;
using SOLRELIO.Connection;
using SOLRELIO.Common;
using SOLRELIO.Network;
using System.Threading;

namespace SOLRELIO.Infrastructure
{
    /// <summary>
    /// Implements the network interface for control performance.
    /// </summary>
    public class LocalNetwork : INetworkChannel
    {
        #region INetworkChannel Members
        /// <summary>
        /// Opens the specified connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public void Open(string connectionString)
        {
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Polls the specified connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="dpiApplication">The dpi application.</param>
        /// <param name="deviceFinder">The device finder.</param>
        /// <returns>Status code</returns>
       public StatusCode Poll(string connectionString, Core.IDPIApplication dpiApplication, 
            out IDeviceFinder deviceFinder)
        {
            // The connection string is split into named properties twice, once for the factory and
            // once for Initialize.
            deviceFinder = ChannelFactory.GetDeviceFinder(
                            NamedProperties.Split(connectionString), dpiApplication);
            deviceFinder.Initialize(NamedProperties.Split(connectionString));

            // Initialize has already been called on the finder before this null check.
            if (deviceFinder != null)
            {
                // Find runs on a separate thread, so Poll returns Good before the search ends and
                // without its outcome.
                Thread findThread = new Thread(RunPoll);
                findThread.Start(deviceFinder);
            }
            return StatusCode.Good;
        }

        /// <summary>
        /// Connects the specified connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="dpiApplication">The dpi application.</param>
        /// <param name="deviceConnector">The device connector.</param>
        /// <returns></returns>
        public StatusCode Connect(string connectionString, Core.IDPIApplication dpiApplication, 
            out IDataSourceConnector deviceConnector)
        {
            // Initialize is called on the result straight away, with no null check on the
            // connector.
            deviceConnector = ChannelFactory.GetDeviceConnector(
                        NamedProperties.Split(connectionString), dpiApplication);
            deviceConnector.Initialize(NamedProperties.Split(connectionString));

            return StatusCode.Good;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Thread entry point; the finder arrives as object because of the parameterized thread
        /// start signature.
        /// </summary>
        private void RunPoll(object obj)
        {
            IDeviceFinder deviceFinder = obj as IDeviceFinder;

            if (deviceFinder != null)
            {
                deviceFinder.Find();
            }
        }
        #endregion
    }
}
