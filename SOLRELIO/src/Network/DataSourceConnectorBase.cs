/*
 * Holds the state of a connection to a data source: connection status, identity, properties,
 * diagnostics and a session ID, plus a polling interface. IsInProgress and GetTimeRemaining return
 * protected values that subclasses update. Stop only sets CancelOperation, so a long operation
 * ends only where subclass code checks that flag.
 */
namespace SOLRELIO.Network
{
    using System;
    using SOLRELIO.Common;

    public class DataSourceConnectorBase
    {
        private Core.IDPIApplication m_oDPIApplication;
        protected Boolean _IsInProgress { get; set; }
        public Boolean IsConnected { get; protected set; }
        public Int32 MaxTime { get; protected set; }
        protected Int32 _TimeRemaining { get; set; }
        public SOLRELIO.Core.IDPIApplication DPIApplication
        {
            get { return m_oDPIApplication; }
            set { m_oDPIApplication = value; }
        }
        public Boolean CancelOperation { get; set; }
        public NamedProperties ConnectionProperties { get; protected set; }
        public IDataSource DataSource { get; protected set; }
        public DiagnosticInfo DiagnosticInfo { get; protected set; }
        public DeviceIdentity Identity { get; protected set; }
        public String ConnectedDeviceString { get; protected set; }
        public Object SessionID { get; set; }
        public IDeviceSetup DeviceSetup{ get; set; }



        protected DiagnosticInfoCollection _DiagnosticInfoCollection = new DiagnosticInfoCollection();

        public DataSourceConnectorBase(SOLRELIO.Core.IDPIApplication dpiApplication)
        {
            DPIApplication = dpiApplication;
            CancelOperation = false;
            // MaxTime starts at 10 and CancelOperation at false; subclasses can change MaxTime
            // through its protected setter.
            MaxTime = 10;
        }

        public virtual Boolean IsInProgress()
        {
            return this._IsInProgress;
        }

        /// <summary>
        /// Returns 0 until a subclass sets _TimeRemaining.
        /// </summary>
        public virtual Int32 GetTimeRemaining()
        {
            return this._TimeRemaining;
        }

        public virtual DiagnosticInfoCollection GetErrors()
        {
            return this._DiagnosticInfoCollection;
        }

        public virtual void Stop()
        {

            this.CancelOperation = true;
        }
    }
}
