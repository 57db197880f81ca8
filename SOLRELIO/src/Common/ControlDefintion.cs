using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using SOLRELIO.Common;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    ///     Notes Viewer Definition
    /// </summary>
    [Serializable]
    public class NotesViewDefinition : ControlDefinition
    {
    }

    /// <summary>
    ///     Gauge control definition
    /// </summary>
    [Serializable]
    public class GaugeControlDefinition : ControlDefinition
    {

        #region Properties

        /// <summary>
        ///     Gauge Type
        /// </summary>
        [ConfigXMLField("guageType")]
        public string GuageType { get; set; }

        /// <summary>
        ///     Lower Limit value for the gauge
        /// </summary>
        [ConfigXMLField("lowerLimit")]
        public string LowerLimit { get; set; }

        
        /// <summary>
        ///     Upper Limit value for the gauge
        /// </summary>
        [ConfigXMLField("upperLimit")]
        public string UpperLimit { get; set; }
        
        /// <summary>
        ///     Optimal range value for the gauge
        /// </summary>
        [ConfigXMLField("optimalLow")]
        public string OptimalRangeLow { get; set; }

        /// <summary>
        ///     Optimal range value for the gauge
        /// </summary>
        [ConfigXMLField("optimalHigh")]
        public string OptimalRangeHigh { get; set; }

        /// <summary>
        ///     Gauge radius
        /// </summary>
        [ConfigXMLField("radius")]
        public int Radius { get; set; }

        /// <summary>
        ///     scale radius
        /// </summary>
        [ConfigXMLField("scaleRadius")]
        public int ScaleRadius { get; set; }

        /// <summary>
        ///     scale Label radius
        /// </summary>
        [ConfigXMLField("scaleLabelRadius")]
        public int ScaleLabelRadius { get; set; }

        /// <summary>
        ///     Range indicator radius
        /// </summary>
        [ConfigXMLField("rangeIndicatorRadius")]
        public int RangeIndicatorRadius { get; set; }
        #endregion
    }

    /// <summary>
    ///      Status Device mode definition
    /// </summary>
    [Serializable]
    public class StatusDeviceModeDefinition : ControlDefinition
    {
    }

    /// <summary>
    ///     ImageText definition
    /// </summary>
    [Serializable]
    public class ImageTextDefinition : ControlDefinition
    {
    }

    /// <summary>
    ///     Label Definition
    /// </summary>
    [Serializable]
    public class LabelControlDefinition : ControlDefinition
    {
    }

    /// <summary>
    ///    Table layout defintion
    /// </summary>
    [Serializable]
    public class TableLayoutDefinition : ControlDefinition
    {

        #region Constructors
        /// <summary>
        /// Column reordering stays off unless the XML sets canUserReorderColumns to true.
        /// </summary>
        public TableLayoutDefinition()
        {
            CanUserReorderColumns = false;
        }
        #endregion

        #region Properties
        [ConfigXMLField("canUserReorderColumns")]
        public bool CanUserReorderColumns { get; set; }
        #endregion
    }

    /// <summary>
    ///     Table header defintion
    /// </summary>
    [Serializable]
    public class TableHeaderDefinition : ControlDefinition
    {
        #region Constructors
        /// <summary>
        /// Fixed name "Header", so the table header can be found by name the same way as the tab
        /// header.
        /// </summary>
        public TableHeaderDefinition()
        {
            Name = "Header";
        }
        #endregion
    }

    /// <summary>
    ///     Table-Body control definition
    /// </summary>
    [Serializable]
    public class TableBodyDefinition : ControlDefinition
    {
        #region Constructors
        /// <summary>
        /// Fixed name "Body", the same name the tab body uses.
        /// </summary>
        public TableBodyDefinition()
        {
            Name = "Body";
        }
        #endregion
    }

    /// <summary>
    ///     Table-Column definition
    /// </summary>
    [Serializable]
    public class TableColumnDefinition : ControlDefinition
    {

        #region Properties
        /// <summary>
        /// Style and width type for a column are kept as raw strings from the XML.
        /// </summary>
        [ConfigXMLField("style")]
        public string Style { get; set; }

        [ConfigXMLField("widthType")]
        public string WidthType { get; set; }
        #endregion
    }

    /// <summary>
    ///     Table-Row Container definition
    /// </summary>
    [Serializable]
    public class TableRowDefinition : ControlDefinition
    { }


    /// <summary>
    ///     Tab Widget definition
    /// </summary>
    [Serializable]
    public class TabWidgetDefinition : WidgetDefinition
    { }

    /// <summary>
    ///     Tab-Control defintion
    /// </summary>
    [Serializable]
    public class TabControlDefinition : ControlDefinition
    {
    }

    /// <summary>
    ///     tab control definition
    /// </summary>
    [Serializable]
    public class TabItemDefinition : ControlDefinition
    {
        #region Constructors
        /// <summary>
        /// The header template style stays off unless the XML turns it on.
        /// </summary>
        public TabItemDefinition()
        {
            HeaderTemplateStyle = false;
        }
        #endregion

        #region Properties
        /// <summary>
        ///     Header template style
        /// </summary>
        [ConfigXMLField("headerTemplateStyle")]
        public bool HeaderTemplateStyle { get; set; }
        #endregion
    }

    /// <summary>
    ///     Tab-Header control definition
    /// </summary>
    [Serializable]
    public class TabHeaderDefinition : ControlDefinition
    {
        #region Constructors
        /// <summary>
        /// Fixed name "Header", the same name the table header uses.
        /// </summary>
        public TabHeaderDefinition()
        {
            Name = "Header";
        }
        #endregion
    }

    /// <summary>
    ///     Tab-Body Container definition
    /// </summary>
    [Serializable]
    public class TabBodyDefinition : ControlDefinition
    {
        #region Constructors
        /// <summary>
        /// Fixed name "Body", the same name the table body uses.
        /// </summary>
        public TabBodyDefinition()
        {
            Name = "Body";
        }
        #endregion
    }
    #region DashBoard ControlGroup definition

    /// <summary>
    /// Dashboard groups reuse the menu group model unchanged.
    /// </summary>
    [Serializable]
    public class DashBoardControlGroupDefinition : MenuGroupDefinition
    {
    }

    /// <summary>
    /// Dashboard entries reuse the menu item model unchanged.
    /// </summary>
    [Serializable]
    public class DashBoardControlDefinition : MenuDefinition
    {
    }
    #endregion
    #region ToolBar ControlGroup definition

    /// <summary>
    ///     ToolBar Collection definition
    /// </summary>
    [Serializable]
    public class ToolBarGroupDefinition : MenuGroupDefinition
    {
    }

    /// <summary>
    ///     Toolbar button  definition
    /// </summary>
    [Serializable]
    public class ToolBarItemDefinition : MenuDefinition
    {
    }
    #endregion

    /// <summary>
    ///     Color State-Control defintion
    /// </summary>
    [Serializable]
    public class ColorStateControlDefinition : ControlDefinition
    {
        #region Properties
        /// <summary>
        ///     Default State
        /// </summary>
        [ConfigXMLField("defaultState")]
        public string DefaultState { get; set; }
        #endregion
    }

    /// <summary>
    ///     Range Control Definition
    /// </summary>
    [Serializable]
    public class RangeControlDefinition : LineControlDefinition
    {
    }

    /// <summary>
    ///     Chart Control definition
    /// </summary>
    [Serializable]
    public class ChartControlDefinition : ControlDefinition
    {
        #region Constructors
        /// <summary>
        /// Default back colour in #AARRGGBB form; a "BackColor" value in the XML, if applied after
        /// construction, replaces it.
        /// </summary>
        public ChartControlDefinition()
        {
            BackColor = "#FF0000FF";
        }
        #endregion

        #region Members
        private string cLimit;
        private string lowerLimit;
        private string upperLimit;
        /// <summary>
        /// Ten minutes of data shown when "minutesToShow" is missing; the value has no range check,
        /// so zero or a negative number passes through.
        /// </summary>
        private int _MinutesToShow = 10;
        #endregion

        #region Properties
        /// <summary>
        /// Limits are kept as strings and are never parsed or checked here.
        /// </summary>
        [ConfigXMLField("chartLimit")]
        public string ChartLimit
        {
            get { return cLimit; }
            set { cLimit = value; }
        }

        [ConfigXMLField("minutesToShow")]
        public int MinutesToShow
        {
            get
            {
                return _MinutesToShow;
            }
            set
            {
                _MinutesToShow = value;
            }
        }

        [ConfigXMLField("lowerLimit")]
        public string LowerLimit
        {
            get { return lowerLimit; }
            set { lowerLimit = value; }
        }

        [ConfigXMLField("upperLimit")]
        public string UpperLimit
        {
            get { return upperLimit; }
            set { upperLimit = value; }
        }
        #endregion
    }

    /// <summary>
    ///     DataPoint definition
    /// </summary>
    [Serializable]
    public class DataPointDefinition : ControlDefinition
        {
        }

    #region Method
    /// <summary>
    ///     Definittion of method page
    /// </summary>
    [Serializable]
    public class MethodPageDefinition : LayoutDefinition
    {
        #region Properties

        /// <summary>
        /// Looks up the child named "View"; the result is null when there is no such child or its
        /// type differs.
        /// </summary>
        public ViewDefinition View
        {
            get
            {
                return GetElement("View") as ViewDefinition;
            }
        }

        public SubscriptionCollctionDefinition Subscriptions
        {
            get
            {
                // Lookup uses the lowercase key "subscriptions", unlike "View" and "Mediators";
                // the XML name must match exactly.
                return GetElement("subscriptions") as SubscriptionCollctionDefinition;
            }
        }

        /// <summary>
        /// 	Gets the Mediators definitions
        /// </summary>
        public WidgetMediatorsDefinition Mediators
        {
            get
            {
                // Null when there is no "Mediators" child or it is not a
                // WidgetMediatorsDefinition.
                return (GetElement("Mediators") as WidgetMediatorsDefinition);
            }
        }
        #endregion
    }

    /// <summary>
    ///     Defintion for method widget
    /// </summary>
    [Serializable]
    public class MethodWidgetDefinition : WidgetDefinition
    {
        #region Properties
        /// <summary>
        ///     Default path of the CSV file containing the test sequence for the Method assigned to this Widget 
        /// </summary>
        [ConfigXMLField("defaultMethodPath")]
        public string DefaultMethodPath { get; set; }
        #endregion
    }

    /// <summary>
    ///     Method Path collection definition
    /// </summary>
    [Serializable]
    public class MethodPathCollectionDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    }

    /// <summary>
    ///     Path Definiition fof method file
    /// </summary>
    [Serializable]
    public class MethodPathDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    }

    /// <summary>
    ///     Definition of Method Page-name
    /// </summary>
    [Serializable]
    public class MethodPageNameDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    }

    #endregion Method

    /// <summary>
    ///     Select from List  Control definition
    /// </summary>
    [Serializable]
    public class SelectFromListDefinition : ControlDefinition
    {

        #region Properties
        /// <summary>
        /// Enumeration, Property and ListType are raw strings with no checks.
        /// </summary>
        [ConfigXMLField("enumeration")]
        public string Enumeration { get; set; }

        [ConfigXMLField("property")]
        public string Property { get; set; }

        ///<summary>
        ///     Based on the type of list like (Enum) are available
        ///</summary>
        [ConfigXMLField("listType")]
        public string ListType { get; set; }
        #endregion
    }

    /// <summary>
    ///     Image state info definition
    /// </summary>
    [Serializable]
    public class ImageStateInfoDefinition : ControlDefinition
    {
        #region Members
        /// <summary>
        /// Empty by default, so the getter falls back to "5,0,3,0".
        /// </summary>
        private string _Margin = string.Empty;
        /// <summary>
        /// Bold unless the XML gives a "fontWeight".
        /// </summary>
        private string _FontWeight = "Bold";
        private bool _IsHyperlink = false;
        #endregion

        #region Properties
        [ConfigXMLField("imageSource")]
        public string ImageSource { get; set; }

        [ConfigXMLField("description")]
        public string Description { get; set; }

        [ConfigXMLField("margin")]
        public string Margin
        {
            get
            {
                // A null, empty or whitespace-only margin gives "5,0,3,0" (left 5, top 0, right 3,
                // bottom 0). Setting "" therefore restores the default rather than clearing the
                // margin.
                if (string.IsNullOrWhiteSpace(_Margin))
                {
                    return "5,0,3,0";
                }
                return _Margin;
            }
            set
            {
                _Margin = value;
            }
        }

        /// <summary>
        /// Maps "fontWeight" to the property dFontWeight; it is not named FontWeight.
        /// </summary>
        [ConfigXMLField("fontWeight")]
        public String dFontWeight
        {
            get
            {
                return _FontWeight;
            }
            set
            {
                _FontWeight = value;
            }
        }

        /// <summary>
        /// Gets whether Image State info text is a hyperlink
        /// </summary>
        [ConfigXMLField("isHyperlink")]
        public bool IsHyperlink
        {
            get
            {
                return _IsHyperlink;
            }
            set
            {
                _IsHyperlink = value;
            }
        }
         
        #endregion
    }
}
