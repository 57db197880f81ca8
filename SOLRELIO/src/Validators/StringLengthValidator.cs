/*
 * Accepts null and otherwise checks the length of the value's string form against the definition's
 * minLength and maxLength.
 */
using System;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Validators;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Validates the String values.
    /// </summary>
    public class StringLengthValidator : Validator
    {
        private LengthValidatorDefinition _LengthValidatorDefn = null;

        #region Public Properties

        /// <summary>
        /// Definition Property
        /// </summary>
        public override ValidatorDefinition Definition
        {
            set
            {
                // The as cast leaves the field null for other definition types.
                _LengthValidatorDefn = value as LengthValidatorDefinition;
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
                // Any object is measured by its Convert.ToString text, so the number 1234 has a
                // length of 4.
                int length = Convert.ToString(value).Length;

                status = ValueComparer.IsValueWithInRange<int>(length, _LengthValidatorDefn.minLength, _LengthValidatorDefn.maxLength);
            }
            return status;
        }

        #endregion

    }
}
