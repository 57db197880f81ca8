// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the ids of subscriptions and monitored items.
using System;

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// Identifies a subscription (returned by EndCreateSubscription). Two ids are equal when
    /// they hold the same number.
    /// </summary>
    [Serializable]
    public sealed class SubscriptionId : IEquatable<SubscriptionId>
    {
        /// <summary>Creates an id with the given number.</summary>
        /// <param name="value">The number of the id.</param>
        public SubscriptionId(uint value)
        {
            Value = value;
        }

        /// <summary>The number of the id.</summary>
        public uint Value { get; private set; }

        /// <summary>Whether <paramref name="other"/> holds the same number.</summary>
        public bool Equals(SubscriptionId other)
        {
            return other != null && other.Value == Value;
        }

        /// <summary>Whether <paramref name="obj"/> is an id with the same number.</summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as SubscriptionId);
        }

        /// <summary>Hash code of the number.</summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>The number as text.</summary>
        public override string ToString()
        {
            return Value.ToString();
        }
    }

    /// <summary>
    /// Identifies a monitored item of a subscription (returned in a SubscribeResult, passed to
    /// Unsubscribe). Two ids are equal when they hold the same number.
    /// </summary>
    [Serializable]
    public sealed class MonitoredItemId : IEquatable<MonitoredItemId>
    {
        /// <summary>Creates an id with the given number.</summary>
        /// <param name="value">The number of the id.</param>
        public MonitoredItemId(uint value)
        {
            Value = value;
        }

        /// <summary>The number of the id.</summary>
        public uint Value { get; private set; }

        /// <summary>Whether <paramref name="other"/> holds the same number.</summary>
        public bool Equals(MonitoredItemId other)
        {
            return other != null && other.Value == Value;
        }

        /// <summary>Whether <paramref name="obj"/> is an id with the same number.</summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as MonitoredItemId);
        }

        /// <summary>Hash code of the number.</summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>The number as text.</summary>
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
