/*
 * Serializable container definition whose constructor presets the inherited fields to a box 1000
 * wide and 200 high at left 0, top 0.
 */
#region [ Using ]

using System;

#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class GroupBoxLayoutDefinition : ContainerDefinition
    {
        public GroupBoxLayoutDefinition()
        {
            _Height = 200;
            _Width = 1000;
            _left = 0;
            _top = 0;
        }
    }
}
