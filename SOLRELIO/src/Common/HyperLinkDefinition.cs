/*
 * Serializable ControlDefinition subclass with no members of its own beyond an empty constructor.
 */
#region [ Using ]
using System;
using SOLRELIO.Configuration;
#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class HyperLinkDefinition : ControlDefinition
    {
        public HyperLinkDefinition()
        {
        }
    }
}
