/*
 * Serializable VariableDefinition subclass whose only member is an empty constructor.
 */
namespace SOLRELIO.Common
{
    using System;
    [Serializable()]
    public class OperationsDefinition : VariableDefinition
    {
        public OperationsDefinition() {
        }
    }
}
