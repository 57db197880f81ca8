using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace SOLRELIO.Util 
{
    /// <summary>
    /// Provides methods that help serialize objects to XML format documents and 
    /// deserialize XML documents to objects.
    /// </summary>
    public class Serializer<T>
    {
        /// <summary>
        /// Serializes an object to an XML string.
        /// </summary>
        public static System.String SerializeObject(T objectToSerialize)
        {
            // Any serialization failure returns null rather than throwing.
            try
            {
                System.String XmlizedString = null;
                MemoryStream memoryStream1 = new MemoryStream();
                // A new XmlSerializer is built for each call.
                XmlSerializer xs = new XmlSerializer(typeof(T));    

                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream1, Encoding.UTF8);
                xs.Serialize(xmlTextWriter, objectToSerialize);
                // BaseStream is the stream passed in. ToArray copies all written bytes whatever
                // the stream position.
                memoryStream1 = (MemoryStream)xmlTextWriter.BaseStream;
                XmlizedString = Encoding.UTF8.GetString(memoryStream1.ToArray());
                            
                return XmlizedString;
            }

            catch (System.Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message);
                System.Console.WriteLine(e);
                return null;
            }
        }

        /// <summary>
        /// Deserializes a xml string to an object.
        /// </summary>
        public static T DeserializeObject(System.String pXmlizedString)
        {
			Guard.ArgumentNotNull(pXmlizedString, "pXmlizedString");

            XmlSerializer xs = new XmlSerializer(typeof(T));

            // The string is re-encoded as UTF-8 and deserialized straight from those bytes.
            MemoryStream memoryStream = new MemoryStream(new UTF8Encoding().GetBytes(pXmlizedString));

            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
       
            return (T)xs.Deserialize(memoryStream);
        }
    }
}
