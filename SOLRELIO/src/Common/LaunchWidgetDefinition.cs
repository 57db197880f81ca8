/*
 * Holds a widget definition with one tagged Target string. The empty constructor leaves Target
 * null until it is set.
 */
using System;

using SOLRELIO.Configuration;
using SOLRELIO.Util;

namespace SOLRELIO.Common
{
    [Serializable]
    public class LaunchWidgetDefinition : ElementDefinition
    {
        private string target;
        public LaunchWidgetDefinition() 
        {

        }
        [ConfigXMLField("target")]
        public string Target
        {
            get { return target; }
            set { target = value; }
        }
    }
}
