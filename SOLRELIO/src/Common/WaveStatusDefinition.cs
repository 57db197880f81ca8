using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all DPI specific information of Status control defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WaveStatusDefinition : WaveImageOverTextControlDefinition
    {
        /// <summary>
        /// Inherits all the image, prefix, suffix and label settings from
        /// WaveImageOverTextControlDefinition and adds status-specific ones.
        /// </summary>
        private string _statusInfo;
        /// <summary>
        /// Gets or sets the statusInfo value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("statusInfo")]
        public string StatusInfo
        {
            get { return _statusInfo; }
            set { _statusInfo = value; }
        }

        /// <summary>
        /// The IsLabelMentioned flag separates an explicit false from an absent attribute.
        /// </summary>
        private bool _isLabel;
        /// <summary>
        /// Gets or sets the isLabel value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("isLabel")]
        public bool IsLabel
        {
            get { return _isLabel; }
            set 
            {
                // Set before the value, on every assignment, so even isLabel="false" counts as
                // mentioned.
                IsLabelMentioned = true;
                _isLabel = value; 
            }
        }

        /// <summary>
        /// Publicly settable, so code can clear or force the flag independently of IsLabel.
        /// </summary>
        private bool _isLabelMentioned = false;
        /// <summary>
        /// Gets or sets whether the isLabel property was set from the control configuration.
        /// </summary>
        public bool IsLabelMentioned
        {
            get
            {
                return _isLabelMentioned;
            }
            set
            {
                _isLabelMentioned = value;
            }
        }
    }
}
