using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace SOLRELIO.Configuration
{
    /// <summary>
    /// Description: This defines a class that may be used in conjunction with the serialization/deserialization methods in order to be used in the XML-file. 
    /// This will inform me what text/value to call it by in the XML file. to XML file.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]  //Only allow it on a property
    public class ConfigXMLFieldAttribute : System.Attribute
    {
        #region Members
        /// <summary>
        /// The name is the XML attribute or element name the property is read from, matched as
        /// given.
        /// </summary>
        private string _Name;
        #endregion

        #region API Properties

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Takes the name in the XML file for the property the attribute is placed on.
        /// </summary>
        public ConfigXMLFieldAttribute(string name)
        {
            _Name = name;
        }
        #endregion
    }
}
