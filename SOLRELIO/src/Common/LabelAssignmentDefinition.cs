/*
 * Serializable widget definition whose constructor sets the inherited TypeOf to "LineText" and
 * adds nothing else.
 */
#region [ Using ]

using System;


#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class LabelAssignmentDefinition : WidgetDefinition
    {
        public LabelAssignmentDefinition()
        {
            TypeOf = "LineText";
        }
    }
}
