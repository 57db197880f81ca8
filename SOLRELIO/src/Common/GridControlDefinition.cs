/*
 * Serializable control definition whose constructor presets the inherited size and position fields
 * to 800 wide, 200 high at left 0, top 0.
 */
#region [ Using ]

using System;


#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class GridControlDefinition : ControlDefinition
    {
        public GridControlDefinition()
        {
            _Height = 200;
            _Width = 800;
            _left = 0;
            _top = 0;
        }
    }
}
