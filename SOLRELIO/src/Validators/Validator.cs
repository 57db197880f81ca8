using System;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Validator Interface which provides the contructs to be implnted by all derived validator
    /// classes.
    /// </summary>
    public abstract class Validator : IValidator
    {
        #region Data Members

        protected IDevice _Device = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Target Device property
        /// </summary>
        public IDevice Device
        {
            // Write-only; derived validators read _Device directly.
            set { this._Device = value; }
        }

        /// <summary>
        /// Definition Property
        /// </summary>
        public abstract ValidatorDefinition Definition { set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Derived validators may read Device and Definition here, so both must be set before this
        /// call.
        /// </summary>
        public virtual void InitializeValidator()
        {
            //Derive classes can override and implement there initialization functions.
        }

        /// <summary>
        /// Validation method.
        /// </summary>
        /// <returns>Boolean status</returns>
        public abstract bool isValid(Object value);

        #endregion
    }

}
