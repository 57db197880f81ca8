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
        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public BooleanValue(bool value)
        {
            TypedValue = value;
        }

        /// <summary>The value held, typed.</summary>
        public bool TypedValue { get; private set; }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return TypedValue; }
        }
    }

    /// <summary>A signed 32-bit integer value.</summary>
    [Serializable]
    public class IntValue : DataValue
    {
        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public IntValue(int value)
        {
            TypedValue = value;
        }

        /// <summary>The value held, typed.</summary>
        public int TypedValue { get; private set; }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return TypedValue; }
        }
    }

    /// <summary>An unsigned 32-bit integer value.</summary>
    [Serializable]
    public class UIntValue : DataValue
    {
        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public UIntValue(uint value)
        {
            TypedValue = value;
        }

        /// <summary>The value held, typed.</summary>
        public uint TypedValue { get; private set; }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return TypedValue; }
        }
    }

    /// <summary>A single-precision floating-point value.</summary>
    [Serializable]
    public class FloatValue : DataValue
    {
        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public FloatValue(float value)
        {
            TypedValue = value;
        }

        /// <summary>The value held, typed.</summary>
        public float TypedValue { get; private set; }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return TypedValue; }
        }
    }

    /// <summary>A double-precision floating-point value.</summary>
    [Serializable]
    public class DoubleValue : DataValue
    {
        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public DoubleValue(double value)
        {
            TypedValue = value;
        }

        /// <summary>The value held, typed.</summary>
        public double TypedValue { get; private set; }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return TypedValue; }
        }
    }

    /// <summary>A text value.</summary>
    [Serializable]
    public class StringValue : DataValue
    {
        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public StringValue(string value)
        {
            TypedValue = value;
        }

        /// <summary>The value held, typed.</summary>
        public string TypedValue { get; private set; }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return TypedValue; }
        }
    }

    /// <summary>A date and time value.</summary>
    [Serializable]
    public class DateTimeValue : DataValue
    {
        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public DateTimeValue(DateTime value)
        {
            TypedValue = value;
        }

        /// <summary>The value held, typed.</summary>
        public DateTime TypedValue { get; private set; }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return TypedValue; }
        }
    }

    /// <summary>A time span (duration or time of day) value.</summary>
    [Serializable]
    public class TimeSpanValue : DataValue
    {
        /// <summary>Creates the value.</summary>
        /// <param name="value">The value held.</param>
        public TimeSpanValue(TimeSpan value)
        {
            TypedValue = value;
        }

        /// <summary>The value held, typed.</summary>
        public TimeSpan TypedValue { get; private set; }

        /// <summary>The value as an object.</summary>
        public override object Value
        {
            get { return TypedValue; }
        }
    }
}
