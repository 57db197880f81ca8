using System;
using SOLRELIO.Client;
using System.Windows;
using SOLRELIO.Common;

namespace SOLRELIO.Network
{
    /// <summary>
    /// This event is called by the DeviceService class to inform anyone who is listening that new data has arrived that is wanted.
    /// </summary>
    /// <typeparam name="T">Type of data.</typeparam>
    /// <remarks></remarks>
    public class ConnectionProgressEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Payload is fixed at construction and read-only afterwards.
        /// </summary>
        private T _data;

        /// <summary>
        /// Class to pass connection progress event args to user interface
        /// </summary>
        /// <remarks></remarks>
        public ConnectionProgressEventArgs(T data)
        {
            _data = data;
        }

        /// <summary>
        /// get data
        /// </summary>
        /// <value>the data.</value>
        public T Data
        {
            get { return _data; }
        }
    }
}
