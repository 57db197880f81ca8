using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all DPI specific information of ProgressBar control defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WaveProgressBarDefinition : WaveControlDefinition
    {

    }
}
