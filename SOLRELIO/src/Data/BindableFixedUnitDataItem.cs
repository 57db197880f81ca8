using System.Text;
using SOLRELIO.Localization;
using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.Data
{
    /// <summary>
    /// for event log, when an event happens in regards with this param, only the special unit is logged 
    /// </summary>
    public class BindableFixedUnitDataItem : DataItem
    {
        /// <summary>
        /// The displayed value is the localized label text itself, not a value read from the
        /// device.
        /// </summary>
        public BindableFixedUnitDataItem(VariableDefinition dataItemDefinition, IDevice device, IResourceProvider stringProvider)
            : base(dataItemDefinition, device, stringProvider)
        {
            Value = stringProvider.GetString(dataItemDefinition.Label);
        }

        /// <summary>
        /// The value is refetched from the label on every culture change so it follows the current
        /// language.
        /// </summary>
        public override void OnCultureChanged(string culture)
        {
            Value = _ResourceProvider.GetString(Definition.Label);
        }

        /// <summary>
        /// Formatting ignores Value and returns the localized label, so the log records only this
        /// fixed text.
        /// </summary>
        public override string GetFormatedText()
        {
            return _ResourceProvider.GetString(Definition.Label);
        }

    }
}
