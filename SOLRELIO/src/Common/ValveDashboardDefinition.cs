/*
 * Serializable WidgetDefinition subclass that adds no fields, properties or defaults of its own.
 */
#region [ Using ]

using System;
using SOLRELIO.Configuration;


#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class ValveDashboardDefinition : WidgetDefinition
    {
        public ValveDashboardDefinition()
        {
        }
    }
}
