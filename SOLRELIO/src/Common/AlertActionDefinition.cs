/*
 * Holds the configuration for one alert action as an ElementDefinition subclass with five settable
 * values. Action, ButtonType and Visible carry ConfigXMLField keys, while Text and Visibility
 * carry none. No property reads another, so the bool Visible and the string Visibility stay
 * independent of each other.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using SOLRELIO.Common;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class AlertActionDefinition : ElementDefinition
    {
        #region Members
        /// <summary>
        /// Null until assigned; the ButtonType setter stores any string unchanged.
        /// </summary>
        private string _buttonType;
        private String _text;
        private String _visibility;
        #endregion

        #region Properties
        [ConfigXMLField("action")]
        public string Action { get; set; }

        [ConfigXMLField("buttonType")]
        public string ButtonType
        {
            get
            {
                return _buttonType;
            }
            set
            {
                _buttonType = value;
            }
        }

        [ConfigXMLField("visible")]
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
            }
        }

        public String Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        public String Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                _visibility = value;
            }
        }

        /// <summary>
        /// Starts as true, so an instance whose Visible is never set reports itself visible.
        /// </summary>
        private bool _Visible = true;
        #endregion
    }
}
