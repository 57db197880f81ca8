using System;
using SOLRELIO.Common;

namespace SOLRELIO.Common
{    
    /// <summary>
    /// Conditions depend on features, so InitializeConditions must run after all features are
    /// initialized.
    /// </summary>
    public interface IConditionManager : IDisposable
    {
        /// <summary>
        /// Allow to check if Condition is valid or not
        /// </summary>
        bool IsConditionValid(string name);

        /// <summary>
        /// Initlaize the Condition. NEeded to be called when all feaures are initlaized
        /// </summary>
        void InitializeConditions();
    }

}
