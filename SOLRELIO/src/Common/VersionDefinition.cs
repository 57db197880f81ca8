/*
 * Serializable ElementDefinition subclass that declares nothing beyond an empty constructor.
 */
namespace SOLRELIO.Common
{
    using System;
    using SOLRELIO.Configuration;

    [Serializable()]
    public class VersionDefinition : ElementDefinition
    {
     
        public VersionDefinition() {
        }
    }
}
