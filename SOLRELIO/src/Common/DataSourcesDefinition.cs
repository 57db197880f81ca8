/*
 * Serializable ElementDefinition subclass that declares no fields or properties of its own.
 */
namespace SOLRELIO.Common
{
    using System;
    using SOLRELIO.Configuration;

    [Serializable()]
    public class DataSourcesDefinition : ElementDefinition
    {
      
        public DataSourcesDefinition() {         
        }
    }
}
