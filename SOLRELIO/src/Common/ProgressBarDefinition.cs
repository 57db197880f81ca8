/*
 * Configures a progress bar's minimum, maximum and foreground from XML attributes.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class ProgressBarDefinition : ControlDefinition
    {
        /// <summary>
        /// There are no defaults or range check here: both bounds start at 0, and nothing keeps
        /// Minimum below Maximum.
        /// </summary>
        [ConfigXMLField("minimum")]
        public int Minimum { get; set; }

        [ConfigXMLField("maximum")]
        public int Maximum { get; set; }

        [ConfigXMLField("foreground")]
        public string Foreground { get; set; }
    }
}
