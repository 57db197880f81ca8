using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all information of a StatusGroup Widget defined in ConfigDb
    /// </summary>
    [Serializable]
    public class StatusGroupDefinition : WidgetDefinition
    {
    }

    /// <summary>
    /// This class stores all information of an Alert defined in ConfigDb
    /// </summary>
    [Serializable]
    public class AlertDefinition : ElementDefinition
    {
        /// <summary>
        /// All alert strings start as empty, not null, so a missing attribute reads as "".
        /// </summary>
        private string _resolution = string.Empty;        
        /// <summary>
        /// Gets or sets the Resolution.
        /// </summary>
        [ConfigXMLField("resolution")]
        public string Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        private string _acknowledgeItemName = string.Empty;
        /// <summary>
        /// Gets or sets acknowledge Item Name.
        /// </summary>
        [ConfigXMLField("acknowledgeItem")]
        public string AcknowledgeItemName
        {
            get { return _acknowledgeItemName; }
            set { _acknowledgeItemName = value; }
        }

        private string _activeItemName = string.Empty;
        /// <summary>
        /// Gets or sets active Item Name.
        /// </summary>
        [ConfigXMLField("activeItem")]
        public string ActiveItemName
        {
            get { return _activeItemName; }
            set { _activeItemName = value; }
        }       

        private string _severityItemName = string.Empty;
        /// <summary>
        /// Gets or sets severity Item Name.
        /// </summary>
        [ConfigXMLField("severityItem")]
        public string SeverityItemName
        {
            get { return _severityItemName; }
            set { _severityItemName = value; }
        }

        private string _code = string.Empty;
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        [ConfigXMLField("code")]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }

    /// <summary>
    /// This class stores all information of a Status Widget defined in ConfigDb
    /// </summary>
    [Serializable]
    public class StatusDefinition : AlertDefinition
    {
        /// <summary>
        /// This field is never read. Resolution still comes from the base class field.
        /// </summary>
        private string _resolution = string.Empty;

        /// <summary>
        /// Hides AlertDefinition.AcknowledgeItemName with a separate field under the same XML name,
        /// without the new modifier. Access through an AlertDefinition reference reads the base
        /// field, not this one.
        /// </summary>
        private string _acknowledgeItemName = string.Empty;
        /// <summary>
        /// Gets or sets acknowledge Item Name.
        /// </summary>
        [ConfigXMLField("acknowledgeItem")]
        public string AcknowledgeItemName
        {
            get { return _acknowledgeItemName; }
            set { _acknowledgeItemName = value; }
        }

        /// <summary>
        /// Hides the base SeverityItemName the same way. Which field is read depends on the static
        /// type of the reference used.
        /// </summary>
        private string _severityItemName = string.Empty;
        /// <summary>
        /// Gets or sets severity Item Name.
        /// </summary>
        [ConfigXMLField("severityItem")]
        public string SeverityItemName
        {
            get { return _severityItemName; }
            set { _severityItemName = value; }
        }
    }

    /// <summary>
    /// This class stores all information of a AlertGroup Widget defined in ConfigDb
    /// </summary>
    [Serializable]
    public class AlertGroupDefinition : WidgetDefinition
    {
        /// <summary>
        /// Unlike the alert strings, both image sources default to null when absent.
        /// </summary>
        private string _activeImageSource;
        /// <summary>
        /// Gets or sets the Active Image Source.
        /// </summary>
        [ConfigXMLField("activeImageSource")]
        public string ActiveImageSource
        {
            get { return _activeImageSource; }
            set { _activeImageSource = value; }
        }

        private string _inActiveImageSource;
        /// <summary>
        /// Gets or sets the In Active Image Source.
        /// </summary>
        [ConfigXMLField("inActiveImageSource")]
        public string InActiveImageSource
        {
            get { return _inActiveImageSource; }
            set { _inActiveImageSource = value; }
        }
    }

    /// <summary>
    /// This class stores all information of a DTMAlertGroup Widget defined in ConfigDb
    /// </summary>
    [Serializable]
    public class DTMAlertGroupDefinition : WidgetDefinition
    {
    }

    /// <summary>
    /// This class stores all information of a DTMAlert defined in ConfigDb
    /// </summary>
    [Serializable]
    public class DTMAlertDefinition : ElementDefinition
    {
        /// <summary>
        /// Every DTMAlert string defaults to empty, not null, when its attribute is missing.
        /// </summary>
        private string _alertCode = string.Empty;
        /// <summary>
        /// Gets or sets the AlertCode.
        /// </summary>
        [ConfigXMLField("alertCode")]
        public string AlertCode
        {
            get { return _alertCode; }
            set { _alertCode = value; }
        }

        private string _resolution = string.Empty;
        /// <summary>
        /// Gets or sets the Resolution.
        /// </summary>
        [ConfigXMLField("resolution")]
        public string Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        private string _imageSource = string.Empty;
        /// <summary>
        /// Gets or sets the Image Source.
        /// </summary>
        [ConfigXMLField("imgSource")]
        public string ImageSource
        {
            get { return _imageSource; }
            set { _imageSource = value; }
        }

        /// <summary>
        /// Holds the widget name as a plain string. Nothing here checks that the named widget
        /// exists.
        /// </summary>
        private string _additionalInfoWidget = string.Empty;
        /// <summary>
        /// Gets or sets the Additional Info Widget.
        /// </summary>
        [ConfigXMLField("additionalInfoWidget")]
        public string AdditionalInfoWidget
        {
            get { return _additionalInfoWidget; }
            set { _additionalInfoWidget = value; }
        }
    }

    /// <summary>
    /// This class stores all information of an AlertLink defined in ConfigDb
    /// </summary>
    [Serializable]
    public class AlertLinkDefinition : ElementDefinition
    {
        /// <summary>
        /// Defaults to null when the link attribute is absent. The XML name "link" differs from the
        /// property name.
        /// </summary>
        private string _widgetLink;
        /// <summary>
        /// Gets or sets the Widget Link.
        /// </summary>
        [ConfigXMLField("link")]
        public string WidgetLink
        {
            get { return _widgetLink; }
            set { _widgetLink = value; }
        }
    }

    /// <summary>
    /// This class stores all information of AlertActions defined in ConfigDb
    /// </summary>
    [Serializable]
    public class AlertActionsDefinition : ElementDefinition
    {
    }
}
