/*
 * Holds string key/value settings, such as serial connection parameters, in a dictionary that
 * inherits XML serialization from SerializableDictionary. Static helpers turn "key=value;" text
 * into an instance and back, expand comma lists with ranges into integers or strings, and format
 * known serial keys as readable log lines. Instance getters read values with fallbacks: empty
 * string, -1, false, or a caller default. Dispose only clears the entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Linq;
using SOLRELIO.Util;
namespace SOLRELIO.Common
{
  /// <summary>
  /// Keys use the dictionary's default string comparer, so lookups such as "PORT" are
  /// case-sensitive and "port" is a different key.
  /// </summary>
  [Serializable]
  public class NamedProperties : SerializableDictionary<string, string>,IDisposable
    {
    	public NamedProperties(IDictionary<string, string> dictionary)
            : base(dictionary)
        {
        }
    	public NamedProperties()	{}

        #region static methods

        /// <summary>
        /// Splits on ';' and then on '=', for example "PORT=COM1;BAUDRATE=9600;" gives PORT→COM1
        /// and BAUDRATE→9600. Nothing is trimmed, so "A=1; B=2" stores the key " B".
        /// </summary>
        public static NamedProperties Split(string connectionString)
        {
            Guard.ArgumentNotNullOrEmptyString(connectionString, "connectionString");
            string[] kvp = connectionString.Split(';');
            NamedProperties namedProperties = new NamedProperties();

            foreach (var item in kvp)
            {
                string[] splitter = item.Split('=');
                // Pieces without '=' are skipped, such as the empty piece after a trailing ';'.
                // For "A=B=C" only "B" is stored as the value. A repeated key keeps its last value
                // because the indexer overwrites.
                if (splitter != null && splitter.Length > 1)
                {
                    namedProperties[splitter[0]] = splitter[1];
                }
            }
            return namedProperties;
        }

        #endregion

        #region regular methods
        /// <summary>
        /// Returns empty for an empty dictionary before the static overload's collection guard sees
        /// it.
        /// </summary>
        public override string  ToString()
        {
            if (Count == 0)
                return string.Empty;
 	        return ToString(this);
        }

        #region public overrides

        /// <summary>
        /// Reads the address argument only, not the dictionary's entries. For example "1, 3-5"
        /// gives [1, 3, 4, 5]. Brackets are not stripped here, and a piece that is not a number
        /// makes Convert.ToInt32 throw.
        /// </summary>
        public List<int> ParseToStringList(string address)
        {
            List<int> _RetList = new List<int>();
            // Split the input address string here by ","
            string [] _Items = address.Split(new char[] { ',' });
            if (_Items != null)
            {
                for (int i = 0; i < _Items.Length; ++i)
                {
                    // foreach string, check if it has a range identifier
                    string _ActualItem = _Items[i];
                    _ActualItem = _ActualItem.Trim();

                    string[] _IndexRangeItems = _ActualItem.Split(new char[] { '-' });
                    if (_IndexRangeItems != null)
                    {
                        // Skips blank pieces, such as those in "1,,2" or after a trailing comma.
                        if (!string.IsNullOrEmpty(_ActualItem))
                        {
                            // no range identifier so probably this is a single value..
                            // split and add this to the listIndexes
                            if (_IndexRangeItems.Length == 1)
                            {
                                _RetList.Add(Convert.ToInt32 (_ActualItem));
                            }
                            else
                            {
                                // there is a range, so break up the range and add to the list
                                int startIndex = Convert.ToInt32(_IndexRangeItems[0]);
                                int stopIndex = Convert.ToInt32(_IndexRangeItems[1]);

                                // A range whose start is greater than its stop adds nothing. In
                                // "1-2-3" the part after the second '-' is ignored.
                                for (int index = startIndex; index <= stopIndex; ++index)
                                {
                                    _RetList.Add(index);
                                }
                            }
                        }
                    }
                }
            }
            return _RetList;
        }

        /// <summary>
        /// Strips brackets and spaces, then splits on commas. For example "[1, 3-5]" becomes
        /// "1,3-5" and gives [1, 3, 4, 5].
        /// </summary>
        public static List<int> ToList(string inputString)
        {
            Guard.ArgumentNotNullOrEmptyString(inputString, "inputString");

            List<int> _RetList = new List<int>();

            StringBuilder sb = new StringBuilder(inputString);
            sb.Replace("[", string.Empty);
            sb.Replace("]", string.Empty);
            sb.Replace(" ", string.Empty);
            inputString = sb.ToString();

            string[] commaSeperatedValues = inputString.Split(',');


            foreach (var item in commaSeperatedValues)
            {
                // Plain numbers are added here. Ranges fail this parse and are handled in the
                // catch block.
                try
                {
                    _RetList.Add(Convert.ToInt32(item.Trim()));
                }
                catch (Exception )
                {
                    // A failing piece without '-' is dropped silently, such as the empty piece
                    // from a trailing comma. A range whose ends are not numbers throws from inside
                    // the catch block, and that exception reaches the caller.
                    if(item.Contains('-'))
                    {
                        // there is a range, so break up the range and add to the list
                        string[] separator = item.Split('-');
                        if(separator.Length==1)
                        {
                            _RetList.Add(Convert.ToInt32(separator[0]));
                        }
                        else
                        {
                            int start = Convert.ToInt32(separator[0]);
                            int stop = Convert.ToInt32(separator[1]);

                            for (int index = start; index <= stop; ++index)
                            {
                                _RetList.Add(index);
                            }
                        }

                    }
                }
            }

            return _RetList;
        }
        /// <summary>
        /// Uses the same bracket and space stripping as ToList, so spaces inside values are removed
        /// too: "[New York, Rome]" gives ["NewYork", "Rome"]. Empty pieces stay in the list as
        /// empty strings.
        /// </summary>
        public static List<string> ToStringList(string inputString)
        {
        	Guard.ArgumentNotNullOrEmptyString(inputString, "inputString");

            List<string> _RetList = new List<string>();

            StringBuilder sb = new StringBuilder(inputString);
            sb.Replace("[", string.Empty);
            sb.Replace("]", string.Empty);
            sb.Replace(" ", string.Empty);
            inputString = sb.ToString();

            string[] commaSeperatedValues = inputString.Split(',');


            foreach (var item in commaSeperatedValues)
            {
                try
                {
                    _RetList.Add(Convert.ToString(item.Trim()));
                }
                catch (Exception )
                {
                   

                }
            }

            return _RetList;
        }

        /// <summary>
        /// Writes one "Label=value;" line per known key in a fixed order: port, address, baud rate,
        /// parity, stop bits, protocol. Keys that are absent are skipped, and keys outside this set
        /// never appear.
        /// </summary>
        public static string ToActivityLogString(NamedProperties connectionProperties)
        {
            Guard.CollectionNotNullOrEmpty(connectionProperties, "connectionProperties");

            StringBuilder sb = new StringBuilder();
            if(connectionProperties.ContainsKey("PORT"))
            {
                sb.Append("Port=");
                sb.Append(connectionProperties["PORT"]);
                sb.Append(";");
                sb.AppendLine();
             }

            if(connectionProperties.ContainsKey("ADDRESS"))
            {
                sb.Append("Device Address=");
                sb.Append(connectionProperties["ADDRESS"].ToString());
                sb.Append(";");
                sb.AppendLine();
            }

            if(connectionProperties.ContainsKey("BAUDRATE"))
            {
                sb.Append("Baud Rate=");
                sb.Append(connectionProperties["BAUDRATE"].ToString());
                sb.Append(";");
                sb.AppendLine();
            }

            if (connectionProperties.ContainsKey("PARITY"))
            {
                sb.Append("Parity=");
                // Parity "1" is shown as Odd and "2" as Even. Any other value, including "0", is
                // shown as None.
                string parity = "None";
                if (connectionProperties["PARITY"].ToString() == "1") parity = "Odd";
                if (connectionProperties["PARITY"].ToString() == "2") parity = "Even";

                sb.Append(parity);
                sb.Append(";");
                sb.AppendLine();
            }


            if (connectionProperties.ContainsKey("STOP_BITS"))
            {
                sb.Append("Stop Bits=");
                // Only "1" is shown as Two. Every other value is shown as One.
                string stopBits = "One";
                if (connectionProperties["STOP_BITS"].ToString() == "1") stopBits = "Two";
                sb.Append(stopBits);
                sb.Append(";");
                sb.AppendLine();
            }

            if (connectionProperties.ContainsKey("CONNECTION_TYPE"))
            {
                sb.Append("Protocol=");
                // A value containing "rtu" or "ascii" in any case is renamed. The ascii test runs
                // second, so it wins if both appear. Any other value is written unchanged.
                string connType = connectionProperties["CONNECTION_TYPE"].ToString();
                if (connectionProperties["CONNECTION_TYPE"].ToString().ToLower().Contains("rtu")) connType = "Modbus RTU";
                if (connectionProperties["CONNECTION_TYPE"].ToString().ToLower().Contains("ascii")) connType = "Modbus ASCII";
                sb.Append(connType);
                sb.Append(";");
                sb.AppendLine();
            }

            return sb.ToString();
            
        }


        /// <summary>
        /// Joins entries in dictionary enumeration order as "k=v;" with no newlines. Split can read
        /// the result back only when no key or value contains ';' or '='.
        /// </summary>
        public static string ToString(NamedProperties namedProperties)
        {
            Guard.CollectionNotNullOrEmpty(namedProperties, "namedProperties");

            StringBuilder sb = new StringBuilder();

            foreach (KeyValuePair<string, string> item in namedProperties)
            {
                sb.Append(item.Key);
                sb.Append("=");
                sb.Append(item.Value);
                sb.Append(";");
            }
            return sb.ToString();
        }


        /// <summary>
        /// A missing key gives an empty string instead of an exception. A null or empty key is
        /// rejected by the guard.
        /// </summary>
        public string GetFailSafeString(string key)
        {
            Guard.ArgumentNotNullOrEmptyString(key, "key");
            if (ContainsKey(key))
            {
                return Convert.ToString(this[key]);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns -1 both for a missing key and for an empty value. A non-numeric value makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public int GetAsInteger(string key)
        {
            string val = GetFailSafeString(key);
            if (string.IsNullOrEmpty(val))
            {
                return -1;
            }
            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Missing, empty or "0" gives false. Anything else goes through bool.TryParse, so "True"
        /// gives true but "1" and "yes" give false.
        /// </summary>
        public bool GetAsBool(string key)
        {
            string boolValue = GetFailSafeString(key);
            if (string.IsNullOrEmpty(boolValue) || boolValue == "0")
                return false;

            bool retValue = false;
            bool.TryParse(boolValue, out retValue);
            return retValue;
        }

        /// <summary>
        /// Unlike GetFailSafeString, a missing key throws KeyNotFoundException with the key in the
        /// message.
        /// </summary>
        public string GetValueAsString(string key)
        {
            if (ContainsKey(key))
            {
                return this[key];
            }
            else
                throw new KeyNotFoundException("key " + key + " not found in the connection string");
        }

        public string GetValueAsString(string key, string defaultString)
        {
            if (ContainsKey(key))
            {
                return this[key];
            }
            else
                return defaultString;
        }

        /// <summary>
        /// Never overwrites a value that is already present, even one that differs from the value
        /// passed in.
        /// </summary>
        public void SetValueIfNoExists(string key, string value)
        {
            if(!ContainsKey(key))
            {
                this[key] = value;
            }
        }

        #endregion
        /// <summary>
        /// Copies all entries into a new instance. Adding or removing keys on the copy leaves the
        /// original unchanged.
        /// </summary>
        public NamedProperties Clone()
        {
            NamedProperties retVal = new NamedProperties(this);
            return retVal;
        }

        #endregion


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clearing the entries is the only cleanup. The object stays usable as an empty dictionary
        /// afterwards.
        /// </summary>
        protected virtual void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                Clear();
            }
        }
    }
}
