/*
 * Serializable WidgetDefinition subclass whose only member is an empty constructor.
 */
#region [ Using ]

using System;

#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class TrendWidgetDefinition : WidgetDefinition
    {
        public TrendWidgetDefinition()
        {
        }
    }
}
