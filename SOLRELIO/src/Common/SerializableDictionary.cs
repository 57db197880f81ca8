/*
 * Lets a generic Dictionary take part in XmlSerializer by writing each entry as
 * <item><key>…</key><value>…</value></item>, where the key and value are serialized by their own
 * XmlSerializer. ReadXml reads that same layout back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using SOLRELIO.Util;

namespace SOLRELIO.Common
{
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public SerializableDictionary()
            : base() { }
        public SerializableDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }

        #region Methods
        /// <summary>
        /// Returns null, as IXmlSerializable implementations normally do, since no schema is
        /// supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on the wrapper element. Entries are merged into the current contents,
        /// and a key read twice keeps its last value.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Guard.ArgumentNotNull(reader, "reader");

            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            // For a self-closing wrapper, Read has already moved past it, so there are no items
            // and no end tag to consume.
            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                if (ContainsKey(key))
                    this[key] = value;
                else
                    Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace so the loop test sees either the next <item> or the wrapper's
                // end tag.
                reader.MoveToContent();
            }

            // A failure on the closing tag is logged rather than thrown, and the entries read so
            // far are kept.
            try
            {
                reader.ReadEndElement();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.Message);
                Log.Error("Problem Reading XML :", ex);
            }
        }

        /// <summary>
        /// Writes only the item elements. Under IXmlSerializable the caller writes the enclosing
        /// wrapper element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            Guard.ArgumentNotNull(writer, "writer");

            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
