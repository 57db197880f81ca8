/*
 * Serializable ControlDefinition subclass whose constructor sets TypeOf to "WaveRadioButton"; it
 * derives from ControlDefinition, not WaveControlDefinition.
 */
#region Using

using System;
using SOLRELIO.Configuration;


#endregion

namespace SOLRELIO.Common
{
    [Serializable]
    public class WaveRadioButtonDefinition : ControlDefinition
    {
        public WaveRadioButtonDefinition()
        {
            TypeOf = "WaveRadioButton";
        }
    }
}
