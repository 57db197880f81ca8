using System;

namespace SOLRELIO.Data
{
    /// <summary>
    /// The class used to represent an item with its value, quality and timestamp 
    /// </summary>
    public class ItemValue : ItemIdentifier
    {
        #region Private members
        private object m_Value = null;
        private bool m_QualitySpecified = false;
        /// <summary>
        /// DateTime.MinValue stands for no timestamp until TimestampSpecified is set.
        /// </summary>
        private DateTime m_Timestamp = DateTime.MinValue;
        private bool m_TimestampSpecified = false;
        private string _unit= string.Empty;
        private string _label = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ItemValue()
            : base()
        {
        }

        /// <summary>
        /// Only the identifier fields are copied; value, quality and timestamp keep their defaults.
        /// </summary>
        public ItemValue(ItemIdentifier item)
            : base()
        {
            if (item != null)
            {
                Name = item.Name;
                ItemPath = item.ItemPath;
                ClientHandle = item.ClientHandle;
                ServerHandle = item.ServerHandle;
            }
        }

        /// <summary>
        /// Creates an item with the specified name.
        /// </summary>
        /// <param name="itemName">The name.</param>
        public ItemValue(string itemName)
            : base(itemName)
        {
        }

        /// <summary>
        /// Creates an item with the specified name.
        /// </summary>
        /// <param name="itemName">The name.</param>
        public ItemValue(string itemName, object value)
            : base(itemName)
        {
            Value = value;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="item">The item to copy.</param>
        public ItemValue(ItemValue item)
            : base(item)
        {
            // Unit and Label are not copied by this constructor, so copies start with empty
            // strings.
            if (item != null)
            {
                Value = item.Value;
                QualitySpecified = item.QualitySpecified;
                Timestamp = item.Timestamp;
                TimestampSpecified = item.TimestampSpecified;
            }
        }
        #endregion

        #region API Properties
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// Boolean value to inform if the quality is specified by the DataSource 
        /// </summary>
        public bool QualitySpecified
        {
            get { return m_QualitySpecified; }
            set { m_QualitySpecified = value; }
        }

        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        public DateTime Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        /// <summary>
        /// Gets or sets whether the timestamp is specified.
        /// </summary>
        public bool TimestampSpecified
        {
            get { return m_TimestampSpecified; }
            set { m_TimestampSpecified = value; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        #endregion

        #region Public Methods
        public override object Clone()
        {
            // MemberwiseClone already copies Value and unit and label, so the clone shares the
            // same value object.
            ItemValue clone = (ItemValue)this.MemberwiseClone();
            clone.Value = this.Value;

            return clone;
        }

        public override string ToString()
        {
            // Name and value are joined without a separator, so "I1" with 5 gives "I15".
            return this.Name + (this.Value == null ? "Null" : this.Value.ToString());
        }
        #endregion
    }
}
