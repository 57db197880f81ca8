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
    public class ElementDefinition : ConfigurationElement
    {                 
        #region Members
        /// <summary>
        /// These attributes hold the raw XML strings; nothing here checks them, so a missing
        /// attribute leaves null.
        /// </summary>
        private string _Access;
        private string _DataType;
        private string _Source;
        private string _Type;
        private string _Formatter;
        private string _Formatstring;
        private string _Cache;
        private string _Value;
        private string _SpecialUnit;
        private bool _IsIndexed;
        private string _IndexType;
        private int _RowMinIndex;
        private int _RowMaxIndex;
        private int _ColMinIndex;
        private int _ColMaxIndex;
        private string _RowIndexVariable;
        private string _ColIndexVariable;
        private string _IndexItemName;
        private string _LicensedIf;
        #endregion

        #region Constructor
        public ElementDefinition()
        {
        }
        #endregion

        #region API Properties
        // XML attributes that can be set 
        /// <summary>Used to set a description used that can be used for user-defined tool tips for this variable item. </summary>
            [ConfigXMLField("description")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        /// <summary>
        /// Description starts as an empty string rather than null, so tool tip code can use it
        /// without a null check.
        /// </summary>
        private string _Description=string.Empty;            
        /// <summary>Whether the value can be set ("read" or "read/write")</summary>
        [ConfigXMLField("access")]
        public string Access
        {
            get { return _Access; }
            set { _Access = value; }
        }

        /// <summary>Used to set the item's variable type (string, integer, etc) </summary>
        [ConfigXMLField("dataType")]
        public virtual string DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        /// <summary>Used to set the variable that will be used as the source for the value of this item. The item will attempt to read its value from
        /// this source (no effect if access=readonly). </summary>
        [ConfigXMLField("source")]
        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        /// <summary>
        /// Defines the type of data item that this is. This will be set in the xml such as type="Button" or type="Value" to define which item is to be used. 
        /// </summary>
        [ConfigXMLField("type")]
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Defines the presentation formatter that will be used with this item.
        /// </summary>
        [ConfigXMLField("formatter")]
        public string Formatter
        {
            // An empty or null formatter falls back to the data type, so an element with
            // dataType="Integer" and no formatter is formatted as "Integer".
            get
            {
                if (!string.IsNullOrEmpty(_Formatter))
                {
                    return _Formatter;
                }
                else
                    return _DataType;
            }
            set { _Formatter = value; }
        }

        /// <summary>
        /// This is related to the presentation formatter
        /// </summary>
        [ConfigXMLField("formatString")]
        public string FormatString
        {
            get { return _Formatstring; }
            set { _Formatstring = value; }
        }

        /// <summary>
        /// This is related to the presentation formatter
        /// </summary>
        [ConfigXMLField("cache")]
        public string Cache
        {
            get { return _Cache; }
            set { _Cache = value; }
        }

        /// <summary>
        /// Normally, you wouldn't want to set an initial value for a basic data item object because the initial value would be stuck there
        /// and would not be reset when the new value gets read. For things like a numeric box, you should just define the data type and
        /// let it automatically set its value from the source. If, however, you wanted to define something for all items of that type, you could
        /// set it here. Example of bad use: have source properties like "ConfigurationManager.ConfigurationVariable1" in the resource file because
        /// then you wouldn't be able to get the value of ConfigurationVariable1 out of setting it here restraining it to the single initial value here.
        /// Some parameters don't need a source and they will pick up from the value directly the value and this is intentional
        /// Another example of a good use is an alternate value to a button </summary>
        [ConfigXMLField("value")]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        // not in spec
        [ConfigXMLField("specialUnit")]
        public string SpecialUnit
        {
            get { return _SpecialUnit; }
            set { _SpecialUnit = value; }
        }


        [ConfigXMLField("isIndexed")]
        public bool IsIndexed
        {
            get { return _IsIndexed; }
            set { _IsIndexed = value; }
        }


        [ConfigXMLField("indexType")]
        public string IndexType
        {
            get { return _IndexType; }
            set { _IndexType = value; }
        }

        /// <summary>
        /// -1 marks a height that was never given; IsHeightMentioned tells that apart from an
        /// explicit -1 set from XML.
        /// </summary>
        protected int _Height = -1;

        /// <summary>
        /// Height of the item - expressed in number of rows
        /// </summary>
        [ConfigXMLField("height")]
        public int Height
        {
            get { return _Height; }
            // The flag is set on every assignment, including one that writes -1, and is never
            // cleared here.
            set { IsHeightMentioned = true; _Height = value; }
        }
        public bool IsHeightMentioned { get; set; }

        bool _IsColoringNeed = false;
        [ConfigXMLField("isColoringNeed")]
        public bool IsColoringNeed
        {
            get { return _IsColoringNeed; }
            set { _IsColoringNeed = value; }
        }

        /// <summary>
        /// The index bounds default to 0 and are not checked against each other, so a min larger
        /// than max is accepted as loaded.
        /// </summary>
        [ConfigXMLField("rowMinIndex")]
        public int RowMinIndex
        {
            get { return _RowMinIndex; }
            set { _RowMinIndex = value; }
        }

        [ConfigXMLField("rowMaxIndex")]
        public int RowMaxIndex
        {
            get { return _RowMaxIndex; }
            set { _RowMaxIndex = value; }
        }

        [ConfigXMLField("colMinIndex")]
        public int ColMinIndex
        {
            get { return _ColMinIndex; }
            set { _ColMinIndex = value; }
        }

        [ConfigXMLField("colMaxIndex")]
        public int ColMaxIndex
        {
            get { return _ColMaxIndex; }
            set { _ColMaxIndex = value; }
        }

        [ConfigXMLField("rowIndexVariable")]
        public string RowIndexVariable
        {
            get { return _RowIndexVariable; }
            set { _RowIndexVariable = value; }
        }

        [ConfigXMLField("colIndexVariable")]
        public string ColIndexVariable
        {
            get { return _ColIndexVariable; }
            set { _ColIndexVariable = value; }
        }

        /// <summary>
        /// Gets or sets the on value change event
        /// </summary>
        [ConfigXMLField("onValueChange")]
        public string OnValueChange
        {
            get { return _OnValueChange; }
            set { _OnValueChange = value; }
        }

        string _OnValueChange = string.Empty;

        [ConfigXMLField("indexItemName")]
        public string IndexItemName
        {
            get { return _IndexItemName; }
            set { _IndexItemName = value; }
        }

        /// <summary>
        /// Spans default to 1 so an element without columnSpan or rowSpan fills exactly one cell.
        /// </summary>
        int _ColumnSpan = 1;
        [ConfigXMLField("columnSpan")]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        int _RowSpan = 1;
        /// <summary>
        /// Height of the item - expressed in number of rows
        /// </summary>
        [ConfigXMLField("rowSpan")]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        [ConfigXMLField("licensedIf")]
        public string LicensedIf
        {
            get { return _LicensedIf; }
            set { _LicensedIf = value; }
        }

        /// <summary>
        /// An empty string means no alternate value, so the normal value is shown.
        /// </summary>
        string _AlternateValue = string.Empty;
        /// <summary>
        /// if not provided, the value will be displayed else this value is displayed 
        /// </summary>
        [ConfigXMLField("alternateValue")]
        public string AlternateValue { get { return _AlternateValue; } set { _AlternateValue = value; } }

         /// <summary>
         /// Defaults to true: an element is shown with a gauge unless the XML sets CanGaugeDisplay
         /// to false; note the attribute name keeps that capitalisation.
         /// </summary>
         bool _GaugeDisplay =true;

        /// <summary>
        /// if false, no gauge is needed to display the parameter value 
        /// </summary>
        [ConfigXMLField("CanGaugeDisplay")]
        public bool GaugeDisplay { get { return _GaugeDisplay; } set { _GaugeDisplay = value; } }

        string _Gaugeformat=string.Empty;

        [ConfigXMLField("gaugeformat")]
        public string GaugeFormat
        {
            get { return _Gaugeformat; }
            set { _Gaugeformat = value; }
        }

        bool _IsAvoidNaN = false;
        [ConfigXMLField("avoidNaN")]
        public bool IsAvoidNaN
        {
            get { return _IsAvoidNaN; }
            set { _IsAvoidNaN = value; }
        }

        /// <summary>
        /// Defaults to true, so elements take part in search unless the XML turns it off.
        /// </summary>
        bool _IsSearch = true;
        [ConfigXMLField("isSearch")]
        public bool IsSearch
        {
            get { return _IsSearch; }
            set { _IsSearch = value; }
        }

        string _valueContainterType;
        /// <summary>
        /// The XML attribute name is spelled "valueContainterType" and must match the configuration
        /// files exactly.
        /// </summary>
        [ConfigXMLField("valueContainterType")]
        public string ValueContainterType
        {
            get { return _valueContainterType; }
            set { _valueContainterType = value; }
        }

        private string _BackColor;
        /// <summary>
        /// set the back color of the item
        /// </summary>
        [ConfigXMLField("backColor")]
        public string BackColor { get { return _BackColor; } set { _BackColor = value; } }
        #endregion
    }
}
