/*
 * Configures a control with a default state that starts as "Active", and presets its inherited
 * Type to "image".
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class ImageStateDefinition : ControlDefinition
    {
        [ConfigXMLField("defaultState")]
        public string DefaultState { get; set; }

        public ImageStateDefinition()
        {
            this.DefaultState = "Active";
            this.Type = "image";
        }
    }
}
