/*
 * Serializable WidgetDefinition subclass with an empty constructor and no other members.
 */
#region [ Using ]

using System;

#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class DTMAlertWidgetDefinition : WidgetDefinition
    {
        public DTMAlertWidgetDefinition()
        {
        }
    }
}
