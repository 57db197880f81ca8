using System;
using System.Text.RegularExpressions;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Validators;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Validates the String formats
    /// </summary>
    public class StringFormatValidator : Validator
    {
        private FormatValidatorDefinition _FormatValidatorDefn = null;

        #region Public Properties

        /// <summary>
        /// Definition Property
        /// </summary>
        public override ValidatorDefinition Definition
        {
            set
            {
                _FormatValidatorDefn = value as FormatValidatorDefinition;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// validate the string formats.
        /// </summary>
        /// <remarks>
        /// Validators for String format (public string format) -
        /// alphanumeric: use Regex to do [A-Za-z0-9]* comparison
        /// numeric:  use Regex to do [0-9]* comparison
        /// alphabetic:  use Regex to do [A-Za-z]* comparison
        /// ascii:  use Regex to do ^[a-zA-Z0-9_\s\.\W+]*$
        /// packedascii:  use Regex to do ^[a-zA-Z0-9_\s\.\W+]*$
        /// </remarks>
        /// <returns>Boolean status</returns>
        public override bool isValid(Object value)
        {
            bool status = true;

            if (value != null)
            {
                // Formats are matched case-sensitively, and an unknown format passes every value.
                switch (_FormatValidatorDefn.format)
                {
                    case "alphanumeric":
                        // The '*' quantifier lets an empty string pass.
                        Regex regxAlphaNumeric = new Regex(@"^[a-zA-Z0-9]*$");
                        status = regxAlphaNumeric.IsMatch(value.ToString());
                        break;
                    case "numeric":
                        Regex regxNumeric = new Regex(@"^[0-9]*$");
                        status = regxNumeric.IsMatch(value.ToString());
                        break;
                    case "alphabetic":
                        Regex regxAlpha = new Regex(@"^[a-zA-Z]*$");
                        status = regxAlpha.IsMatch(value.ToString());
                        break;
                    case "packedascii":
                    case "ascii":
                        Regex regxPacked = new Regex("^[a-zA-Z0-9_\\s\\.\\W+]*$");
                        status = regxPacked.IsMatch(value.ToString());
                        break;
                }
            }
            return status;
        }

        #endregion

    }
}
