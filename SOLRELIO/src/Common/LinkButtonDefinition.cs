/*
 * Defines a button that adds a shortcut key attribute. On construction it sets the inherited
 * TypeOf to "LinkButton" after ButtonDefinition's own defaults have run.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class LinkButtonDefinition : ButtonDefinition
    {
        public LinkButtonDefinition()
        {
            TypeOf = "LinkButton";
        }

        [ConfigXMLField("shortCutKey")]
        public string ShortCutKey { get; set; }
    }
}
