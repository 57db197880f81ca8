namespace SOLRELIO.Network {
    using System;
    using SOLRELIO.Network;
    using SOLRELIO.Core;
    using SOLRELIO.Common;
    using SOLRELIO.Util;
    using System.Collections.Generic;
    using System.Linq;

    public class DeviceFinderBase {
        /// <summary>
        /// 是否停止查找
        /// </summary>
        protected bool IsStop { get; set; }

        /// <summary>
        /// Address of the Current Poll Device
        /// </summary>
        protected string _CurrentPollDevice;

        /// <summary>
        /// List of Devices
        /// </summary>
        protected DeviceIdentifierList _DeviceList;
        /// <summary>
        /// 为查询设备提供必要的Connection参数
        /// </summary>
        public NamedProperties ConnectionProperties {
            get; set;
        }

        public bool _IsInProgress
        {
            get; set;
        }

        public int TimeRemaining
        {
            get; set;
        }

        public DiagnosticInfoCollection ErrorCollection { get; set; }

        public IDPIApplication DPIApplication {
            get; set;
        }

        public DeviceFinderBase(IDPIApplication application) {
            this.DPIApplication = application;
            this.IsStop = false;
            _IsInProgress = false;

            _DeviceList = new DeviceIdentifierList();
            this.ErrorCollection = new DiagnosticInfoCollection();
        }

        /// <summary>
        /// Get the tag of the current polled device
        /// </summary>
        public virtual string GetCurrentPollDevice() {
            return _CurrentPollDevice;
        }

        /// <summary>
        /// Returns true if the DataCollision is in the process of reading a device, else false.
        /// </summary>
        public virtual bool IsInProgress() {
            return _IsInProgress;
        }

        /// <summary>
        /// For devices that need to intialize
        /// </summary>
        public virtual void Initialize(NamedProperties connectionProperties) {
            this.ConnectionProperties = connectionProperties;

            this.IsStop = false;
        }

        /// <summary>
        /// Returns the List of Device found in the current search
        /// </summary>
        public virtual DeviceIdentifierList GetDeviceList() {
            DeviceIdentifierList deviceList = new DeviceIdentifierList();
            foreach (DeviceIdentity identity in this._DeviceList) {
                // Only devices whose CONNECTION_TYPE matches the current connection properties are
                // returned, so Initialize must run before this is called.
                if (identity["CONNECTION_TYPE"] == this.ConnectionProperties["CONNECTION_TYPE"])
                    deviceList.Add(identity);
            }
            return deviceList;
        }

        /// <summary>
        /// Cancels the Current Scan
        /// </summary>
        public virtual void Stop() {
            this.IsStop = true;
        }

        /// <summary>
        /// Add the DeviceIdentifier to the DeviceList
        /// </summary>
        protected void AddDeviceList(DeviceIdentity deviceIdentifier) {
            Guard.ArgumentNotNull(deviceIdentifier, "deviceIdentifier");
            // Duplicates are dropped: a device counts as present when both CONNECTION_TYPE and
            // ADDRESS match an entry already in the list.
            if ((deviceIdentifier != null)) {
                if (!this.CheckDeviceExist(deviceIdentifier))
                    _DeviceList.Add(deviceIdentifier);
            }
        }

        private bool CheckDeviceExist(DeviceIdentity deviceIdentifier) {
            foreach (DeviceIdentity identity in this._DeviceList) {
                if (identity != null && identity["CONNECTION_TYPE"] == deviceIdentifier["CONNECTION_TYPE"] && identity["ADDRESS"] == deviceIdentifier["ADDRESS"]) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Get the errors in the current device scan
        /// </summary>
        public DiagnosticInfoCollection GetErrors() {
            return this.ErrorCollection;
        }

        /// <summary>
        /// Add the errors to the ErrorCollection
        /// </summary>
        protected void AddErrors(DiagnosticInfo diagnosticInfo) {
            this.ErrorCollection.Add(diagnosticInfo);
        }

        protected virtual void FillDeviceInfo(DiagnosticInfo diagnosticInfo, DeviceIdentity deviceInfo) { }

        /// <summary>
        /// Expands a list of addresses and ranges, e.g. "1,3-5" gives 1, 3, 4, 5. An unparsable
        /// part reads as 0, and a range whose end is lower than its start adds nothing.
        /// </summary>
        public List<int> ParseToStringList(string address) {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(address)) return list;
            string[] arraySub = address.Split(',');

            if (arraySub != null) {
                foreach (var item in arraySub) {
                    string[] readAddress = item.Split('-');
                    if (readAddress != null) {
                        int fromAddress = 0;
                        int toAddress;
                        if (readAddress.Count() > 0)
                            int.TryParse(readAddress[0], out fromAddress);
                        else
                            fromAddress = -1;

                        // A single number with no dash becomes a range of one, e.g. "7" gives 7.
                        if (readAddress.Count() > 1)
                            int.TryParse(readAddress[1], out toAddress);
                        else
                            toAddress = fromAddress;
                        if (fromAddress == -1) return list;
                        for (int intAddress = fromAddress; intAddress <= toAddress; intAddress++) {
                            list.Add(intAddress);
                        }
                    }
                }
            }

            return list;
        }
    }
}
