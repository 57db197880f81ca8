/*
 * Builds a data item whose value is fixed at construction: a String definition's Value is looked
 * up through the resource provider, and any other type's Value is used unchanged.
 */
using System;
using System.Text;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Network;
using SOLRELIO.Client;

namespace SOLRELIO.Data
{
    public class BindableStaticDataItem : DataItem
    {
        public BindableStaticDataItem(VariableDefinition dataItemDefinition, IDevice device, Localization.IResourceProvider stringProvider)
            : base(dataItemDefinition, device, stringProvider)
        {
            if (dataItemDefinition.DataType == "String")
            {
                this.Value = _ResourceProvider.GetString(dataItemDefinition.Value);
            }
            else
            {
                this.Value = dataItemDefinition.Value;
            }
        }
    }
}
