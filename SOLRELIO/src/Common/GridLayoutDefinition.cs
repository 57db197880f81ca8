/*
 * Serializable ContainerDefinition subclass that adds no members beyond an empty constructor.
 */
#region [ Using ]

using System;

#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class GridLayoutDefinition : ContainerDefinition
    {
        public GridLayoutDefinition()
        {

        }
    }
}
