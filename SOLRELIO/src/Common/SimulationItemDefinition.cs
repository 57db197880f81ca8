/*
 * Names the simulator for a simulation item through the simulator XML attribute.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class SimulationItemDefinition : ElementDefinition
    {
        [ConfigXMLField("simulator")]
        public string Simulator { get; set; }
    }
}
