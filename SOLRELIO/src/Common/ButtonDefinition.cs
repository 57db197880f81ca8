/*
 * Holds a button's configuration on top of ControlDefinition, with each property bound to an XML
 * attribute through ConfigXMLField. The constructor presets the action type and alignment, and
 * Action falls back to the inherited Name when no action has been set.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class ButtonDefinition : ControlDefinition
    {
        private string _ActionType;
        private string _Action;
        private string _HorizontalAlignment;

        /// <summary>
        /// Starts at zero, so a button whose minwidth is never set reports 0.
        /// </summary>
        private Int32 _minwidth = 0;

        public ButtonDefinition()
        {
            // These defaults hold until the matching setter assigns another value.
            _ActionType = "Event";
            _HorizontalAlignment = "Stretch";



        }

        [ConfigXMLField("action")]
        public string Action
        {
            get
            {
                // Only null triggers the fallback, so an empty string set here is returned as is.
                // A button named "Save" with no action reports "Save".
                return _Action == null ? Name : _Action;
            }

            set
            {
                _Action = value;
            }
        }

        [ConfigXMLField("actionType")]
        public string ActionType
        {
            get
            {
                return _ActionType;
            }

            set
            {
                _ActionType = value;
            }
        }

        [ConfigXMLField("horizontalAlignment")]
        public string HorizontalAlignment
        {
            get
            {
                return _HorizontalAlignment;
            }

            set
            {
                _HorizontalAlignment = value;
            }
        }

         [ConfigXMLField("minwidth")]
        public Int32 MinWidth
        {
            get { return _minwidth; }
            set { _minwidth = value; }
        }

        [ConfigXMLField("style")]
        public string Style { get; set; }

    }
}
