/*
 * Caches whether the bit with value 8 is set in the device's "DeviceOptions" value and reports it
 * as a feature flag. InitializeFeature reads the value once from the device.
 * InitializeFeatureVariables takes the current variable value and subscribes to its changes, so
 * the cache stays current. Dispose detaches that handler.
 */
using System;
using System.Linq;
using SOLRELIO.Data;
using SOLRELIO.Network;
using SOLRELIO.Feature;
using SOLRELIO.Common;

namespace IXVAVAN.ZALREVAN.UIP
{
    class IsSelectUniversalInputEnabled : FeatureBase, IFeature
    {
        IVariable _Variable = null;

        int _SelectUniversalInputValue = 0;

        public IsSelectUniversalInputEnabled(string value, IDevice device)
            : base(value, device)
        {
        }
				
        public bool IsFeatureEnabled(string name)
        {
            bool isFeatureEnabled = false;
            // The cache holds only 0 or 8, so the name argument plays no part here. For example,
            // DeviceOptions 12 gives 12 & 8 = 8, which is enabled; 5 gives 0.
            isFeatureEnabled = (_SelectUniversalInputValue == 8);
            return isFeatureEnabled;
        }


        public override void InitializeFeature()
        {
            if (_Device == null)
                return;

            DiagnosticInfoCollection d = null;
            ItemValueResultCollection c = null;

            ItemCollection items = new ItemCollection();
            items.Add(new Item("DeviceOptions"));

            StatusCode status = _Device.Read(new OperationContext(), items, out c, out d);

            if (c != null && c.Contains("DeviceOptions") && c["DeviceOptions"].Value != null)
            {
				_SelectUniversalInputValue = Convert.ToInt32(c["DeviceOptions"].Value) & 8;

                // Set only when the read returned a non-null "DeviceOptions" value; otherwise the
                // cache stays 0.
                _IsInitiazed = true;
            }
        }

        public void InitializeFeatureVariables()
        {
            _Variable = _Device.GetOrCreateVariable("DeviceOptions");

            if(_Variable != null)
            {
                if (_Variable.Value != null)
                {
					_SelectUniversalInputValue = Convert.ToInt32(_Variable.Value) & 8;
                }

                _Variable.ValueChanged += new ValueChangedDelegate(OnConfigurationStatusValueChanged);
            }
        }

        private void OnConfigurationStatusValueChanged(object sender, ValueChangedEventArgs args)
        {
            if (args != null && args.Value != null)
            {
				_SelectUniversalInputValue = Convert.ToInt32(args.Value) & 8;
            }
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        protected override void Dispose(bool disposable)
        {
            // cleanup task
            if (_Variable != null)
            {
                // A new delegate for the same method and instance compares equal, so this removes
                // the handler added earlier.
                _Variable.ValueChanged -= new ValueChangedDelegate(OnConfigurationStatusValueChanged);
                _Variable = null;
            }

            base.Dispose(disposable);
        }
    }
}
