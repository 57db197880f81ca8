using System;
using System.Linq;
using System.Text;

using SOLRELIO.Core;

namespace SOLRELIO.Util
{
	/// <summary>
	/// Packs parameter values into big-endian byte buffers of param.Length bytes and back.
	/// </summary>
	public static class PackUtil
	{
		#region public methods

		public static byte[] Pack(Parameter param)
		{
			if (param.Value == null)
			{
				Log.Debug(" Pack : Param Value is NULL for " + param.Value);
				return null;
			}

			// The buffer size comes from param.Length, not from the data type, so Length must fit
			// the type or Array.Copy throws.
			byte[] returnBuf = new byte[param.Length];

			switch (param.DataType)
			{
				case "Bool":
					returnBuf[0] = Convert.ToBoolean(param.Value) ? (byte)1 : (byte)0;
					break;

				case "Byte":
					returnBuf[0] = Convert.ToByte(param.Value);
					break;

				case "Float":
					byte[] floatBuff = BitConverter.GetBytes(Convert.ToSingle(param.Value));

					// REVERSE the bytes, to getit back to the normal Indian format
					Array.Reverse(floatBuff);

					// Float is a 4 byte value, So copy in the same order 
					Array.Copy(floatBuff, 0, returnBuf, 0, param.Length);
					break;

				// After reversal the int is big-endian; skipping byte 0 drops the top byte, so
				// 0x00123456 with Length 3 packs as 12 34 56.
				case "Int24":
					byte[] int24Buffer = BitConverter.GetBytes(Convert.ToInt32(param.Value));

					// REVERSE the bytes, to getit back to the normal Indian format
					Array.Reverse(int24Buffer);

					// Just copy 3 bytes to remove the top part of 4 byte int for the offset calcultiaon for the Length parameter
					Array.Copy(int24Buffer, 1, returnBuf, 0, param.Length);
					break;

				case "Int32":
					byte[] int32Buff = BitConverter.GetBytes(Convert.ToInt32(param.Value));

					// REVERSE the bytes, to getit back to the normal Indian format
					Array.Reverse(int32Buff);

					Array.Copy(int32Buff, 0, returnBuf, 0, param.Length);
					break;

				case "Int16":
					byte[] int16Buff = BitConverter.GetBytes(Convert.ToInt16(param.Value));

					// REVERSE the bytes, to getit back to the normal Indian format
					Array.Reverse(int16Buff);
					// Int16 is a 2 byte value, So copy in the same order 
					Array.Copy(int16Buff, 0, returnBuf, 0, param.Length);
					break;

				case "Packed":
					string originalString = (string)param.Value; 
					originalString = originalString.ToUpper();
					// Packs four 6-bit characters into three bytes; e.g. Length 6 gives 8
					// characters; missing characters pad as 0x20.
					int numOfBits = (param.Length * 8 / 6);

					byte[] tempBuf = new byte[originalString.Length];
					char[] charArray = originalString.ToCharArray();
					int offset = 0;

					for (int i = 0; i < originalString.Length; i++)
					{
						tempBuf[i] = (i >= originalString.Length) ? (byte)' ' : (byte)charArray[i];
					}
					for (int i = 0; numOfBits > 0; numOfBits -= 4)
					{
						uint uint32;
						uint32 = 0;

						for (int j = 0; j < 4; j++)
						{
							uint32 <<= 6;
							if (i < tempBuf.Length)
							{
								// Only the low 6 bits of each character are kept, so upper-casing
								// first keeps letters distinct.
								uint32 |= ((uint)(tempBuf[i] & 0x3f));
							}
							else
							{
								uint32 |= (0x20);
							}
							i++;
						}
						byte[] buf = BitConverter.GetBytes(uint32);

						// Of the little-endian uint only its low three bytes are written, highest
						// first.
						for (int k = 3 - 1; k >= 0; k--)
						{
							returnBuf[offset] = buf[k];
							offset++;
						}
					}
					break;

				case "String":
					char[] foo = Convert.ToString(param.Value).ToCharArray();
					returnBuf = new byte[param.Length];
					for (int i = 0; i < foo.Length; i++)
					{
						// Each char is cut to its low byte; a string longer than Length throws.
						returnBuf[i] = (byte)foo[i];
					}
					break;

				case "UInt32":
					byte[] uInt32Buff = BitConverter.GetBytes(Convert.ToUInt32(param.Value));

					// REVERSE the bytes, to getit back to the normal Indian format
					Array.Reverse(uInt32Buff);
					Array.Copy(uInt32Buff, 0, returnBuf, 0, param.Length);
					break;

				case "UInt16":
					byte[] uInt16Buff = BitConverter.GetBytes(Convert.ToUInt16(param.Value));

					// REVERSE the bytes, to getit back to the normal Indian format
					Array.Reverse(uInt16Buff);
					// Int16 is a 2 byte value, So copy in the same order 
					Array.Copy(uInt16Buff, 0, returnBuf, 0, param.Length);
					break;

				default:
					throw new NotImplementedException("Data Type not implemented");
			}
			return returnBuf;
		}

		public static object Unpack(byte[] dataBuffer, Parameter param)
		{
			// Throws for a null or empty buffer, so the null check below is never reached with
			// null.
			Guard.CollectionNotNullOrEmpty(dataBuffer, "dataBuffer");

			object value = null;

			if (dataBuffer == null)
			{
				Log.Debug("Unpack : dataBuffer is NULL. ");
				return value;
			}

			switch (param.DataType)
			{
				case "Bool":
					param.Value = (dataBuffer[0] == 1);
					break;

				case "Byte":
					param.Value = (byte)dataBuffer[0];
					break;

				case "Float":
					byte[] byteBuff = new byte[4];
					byteBuff[0] = dataBuffer[3];
					byteBuff[1] = dataBuffer[2];
					byteBuff[2] = dataBuffer[1];
					byteBuff[3] = dataBuffer[0];

					param.Value = BitConverter.ToSingle(byteBuff, 0);
					break;

				case "Int16":
					// Reverses the caller's buffer in place, so the caller sees it changed.
					Array.Reverse(dataBuffer);
					param.Value = BitConverter.ToInt16(dataBuffer, 0);
					break;

				case "Int24":
					uint int24 = 0;
					int byteIndex = 0;
					// Builds a big-endian unsigned value. Int24 is sign-extended from bit 23 and
					// Int32 returned as int, so negative values keep their sign.
					for (int j = 0; j < 3; j++)
					{
						int24 <<= 8;
						int24 |= dataBuffer[byteIndex];
						byteIndex++;
					}
					param.Value = (int)(int24 << 8) >> 8;
					break;

				case "Int32":
					uint int32 = 0;
					byteIndex = 0;
					for (int j = 0; j < 4; j++)
					{
						int32 <<= 8;
						int32 |= dataBuffer[byteIndex];
						byteIndex++;
					}
					param.Value = (int)int32;
					break;

				case "Packed":
					byte[] tempBuf = new byte[param.Length];
					int numOfBits = (param.Length * 4 / 3);
					char[] forBuf = new char[numOfBits];
					int catchArrLength = param.Length;

					Array.Copy(dataBuffer, 0, tempBuf, 0, tempBuf.Length);
					int offset = 0;
					for (int i = 0; i < tempBuf.Length; i += 3)
					{
						uint val = 0;

						for (int j = i; j < i + 3; j++)
						{
							val <<= 8;
							val |= tempBuf[j];
						}
						val <<= 8;
						for (int j = 0; j < 4; j++)
						{
							// The shift is 26, as + binds before >>, taking the top 6 bits; values
							// without bit 0x20 get 0x40 added, returning them to the upper-case
							// range.
							byte temp = (byte)((val & 0xfc000000) >> 24 + 2);
							temp = ((temp & 0x20) == 0x20) ? temp : (byte)(temp | 0x40);
							forBuf[offset] = (char)temp;
							val <<= 6;
							offset++;
						}
					}
					param.Value = (new string(forBuf)).TrimEnd();
					break;

				case "String":
					char[] charBuff = new char[dataBuffer.Length];
					for (int i = 0; i < dataBuffer.Length; i++)
					{
						charBuff[i] = (char)dataBuffer[i];
					}
					// Padding spaces and NUL bytes are removed from both ends.
					param.Value = (new string(charBuff)).Trim(new char[] { ' ', '\0' });
					break;

				case "UInt16":
					Array.Reverse(dataBuffer);
					param.Value = BitConverter.ToUInt16(dataBuffer, 0);
					break;

				case "UInt32":
					Array.Reverse(dataBuffer);
					param.Value = BitConverter.ToUInt32(dataBuffer, 0);
					break;

				default:
					throw new Exception("Case not found Invalid or uncompleted data type");
			}

			value = param.Value;

			return value;
		}
		#endregion
	}
}
