using System;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all the information of Subscription Collection related to a Widget
    /// </summary>
    [Serializable]
    public class SubscriptionCollctionDefinition:ElementDefinition
    {
    }

    /// <summary>
    /// This class stores all the information of a Subscription related to a Widget
    /// </summary>
    [Serializable]
    public class SubscriptionDefinition : ElementDefinition
    {
        /// <summary>
        /// Defaults to 0 when the attribute is absent. No range check is made here, so zero or a
        /// negative value passes through unchanged.
        /// </summary>
        private int _publshingInterval;
        /// <summary>
        /// Gets or sets the publishing interval for a Subscription.
        /// </summary>
        [ConfigXMLField("publishingInterval")]
        public int PublishingInterval
        {
            get { return _publshingInterval; }
            set { _publshingInterval = value; }
        }

        /// <summary>
        /// Defaults to false when the attribute is absent.
        /// </summary>
        private bool _updateOnce;
        /// <summary>
        /// Gets or sets updateOnce for a Subscription.
        /// </summary>
        [ConfigXMLField("updateOnce")]
        public bool  UpdateOnce
        {
            get { return _updateOnce; }
            set { _updateOnce = value; }
        }

        /// <summary>
        /// Defaults to 2 when no priority attribute is given, unlike the interval, which defaults
        /// to 0. Any int is accepted without bounds.
        /// </summary>
        private int _Priority = 2;
        /// <summary>
        /// Gets or sets the priority for a Subscription.
        /// </summary>
        [ConfigXMLField("priority")]
        public int Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }        
    }

    /// <summary>
    /// This class stores all the information of SubscribeItem related to a Widget
    /// </summary>
    [Serializable]
    public class SubscribeItemDefination : ElementDefinition
    {
    }


}
