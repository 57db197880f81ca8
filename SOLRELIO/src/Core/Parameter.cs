/*
 * Describes one field of a device message by data type, byte length and optional bit layout, and
 * converts its value to and from bytes. Pack turns Value into a buffer of Length bytes for the
 * type named by DataType, with multi-byte numbers most significant byte first on a little-endian
 * machine. Unpack reads a received buffer back into Value as the matching .NET type. For Bit
 * fields, and Byte fields with a ProcessItemName, Pack writes nothing to its buffer and merges the
 * field into ProcessItemValue instead, so BitPosition, Bitmask, ShiftLeft and ProcessItemValue
 * must be set before Pack and ProcessItemValue read after it. Pack catches and logs every
 * exception, including an unknown DataType, while Unpack lets exceptions reach its caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using SOLRELIO.Network;
using SOLRELIO.Client;
using SOLRELIO.UI;
using SOLRELIO.Core;

namespace SOLRELIO.Core
{
   /// <summary>
   /// Parameter implements IParameter interface and 
   /// provides the definition the :
   /// 	1) Name of the data attribute
   /// 	2) Length of the data attribute in bytes or bits
   ///    3) Data type (for example : string, int, float, 
   ///       bool, enumeration, variableLength)
   /// </summary>
   /// <remarks></remarks>
   public class Parameter : IParameter
   {
       #region private member declarations 

       private string _Name = string.Empty;
       private string _DataType;
       private int _Length;
       private string _Group = string.Empty;
       private int _Index = 0;
       /// <summary>
       /// Bitmask, BitPosition and the two shifts describe where this field sits inside a word it
       /// shares with other fields; Pack and Unpack read them only for the Bit and Byte types.
       /// </summary>
       private int _Bitmask = 0;
       private int _BitPosition = 0;
       private int _ShiftLeft;
       private int _ShiftRight;
       private bool _IsConstantParam = false;
       private string _ProcessItemName;
       private string _ScalingFactor;
       private string _Operation;
       /// <summary>
       /// Holds a string, number, bool, DateTime or byte array: Pack parses most types from the
       /// ToString form of this value, while Unpack stores a typed value here.
       /// </summary>
       private object _Value;
       /// <summary>
       /// Starts at 0 so that Pack of a Bit field can parse it before any shared word has been
       /// assigned; Pack replaces it with the merged word.
       /// </summary>
       private object _ProcessItemValue = 0;
       private int _Position = 0;

       #endregion

       #region constructor
       /// <summary>
       /// Parameter constructor.
       /// </summary>
       /// <param name="name">Name.</param>
       /// <param name="dataType">Data type.</param>
       /// <param name="length">Length.</param>
       /// <remarks></remarks>
       public Parameter(string name, string dataType, int length)
       {
           // DataType must be one of the strings matched in Pack and Unpack, and Length sets the
           // size of the buffer Pack returns, except for HexDecimal, which always returns 4 bytes.
           _Name = name;
           _DataType = dataType;
           _Length = length;
       }
       #endregion

       #region properties
       /// <summary>
       /// Read only property
       /// Get the attribute name.
       /// </summary>
       /// <value></value>
       /// <returns></returns>
       /// <remarks></remarks>
       public string Name
       {
           get { return _Name; }
       }

       /// <summary>
       /// Read only property
       /// Get the attribute data type.
       /// </summary>
       /// <value></value>
       /// <returns></returns>
       /// <remarks></remarks>
       public string DataType
       {
           get { return _DataType; }
       }

       /// <summary>
       /// Read only property
       /// Get the attribute value length.
       /// </summary>
       /// <value></value>
       /// <returns></returns>
       /// <remarks></remarks>
       public int Length
       {
           get { return _Length; }
       }

       /// <summary>
       /// Gets or sets the value.
       /// </summary>
       /// <value>The value.</value>
       public object Value
       {
           get { return _Value; }
           set { _Value = value; }
       }

       /// <summary>
       /// Position of parameter in response/request message
       /// </summary>
       public int Position
       {
           get { return _Position; }
           set { _Position = value; }
       }

       /// <summary>
       /// Group (Parameter collection) to which this parameter belong to.
       /// </summary>
       /// 
       public string Group
       {
           get { return _Group; }
           set { _Group = value; }
       }
       public int Index
       {
           get { return _Index; }
           set { _Index = value; }
       }

       public int Bitmask
       {
           get { return _Bitmask; }
           set { _Bitmask = value; }
       }

       public int BitPosition
       {
           get { return _BitPosition; }
           set { _BitPosition = value; }
       }

       /// <summary>
       /// Holds the whole shared word; Pack parses it with Int32.TryParse, so any value whose
       /// ToString is an integer works, and a non-integer makes Pack break out and leave it
       /// unchanged.
       /// </summary>
       public object ProcessItemValue
       {
           get { return _ProcessItemValue; }
           set { _ProcessItemValue = value; }
       }

       /// <summary>
       /// Used in both directions for Byte fields: Pack shifts the byte up into the shared word,
       /// and Unpack shifts the extracted bits back up after applying ShiftRight.
       /// </summary>
       public int ShiftLeft
       {
           get { return _ShiftLeft; }
           set { _ShiftLeft = value; }
       }

       public int ShiftRight
       {
           get { return _ShiftRight; }
           set { _ShiftRight = value; }
       }

       public bool IsConstantParam
       {
           get { return _IsConstantParam; }
           set { _IsConstantParam = value; }
       }

       public string ProcessItemName
       {
           get { return _ProcessItemName; }
           set { _ProcessItemName = value; }
       }

       public string ScalingFactor
       {
           get { return _ScalingFactor; }
           set { _ScalingFactor = value; }
       }

       public string Operation
       {
           get { return _Operation; }
           set { _Operation = value; }
       }

       #endregion

       #region Pack
       /// <summary>
       /// This function takes parameter value and coverts value to array of bytes considering the datatype and returns .
       /// </summary>
       /// <returns></returns>
       public byte[] Pack()
       {
           // The buffer is allocated at Length bytes before any check, so every early return
           // yields zeros for the bytes not yet written, e.g. a failed parse gives Length zero
           // bytes.
           byte[] _dataBytes = new byte[_Length];
           if (_Value == null) return _dataBytes;
           try
           {
               switch (_DataType)
               {
                   // A Bit field leaves the returned buffer all zero and only rewrites
                   // _ProcessItemValue, setting or clearing the bit at BitPosition; Value must be
                   // a bool, or the unboxing cast throws and the catch logs it.
                   case "Bit":
                       {
                           int bitValue = (bool)_Value == true ? 1 : 0;
                           int processItemValue = 0;
                           bool isParsed = Int32.TryParse(_ProcessItemValue.ToString(), out processItemValue);
                           if (!isParsed) break;
                           if (bitValue == 1)
                           {
                               // Setting example: BitPosition 2 on word 0x01 gives 1 << 2 = 0x04,
                               // then 0x04 | 0x01 = 0x05.
                               bitValue = bitValue << _BitPosition;
                               bitValue = bitValue | processItemValue;
                           }
                           else
                           {
                               // Clearing: mask the bit at BitPosition out of the shared word,
                               // e.g. BitPosition 1 on 0x0F gives 0x0D.
                               int bitmask = 1 << _BitPosition;
                               bitValue = processItemValue & ~bitmask;
                           }
                           _ProcessItemValue = bitValue;
                       }
                       break;
                   // bool.TryParse accepts "true" or "false" text in any case, but "1" or "0" fail
                   // and return a zero buffer.
                   case "Bool":
                       {
                           bool b = false;
                           if (!bool.TryParse(_Value.ToString(), out b)) return _dataBytes;
                           _dataBytes[0] = b == true ? (byte)1 : (byte)0;
                       }
                       break;
                   case "Byte":
                       {
                           byte b = 0;
                           // Only text for 0 to 255 parses, so "300" or "-1" return a zero buffer.
                           if (!byte.TryParse(_Value.ToString(), out b))
                           {
                               return _dataBytes;
                           }
                           else
                           {
                               // With a ProcessItemName the byte is merged into the shared word in
                               // _ProcessItemValue and the returned buffer stays zero; otherwise
                               // the byte goes to the first buffer position.
                               if (!string.IsNullOrEmpty(this.ProcessItemName) && _ProcessItemValue != null)
                               {
                                   int processItemValue = 0;
                                   bool isParsed = Int32.TryParse(_ProcessItemValue.ToString(), out processItemValue);
                                   if (!isParsed) break;
                                   // With Bitmask 0 no bits of the word are kept, and the
                                   // shifted byte is the whole value.
                                   int processValue = (processItemValue & _Bitmask) | (b << this.ShiftLeft);
                                   _ProcessItemValue = processValue;
                               }
                               else
                               {
                                   _dataBytes[0] = b;
                               }
                           }
                       }
                       break;
                   case "Int8":
                       {
                           sbyte sb = 0;
                           if (!sbyte.TryParse(_Value.ToString(), out sb))
                           {
                               return _dataBytes;
                           }
                           byte[] bytes;
                           // GetBytes has no sbyte overload, so the value widens to short and
                           // yields two bytes; on a little-endian machine -2 gives [FE FF],
                           // reversed to [FF FE], and bytes[1] = 0xFE is written.
                           bytes = BitConverter.GetBytes(sb);
                           Array.Reverse(bytes);
                           _dataBytes[0] = bytes[1];
                       }
                       break;
                   case "Float":
                       {
                           float f = -1;
                           if (!float.TryParse(_Value.ToString(), out f))
                           {
                               return _dataBytes;
                           }
                           byte[] bytes;
                           // GetBytes follows machine byte order, so on a little-endian machine
                           // the reversal puts the IEEE 754 bits most significant first, e.g. 1.0f
                           // becomes [3F 80 00 00]; a Length above 4 makes Array.Copy throw and
                           // the catch logs it.
                           bytes = BitConverter.GetBytes(f);
                           Array.Reverse(bytes);
                           Array.Copy(bytes, 0, _dataBytes, 0, _Length);
                       }
                       break;

                   case "Int24":
                       {
                           int n = -1;
                           if (!int.TryParse(_Value.ToString(), out n))
                           {
                               return _dataBytes;
                           }
                           byte[] bytes;
                           bytes = BitConverter.GetBytes(n);
                           Array.Reverse(bytes);
                           // The four big-endian bytes of the int are copied from index 1,
                           // dropping the top byte, e.g. 70000 = 0x00011170 gives [01 11 70], and
                           // -2 keeps its low 24 bits as [FF FF FE].
                           Array.Copy(bytes, 1, _dataBytes, 0, _Length);
                       }
                       break;

                   case "UInt24":
                       {
                           uint n = 0;
                           if (!uint.TryParse(_Value.ToString(), out n))
                           {
                               return _dataBytes;
                           }
                           byte[] bytes;
                           bytes = BitConverter.GetBytes(n);
                           Array.Reverse(bytes);
                           // Values above 0xFFFFFF lose their top byte, e.g. 16777216 = 0x01000000
                           // packs to [00 00 00].
                           Array.Copy(bytes, 1, _dataBytes, 0, _Length);
                       }
                       break;

                   case "Int32":
                       {
                           int n = -1;
                           if (!int.TryParse(_Value.ToString(), out n))
                           {
                               return _dataBytes;
                           }
                           byte[] bytes;
                           bytes = BitConverter.GetBytes(n);
                           Array.Reverse(bytes);
                           // Written most significant byte first, e.g. 258 gives [00 00 01 02];
                           // copying Length bytes from index 0 means a Length below 4 keeps the
                           // high bytes, not the low ones.
                           Array.Copy(bytes, 0, _dataBytes, 0, _Length);
                       }
                       break;

                   case "UInt32":
                       {
                           uint n = 0;
                           if (!uint.TryParse(_Value.ToString(), out n))
                           {
                               return _dataBytes;
                           }
                           byte[] bytes;
                           bytes = BitConverter.GetBytes(n);
                           Array.Reverse(bytes);
                           Array.Copy(bytes, 0, _dataBytes, 0, _Length);
                       }
                       break;

                   case "Int16":
                       {
                           Int16 n = -1;
                           if (!Int16.TryParse(_Value.ToString(), out n))
                           {
                               return _dataBytes;
                           }
                           byte[] bytes;
                           bytes = BitConverter.GetBytes(n);
                           Array.Reverse(bytes);
                           // Example: -2 gives [FF FE] for Length 2.
                           Array.Copy(bytes, 0, _dataBytes, 0, _Length);
                       }
                       break;

                   case "ByteArray":
                       // Value must be a byte[] of at least Length bytes; only the first Length
                       // bytes are copied, and a shorter array makes Array.Copy throw, which the
                       // catch logs.
                       Array.Copy((byte[])_Value, 0, _dataBytes, 0, _Length);
                       break;

                   case "Packed":        //ASCII 

                       //Convert each ASCII (8-bit) character to base-64 (6-bit) character.
                       {
                           string s = _Value != null ? _Value.ToString() : string.Empty;
                           // Only the low six bits of each character are kept, so uppercase
                           // letters land on 0x01 to 0x1A, which Unpack turns back into letters;
                           // lowercase 'a' (0x61) would become 0x21 and come back as '!'.
                           s = s.ToUpper();

                           // Example: Length 6 holds 48 bits, so 48 / 6 = 8 characters.
                           int rawLength = _Length * 8 / 6;  // In rawLength is a number of ASCII characters that will fit in length part of the parameter

                           byte[] unpackedBytes = new byte[s.Length];//assuming ASCII
                           char[] charArr = s.ToCharArray();

                           int ii = 0;
                           for (int i = 0; i < s.Length; i++) //copy char data to byte array
                           {
                               unpackedBytes[i] = (i < s.Length) ? (byte)charArr[i] : (byte)0x20;
                           }

                           int j = 0;
                           // Each pass packs four characters into 24 bits, first character
                           // highest, and writes three bytes, so the buffer fills exactly when
                           // Length is a multiple of 3; characters past rawLength are dropped.
                           for (int i = rawLength; i > 0; i -= 4)
                           {
                               UInt32 ii1 = 0;
                               for (int jj = 0; jj < 4; jj++)
                               {
                                   ii1 = ii1 << 6;
                                   if (j < s.Length)
                                   {
                                       ii1 = ii1 | (unpackedBytes[j] & 0x3Fu);
                                   }
                                   else
                                   {
                                       ii1 = ii1 | 0x20; //no more elements in parameter value from the operator, use 0x20
                                   }
                                   j++;
                               }

                               byte[] bytes = BitConverter.GetBytes(ii1);
                               // Bytes 2, 1, 0 of the little-endian UInt32 are the 24 bits most
                               // significant first, e.g. "AB" with Length 3 packs 0x01, 0x02,
                               // 0x20, 0x20 into 0x042820 and writes [04 28 20].
                               for (int z = 2; z >= 0; z--)
                               {
                                   _dataBytes[ii] = bytes[z];
                                   ii++;
                               }
                           }
                       }
                       break;

                   case "String":
                       {
                           // Each char is narrowed to its low 8 bits; a shorter string leaves
                           // trailing zero bytes, which Unpack trims, and a longer one runs past
                           // Length, which the catch logs.
                           char[] param = System.Convert.ToString(_Value).ToCharArray();

                           _dataBytes = new byte[_Length];

                           for (int k = 0; k < param.Length; k++)
                           {
                               _dataBytes[k] = (byte)param[k];
                           }
                       }
                       break;

                   case "Date":
                       {
                           if (Value == null) break;
                           DateTime theDate;
                           if (!DateTime.TryParse(_Value.ToString(), out theDate))
                           {
                               return _dataBytes;
                           }
                           else
                           {
                               // Written as day, month, and years since 1900, e.g. 15 March 2024
                               // gives [0F 03 7C]; a year outside 1900 to 2155 fails the byte
                               // parse and returns with only day and month written.
                               DateTime compositeDT = theDate;
                               int intByteData;
                               byte ByteData;

                               // Day
                               intByteData = compositeDT.Day;
                               if (!byte.TryParse(intByteData.ToString(), out ByteData))
                               {
                                   return _dataBytes;
                               }
                               else
                               {
                                   _dataBytes[0] = ByteData;
                               }

                               // Month
                               intByteData = compositeDT.Month;
                               if (!byte.TryParse(intByteData.ToString(), out ByteData))
                               {
                                   return _dataBytes;
                               }
                               else
                               {
                                   _dataBytes[1] = ByteData;
                               }

                               //// Year
                               int tempData = 0;
                               if (!int.TryParse(compositeDT.Year.ToString(), out tempData))
                               {
                                   return _dataBytes;
                               }
                               else
                               {
                                   int year = tempData;
                                   int byteTempData = year - 1900;
                                   if (!byte.TryParse(byteTempData.ToString(), out ByteData))
                                   {
                                       return _dataBytes;
                                   }
                                   else
                                   {
                                       _dataBytes[2] = ByteData;
                                   }
                               }
                           }
                       }
                       break;

                   case "UInt16":
                       {
                           UInt16 n = 0;
                           if (!UInt16.TryParse(_Value.ToString(), out n))
                           {
                               return _dataBytes;
                           }
                           byte[] bytes;
                           bytes = BitConverter.GetBytes(n);
                           Array.Reverse(bytes);
                           Array.Copy(bytes, 0, _dataBytes, 0, _Length);
                       }
                       break;

                   case "HexDecimal":
                       {
                           string hexVal = _Value.ToString();
                           // Always a new 4-byte buffer whatever Length is.
                           _dataBytes = new byte[4];
                           long decN = 0;
                           // Value is read as hex digits without a 0x prefix; a parse failure
                           // leaves decN at 0 and yields four zero bytes.
                           long.TryParse(hexVal, System.Globalization.NumberStyles.HexNumber, null, out decN);
                           byte[] bytes;
                           bytes = BitConverter.GetBytes(decN);
                           Array.Reverse(bytes);
                           // The long's eight big-endian bytes are copied from index 4, keeping
                           // the low 32 bits, e.g. "1A2B" gives [00 00 1A 2B].
                           Array.Copy(bytes, 4, _dataBytes, 0, _dataBytes.Length);
                       }
                       break;

                   case "Time":
                       {
                           if (Value == null) break;
                           DateTime theTime;
                           if (!DateTime.TryParse(_Value.ToString(), out theTime))
                           {
                               return _dataBytes;
                           }
                           else
                           {
                               DateTime compositeDT = theTime;
                               int h, m;
                               int s = 0;

                               if (!int.TryParse(compositeDT.Hour.ToString(), out h))
                               {
                                   return _dataBytes;
                               }

                               if (!int.TryParse(compositeDT.Minute.ToString(), out m))
                               {
                                   return _dataBytes;
                               }

                               if (!int.TryParse(compositeDT.Second.ToString(), out s))
                               {
                                   return _dataBytes;
                               }

                               // Time of day is encoded as seconds since midnight times 32000,
                               // e.g. 01:00:00 is 3600 × 32000 = 115200000 = 0x06DDD000; products
                               // above int.MaxValue, i.e. times after 18:38:28, do not fit in ts.
                               int ts = h * 3600 + m * 60 + s;
                               ts = ts * 32000;

                               // The loop writes bytes least significant first and the reversal
                               // puts them most significant first, e.g. [06 DD D0 00] for 01:00:00
                               // with Length 4.
                               for (int i = 0; i < _dataBytes.Length; i++) //Converting 32-bit integer ticks to byte representation
                               {
                                   _dataBytes[i] = (byte)((ts >> i * 8) & 0xFF);
                               }
                               Array.Reverse(_dataBytes);
                           }
                       }
                       break;

                   default:
                       {
                           // This throw is inside the try, so an unknown DataType is logged below
                           // and Pack returns the zero buffer rather than throwing.
                           throw new NotImplementedException("Data Type not implemented");
                       }
               }
           }
           catch (Exception e)
           {
               // Any exception in a case ends here, and the buffer is returned as far as it had
               // been filled.
               Log.Error("Parameter :: Pack : Exception has occured", e);
           }
           return _dataBytes;
       }
       #endregion

       #region Unpack
       /// <summary>
       /// This function takes value as collection of bytes and then depending on datatype change values to respective datatype and set value as _Value.
       /// </summary>
       /// <param name="dataBuffer"></param>
       /// <remarks></remarks>
       public void Unpack(byte[] dataBuffer)
       {
           // Reads from index 0 of dataBuffer and, apart from the length checks in the Bit case,
           // assumes it holds the bytes the type needs; with no catch here, a short buffer or
           // unknown type throws to the caller.
           switch (_DataType)//convert to respective datatype
           {
               case "Bit"://bit field, e.g. User.StatisticalData.bit8
                   {
                       // The containing word is first assembled from Length bytes, most
                       // significant first, then the bit at BitPosition is tested; Length 3 and 4
                       // read from index 1 on, so byte 0 is not part of the word.
                       if (_Length == 1)
                       {
                           int number = dataBuffer[0];
                           _Value = number;
                       }
                       else if (_Length == 2)
                       {
                           if (dataBuffer.Length < 2)
                           {
                               // A buffer shorter than two bytes reads as false without any bit
                               // being tested.
                               _Value = false;
                               break;
                           }
                           ushort value = 0;
                           value = dataBuffer[0];
                           value <<= 8;
                           value |= dataBuffer[1];
                           _Value = value;
                       }
                       else if (_Length == 3)
                       {
                           if (dataBuffer.Length >= 3)
                           {
                               uint two_bytes = 0x00;
                               for (int j = 1; j < _Length; j++)
                               {
                                   two_bytes <<= 8;
                                   two_bytes |= dataBuffer[j];
                                   _Value = two_bytes;
                               }
                           }
                       }
                       else if (_Length == 4)
                       {
                           if (dataBuffer.Length >= 4)
                           {
                               uint two_bytes = 0x00;
                               for (int j = 1; j < _Length; j++)
                               {
                                   two_bytes <<= 8;
                                   two_bytes |= dataBuffer[j];
                                   _Value = two_bytes;
                               }
                           }
                       }
                       bool isNumeric;
                       uint number1;
                       // see whether it is a number.
                       isNumeric = uint.TryParse(_Value.ToString(), out number1);
                       if (!isNumeric)
                       {
                           _Value = false;
                           break;
                       }
                       //number is 1 or 0
                       if (((number1 >> _BitPosition) & 1) == 1) //shift right by number of set bits and compare to 1
                       {
                           _Value = true;
                       }
                       else
                       {
                           _Value = false;
                       }
                   }
                   break;
               case "Bool"://User.Boolean
                   {
                       // Only exactly 0x01 reads as true; 0x02 or 0xFF read as false.
                       _Value = (dataBuffer[0] == 0x01) ? true : false;
                   }
                   break;
               case "Byte":
                   {
                       byte value = dataBuffer[0];
                       // A nonzero Bitmask extracts a field from a shared byte: mask, shift down
                       // by ShiftRight, then up by ShiftLeft, e.g. 0xB4 with Bitmask 0x30,
                       // ShiftRight 4, ShiftLeft 0 gives 0x30 >> 4 = 3; with Bitmask 0 the whole
                       // byte is the value.
                       if (_Bitmask != 0)
                       {
                           value = (byte)(dataBuffer[0] & _Bitmask);
                           value = (byte)(value >> ShiftRight);
                           value = (byte)(value << ShiftLeft);
                       }
                       _Value = value;
                   }
                   break;
               case "Int8": //Signed char?
                   {
                       // The raw byte is read signed, so 0xFF reads as -1.
                       _Value = (sbyte)dataBuffer[0];
                   }
                   break;

               case "Float":
                   {
                       byte[] bf = new byte[4];
                       // The first four bytes are reversed into bf so a most-significant-first
                       // value reads correctly with little-endian BitConverter, e.g. [3F 80 00 00]
                       // gives 1.0f.
                       bf[0] = dataBuffer[3];
                       bf[1] = dataBuffer[2];
                       bf[2] = dataBuffer[1];
                       bf[3] = dataBuffer[0];
                       _Value = BitConverter.ToSingle(bf, 0);
                   }
                   break;

               case "Int16":
                   {
                       // Array.Reverse reverses the caller's array in place, so dataBuffer stays
                       // reversed after Unpack; with exactly 2 bytes the result is the big-endian
                       // value, e.g. [FF FE] gives -2, and a longer buffer yields its last two
                       // bytes read big-endian.
                       Array.Reverse(dataBuffer);
                       Int16 value = BitConverter.ToInt16(dataBuffer, 0);
                       _Value = value;
                   }
                   break;

               case "UInt24":
               case "Int24":
                   {
                       // UInt24 is returned as uint. Int24 is sign-extended from bit 23 and
                       // returned as int, so 0xFFFFFE reads as -2.
                       uint value = 0x00;
                       // Example: [01 11 70] gives 0x011170 = 70000.
                       for (int k = 0; k < 3; k++)
                       {
                           value <<= 8;
                           value |= dataBuffer[k];
                       }
                       _Value = _DataType == "Int24" ? (object)((int)(value << 8) >> 8) : value;
                   }
                   break;

               case "UInt32":
               case "Int32":
                   {
                       // UInt32 is returned as uint and Int32 as int, so negative values keep
                       // their sign.
                       uint value = 0x00;
                       // Example: [FF FF FF FE] gives 4294967294 for UInt32 and -2 for Int32.
                       for (int k = 0; k < 4; k++)
                       {
                           value <<= 8;
                           value |= dataBuffer[k];
                       }
                       _Value = _DataType == "Int32" ? (object)(int)value : value;
                   }
                   break;

               case "ByteArray":
                   {
                       byte[] value;
                       // The whole buffer is copied, not just Length bytes, and Value gets its own
                       // array, so later changes to dataBuffer do not reach it.
                       value = new byte[dataBuffer.Count()];
                       Array.Copy(dataBuffer, 0, value, 0, dataBuffer.Count());
                       _Value = value;
                   }
                   break;

               case "Packed": //6-bit ASCII
                   {
                       byte[] dataBufferActual = new byte[_Length];
                       // Only the first Length bytes are used and each 3 bytes yield 4 characters,
                       // e.g. Length 6 gives 8; Length must be a multiple of 3 for the inner reads
                       // to stay inside dataBufferActual, and dataBuffer must hold at least Length
                       // bytes.
                       int unpackedBytesArrLength = _Length * 4 / 3; //each 3 bytes of raw data is 4 bytes of 6-bit ASCII bytes
                       char[] unpackedBytes = new char[unpackedBytesArrLength];//assuming ASCII
                       Array.Copy(dataBuffer, 0, dataBufferActual, 0, dataBufferActual.Length);

                       int j = 0;

                       for (int i = 0; i < dataBufferActual.Length; i += 3)
                       {

                           uint u32 = 0x00000000;

                           for (int k = 0; k < 3; k++)//i+0 1, i+1 2, i+2 3
                           {
                               u32 <<= 8;
                               u32 |= dataBufferActual[i + k];
                           }
                           u32 <<= 8; //left shift by 8 because we are converting into ASCII format which is 32-bits, thus we make byte with value zero at the end

                           for (int k = 0; k < 4; k++)
                           {

                               // Each pass takes the top six bits of u32; values with bit 0x20 set
                               // (0x20 to 0x3F) are kept, the rest get 0x40 added, e.g. 0x01
                               // becomes 'A' (0x41) and 0x31 stays '1', undoing the masking done
                               // in Pack.
                               byte data = (byte)((u32 & 0xFC000000) >> 26);
                               data = ((data & 0x20) == 0x20) ? data : (byte)(data | 0x40);
                               unpackedBytes[j] = (char)data;
                               u32 <<= 6;
                               j++;
                           }
                       }

                       // TrimEnd(null) removes trailing white space, including 0x20 padding, so
                       // [04 28 20] gives "AB  " and then "AB".
                       _Value = new string(unpackedBytes).TrimEnd(null);
                   }
                   break;

               case "String":
                   {
                       char[] asciiArr = new char[dataBuffer.Length];
                       for (int i = 0; i < dataBuffer.Length; i++)
                       {
                           asciiArr[i] = (char)dataBuffer[i];
                       }
                       string str = new string(asciiArr);
                       // Each byte becomes the char of the same code, and spaces and NULs are
                       // trimmed from both ends, so the zero padding Pack leaves after a short
                       // string disappears.
                       _Value = str.Trim(' ', '\0');
                   }
                   break;

               case "Date":
                   {
                       DeviceDateTimeFormatter dtFormatter = new DeviceDateTimeFormatter();
                       // Byte 0 is the day, 1 the month and 2 the year code, the order Pack
                       // writes; the DateTime constructor throws if the formatted parts are not a
                       // valid date, and nothing here catches it.
                       int day = dtFormatter.DayFormatter(dataBuffer[0]);
                       int month = dtFormatter.MonthFormatter(dataBuffer[1]);
                       int year = dtFormatter.YearFormatter(dataBuffer[2]);
                       _Value = new DateTime(year, month, day);
                   }
                   break;

               case "UInt16":
                   {
                       Array.Reverse(dataBuffer);
                       UInt16 value = BitConverter.ToUInt16(dataBuffer, 0);
                       _Value = value;
                   }
                   break;

               case "HexDecimal":
                   {
                       // BitConverter.ToString gives dash-separated hex pairs, e.g. [00 00 1A 2B]
                       // becomes "00-00-1A-2B" and then "00001A2B", text that Pack parses back.
                       string s = BitConverter.ToString(dataBuffer);
                       _Value = s.Replace("-", string.Empty);
                   }
                   break;

               case "Time":
                   {
                       // Only the time of day comes from the buffer; the date part is today's
                       // date.
                       DateTime value = DateTime.Now;
                       int dec = dataBuffer[0];
                       for (int i = 1; i < dataBuffer.Length; i++) //converting data from device
                       {
                           // Bytes are joined most significant first and divided by 32000 for
                           // seconds since midnight, e.g. [06 DD D0 00] gives 115200000 / 32000 =
                           // 3600, which is 01:00:00.
                           dec = (dec << 8) | dataBuffer[i];
                       }
                       int s = dec / 32000;
                       int intTp = s;
                       int ptsH = intTp / 3600; //hour
                       intTp = intTp % 3600; //mod
                       int ptsM = intTp / 60; //min
                       intTp = intTp % 60; //mod
                       int ptsS = intTp; //second
                       // A 4-byte value with the top bit set is negative as an int, which makes
                       // every part zero or negative; these clamps turn that into 00:00:00 instead
                       // of an invalid DateTime.
                       if (ptsH < 0) ptsH = 0;
                       if (ptsM < 0) ptsM = 0;
                       if (ptsS < 0) ptsS = 0;
                       _Value = new DateTime(value.Year, value.Month, value.Day, ptsH, ptsM, ptsS);
                   }
                   break;

               default:
                   {
                       // Unknown types throw to the caller here, unlike Pack, which catches its
                       // own NotImplementedException.
                       throw new System.Exception("Case not found Invalid or uncompleted data type " + this.DataType.ToString());
                   }
           }
       }
       #endregion
   }
}
