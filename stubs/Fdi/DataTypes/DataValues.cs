// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the typed values read from and written to device model nodes.
using System;
using System.Globalization;

namespace Fdi.DataTypes
{
    /// <summary>
    /// A value of a device model node. Each subclass holds one .NET type; <see cref="Value"/>
    /// gives it as an object.
    /// </summary>
    [Serializable]
    public abstract class DataValue
    {
        /// <summary>The value as an object (a null reference only for a null string).</summary>
        public abstract object Value { get; }

        /// <summary>The value as text (invariant culture).</summary>
        public override string ToString()
        {
            object value = Value;
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A true/false value.</summary>
    [Serializable]
    public class BooleanValue : DataValue
    {
        private readonly bool _value;

        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public BooleanValue(bool value)
        {
            _value = value;
        }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return _value; }
        }
    }

    /// <summary>A signed 32-bit integer value.</summary>
    [Serializable]
    public class IntValue : DataValue
    {
        private readonly int _value;

        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public IntValue(int value)
        {
            _value = value;
        }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return _value; }
        }
    }

    /// <summary>An unsigned 32-bit integer value.</summary>
    [Serializable]
    public class UIntValue : DataValue
    {
        private readonly uint _value;

        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public UIntValue(uint value)
        {
            _value = value;
        }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return _value; }
        }
    }

    /// <summary>A single-precision floating-point value.</summary>
    [Serializable]
    public class FloatValue : DataValue
    {
        private readonly float _value;

        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public FloatValue(float value)
        {
            _value = value;
        }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return _value; }
        }
    }

    /// <summary>A text value.</summary>
    [Serializable]
    public class StringValue : DataValue
    {
        private readonly string _value;

        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public StringValue(string value)
        {
            _value = value;
        }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return _value; }
        }
    }

    /// <summary>A date and time value.</summary>
    [Serializable]
    public class DateTimeValue : DataValue
    {
        private readonly DateTime _value;

        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public DateTimeValue(DateTime value)
        {
            _value = value;
        }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return _value; }
        }
    }

    /// <summary>A time span (duration or time of day) value.</summary>
    [Serializable]
    public class TimeSpanValue : DataValue
    {
        private readonly TimeSpan _value;

        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public TimeSpanValue(TimeSpan value)
        {
            _value = value;
        }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return _value; }
        }
    }
}
