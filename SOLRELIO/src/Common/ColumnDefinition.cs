/*
 * Configures a column whose width maps to the XML width attribute.
 */
using System;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class ColumnDefinition : ElementDefinition
    {
        [ConfigXMLField("width")]
        public int Width { get; set; }

        public ColumnDefinition()
        {
            // Width defaults to 800 until a value is assigned.
            Width = 800;
        }
    }
}
