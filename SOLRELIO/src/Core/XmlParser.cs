/*
 * Parses XML text into a read-only XPath document and reads single values from it by XPath.
 * Fragment conformance lets the text hold several top-level elements or bare text without one
 * root.
 */
using System.Xml;
using System.Xml.XPath;
using System.IO;

using SOLRELIO.Util;

namespace SOLRELIO.Core
{
    public class XmlParser
    {
        private XPathNavigator _XPathNavigator = null;

        public XmlParser(string xmlData)
        {
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.ConformanceLevel = ConformanceLevel.Fragment;
            XPathDocument xpathDocument = new XPathDocument(XmlReader.Create(new StringReader(xmlData), xmlReaderSettings));
            _XPathNavigator = xpathDocument.CreateNavigator();
        }

        public string GetString(string xPath, string xPathAttr = "")
        {
            if (_XPathNavigator == null)
                return string.Empty;
            XPathNavigator selector = _XPathNavigator.SelectSingleNode(xPath);
            if (selector == null)
                return string.Empty;
            // A node with any attributes yields only the named attribute, or empty when no name is
            // given; a node without attributes yields its text even if an attribute name was
            // passed. No match also gives empty.
            if (selector.HasAttributes && xPathAttr == string.Empty)
                return string.Empty;
            else if (selector.HasAttributes && xPathAttr != string.Empty)
                return selector.GetAttribute(xPathAttr, string.Empty);
            else if (!selector.HasAttributes)
                return _XPathNavigator.SelectSingleNode(xPath).Value;
            else
                return string.Empty;
        }
    }
}
