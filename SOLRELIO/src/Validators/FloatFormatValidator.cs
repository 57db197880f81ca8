/*
 * Checks that a value parses as a float and, when the definition gives a format, that its digits
 * fit that format. The parts of the format before and after the dot become upper bounds on the
 * number of integer and fraction digits in a regular expression.
 */
using System;
using System.Text.RegularExpressions;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Validators;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Validates the float format value
    /// </summary>
    public class FloatFormatValidator : Validator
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
        /// Validation method.
        /// </summary>
        /// <returns>Boolean status</returns>
        public override bool isValid(Object value)
        {
            bool status = true;

            if (value != null)
            {
                string strValue = value.ToString().Trim();

                float i;
                if (!float.TryParse(strValue, out i))
                {
                    return false;
                }
                if (!String.IsNullOrEmpty(_FormatValidatorDefn.format))
                {
                    // For the format "5.2f", the first part gives 5 and the second, with its
                    // trailing f removed, gives 2, so the pattern allows up to five integer digits
                    // and up to two decimals: "123.45" matches and "123.456" does not.
                    string[] formatSplit = _FormatValidatorDefn.format.Split('.');
                    string maxLength = formatSplit[0];
                    string decimals = formatSplit[1].TrimEnd('f', 'F');
                    string floatstring = @"^[-+]?[0-9]{0," + maxLength + @"}(\.[0-9]{" + "0," + decimals + @"})?$";
                    Regex regx = new Regex(floatstring);
                    status = regx.IsMatch(value.ToString());
                }
            }
            return status;
        }

        #endregion
    }
}
