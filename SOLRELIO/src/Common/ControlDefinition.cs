/*
 * Holds the configuration settings for controls, containers, widgets, status alerts, menu groups
 * and properties as serializable classes built on ElementDefinition, with each setting tagged by a
 * ConfigXMLField name. ControlDefinition carries the shared layout, style, binding and action
 * settings and fixes their defaults in its constructor. ContainerDefinition and WidgetDefinition
 * inherit these in turn, and the widget constructor runs after the control constructor to add
 * widget defaults and assign the inherited Source and Value. A few members derive values: DataItem
 * and Action fall back to Name, and Top is held at 20 or more. The Width and LabelWidth setters
 * also record through IsWidthMentioned that a width was given.
 */
using SOLRELIO.Configuration;
using System;

namespace SOLRELIO.Common
{
    /// <summary>
    /// ControlDefinition is abstraction class for Widget and Layout configuration.
    /// </summary>
    [Serializable]
    public class ControlDefinition : ElementDefinition
    {
        /// <summary>
        /// Starts at -1, unlike MaxWidth and MaxLength, which start at 0; the constructor does not
        /// touch it, so -1 stays until MinWidth is assigned.
        /// </summary>
        private int _Minwidth = -1;

        /// <summary>
        /// To get or set the minimum width of the control.
        /// </summary>
        [ConfigXMLField("minwidth")]
        public int MinWidth
        {
            get
            {
                return this._Minwidth;
            }
            set
            {
                this._Minwidth = value;
            }
        }

        /// <summary>
        /// Stored exactly as given; nothing here compares it with MinWidth.
        /// </summary>
        private int _maxwidth = 0;

        /// <summary>
        /// To get or set the maximum width of the control.
        /// </summary>
        [ConfigXMLField("maxwidth")]
        public int MaxWidth
        {
            get
            {
                return this._maxwidth;
            }
            set
            {
                this._maxwidth = value;
            }
        }

        private int _maxLength = 0;

        /// <summary>
        /// To get or set the maximum allowed characters of the control.
        ///
        /// 0 (Default) will indicate that the control can expand or contract 
        /// to fit the contents to avoid wrap.
        /// </summary>
        [ConfigXMLField("maxLength")]
        public int MaxLength
        {
            get
            {
                return this._maxLength;
            }
            set
            {
                this._maxLength = value;
            }
        }

        /// <summary>
        /// Auto-properties with no initializer and no constructor assignment, such as TabIndent,
        /// ToolTip and the alignment strings, start at the type default of 0, false or null.
        /// </summary>
        [ConfigXMLField("tabIndent")]
        public int TabIndent { get; set; }

        [ConfigXMLField("noTitle")]
        public bool NoTitle { get; set; }

        [ConfigXMLField("toolTip")]
        public string ToolTip { get; set; }

        [ConfigXMLField("textAlignment")]
        public string TextAlignment { get; set; }

        [ConfigXMLField("verticalAlignment")]
        public string VerticalAlignment { get; set; }

        [ConfigXMLField("horizontalAlignment")]
        public string HorizontalAlignment { get; set; }

        [ConfigXMLField("scroll")]
        public bool Scroll { get; set; }

        [ConfigXMLField("navigationEvent")]
        public bool NavigationEvent { get; set; }

        [ConfigXMLField("navigationWidget")]
        public string NavigationWidget { get; set; }

        /// <summary>
        /// Backing value for DataItem; the getter treats null and empty alike and then answers with
        /// Name instead.
        /// </summary>
        string _DataItem;
        [ConfigXMLField("dataItem")]
        public string DataItem
        {
            get
            {
                // The constructor stores an empty string, so a new definition reports Name here,
                // which is "Layout" right after construction. Storing "Temp" makes the getter
                // return "Temp", and storing "" again brings back the fallback.
                if (!string.IsNullOrEmpty(_DataItem))
                {
                    return _DataItem;
                }
                return this.Name;
            }
            set
            {
                _DataItem = value;
            }
        }

        [ConfigXMLField("italic")]
        public bool Italic { get; set; }

        [ConfigXMLField("underline")]
        public bool Underline { get; set; }

        [ConfigXMLField("bold")]
        public bool Bold { get; set; }

        [ConfigXMLField("isDynamic")]
        public bool IsDynamic { get; set; }

        [ConfigXMLField("showUnit")]
        public bool ShowUnit { get; set; }

        [ConfigXMLField("enumeration")]
        public string Enumeration { get; set; }

        [ConfigXMLField("unitItem")]
        public string UnitItem { get; set; }

        [ConfigXMLField("labelItem")]
        public string LabelItem { get; set; }

        [ConfigXMLField("defaultUnit")]
        public string DefaultUnit { get; set; }

        /// <summary>
        /// The constructor does not set DefaultValue, so it starts as null, unlike DefaultUnit,
        /// PrefixLabel and Delimiter, which start empty.
        /// </summary>
        [ConfigXMLField("defaultValue")]
        public string DefaultValue { get; set; }

        [ConfigXMLField("prefixLabel")]
        public string PrefixLabel { get; set; }

        [ConfigXMLField("Delimiter")]
        public string Delimiter { get; set; }

        /// <summary>
        /// Protected, so subclasses can read or write the width directly without going through the
        /// setter and without marking IsWidthMentioned.
        /// </summary>
        protected int _Width = -1;

        /// <summary>
        /// To get or set the width of the control.
        /// 
        /// -1 (Default) will indicates that the control can expand or contract to fit the contents
        /// </summary>
        [ConfigXMLField("width")]
        public int Width
        {
            get
            {
                return this._Width;
            }
            // Any assignment counts as mentioned, even -1: after Width = -1 the value matches the
            // default, but IsWidthMentioned reads true.
            set
            {
                IsWidthMentioned = true;
                this._Width = value;
            }
        }

        protected int _LabelWidth = -1;
        [ConfigXMLField("labelwidth")]
        public int LabelWidth
        {
            get
            {
                return this._LabelWidth;
            }
            // Shares the IsWidthMentioned flag with Width, so setting only the label width also
            // marks the width as given; the flag cannot tell which of the two was set.
            set
            {
                IsWidthMentioned = true;
                this._LabelWidth = value;
            }
        }

        /// <summary>
        /// Kept as a raw string; its format is neither parsed nor checked here.
        /// </summary>
        protected string _Margin = string.Empty;
        [ConfigXMLField("margin")]
        public string Margin
        {
            get
            {
                return this._Margin;
            }
            set
            {
                this._Margin = value;
            }
        }

        /// <summary>
        /// The left offset defaults to 5, and the setter, unlike Top's, accepts any value,
        /// negatives included.
        /// </summary>
        protected int _left = 5;
        /// <summary>
        /// To get or set the Left property 
        /// </summary>
        [ConfigXMLField("left")]
        public int Left
        {
            get
            {
                return this._left;
            }
            set
            {
                this._left = value;
            }
        }

        /// <summary>
        /// Starts at the same 20 that the Top setter uses as its floor, so the default already
        /// meets that rule.
        /// </summary>
        protected int _top = 20;
        /// <summary>
        /// To get or set the Top property 
        /// </summary>
        [ConfigXMLField("top")]
        public int Top
        {
            get
            {
                return this._top;
            }
            // Values below the floor are raised rather than rejected: Top = 5 stores 20, Top = 20
            // stores 20 and Top = 35 stores 35. A subclass writing _top directly skips this floor.
            set
            {
                //Minimum value for the top in this project is 20.
                if(value <20) _top=20;
                else _top= value;
            }
        }

        /// <summary>
        /// Halign and Valign are settings separate from HorizontalAlignment and VerticalAlignment;
        /// each is read under its own field name, and nothing here keeps them in step.
        /// </summary>
        string _halign = string.Empty;
        /// <summary>
        /// To get or set the halign - horizontal alignment property 
        /// </summary>
        [ConfigXMLField("halign")]
        public string Halign
        {
            get
            {
                return this._halign;
            }
            set
            {
                this._halign = value;
            }
        }

        string _valign = string.Empty;
        /// <summary>
        /// To get or set the valign - vertical alignment property 
        /// </summary>
        [ConfigXMLField("valign")]
        public string Valign
        {
            get
            {
                return this._valign;
            }
            set
            {
                this._valign = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [width is mentioned].
        /// </summary>
        /// <value><c>true</c> if [width is mentioned]; otherwise, <c>false</c>.</value>
        public bool IsWidthMentioned { get; set; }

        /// <summary>
        /// The initializer and the constructor both make Enabled true, so either one alone gives
        /// the same default.
        /// </summary>
        bool _Enabled=true;
        [ConfigXMLField("enabled")]
        public bool Enabled
        {
            get
            {
                return this._Enabled;
            }
            set
            {
                this._Enabled = value;
            }
        }

        /// <summary>
        /// As an auto-property Visible starts false; it becomes true only through the constructor's
        /// assignment.
        /// </summary>
        [ConfigXMLField("visible")]
        public bool Visible { get; set; }

        [ConfigXMLField("enableIf")]
        public string EnableIf { get; set; }

        [ConfigXMLField("visibleIf")]
        public string VisibleIf { get; set; }

        [ConfigXMLField("isDockFill")]
        public bool IsDockFill { get; set; }

        [ConfigXMLField("dock")]
        public string Dock { get; set; }

        [ConfigXMLField("lazyLoad")]
        public bool LazyLoad { get; set; }

        /// <summary>
        /// Span, Prepend and Append get 1, 0 and 0 from the constructor; they are plain integers
        /// with no range check.
        /// </summary>
        [ConfigXMLField("span")]
        public int Span { get; set; }

        [ConfigXMLField("prepend")]
        public int Prepend { get; set; }

        [ConfigXMLField("append")]
        public int Append { get; set; }

        [ConfigXMLField("isLast")]
        public bool IsLast { get; set; }

        [ConfigXMLField("isFirst")]
        public bool IsFirst { get; set; }

        /// <summary>
        /// Backs BinadableItemName, which is read and written under the field name
        /// bindableItemName; it starts empty and, unlike DataItem, has no fallback to Name.
        /// </summary>
        string _BindableItemName = string.Empty;
        [ConfigXMLField("bindableItemName")]
        public string BinadableItemName
        {
            get
            {
                return this._BindableItemName;
            }
            set
            {
                this._BindableItemName = value;
            }
        }

        /// <summary>
        /// Row and Column are not set by the constructor and so default to 0.
        /// </summary>
        [ConfigXMLField("row")]
        public int Row { get; set; }

        [ConfigXMLField("column")]
        public int Column { get; set; }

        bool _autoWrite;
        [ConfigXMLField("autoWrite")]
        public bool AutoWrite
        {
            get
            {
                return this._autoWrite;
            }
            set
            {
                this._autoWrite = value;
            }
        }

        string _groupName;
        [ConfigXMLField("groupName")]
        public string GroupName
        {
            get
            {
                return this._groupName;
            }
            set
            {
                this._groupName = value;
            }
        }

        [ConfigXMLField("background")]
        public string Background { get; set; }

        [ConfigXMLField("foreground")]
        public string Foreground { get; set; }

        private bool _isImageRadioButton = false;

        /// <summary>
        /// Gets or sets the IsImageRadioButton
        /// </summary>
        /// <value>
        /// Default is false, <c>true</c> if [Is ImageRadioButton]; otherwise, <c>false</c>.
        /// </value>
        [ConfigXMLField("isImageRadioButton")]
        public bool IsImageRadioButton
        {
            get
            {
                return this._isImageRadioButton;
            }
            set
            {
                this._isImageRadioButton = value;
            }
        }

        /// <summary>
        /// Minimum and Maximum are kept as strings and start as null; they are not parsed as
        /// numbers or checked against each other here.
        /// </summary>
        [ConfigXMLField("minimum")]
        public string Minimum { get; set; }

        [ConfigXMLField("maximum")]
        public string Maximum { get; set; }
        /// <summary>
        /// Interval starts as the string "1" and is the only one of the three range settings with a
        /// default.
        /// </summary>
        private string _Interval = "1";

        [ConfigXMLField("interval")]
        public string Interval
        {
            get
            {
                return this._Interval;
            }
            set
            {
                this._Interval = value;
            }
        }
        string _Action;
        /// <summary>
        /// Refers the name of the action to be performed and other properties
        /// required to perform the action.
        /// </summary>
        [ConfigXMLField("action")]
        public string Action
        {
            // Falls back to Name only when no action was stored (null); an empty string is
            // returned as it is. With no action set, a new control reports "Layout", the name the
            // constructor gives.
            get { if (_Action == null) return Name; return _Action; }
            set { _Action = value; }
        }
        [ConfigXMLField("actionType")]
        public string ActionType { get; set; }

        [ConfigXMLField("alertMessage")]
        public string AlertMessage { get; set; }

        [ConfigXMLField("preCondition")]
        public string PreCondition { get; set; }

        /// <summary>
        /// Empty override that adds no initialization step, so every default comes from the field
        /// initializers and the constructor.
        /// </summary>
        public override void Initialize()
        {
        }

        /// <summary>
        /// Sets the starting state; derived constructors run after this one and can overwrite any
        /// of these values.
        /// </summary>
        public ControlDefinition()
        {
            // Both mention flags start false; a later assignment to Width or LabelWidth turns the
            // width flag on.
            this.IsHeightMentioned = false;
            this.IsWidthMentioned = false;
            this.Enabled = true;
            this.Visible = true;
            this.LazyLoad = false;
            this.Prepend = 0;
            this.Span = 1;
            this.Append = 0;
            this.IsLast = false;
            this.IsFirst = false;
            this.NoTitle = false;
            this.DefaultUnit = string.Empty;
            // An empty DataItem does not read back as empty; the getter returns Name instead.
            this.DataItem = string.Empty;
            this.UnitItem = string.Empty;
            this.LabelItem = string.Empty;
            this.Enumeration = string.Empty;
            this.EnableIf = string.Empty;
            this.VisibleIf = string.Empty;
            this.ShowUnit = false;
            // Dock defaults to the text "None" and IsDockFill to false; they are separate settings
            // and are not reconciled here.
            this.Dock = "None";
            this.IsDockFill = false;
            this.Bold = false;
            this.PrefixLabel = string.Empty;
            this.Delimiter = string.Empty;
            this.Scroll = false;
            // Name is assigned after DataItem is cleared, so at the end of construction both
            // DataItem and Action read "Layout".
            this.Name = "Layout";
        }
    }

    /// <summary>
    /// Adds no settings, and its empty constructor leaves every ControlDefinition default in place
    /// for WidgetDefinition to build on.
    /// </summary>
    [Serializable]
    public class ContainerDefinition : ControlDefinition

    {
        public ContainerDefinition()
        {
        }
    }

    /// <summary>
    /// Widget settings on top of all control settings; a widget starts with the control defaults,
    /// including Name "Layout", plus the values its own constructor assigns.
    /// </summary>
    [Serializable]
    public class WidgetDefinition : ContainerDefinition
    {
        [ConfigXMLField("target")]
        public string Target { get; set; }

        [ConfigXMLField("style")]
        public bool Style { get; set; }

        [ConfigXMLField("showHelp")]
        public bool ShowHelp { get; set; }

        [ConfigXMLField("isShowHelpOpen")]
        public bool IsShowHelpOpen { get; set; }

        [ConfigXMLField("showHeader")]
        public bool ShowHeader { get; set; }

        [ConfigXMLField("popupClose")]
        public bool PopupClose { get; set; }

        [ConfigXMLField("contextMenu")]
        public string ContextMenu { get; set; }

        [ConfigXMLField("loadAckAll")]
        public bool LoadAckAll { get; set; }

        [ConfigXMLField("isSearch")]
        public bool IsSearch { get; set; }

        [ConfigXMLField("loadOnStartup")]
        public bool LoadOnStartup { get; set; }

        [ConfigXMLField("standardOperations")]
        public bool IncludeStandardOperations { get; set; }

        [ConfigXMLField("canSubscribe")]
        public bool CanSubscribe { get; set; }

        [ConfigXMLField("canPrint")]
        public bool CanPrint { get; set; }

        [ConfigXMLField("canClose")]
        public bool CanClose { get; set; }

        [ConfigXMLField("canSave")]
        public bool CanSave { get; set; }

        [ConfigXMLField("isReadAsync")]
        public bool IsReadAsync { get; set; }

        [ConfigXMLField("isWriteAsync")]
        public bool IsWriteAsync { get; set; }

        [ConfigXMLField("updateInterval")]
        public int UpdateInterval { get; set; }

        [ConfigXMLField("syncDataOnLoad")]
        public bool SyncDataOnLoad { get; set; }

        [ConfigXMLField("widgetType")]
        public string WidgetType { get; set; }

        [ConfigXMLField("isModalDialog")]
        public bool IsModalDialog { get; set; }

        [ConfigXMLField("closeDescription")]
        public string CloseDescription { get; set; }

        /// <summary>
        /// View
        /// </summary>
        public ViewDefinition View
        {
            get
            {
                // Looks up the child element named "View" on every read, with no caching; the as
                // cast yields null when the lookup returns null or an element that is not a
                // ViewDefinition, so callers must check for null.
                return GetElement("View") as ViewDefinition;
            }
        }

        [ConfigXMLField("canApplyEnable")]
        public bool CanApplyEnable { get; set; }

        [ConfigXMLField("canApplyAllEnable")]
        public bool CanApplyAllEnable { get; set; }

        /// <summary>
        /// Subscribe, async read and write, save, sync on load, standard operations, search, header
        /// and apply-enable start true; acknowledge-all, print, help, help-open, popup close,
        /// modal, style and apply-all-enable start false. CanClose and LoadOnStartup, which are not
        /// assigned, also stay false.
        /// </summary>
        public WidgetDefinition()
        {
            this.CanSubscribe = true;
            this.IsReadAsync = true;
            this.IsWriteAsync = true;
            this.UpdateInterval = 0;
            this.CanSave = true;
            this.SyncDataOnLoad = true;
            this.LoadAckAll = false;
            // Source and Value are inherited settings assigned here; Value is the string "0", not
            // a number.
            this.Source = "Device";
            this.CanPrint = false;
            this.Target = "ContentHolderWidget";
            this.IncludeStandardOperations = true;
            this.ContextMenu = string.Empty;
            this.IsSearch = true;
            this.ShowHeader = true;
            this.ShowHelp = false;
            this.IsShowHelpOpen = false;
            this.PopupClose = false;
            this.Value = "0";
            this.IsModalDialog = false;
            this.Style = false;
            this.CanApplyEnable = true;
            this.CanApplyAllEnable = false;
        }
    }


    /// <summary>
    /// Status alert widget.
    /// </summary>
    [Serializable]
    public class StatusAlertWidgetDefinition : WidgetDefinition
    {
        /// <summary>
        /// Chains to the widget constructor, so a status alert widget gets every WidgetDefinition
        /// default and adds nothing of its own.
        /// </summary>
        public StatusAlertWidgetDefinition() : base() { }
    }
    //Status alert base class
    [Serializable]
    public class StatusAlertDefinition : ElementDefinition
    {
        /// <summary>
        /// Resolution starts empty rather than null.
        /// </summary>
        string _resolution = string.Empty;

        [ConfigXMLField("resolution")]
        public string Resolution
        {
            get
            {
                return this._resolution;
            }
            set
            {
                this._resolution = value;
            }
        }

        public StatusAlertDefinition() : base() { }
    }
    //Status alert group class
    [Serializable]
    public class StatusAlertGroupDefinition : ElementDefinition
    {
        /// <summary>
        /// Adds nothing to ElementDefinition; this type and StatusAlertGroupsDefinition differ only
        /// in their type.
        /// </summary>
        public StatusAlertGroupDefinition() : base() { }
    }
    //Status alert groups class
    [Serializable]
    public class StatusAlertGroupsDefinition : ElementDefinition
    {
        public StatusAlertGroupsDefinition() : base() { }
    }
    [Serializable]
    public class MenuGroupDefinition : ElementDefinition
    {
        /// <summary>
        /// A menu group counts as a device menu unless configured otherwise, and its ActionType
        /// starts empty rather than null.
        /// </summary>
        private bool _IsDeviceMenu = true;
        private string _ActionType = string.Empty;

        [ConfigXMLField("smallIconPath")]
        public string SmallIconPath { get; set; }

        /// <summary>
        /// Unlike ControlDefinition.Action, this Action has no fallback to Name and stays null when
        /// it is not configured.
        /// </summary>
        [ConfigXMLField("action")]
        public string Action { get; set; }

        [ConfigXMLField("isDeviceMenu")]
        public bool IsDeviceMenu
        {
            get
            {
                return this._IsDeviceMenu;
            }
            set
            {
                this._IsDeviceMenu = value;
            }
        }

        [ConfigXMLField("actionType")]
        public string ActionType
        {
            get
            {
                return this._ActionType;
            }
            set
            {
                this._ActionType = value;
            }
        }
    }
    //image with wireless connection status
    [Serializable]
    public class ImageWirelessConnectionStateDefinition : ControlDefinition
    {
        /// <summary>
        /// Starts null because no constructor here sets it, while the inherited ControlDefinition
        /// constructor still supplies all the control defaults.
        /// </summary>
        [ConfigXMLField("defaultState")]
        public string DefaultState { get; set; }
    }

    [Serializable]
    public class PropertyDefinition : ElementDefinition
    {
        /// <summary>
        /// Adds no settings beyond ElementDefinition.
        /// </summary>
        public PropertyDefinition() : base()
        {
        }
    }
}
