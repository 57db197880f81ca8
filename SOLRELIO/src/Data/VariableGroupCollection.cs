/*
 * Groups keyed by their Name, so two groups with the same name cannot both be added.
 */
using System;
using System.Collections.ObjectModel;

namespace SOLRELIO.Data
{
    public class VariableGroupCollection : KeyedCollection<String, VariableGroup>
    {
        protected override String GetKeyForItem(VariableGroup item)
        {
            return item.Name;
        }
    }
}
