/*
 * Configures a hyperlink control with a command name, shortcut key, launcher and action, each read
 * from its ConfigXMLField attribute.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class HyperlinkDefinition : ControlDefinition
    {
        [ConfigXMLField("commandName")]
        public string CommandName { get; set; }

        [ConfigXMLField("shortCutKey")]
        public string ShortCutKey { get; set; }

        [ConfigXMLField("launcher")]
        public string Launcher { get; set; }
        
        /// <summary>
        /// Unlike ButtonDefinition.Action, this does not fall back to Name and stays null when
        /// unset.
        /// </summary>
        [ConfigXMLField("action")]
        public string Action { get; set; }

    }
}
