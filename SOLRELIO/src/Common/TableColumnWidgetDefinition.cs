/*
 * Serializable ColumnDefinition subclass that adds nothing beyond an empty constructor.
 */
#region [ Using ]

using System;

#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class TableColumnWidgetDefinition : ColumnDefinition
    {
        public TableColumnWidgetDefinition()
        {
        }
    }
}
