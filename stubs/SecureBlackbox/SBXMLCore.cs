// Stand-in for SecureBlackbox's SBXMLCore: the XML DOM, as .NET's XmlDocument/XmlElement.
using System.Xml;

namespace SBXMLCore
{
    /// <summary>A document or an element (both are .NET XmlNodes).</summary>
    public interface TElXMLDOMNode { }

    public class TElXMLDOMDocument : XmlDocument, TElXMLDOMNode
    {
        /// <summary>Every element the document loads or makes is a TElXMLDOMElement.</summary>
        public override XmlElement CreateElement(string prefix, string localName, string namespaceURI)
        {
            return new TElXMLDOMElement(prefix, localName, namespaceURI, this);
        }

        public new TElXMLDOMElement DocumentElement { get { return (TElXMLDOMElement)base.DocumentElement; } }

        /// <summary>The first element of that name: anywhere when recursive, else the root only; null when none.</summary>
        public TElXMLDOMNode FindNode(string name, bool recursive)
        {
            return (TElXMLDOMNode)(recursive ? GetElementsByTagName(name)[0] : this[name]);
        }
    }

    public class TElXMLDOMElement : XmlElement, TElXMLDOMNode
    {
        protected internal TElXMLDOMElement(string prefix, string localName, string namespaceURI, XmlDocument doc)
            : base(prefix, localName, namespaceURI, doc) { }

        public string InnerXML { get { return InnerXml; } set { InnerXml = value; } }
    }
}
