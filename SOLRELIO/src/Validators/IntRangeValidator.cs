/*
 * Accepts null, rejects text that is not a valid int, and otherwise checks the value, widened to
 * Int64, against the definition's minValue and maxValue.
 */
using System;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Validators;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Validates the integet range value
    /// </summary>
    public class IntRangeValidator : Validator
    {
        /// <summary>
        /// Set through Definition; the as cast makes it null for other definition types.
        /// </summary>
        private RangeValidatorDefinition _RangeValidatorDefn = null;

        #region Public Properties

        /// <summary>
        /// Definition Property
        /// </summary>
        public override ValidatorDefinition Definition
        {
            set
            {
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
            bool status = true;

            if (value != null)
            {
                int i;

                // Because the text is parsed as an int, values beyond the Int32 range fail here
                // even though the comparison uses Int64.
                if (int.TryParse(value.ToString(), out i))
                {
                    status = ValueComparer.IsValueWithInRange<Int64>(Convert.ToInt64(value), _RangeValidatorDefn.minValue, _RangeValidatorDefn.maxValue);
                }
                else
                    status = false;
            }
            return status;
        }

        #endregion
    }
}
