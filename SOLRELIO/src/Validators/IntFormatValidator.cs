/*
 * Checks that a value parses as an int and that its number of digits fits the count given in the
 * definition's format.
 */
using System;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Validators;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Validates the integer format value
    /// </summary>
    public class IntFormatValidator : Validator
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
                int i;

                // Text outside the int range fails parsing and so fails validation.
                if (int.TryParse(value.ToString(), out i))
                {
                    // Leading signs are stripped so that only digits are counted; for example,
                    // "-1234" counts 4 digits.
                    string strToBeValidate = value.ToString().TrimStart('+', '-');
                    int noOfDigits = strToBeValidate.ToString().Length;
                    if (!String.IsNullOrEmpty(_FormatValidatorDefn.format))
                    {
                        // Removing d and u from both ends of a format such as "4d" leaves "4", so
                        // up to four digits pass and "12345" fails.
                        string formatToBeValidate = _FormatValidatorDefn.format.Trim('d', 'u');
                        int formatNoOfDigits = Convert.ToInt16(formatToBeValidate);
                        status = ((noOfDigits > formatNoOfDigits) ? false : true);
                    }
                }
                else
                    status = false;
            }
            return status;
        }

        #endregion
    }
}
