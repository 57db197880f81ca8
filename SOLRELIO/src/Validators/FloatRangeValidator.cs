/*
 * Accepts null, rejects text that does not parse as a float, and otherwise checks the float value
 * against the definition's minValue and maxValue through ValueComparer.
 */
using System;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Validators;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Validates the float range value
    /// </summary>
    public class FloatRangeValidator : Validator
    {
        private RangeValidatorDefinition _RangeValidatorDefn = null;

        #region Public Properties

        /// <summary>
        /// Definition Property
        /// </summary>
        public override ValidatorDefinition Definition
        {
            set
            {
                // The as cast leaves the definition null when another type is given.
                _RangeValidatorDefn = value as RangeValidatorDefinition;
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
            // A null value is treated as valid.
            bool status = true;

            if (value != null)
            {
                float i;

                // The parse only screens the text; the value that is compared comes from
                // Convert.ToSingle on the original object.
                if (float.TryParse(value.ToString(), out i))
                {

                    status = ValueComparer.IsValueWithInRange<float>(Convert.ToSingle(value), _RangeValidatorDefn.minValue, _RangeValidatorDefn.maxValue);
                }
                else
                    status = false;
            }
            return status;
        }
        #endregion
    }
}
