using System;

namespace SOLRELIO.Common
{
    /// <summary>
    ///     DPI Item Definition
    /// </summary>
    [Serializable]
    public class ItemDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    }
}
