using System;
using System.Windows;
using SOLRELIO.Client;
using SOLRELIO.Common;
using System.Data.Common;
using SOLRELIO.Data;

namespace SOLRELIO.Network
{
    /// <summary>
    /// Class which gets triggered when the data source is connected
    /// </summary>
    public class DataSourceConnectedEventArgs : EventArgs
    {
        #region private member declarations
        /// <summary>
        /// Interface object
        /// </summary>
        private IDataSource _dataSource;

        #endregion
        #region Properties
        /// <summary>
        /// DataSource Property
        /// Gets or Sets the data Source.
        /// </summary>
        public IDataSource DataSource
        {
            get { return _dataSource; }
            // Set only through the constructor or a subclass, so handlers cannot swap the source.
            protected set { _dataSource = value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// EventArgs Constructor
        /// </summary>
        /// <param name="dataSource">IDataSource</param>
        public DataSourceConnectedEventArgs(IDataSource dataSource)
        {
            this.DataSource = dataSource;
        }
        #endregion
    }
}
