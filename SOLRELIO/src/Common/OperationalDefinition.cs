/*
 * Serializable ElementDefinition subclass with two serializable subclasses,
 * ExecuteOperationDefinition and PublishStateDefinition. None of the three adds fields or
 * properties, so they differ only by their type.
 */
namespace SOLRELIO.Common
{
    using System;
    using SOLRELIO.Configuration;

    [Serializable()]
    public class OperationalDefinition : ElementDefinition
    {      
        public OperationalDefinition() {            
        }
    }

    [Serializable()]
    public class ExecuteOperationDefinition : OperationalDefinition
    {
        public ExecuteOperationDefinition()
        {
        }
    }

    [Serializable()]
    public class PublishStateDefinition : OperationalDefinition
    {
        public PublishStateDefinition() {
        }
    }
}
