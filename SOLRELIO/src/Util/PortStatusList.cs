/*
 * Serialises a list of PortStatus entries to an XML string with XmlSerializer over a UTF-8 memory
 * stream, and reads such a string back into a list. ToXmlString returns an empty string when
 * serialisation throws, while ToPortStatusList lets reader and serializer exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace SOLRELIO.Util
{
	public class PortStatusList : List<PortStatus>
	{
	    private static string UTF8ByteArrayToString(Byte[] characters)
	    {
			Guard.ArgumentNotNull(characters, "characters");

			UTF8Encoding encoding = new UTF8Encoding();
			String constructedString = encoding.GetString(characters);

			return (constructedString);
		}

		public static string ToXmlString(PortStatusList portStatusList)
		{
			// A null or empty list is rejected by the guard before the try, so it does not come
			// back as an empty string.
			Guard.CollectionNotNullOrEmpty(portStatusList, "portStatusList");

			string szSTR = null;

			try
			{
				MemoryStream memoryStream = new MemoryStream();
				XmlSerializer xs = new XmlSerializer(typeof(PortStatusList));
				XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
				xs.Serialize(xmlTextWriter, portStatusList);
				memoryStream = (MemoryStream)xmlTextWriter.BaseStream;

				szSTR = UTF8ByteArrayToString(memoryStream.ToArray());
			}
			catch(System.Exception ex)
			{
				System.Diagnostics.Debug.Assert(false, ex.Message);
				System.Console.WriteLine(ex);
				szSTR = string.Empty;
			}
			return szSTR; 
		}

		static private Byte[] StringToUTF8ByteArray(string pXmlString)
		{
			Guard.ArgumentNotNullOrEmptyString(pXmlString, "pXmlString");

			UTF8Encoding encoding = new UTF8Encoding();
			Byte[] byteArray = encoding.GetBytes(pXmlString);

			return byteArray;
		}

		public static PortStatusList ToPortStatusList(string xmlizedString)
		{
			PortStatusList portStatusList = null;

			XmlSerializer xs = new XmlSerializer(typeof(PortStatusList));
			MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xmlizedString));
			XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// DTDs are refused and no external resources are resolved while the input is read.
			readerSettings.DtdProcessing = DtdProcessing.Prohibit;
			readerSettings.XmlResolver = null;

			portStatusList = (PortStatusList)xs.Deserialize(XmlReader.Create(memoryStream, readerSettings));

			return portStatusList;
		}
	}
}
