/*
 * Serializable widget definition subclass that adds nothing to WidgetDefinition beyond its own
 * type.
 */
#region [ Using ]

using System;

#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class AlertWidgetDefinition : WidgetDefinition
    {
        public AlertWidgetDefinition()
        {
        }
    }
}
