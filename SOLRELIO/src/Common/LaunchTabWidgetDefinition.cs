/*
 * Holds a widget definition whose single tagged Target string is set to "Tab" on construction and
 * can be replaced through its setter.
 */
using System;

using SOLRELIO.Configuration;
using SOLRELIO.Util;

namespace SOLRELIO.Common
{
    [Serializable]
    public class LaunchTabWidgetDefinition : ElementDefinition
    {
        private string target;
        public LaunchTabWidgetDefinition()
        {
            Target = "Tab";
        }
        [ConfigXMLField("target")]
        public string Target
        {
            get { return target; }
            set { target = value; }
        }
    }
}
