/*
 * Configures a text box built on WaveControlDefinition, with units both shown and included by
 * default.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class WaveTextBoxDefinition : WaveControlDefinition
    {
        private Boolean _includeUnit = true;

        public WaveTextBoxDefinition()
        {
            // ShowUnit is inherited and separate from IncludeUnit. The constructor turns ShowUnit
            // on, while IncludeUnit starts true through its field initializer.
            this.ShowUnit = true;
        }

        [ConfigXMLField("includeUnit")]
        public Boolean IncludeUnit
        {
            get
            {
                return _includeUnit;
            }
            set
            {
                _includeUnit = value;
            }
        }
    }
}
