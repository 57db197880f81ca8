/*
 * Shows the definition's label text from the resource provider as its value. The text is read at
 * construction and read again on every culture change, so the label follows the current language.
 */
using System.Text;
using SOLRELIO.Localization;
using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.Data
{
    //Bindable Data Item to display value
    public class BindableScreenLabelDataItem : DataItem
    {
        public BindableScreenLabelDataItem(VariableDefinition dataItemDefinition, IDevice device, IResourceProvider stringProvider)
            : base(dataItemDefinition, device, stringProvider)
        {
            Value = stringProvider.GetString(dataItemDefinition.Label);
        }

        public override void OnCultureChanged(string culture)
        {
            Value = _ResourceProvider.GetString(Definition.Label);
        }        

    }
}
