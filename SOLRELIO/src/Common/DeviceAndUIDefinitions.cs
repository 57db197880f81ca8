using System.Collections.ObjectModel;
using SOLRELIO.Configuration;
using SOLRELIO.Util;

namespace SOLRELIO.Common
{
    [System.Serializable]
    public class MenuItemDefinition : ElementDefinition
    {
        /// <summary>
        /// This default is false, unlike Enabled, so an entry with no visible attribute reads as
        /// hidden unless IsVisibleMentioned is checked first.
        /// </summary>
        private bool _Visible = false;
        private string _Action = string.Empty;
        private string _ActionType = string.Empty;
        private bool _Enabled = true;
        private bool _isLauncher=false;

        #region Properties

        /// <summary>
        /// Assigning false here does not touch IsEnableMentioned or IsVisibleMentioned, because
        /// those flags are raised only by the Enabled and Visible setters.
        /// </summary>
        public MenuItemDefinition()
        {
            IsFirstInGroup = false;
        }

        [ConfigXMLField("isLauncher")]
        public bool IsLauncher
        {
            get { return _isLauncher; }
            set { _isLauncher = value; }
        }        
        /// <summary>
        /// Gets or sets the small icon path.
        /// </summary>
        /// <value>The small icon path.</value>
        [ConfigXMLField("smallIconPath")]
        public string SmallIconPath { get; set; }
        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>The name of the command.</value>
        [ConfigXMLField("commandName")]
        public string CommandName { get; set; }
        /// <summary>
        /// Gets or sets the short cut key.
        /// </summary>
        /// <value>The short cut key.</value>
        [ConfigXMLField("shortCutKey")]
        public string ShortCutKey { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is first in group.
        /// </summary>
        /// <value><c>true</c> if this instance is first in group; otherwise, <c>false</c>.</value>
        [ConfigXMLField("isFirstInGroup")]
        public bool IsFirstInGroup { get; set; }
        /// <summary>
        /// Gets or sets the launcher.
        /// </summary>
        /// <value>The launcher.</value>
        [ConfigXMLField("launcher")]
        public string Launcher { get; set; }
        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        [ConfigXMLField("action")]
        public string Action
        {
            get { return _Action; }
            set { _Action = value; }
        }
        /// <summary>
        /// Gets or sets the type of the action.
        /// </summary>
        /// <value>The type of the action.</value>
        [ConfigXMLField("actionType")]
        public string ActionType
        {
            get { return _ActionType; }
            set { _ActionType = value; }
        }

        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>The enabled.</value>
        [ConfigXMLField("enabled")]
        public bool Enabled
        {
            get { return _Enabled; }
            // Any assignment raises IsEnableMentioned, including one that repeats the default
            // true. Do not assign Enabled in a constructor, or every instance would look as if the
            // attribute had been given.
            set
            {
                IsEnableMentioned = true;
                _Enabled = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enable mentioned.
        /// </summary>
        /// <value><c>true</c> if this instance is enable mentioned; otherwise, <c>false</c>.</value>
        public bool IsEnableMentioned { get; set; }
        /// <summary>
        /// Gets or sets the visible.
        /// </summary>
        /// <value>The visible.</value>
        [ConfigXMLField("visible")]
        public bool Visible
        {
            get { return _Visible; }
            // Any assignment raises IsVisibleMentioned, including one that repeats the default
            // false. Do not assign Visible in a constructor, or the flag would no longer show that
            // the attribute was given.
            set { _Visible = value; IsVisibleMentioned = true; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible mentioned.
        /// </summary>
        /// <value><c>true</c> if this instance is visible mentioned; otherwise, <c>false</c>.</value>
        public bool IsVisibleMentioned { get; set; }
        /// <summary>
        /// Gets or sets the name of the print section.
        /// </summary>
        /// <value>The name of the print section.</value>
        [ConfigXMLField("printSectionName")]
        public string PrintSectionName { get; set; }
        /// <summary>
        /// Gets or sets the can print.
        /// </summary>
        /// <value>The can print.</value>
        [ConfigXMLField("canPrint")]
        public string CanPrint { get; set; }
        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        [ConfigXMLField("source")]
        public string Source { get; set; }
        /// <summary>
        /// Gets or sets the visible if.
        /// </summary>
        /// <value>The visible if.</value>
        [ConfigXMLField("visibleIf")]
        public string VisibleIf { get; set; }

        /// <summary>
        /// Gets or sets the place holder.
        /// </summary>
        /// <value>The place holder.</value>
        [ConfigXMLField("placeHolder")]
        public string PlaceHolder { get; set; }
        #endregion
    }

    [System.Serializable]
    public class MenuSeparatorDefinition : MenuItemDefinition { }
    [System.Serializable]
    public class MenuDefinition : MenuItemDefinition { }

    #region FormatterDefinition
    [System.Serializable]
    public class FormatterDefinition : ElementDefinition { }
    #endregion

    #region RelationalVariableCollectionDefinition
    [System.Serializable]
    public class RelationalVariableCollectionDefinition : ElementDefinition { }
    #endregion

    /// <summary>
    /// Base for most variable kinds. Every subclass constructor runs after this one, so a subclass
    /// default such as Source or UpdateOnWrite replaces the value set here, and attributes read
    /// from XML then replace both.
    /// </summary>
    [System.Serializable]
    public class VariableDefinition : ElementDefinition
    {
        private bool _updateOnWrite;
        private string _prefixLabel;
        private int _minValue;
        private int _maxValue;
        private string _upperLimit;
        private string _lowerLimit;
        private string _storageType;
        private int _cache;
        private int _expiry;
        private bool _isExpired;
        private string _unit;
        private string _enum;
        /// <summary>
        /// This is a public field as well as the backing store for IsSort, so writes that bypass
        /// the property land here too.
        /// </summary>
        public bool _isSort = true;
        private bool _isUploadable;
        private bool _isDownloadable;
        private int _uploadDownloadOrder;
        private bool _isEditable;

        /// <summary>
        /// The defaults are Source "Device", StorageType "Dynamic", Cache -1 (not cacheable), empty
        /// limits, sorting on and UpdateOnWrite off. MinValue, MaxValue and Expiry keep the int
        /// default 0.
        /// </summary>
        public VariableDefinition()
        {
            Source = "Device";

            StorageType = "Dynamic";

            // Cache -1 keeps IsCacheable false until the configuration supplies a positive value.
            Cache = -1;

            // The limits are kept as strings and default to empty rather than null, so callers can
            // test them with string methods without a null check.
            LowerLimit = string.Empty;
            UpperLimit = string.Empty;

            IsSort = true;
            UpdateOnWrite = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [update on write].
        /// </summary>
        /// <value><c>true</c> if [update on write]; otherwise, <c>false</c>.</value>
        [ConfigXMLField("updateOnWrite")]
        public bool UpdateOnWrite
        {
            get { return _updateOnWrite; }
            set { _updateOnWrite = value; }
        }
        /// <summary>
        /// Gets or sets the prefix label.
        /// </summary>
        /// <value>The prefix label.</value>
        [ConfigXMLField("prefixLabel")]
        public string PrefixLabel
        {
            get { return _prefixLabel; }
            set { _prefixLabel = value; }
        }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        /// <value>The min value.</value>
        [ConfigXMLField("minValue")]
        public int MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }
        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        /// <value>The max value.</value>
        [ConfigXMLField("maxValue")]
        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        /// <summary>
        /// Gets or sets the upper limit.
        /// </summary>
        /// <value>The upper limit.</value>
        [ConfigXMLField("upperLimit")]
        public string UpperLimit
        {
            get { return _upperLimit; }
            set { _upperLimit = value; }
        }
        /// <summary>
        /// Gets or sets the lower limit.
        /// </summary>
        /// <value>The lower limit.</value>
        [ConfigXMLField("lowerLimit")]
        public string LowerLimit
        {
            get { return _lowerLimit; }
            set { _lowerLimit = value; }
        }
        /// <summary>
        /// Gets or sets the type of the storage.
        /// </summary>
        /// <value>The type of the storage.</value>
        [ConfigXMLField("storageType")]
        public string StorageType
        {
            get { return _storageType; }
            set { _storageType = value; }
        }
        /// <summary>
        /// Gets or sets the cache.
        /// </summary>
        /// <value>The cache.</value>
        [ConfigXMLField("cache")]
        public int Cache
        {
            get { return _cache; }
            set { _cache = value; }
        }
        /// <summary>
        /// Gets or sets the expiry.
        /// </summary>
        /// <value>The expiry.</value>
        [ConfigXMLField("expiry")]
        public int Expiry
        {
            get { return _expiry; }
            set { _expiry = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is expired.
        /// </summary>
        /// <value><c>true</c> if this instance is expired; otherwise, <c>false</c>.</value>
        [ConfigXMLField("isExpired")]
        public bool IsExpired
        {
            get { return _isExpired; }
            set { _isExpired = value; }
        }
        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        [ConfigXMLField("unit")]
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        /// <summary>
        /// Gets or sets the enum.
        /// </summary>
        /// <value>The enum.</value>
        [ConfigXMLField("enum")]
        public string Enum
        {
            get { return _enum; }
            set { _enum = value; }
        }
        /// <summary>
        /// Only a positive value counts as cacheable. For example, cache="30" gives true, while 0
        /// or the default -1 gives false.
        /// </summary>
        public bool IsCacheable { get { return this.Cache > 0; } }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is sort.
        /// </summary>
        /// <value><c>true</c> if this instance is sort; otherwise, <c>false</c>.</value>
        [ConfigXMLField("isSort")]
        public bool IsSort
        {
            get { return _isSort; }
            set { _isSort = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is uploadable.
        /// </summary>
        /// <value><c>true</c> if this instance is uploadable; otherwise, <c>false</c>.</value>
        [ConfigXMLField("isUploadable")]
        public bool IsUploadable
        {
            get { return _isUploadable; }
            set { _isUploadable = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is downloadable.
        /// </summary>
        /// <value><c>true</c> if this instance is downloadable; otherwise, <c>false</c>.</value>
        [ConfigXMLField("isDownloadable")]
        public bool IsDownloadable
        {
            get { return _isDownloadable; }
            set { _isDownloadable = value; }
        }
        /// <summary>
        /// Gets or sets the upload download order.
        /// </summary>
        /// <value>The upload download order.</value>
        [ConfigXMLField("uploadDownloadOrder")]
        public int uploadDownloadOrder
        {
            get { return _uploadDownloadOrder; }
            set { _uploadDownloadOrder = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is editable.
        /// </summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        [ConfigXMLField("isEditable")]
        public bool IsEditable
        {
            get { return _isEditable; }
            set { _isEditable = value; }
        }
    }

    [System.Serializable]
    public class VariableNameDefinition : ElementDefinition { }

    /// <summary>
    /// An enumeration is a variable whose Children are expected to be EnumItemDefinition entries.
    /// The foreach casts each child, so a child of any other type throws InvalidCastException.
    /// </summary>
    [System.Serializable]
	public class EnumerationDefinition : VariableDefinition
	{
        private string _rememberableItem;

        /// <summary>
        /// Get the item whose value matches the input value
        /// </summary>
        /// <param name="value">The value to match for.</param>
        /// <returns>Item whose value matches the input value</returns>
        public EnumItemDefinition GetItemMatchingValue(object value)
        {
            if (value == null)
                return null;

            foreach (EnumItemDefinition item in this.Children)
            {
                // item.Value.ToString() throws NullReferenceException if an item has a null Value.
                if (item.Value.ToString() == value.ToString())
                {
                    return item;
                }
            }

            // No match
            return null;
        }

        /// <summary>
        /// Gets the item value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public int GetItemValue(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return -1;

            foreach (EnumItemDefinition item in this.Children)
            {
                // The name comparison is ordinal and case-sensitive.
                if (item.Name == name)
                {
                    // Convert.ToInt32 on a string throws FormatException for non-numeric text and
                    // OverflowException outside the Int32 range. A null Value converts to 0.
                    return System.Convert.ToInt32(item.Value);
                }
            }

            // No match
            return -1;
        }

        /// <summary>
        /// Gets the item value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        public object GetItemValue(string name, string property)
        {
            string strValue = string.Empty;
            foreach (EnumItemDefinition item in this.Children)
            {
                if (item.Name == name)
                {
                    strValue = item.Value;
                    break;
                }
            }
            return strValue;
        }

        /// <summary>
        /// Get the item whose name property matches the input value
        /// </summary>
        /// <param name="value">The value to match for.</param>
        /// <returns>Item whose name matches the input value</returns>
        public EnumItemDefinition GetItemMatchingName(object value)
        {
            Guard.ArgumentNotNull(value, "value");

            foreach (EnumItemDefinition item in this.Children)
            {
                if (item.Name == value.ToString())
                    return item;
            }

            // No match
            return null;
        }

       /// <summary>
	    /// Gets or sets the value for Rememberable Item.
	    /// </summary>
	   [ConfigXMLField("rememberableItem")]
	   public string RememberableItem
	   {
                get { return _rememberableItem; }
                set { _rememberableItem = value; }
	   }
	}

    [System.Serializable]
    public class StaticVariableDefinition : VariableDefinition { }
    #region Formatter Definition
    [System.Serializable]
    public class ConditionalEnumerationDefinition : EnumerationDefinition { }
    #endregion
    #region group class
    /// <summary>
    /// Defines Group Item Name.
    /// </summary>
    [System.Serializable]
    public class GroupItemName
    {
        private string label;
        private string name;
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupItemName"/> class.
        /// </summary>
        public GroupItemName()
        {
            Name= string.Empty;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupItemName"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public GroupItemName(string name)
        {
            this.Name = name;
            this.label = name;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupItemName"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="label">The label.</param>
        public GroupItemName(string name, string label)
        {
            this.Name = name;
            this.label = label;
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Shows only the name. For example, name "Gain" gives "Item[Name=Gain]".
            return "Item[Name=" + this.Name + "]";
        }
    }
    /// <summary>
    /// Keyed collection for GroupItemName
    /// </summary>
    [System.Serializable]
    public class ItemNameList : KeyedCollection<string, GroupItemName>
    {
        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>
        /// The key for the specified element.
        /// </returns>
        protected override string GetKeyForItem(GroupItemName item)
        {
            return item.Name;
        }
    }
    /// <summary>
    /// Defines Group behavior.
    /// </summary>
    [System.Serializable]
    public class Group
    {
        private string name;
        private string label;
        private ItemNameList itemList = new ItemNameList();
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public Group(string name)
        {
            this.Name = name;
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public ItemNameList ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }
        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddItem(GroupItemName item)
        {
            if (item.Name == null ? !itemList.Contains(item) : !itemList.Contains(item.Name))
            {
                itemList.Add(item);
            }
        }

    }

    /// <summary>
    /// Defines Group item
    /// </summary>
    [System.Serializable]
    public class GroupItem
    {
        private string name;
        private string label;
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public GroupItem(string name)
        {
            this.Name = name;
        }
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
    /// <summary>
    /// Keyed collection of Groups.
    /// </summary>
    [System.Serializable]
    public class GroupCollection : KeyedCollection<string, Group>
    {
        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>
        /// The key for the specified element.
        /// </returns>
        protected override string GetKeyForItem(Group item)
        {
            return item.Name;
        }
    }




    #endregion

    [System.Serializable]
    public class FDAVariableDefinition : VariableDefinition
	{
		private AccessType accessType;

		/// <summary>
		/// Gets or sets the value for AccessType.
		/// </summary>
		public AccessType AccessType
		{
			get { return accessType; }
			set { accessType = value; }
		}
	}

    [System.Serializable]
    public class EnumVariableDefinition : FDAVariableDefinition { }
    [System.Serializable]
    public class ConditionalEnumVariableDefinition : EnumVariableDefinition { }
    [System.Serializable]
    public class statusItemsDefinition : ElementDefinition
    {
        public statusItemsDefinition()
        {
            // A fixed type tag assigned at construction. A TypeOf read later from XML replaces it.
            this.TypeOf = "statusItems";
        }
    }
    [System.Serializable]
    public class statusItemDefinition : ElementDefinition
    {
        public statusItemDefinition()
        {
            this.TypeOf = "statusItem";
        }
    }
    [System.Serializable]
    public class SpecialEnumVariableDefinition : FDAVariableDefinition { }
    [System.Serializable]
    public class UnitVariableDefinition : EnumVariableDefinition
    {
        public UnitVariableDefinition()
        {
            // Unit variables default to updating on write, unlike the base default of false.
            UpdateOnWrite = true;
        }
    }
    [System.Serializable]
    public class ScreenLabelVariable : EnumVariableDefinition { }
    [System.Serializable]
    public class SpecialUnitVariableDefinition : UnitVariableDefinition
    {
        public SpecialUnitVariableDefinition()
        {
            // Repeats the value already set by the UnitVariableDefinition constructor, which runs
            // first.
            UpdateOnWrite = true;
        }
    }
    [System.Serializable]
    public class FixedUnitVariableDefinition : VariableDefinition
    {
        public FixedUnitVariableDefinition()
        {
            // Replaces the base default "Device", because this constructor runs after the
            // VariableDefinition constructor.
            Source = "Screen";
        }
    }
    [System.Serializable]
    public class SpecialLabelVariableDefinition : VariableDefinition { }

    [System.Serializable]
    public class FeatureDefinition : ElementDefinition
    {
        [ConfigXMLField("instanceType")]
        public string InstanceType { get; set; }
    }
    [System.Serializable]
    public class EventSubscriptionDefinition : VariableDefinition { }

    /// <summary>
    /// An enumeration entry. Through VariableDefinition it also takes Source "Device", StorageType
    /// "Dynamic" and Cache -1.
    /// </summary>
    [System.Serializable]
    public class EnumItemDefinition : FDAVariableDefinition
    {
        /// <summary>
        /// These four strings start empty rather than null. SpecialEnumName, ImagePath and
        /// AlternateName stay null until configured.
        /// </summary>
        public EnumItemDefinition()
        {
            this.PrefixLabel = string.Empty;
            this.Delimiter = string.Empty;
            this.AlertMessage = string.Empty;
            this.ConfigSeverity = string.Empty;
        }

        /// <summary>
        /// Gets or sets the Delimiter ItemDefinition attribute.
        /// </summary>
        /// <value>The Delimiter.</value>
        [ConfigXMLField("Delimiter")]
        public string Delimiter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the config severity.
        /// </summary>
        /// <value>The config severity.</value>
        [ConfigXMLField("configSeverity")]
        public string ConfigSeverity
        {
            get;
            set;
        }

        private string _specialEnumName;

        /// <summary>
        /// Gets or sets the name of the special enum.
        /// </summary>
        /// <value>The name of the special enum.</value>
        [ConfigXMLField("specialEnumName")]
        public string SpecialEnumName
        {
            get { return _specialEnumName; }
            set { _specialEnumName = value; }
        }

        /// <summary>
        /// Gets or sets the image path.
        /// </summary>
        /// <value>The image path.</value>
        [ConfigXMLField("imagePath")]
        public string ImagePath
        {
            get;
            set;
        }

        private string _AlertMessage;

        /// <summary>
        /// Gets or sets the alert message.
        /// </summary>
        /// <value>The alert message.</value>
        [ConfigXMLField("alertMessage")]
        public string AlertMessage
        {
            get { return _AlertMessage; }
            set { _AlertMessage = value; }
        }

        /// <summary>
        /// Gets or sets the name of the alternate.
        /// </summary>
        /// <value>The name of the alternate.</value>
        [ConfigXMLField("alternateName")]
        public string AlternateName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the visibility of the enumitem
        /// </summary>
        [ConfigXMLField("visible")]
        public bool Visible
        {
            get;
            set;
        }
    }
    [System.Serializable]
    public class EventDefinition : VariableDefinition { }
    [System.Serializable]
    public class WidgetMediatorsDefinition : VariableDefinition { }
    [System.Serializable]
    public class WidgetMediatorDefinition : VariableDefinition { }

    #region ControlContainerDefinition
    [System.Serializable]
    public class ControlContainerDefinition : ControlDefinition { }
    #endregion

    #region GridWidget
    [System.Serializable]
    public class GridWidgetDefinition : WidgetDefinition 
    {
        private int _brickSize;
        public GridWidgetDefinition()
        {
            // Default brick size of 20, used when the configuration gives no brickSize.
            BrickSize = 20;
        }

        /// <summary>
        /// Gets or sets the size of the brick.
        /// </summary>
        /// <value>The size of the brick.</value>
        [ConfigXMLField("brickSize")]
        public int BrickSize
        {
            get { return _brickSize; }
            set { _brickSize = value; }
        }
    }
    #endregion

    #region Group_Box_Definition
    [System.Serializable]
    public class GroupBoxDefinition : ControlContainerDefinition 
    {
        public GroupBoxDefinition() 
        {
            
        }
    }
    #endregion

    #region Status_Widget
    [System.Serializable]
    public class StatusWidgetDefinition : WidgetDefinition
    {
        private string _templateType;

        [ConfigXMLField("templateType")]
        public string TemplateType
        {
            get { return _templateType; }
            set { _templateType = value; }
        }
    }
    /// <summary>
    /// Resolution and RelationalItemName default to empty strings, while the image, label and name
    /// fields stay null until configured.
    /// </summary>
    [System.Serializable]
    public class StatusItemDefinition : ElementDefinition
    {
        private string _resolution = string.Empty;
        private string _relationalItemName = string.Empty;
        private string _trueImage;
        private string _truePrefixImage;
        private string _trueSufixImage;
        private string _falseImage;
        private string _falsePrefixImage;
        private string _falseSufixImage;
        private string _falseLabel;
        private string _trueLabel;
        private string _variableName;
        private string _statusName;

        [ConfigXMLField("resolution")]
        public string Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        [ConfigXMLField("relationalItemName")]
        public string RelationalItemName
        {
            get { return _relationalItemName; }
            set { _relationalItemName = value; }
        }

        [ConfigXMLField("onTrueImage")]
        public string TrueImage
        {
            get { return _trueImage; }
            set { _trueImage = value; }
        }

        [ConfigXMLField("onTruePrefixImage")]
        public string TruePrefixImage
        {
            get { return _truePrefixImage; }
            set { _truePrefixImage = value; }
        }

        /// <summary>
        /// The attribute names use the spelling "Sufix". The configuration must use the same
        /// spelling or the value is not read.
        /// </summary>
        [ConfigXMLField("onTrueSufixImage")]
        public string TrueSufixImage
        {
            get { return _trueSufixImage; }
            set { _trueSufixImage = value; }
        }

        [ConfigXMLField("onFalseImage")]
        public string FalseImage
        {
            get { return _falseImage; }
            set { _falseImage = value; }
        }

        [ConfigXMLField("onFalsePrefixImage")]
        public string FalsePrefixImage
        {
            get { return _falsePrefixImage; }
            set { _falsePrefixImage = value; }
        }

        [ConfigXMLField("onFalseSufixImage")]
        public string FalseSufixImage
        {
            get { return _falseSufixImage; }
            set { _falseSufixImage = value; }
        }

        [ConfigXMLField("onFalseLabel")]
        public string FalseLabel
        {
            get { return _falseLabel; }
            set { _falseLabel = value; }
        }

        [ConfigXMLField("onTrueLabel")]
        public string TrueLabel
        {
            get { return _trueLabel; }
            set { _trueLabel = value; }
        }

        [ConfigXMLField("variableName")]
        public string VariableName
        {
            get { return _variableName; }
            set { _variableName = value; }
        }

        [ConfigXMLField("statusName")]
        public string StatusName
        {
            get { return _statusName; }
            set { _statusName = value; }
        }
    }
    #endregion

    #region Graph
    [System.Serializable]
    public class GraphControlDefinition : WidgetDefinition 
    {
        #region Constructors
        public GraphControlDefinition() { }
        #endregion
    }
    #endregion

    #region Space
    [System.Serializable]
    public class SpaceControlDefinition : ControlDefinition 
    {
        #region Constructors

        public SpaceControlDefinition() { }

        #endregion
    }
    #endregion

    #region Chart widget Definition
    [System.Serializable]
    public class ChartItemDefinition : ControlDefinition 
    {
        #region Constructors
        public ChartItemDefinition() { }
        #endregion
    }
    #endregion

    #region DependentWidgetDefinition
    [System.Serializable]
    public class DependentItemDefinition : ControlDefinition 
    {
        public DependentItemDefinition()
        {
            // A fixed type tag assigned at construction. A TypeOf read from XML replaces it.
            this.TypeOf = "DependentItem";
        }
    }
    #endregion

    #region Layout
    [System.Serializable]
    public class LayoutDefinition : ContainerDefinition { }
    #endregion

    #region PropertyGrid
    [System.Serializable]
    public class PropertyGridDefinition : LayoutDefinition { }
    #endregion

    #region View
    [System.Serializable]
    public class ViewDefinition : LayoutDefinition
    {
        public ViewDefinition()
        {
            // Default name for a view. A name given in the configuration replaces it.
            Name = "View";
        }
    }
    #endregion

    #region Grid
    [System.Serializable]
    public class GridDefinition : LayoutDefinition
    {
        /// <summary>
        /// Defaults to 0 when the configuration gives no columnCount.
        /// </summary>
        private int _columnCount;

        /// <summary>
        /// Gets or sets the value for ColumnCount.
        /// </summary>
        [ConfigXMLField("columnCount")]
        public int ColumnCount
        {
            get { return _columnCount; }
            set { _columnCount = value; }
        }
    }
    #endregion

    #region StackLayout
    [System.Serializable]
    public class StackLayoutDefinition : LayoutDefinition
    {
        private string _orientation;
        private string _verticalAlignment;
        private string _horizontalAlignment;

        /// <summary>
        /// Defaults are vertical, top and left. These are plain strings, so a value read from XML
        /// is not validated here.
        /// </summary>
        public StackLayoutDefinition()
        {
            Orientation = "Vertical";
            VerticalAlignment = "Top";
            HorizontalAlignment = "Left";
        }

        [ConfigXMLField("orientation")]
        public string Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        [ConfigXMLField("verticalAlignment")]
        public string VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; }
        }

        [ConfigXMLField("horizontalAlignment")]
        public string HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }
    }
    #endregion

    #region WrapLayout
    [System.Serializable]
    public class WrapLayoutDefinition : LayoutDefinition
    {
        private string _orientation;
        private string _verticalAlignment;
        private string _horizontalAlignment;

        /// <summary>
        /// Same defaults as StackLayoutDefinition. These are plain strings, so a value read from
        /// XML is not validated here.
        /// </summary>
        public WrapLayoutDefinition()
        {
            Orientation = "Vertical";
            VerticalAlignment = "Top";
            HorizontalAlignment = "Left";
        }

        [ConfigXMLField("orientation")]
        public string Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        [ConfigXMLField("verticalAlignment")]
        public string VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { _verticalAlignment = value; }
        }

        [ConfigXMLField("horizontalAlignment")]
        public string HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }
    }
    #endregion

    #region GroupLayout
    [System.Serializable]
    public class GroupLayoutDefinition : LayoutDefinition
    {
        public GroupLayoutDefinition()
        {
            // Group layouts default to bold with the type tag "DPIBorder". Both can be replaced by
            // the configuration.
            Bold = true;
            TypeOf = "DPIBorder";
        }
    }
    #endregion

    #region BorderLayout
    [System.Serializable]
    public class BorderLayoutDefinition : LayoutDefinition
    {
        public BorderLayoutDefinition()
        {
            // The type tag for this class is "GroupLayout". The tag is kept as written.
            TypeOf = "GroupLayout";
        }
    }
    #endregion

    #region GroupControlDefinition
    [System.Serializable]
    public class GroupControlDefinition : LayoutDefinition
	{
        private string _unitLabel;

        public GroupControlDefinition()
        {
            // Starts empty rather than null, so the unit label can be concatenated or displayed
            // without a null check.
            UnitLabel = string.Empty;
        }

        /// <summary>
        /// Gets or sets the value for UnitLabel.
        /// </summary>
        [ConfigXMLField("unitLabel")]
        public string UnitLabel
        {
            get { return _unitLabel; }
            set { _unitLabel = value; }
        }
    }
    #endregion

    #region DockLayout
    [System.Serializable]
    public class DockLayoutDefinition : LayoutDefinition
    {
        private bool _isLastChildFill;

        [ConfigXMLField("isLastChildFill")]
        public bool IsLastChildFill
        {
            get { return _isLastChildFill; }
            set { _isLastChildFill = value; }
        }

        /// <summary>
        /// Last-child fill defaults to on, so the configuration must give isLastChildFill="false"
        /// to turn it off.
        /// </summary>
        public DockLayoutDefinition()
        {
            IsLastChildFill = true;
        }
    }
    #endregion

    #region GaugeDefinition
    [System.Serializable]
    public class GaugeDefinition : ControlDefinition
    {
        public GaugeDefinition() { }
    }
    #endregion

    #region SwitchDefinition
    [System.Serializable]
    public class SwitchDefinition : ControlDefinition
    {
        private string _template;
        private bool _fixedLabel;

        public SwitchDefinition()
        {
            // Repeats the bool default, so the label is not fixed unless the configuration sets
            // fixedLabel.
            IsFixedLabel = false;
        }

        [ConfigXMLField("template")]
        public string Template
        {
            get { return _template; }
            set { _template = value; }
        }

        [ConfigXMLField("fixedLabel")]
        public bool IsFixedLabel
        {
            get { return _fixedLabel; }
            set { _fixedLabel = value; }
        }
    }
    #endregion
    #region SwitchOptionDefinition

    [System.Serializable]
    public class SwitchOptionDefinition : ElementDefinition { }
    #endregion

    #region Wizard
    [System.Serializable]
    public class WizardWidgetDefinition : WidgetDefinition { }
    #endregion

    #region WidgetSet
    [System.Serializable]
    public class WidgetSetDefinition : ElementDefinition { }
    #endregion

    #region UI defintion
    [System.Serializable]
    public class UIDefinition : LayoutDefinition
    {
        public UIDefinition()
        {
            // Default name for the root definition. A name given in the configuration replaces it.
            Name = "UI";
        }
    }
    #endregion
}
