/*
 * Serializable WaveControlDefinition subclass that sets no defaults, so it keeps whatever its base
 * constructors assign.
 */
#region [ Using ]

using System;
using SOLRELIO.Configuration;

#endregion [ Using ]

namespace SOLRELIO.Common
{
    [Serializable]
    public class TextBlockDefinition : WaveControlDefinition
    {
        public TextBlockDefinition()
        {
        }
    }
}
