using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all information of Wizard Mediator defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WizardMediatorDefinition : VariableDefinition
    {
    }
    
    /// <summary>
    /// This class stores all information of Wizard Mediators defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WizardMediatorsDefinition : VariableDefinition
    {
    }
}
