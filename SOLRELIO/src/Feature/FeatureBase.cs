/*
 * Device features that decide whether they are enabled from a configured string value and the
 * device's identity. FeatureBase stores the value and the device, raises FeatureChanged for
 * subscribers, and drops both references in Close or Dispose. Each subclass's IsFeatureEnabled
 * tests a different thing: a fixed true or false, a substring of the connection type, fixed serial
 * settings for two connection types, or key-by-key equality with the identity. None of the four
 * shown uses the name argument. Call IsFeatureEnabled only while the device is still attached,
 * since the subclasses read _Device and _Value directly.
 */
using System;

using System.Collections.Generic;



using System.Diagnostics;

using SOLRELIO.Common;

using SOLRELIO.Configuration;

using SOLRELIO.Network;

namespace SOLRELIO.Feature

{
    public abstract class FeatureBase

    {

        #region Fields

        /// <summary>
        /// Starts false and is only reported by IsInitialized; the shown subclasses never set it.
        /// </summary>
        protected bool _IsInitiazed = false;

        /// <summary>
        /// Sorted and unique feature names for subclasses; Dispose clears it and sets it to null.
        /// </summary>
        protected SortedSet<string> _CurrentFeatureSet = new SortedSet<string>();

        protected IDevice _Device = null;

        protected string _Value = null;

        /// <summary>
        /// Backing delegate for the explicit add/remove accessors of FeatureChanged.
        /// </summary>
        private FeatureChangedDelegate _FeatureChanged = null;

        #endregion

        #region Events

        public event FeatureChangedDelegate FeatureChanged

        {

            add

            {

                _FeatureChanged += value;

            }

            remove

            {

                _FeatureChanged -= value;

            }

        }

        #endregion

        #region Constructor

        public FeatureBase(string value, IDevice device)

        {

            _Value = value;

            _Device = device;

        }

        #endregion

        #region public methods

        /// <summary>
        /// Does nothing by default; subclasses override it when they need setup.
        /// </summary>
        public virtual void InitializeFeature()

        {

        }

        public virtual bool IsInitialized()

        {

            return this._IsInitiazed;

        }

        /// <summary>
        /// Drops the device and value. Afterwards, subclasses that read the device's Identity would
        /// dereference null.
        /// </summary>
        public virtual void Close()

        {

            _Device = null;

            _Value = null;

        }

        protected void OnFeatureChanged(string featureName, FeatureActionType e)

        {

            OnFeatureChanged(new FeatureChangedEventArgs(featureName, e));

        }

        /// <summary>
        /// Raising the event with no subscribers does nothing because of the null check.
        /// </summary>
        protected void OnFeatureChanged(FeatureChangedEventArgs args)

        {

            if (_FeatureChanged != null)

            {

                _FeatureChanged(this, args);

            }

        }

        #endregion

        #region IDisposable Members

        public void Dispose()

        {

            Dispose(true);

            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// Releases only references: the device is dropped and the feature set is cleared and
        /// nulled; the device object itself is not closed.
        /// </summary>
        protected virtual void Dispose(bool disposable)

        {

            if(disposable)

            {

                if (_Device != null)

                    _Device = null;

                if (_CurrentFeatureSet != null)

                {

                    _CurrentFeatureSet.Clear();

                    _CurrentFeatureSet = null;

                }

            }

        }

        #endregion

    }

    /// <summary>

    /// Determine if expression within a feature is true or will be alwasy false

    /// there is no way to write a expression that can result in a dynamic value

    /// </summary>

    public class FixedBoolFeature : FeatureBase, IFeature

    {

        public FixedBoolFeature(string value, IDevice device)

            : base(value, device)

        {

            // The assert only runs in debug builds; release builds accept any value and
            // IsFeatureEnabled handles it.
            Debug.Assert(value == "true" || value == "false");

        }

        public bool IsFeatureEnabled(string name)

        {

            // Only the exact lowercase strings are converted; any other value, null included,
            // gives false.
            if (_Value == "true" || _Value == "false")

                return Convert.ToBoolean(_Value);

            return false;

        }

    }

    /// <summary>

    /// This particular feature determines if the Network Channel name

    /// associated with the Device contains the partial spelling of the 

    /// name specified in the feature.

    /// </summary>

    public class DeviceConnectionFeature : FeatureBase, IFeature

    {

        public DeviceConnectionFeature(string value, IDevice device)

            : base(value, device)

        {

        }

        #region IFeature

        public bool IsFeatureEnabled(string name)

        {

            // Case-sensitive substring test, e.g. a value of "serial" matches the connection type
            // "dpi.modbus.serial.rtu".
            return _Device.Identity.ConnectionType.Contains(_Value);

        }

        #endregion

    }

    public class IsServicePortConnectionFeature: FeatureBase, IFeature

    {

        public IsServicePortConnectionFeature(string value, IDevice device)

            : base(value, device)

        {

        }

        #region IFeature

        public bool IsFeatureEnabled(string name)

        {

            // Stays false for any connection type other than the two in the switch.
            bool ret = false;

            try

            {

                switch (_Device.Identity.ConnectionType)

                {

                    case "dpi.modbus.serial.rtu":

                        // For RTU, address 111 is not enough: the identity's BAUDRATE, PARITY and
                        // STOP_BITS must also match as strings, with the enum values compared
                        // through their integer text.
                        if (_Device.Identity.Address == 111 &&

                            _Device.Identity["BAUDRATE"].ToString() == 38400.ToString() &&

                            _Device.Identity["PARITY"].ToString() == ((int)ParityType.None).ToString() &&

                            _Device.Identity["STOP_BITS"].ToString() == ((int)StopBitsType.One).ToString()

                            )

                        {

                            ret = true;

                        }

                        break;

                    // For this connection type the address alone decides.
                    case "dpi.modbus.serial.tcp":

                        if (_Device.Identity.Address == 111)

                        {

                            ret = true;

                        }

                        break;

                }

            }

            catch (Exception e)

            {

                // Any exception from the identity lookups is asserted in debug builds, logged, and
                // leaves the result false.
                Debug.Assert(false, e.Message);

                Log.Error("Exception Captured", e);

            }

            return ret;

        }

        #endregion

    }

    public class ConnectionPartialDictionaryMatchFeature : FeatureBase, IFeature

    {

        public ConnectionPartialDictionaryMatchFeature(string value, IDevice device)

            :base( value, device)

        {

        }

        #region IFeature

        public bool IsFeatureEnabled(string name)

        {

            // The feature value is split into key/value pairs that must all appear in the device
            // identity.
            NamedProperties  namedProperties = NamedProperties.Split(_Value);

            bool match = true;

            string valuein;

            string dvService;

            // Keys come from namedProperties itself, so the device identity check is what decides.
            // With {A=1, B=2} and identity A=1, B=3 the loop stops at B and returns false; a
            // missing key also returns false; a value with no pairs returns true.
            foreach (string key in namedProperties.Keys)

            {

                if (namedProperties.ContainsKey(key) && _Device.Identity.ContainsKey(key))

                {

                    valuein= namedProperties[key];

                    dvService = _Device.Identity[key];

                    if (valuein != dvService)

                    {

                        match = false;

                        break;

                    }

                }

                else

                {

                    match = false;

                    break;

                }

            }

            return match;

        }

        #endregion

    }

}
