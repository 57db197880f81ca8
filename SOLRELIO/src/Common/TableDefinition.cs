using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all information of a Table Widget defined in ConfigDb
    /// </summary>
    [Serializable]
    public class TableDefinition : ControlDefinition
    {
    }

    /// <summary>
    /// Adds no members of its own. It exists only as a distinct type that inherits everything from
    /// TableDefinition.
    /// </summary>
    [Serializable]
    public class GroupBoxTableDefinition : TableDefinition
    {
    }
}
