/*
 * Serializable widget definition that adds success and failure description strings, each tagged
 * with a ConfigXMLField name. It also offers a read-only UI accessor built on the inherited
 * element lookup.
 */
using System;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{

    [Serializable]
    public class WizardPageDefinition : WidgetDefinition
    {
        #region "Variables"

        private string successDescription;
        private string failedDescription;
        #endregion "Variables"
        #region "Properties"

        public UIDefinition UI
        {
            // Looked up on every read rather than cached; yields null when GetElement returns null
            // or returns an element that is not a UIDefinition.
            get { return GetElement("UI") as UIDefinition; }
        }

        [ConfigXMLField("successDescription")]
        public string SuccessDescription
        {
            get { return successDescription; }
            set { successDescription = value; }
        }

        [ConfigXMLField("failedDescription")]
        public string FailedDescription
        {
            get { return failedDescription; }
            set { failedDescription = value; }
        }

        #endregion "Properties"

    }
}
