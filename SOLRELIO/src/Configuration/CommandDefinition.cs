using System;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace SOLRELIO.Configuration
{
    /// <summary>
    /// description: This class defines a basic item that can be put on an interface. The item can get its value from a source, and can display (or set) its
    /// value on an interface.
    /// The values of some properties (such as source and access) can be set by code. For example, a "database address" input box with xml property
    /// source=DatabaseManager.LogAdress could be used on a configuration screen. The box would get its initial value from DatabaseManager.LogAdress, and
    /// if the user changed the value of the box, the value of DatabaseManager.LogAdress would also be changed. LogAdress is LogAddress is not a
    /// modbus value. An example of a modbus element would be "I1" (Direct input 1).
    /// Since we are dealing with properties, the address is not used. Rather, the code is referred to as the in the code manual
    /// i.e. "RefrigerationSetPoint" or "Transducer3".
    /// The type property defines the type of data item that this is. This will be set in the xml such as type="Button" or type="Value" to define which item
    /// is to be used.
    /// </summary>
    [Serializable()]
    public class CommandDefinition : ElementDefinition
    {                 
        #region Constructor
        /// <summary>
        /// Adds only the write delay; every other attribute is inherited from ElementDefinition.
        /// </summary>
        public CommandDefinition()
        {
        }
        #endregion

        #region API Properties

        /// <summary>
        /// Defines the time between two consecutives writes in milliseconds 
        /// </summary>
        [ConfigXMLField("writeDelay")]
        public int WriteDelay
        {
            get { return _WriteDelay; }
            set { _WriteDelay = value; }
        }
        /// <summary>
        /// 0 means consecutive writes are sent with no pause between them.
        /// </summary>
        protected int _WriteDelay = 0;

        #endregion
    }
}
