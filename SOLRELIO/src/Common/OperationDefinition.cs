/*
 * Serializable VariableDefinition subclass that adds nothing beyond an empty constructor.
 */
namespace SOLRELIO.Common
{
    using System;
    [Serializable()]
    public class OperationDefinition : VariableDefinition
    {
        public OperationDefinition() {
        }
    }
}
