using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all information of an ImageInfos control defined in ConfigDb
    /// </summary>
    [Serializable]
    public class ImageInfosDefinition : ControlDefinition
    {
    }
}
