/*
 * Holds one HART request or reply parameter read from configuration XML, with each public property
 * bound to the XML attribute named in its ConfigXMLFieldAttribute. DDConfiguration casts each
 * child of a command's Request or Reply section to this type, skips any child that is not one, and
 * copies Name, DataType, Length, Value, Group and Position into a new Parameter mapped to that
 * command's name. Every property simply passes through to its backing field, so any attribute the
 * loader does not set keeps its field initializer value.
 */
using System;
using SOLRELIO.Configuration;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// Name and Value are not declared here; DDConfiguration reads them from instances of this
    /// type.
    /// </summary>
    public class HartParamDefinition: ElementDefinition
    {
       #region Definitions
        
        private string _DataType = string.Empty;
        /// <summary>
        /// Index and Position start at -1, so an unset value can be told apart from a configured 0.
        /// </summary>
        private int _Index = -1;
        /// <summary>
        /// Passed as the length argument of the Parameter constructor in DDConfiguration; stays 0
        /// when the attribute is absent.
        /// </summary>
        private int _Length = 0;
        /// <summary>
        /// Copied unchanged onto the Parameter's Group, so an absent attribute yields an empty
        /// string rather than null.
        /// </summary>
        private string _Group = string.Empty;
        /// <summary>
        /// Bitmask, ShiftLeft, ShiftRight and BitPosition default to 0 and are stored exactly as
        /// given, with no range check.
        /// </summary>
        private int _Bitmask = 0;
        private int _ShiftLeft = 0;
        private int _ShiftRight = 0;
        private int _Position = -1;
        private bool _IsConstantParam = false;
        private int _BitPosition = 0;
        private string _ProcessItemName = string.Empty;
     
        #endregion
     
        /// <summary>
        /// Attribute: Index
        /// </summary>
        [ConfigXMLFieldAttribute("index")]
        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }

        /// <summary>
        /// Attribute: Position
        /// </summary>
        [ConfigXMLFieldAttribute("position")]
        public int Position
        {
            get
            {
                // Returns -1 unless the XML supplied a position; DDConfiguration copies this onto
                // Parameter.Position without checking it.
                return _Position;
            }
            set
            {
                _Position = value;
            }
        }
  
        /// <summary>
        /// Attribute: Length
        /// </summary>
        [ConfigXMLFieldAttribute("length")]
        public int Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
            }
        }
        /// <summary>
        /// Attribute: Group
        /// </summary>
        [ConfigXMLFieldAttribute("group")]
        public string Group
        {
            get
            {
                return _Group;
            }
            set
            {
                _Group = value;
            }
        }
        /// <summary>
        /// Attribute: BitMask
        /// </summary>
        [ConfigXMLFieldAttribute("bitmask")]
        public int Bitmask
        {
            get
            {
                return _Bitmask;
            }
            set
            {
                _Bitmask = value;
            }
        }

        /// <summary>
        /// Attribute: ShiftLeft
        /// </summary>
        [ConfigXMLFieldAttribute("shiftLeft")]
        public int ShiftLeft
        {
            get
            {
                return _ShiftLeft;
            }
            set
            {
                _ShiftLeft = value;
            }
        }

        /// <summary>
        /// Attribute: ShiftRight
        /// </summary>
        [ConfigXMLFieldAttribute("shiftRight")]
        public int ShiftRight
        {
            get
            {
                return _ShiftRight;
            }
            set
            {
                _ShiftRight = value;
            }
        }

        /// <summary>
        /// Attribute: IsConstantParam
        /// </summary>
        [ConfigXMLFieldAttribute("isConstantParam")]
        public bool IsConstantParam
        {
            get
            {
                return _IsConstantParam;
            }
            set
            {
                _IsConstantParam = value;
            }
        }
        /// <summary>
        /// Attribute: BitPosition
        /// </summary>
        [ConfigXMLFieldAttribute("bitPosition")]
        public int BitPosition
        {
            get
            {
                return _BitPosition;
            }
            set
            {
                _BitPosition = value;
            }
        }

        /// <summary>
        /// Attribute: ProcessItemName
        /// </summary>
        [ConfigXMLFieldAttribute("processItemName")]
        public virtual string ProcessItemName
        {
            // The only virtual property here, so a derived definition can change how this name is
            // read or stored.
            get
            {
                return _ProcessItemName;
            }
            set
            {
                _ProcessItemName = value;
            }
        }
    }
}
