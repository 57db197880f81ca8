using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Diagnostics;
using SOLRELIO.Core;

namespace SOLRELIO.Core
{
    /// <summary>
    /// Used to compare to values according to their Data Types
    /// </summary>
    public class ValueComparer
    {
        /// <summary>
        /// Selects the conversion and comparison rule; any name not listed in the switches falls
        /// back to string comparison.
        /// </summary>
        string _DataType = String.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueComparer"/> class.
        /// </summary>
        /// <param name="dataType">Data type of the compared values</param>
        public ValueComparer(string dataType)
        {
            _DataType = dataType;
        }
        /// <summary>
        /// Converts value to an equivalent type based on data type
        /// </summary>
        /// <param name="value">Value of Object</param>
        private object ConvertTo(object value)
        {
            object objValue = null;
            // Returns null when a Float or UInt16 value does not parse, or a Bool value fails to
            // convert; Comparer then orders null before any value.
            switch (_DataType)
            {
                case "Double":
                    // Rounds to 5 decimals so values that differ only past the fifth place compare
                    // equal, e.g. 1.000004 and 1.000001 both become 1.0.
                    objValue = Math.Round(Convert.ToDouble(value),5);
                    break;
                case "Float":
                    float fTest=0;
                    bool boolIsFloat = float.TryParse(value.ToString(), out fTest);
                    // A value that does not parse as float leaves objValue null instead of
                    // throwing.
                    if (boolIsFloat)
                        objValue = Math.Round(Convert.ToSingle(value),5);
                    break;
                case "Byte":
                    objValue = Convert.ToByte(value);
                    break;
                case "UInt16":
                    ushort itemp = 0;
                    // Parsing first rejects text such as "3.7" or "-1", so only whole numbers in
                    // 0..65535 reach the truncating conversion.
                    bool boolIsUint16 = ushort.TryParse(value.ToString(), out itemp);
                    if (boolIsUint16)
                    {
                        objValue = Convert.ToUInt16(Math.Truncate(Convert.ToDouble(value)));
                    }
                    break;
                case "Int":
                    objValue = Convert.ToInt32(value);
                    break;
                case "Bool":
                    try
                    {
                        // Accepts "1" and "0" as device booleans; anything else must parse as
                        // "True" or "False" or is logged and yields null.
                        if (value.ToString() == "1" || value.ToString() == "0")
                        {
                            objValue = (value.ToString() == "1" ? true : false);
                        }
                        else
                            objValue = Convert.ToBoolean(value);
                    }
                    catch(Exception exp)
                    {
                        Debug.Assert(false, exp.Message);
                        Log.Error("Exception Captured", exp);
                    }
                    break;
                default:
                    objValue = Convert.ToString(value);
                    break;
            }
            return objValue;
        }
        /// <summary>
        /// Compares two values according to the data type
        /// </summary>
        /// <param name="l">L value</param>
        /// <param name="r">R Value</param>
        public int Comapre(object l, object r)
        {
            // Null orders after any value: a null left side returns 1 and a null right side
            // returns -1.
            if (r == null && l == null)
            {
                return 0;
            }
            else if (r != null && l == null)
            {
                return 1;
            }
            else if (l != null && r == null)
            {
                return -1;
            }
           else
            {
                // Float and Real give 0 when the difference is below float.Epsilon; otherwise the
                // sign follows the other types below: -1 when the left value is greater, else 1.
                if (_DataType == "Float" || _DataType == "Real")
                {
                    float lVal = Convert.ToSingle(l);
                    float rVal = Convert.ToSingle(r);
                    var result = Math.Abs(lVal - rVal) < float.Epsilon;
                    if (result)
                    {
                        return 0;
                    }
                    return lVal > rVal ? -1 : 1;
                }
                else if (_DataType == "Double")
                {
                    double lVal = Convert.ToDouble(l);
                    double rVal = Convert.ToDouble(r);
                        var result = Math.Abs(lVal - rVal) < double.Epsilon;
                        if (result)
                        {
                            return 0;
                        }
                        return lVal > rVal ? -1 : 1;
                }
                else
                {
                    // Arguments are passed right then left, so the sign is reversed: a left value
                    // greater than the right returns a negative result.
                    IComparer myComparer = new Comparer(CultureInfo.CurrentCulture);
                    return myComparer.Compare(ConvertTo(r), ConvertTo(l));
                }
            }
        }

        /// <summary>
        /// Checks whether a value lies within the given range.
        /// </summary>
        public static bool IsValueWithInRange<T>(T value, object lowerRange, object upperRange) where T : IConvertible, IComparable
        {
            // Both limits are inclusive, so a value equal to the lower or upper limit is in range.
            if (value != null)
            {
                T lowerLimit = ConvertTo<T>(lowerRange);
                T upperLimit = ConvertTo<T>(upperRange);
                //If sourceValue is less than  minimum OR greater then max- Invalid
                if ((value.CompareTo(lowerLimit) < 0) || (value.CompareTo(upperLimit) > 0))
                {
                    return false;
                }
                return true;
            }
            else
            {
               throw new Exception();
            }
        }

        /// <summary>
        /// A null source converts as 0, so a missing range limit becomes zero of type T.
        /// </summary>
        public static T ConvertTo<T>(object sourceValue) where T : IConvertible
        {
            if (sourceValue != null)
                return (T)Convert.ChangeType(sourceValue, typeof(T));
            return (T)Convert.ChangeType(0, typeof(T));
        }

      
    }
}
