/*
 * Serializable WidgetDefinition subclass with an empty constructor and no members of its own.
 */
#region [ Using ]

using System;


#endregion [ Using ]
namespace SOLRELIO.Common
{
    [Serializable]
    public class CompareTrendsWidgetDefinition : WidgetDefinition
    {
        public CompareTrendsWidgetDefinition()
        {
        }
    }
}
