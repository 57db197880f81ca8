/*
 * Configures a static text block's font weight, font size, field width and text wrapping from XML
 * attributes. Font weight starts as "Normal", and field width reads as "600" when it is unset or
 * blank.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class StaticTextBlockDefinition : ControlDefinition
    {
        private string _FontWeight;
        /// <summary>
        /// This has no default, so an unset font size stays 0.
        /// </summary>
        private int _FontSize;
        /// <summary>
        /// Kept as a string, so the getter passes any non-blank value through without checking that
        /// it is numeric.
        /// </summary>
        private string _FieldWidth;

        public StaticTextBlockDefinition()
        {
            _FontWeight = "Normal";
        }

        [ConfigXMLField("fontWeight")]
        public string FontWeight
        {
            get
            {
                return _FontWeight;
            }

            set
            {
                _FontWeight = value;
            }
        }

        [ConfigXMLField("fontSize")]
        public int FontSize
        {
            get
            {
                return _FontSize;
            }

            set
            {
                _FontSize = value;
            }
        }

        [ConfigXMLField("fieldWidth")]
        public string FieldWidth
        {
            get
            {
                // Null, empty and whitespace-only values all yield "600", so a stored "  " reads
                // back as "600", while "250" is returned unchanged.
                if (string.IsNullOrWhiteSpace(_FieldWidth)) return "600";
                else return _FieldWidth;
            }

            set
            {
                _FieldWidth = value;
            }
        }

        [ConfigXMLField("textWrapping")]
        public string TextWrapping { get; set; }
    }
}
