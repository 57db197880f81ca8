/*
 * Defines configuration items that each name a variable. The indexed variant adds an index name
 * and a group. Two list types hold the items. Each property is bound through ConfigXMLField to the
 * XML field written beside it, and both item classes are marked serializable.
 */
using System;
using System.Collections.Generic;
using SOLRELIO.Configuration;
using System.Xml.Serialization;

namespace SOLRELIO.FDI
{
    [Serializable]
    public class DDItemDefinition : ElementDefinition
    {
        private string _VarName;
        
        [ConfigXMLField("VarName")]
        public string VarName
        {
            get { return _VarName; }
            set { _VarName = value; }
        }
    }

    [Serializable]
    public class DDIndexItemDefinition : DDItemDefinition
    {
        private string _IndexName;
        private string _group;

        [ConfigXMLField("IndexName")]
        public string IndexName
        {
            get { return _IndexName; }
            set { _IndexName = value; }
        }
        
        [ConfigXMLField("group")]
        public string group
        {
            get { return _group; }
            set { _group = value; }
        }
    }

    /// <summary>
    /// DDIndexItemDefinition derives from DDItemDefinition, so this list also accepts indexed
    /// items, seen through the base type.
    /// </summary>
    public class DDItemCollection : System.Collections.Generic.List<DDItemDefinition>
    {
    }

    public class DDIndexItemCollection : System.Collections.Generic.List<DDIndexItemDefinition>
    {
    }
}
