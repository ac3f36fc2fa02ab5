using System.Runtime.InteropServices;
using System.Xml;

namespace SELBERO.DTM.General
{
    /// <summary>
    /// XPath over an FDT document with the prefixes that its root declares; the root's default
    /// namespace answers to the prefix "x".
    /// </summary>
    [ComVisible(false)]
    internal class XmlSeeker
    {
        private XmlDocument m_Document = new XmlDocument();
        private XmlNamespaceManager m_Namespaces = null;

        public XmlSeeker(string xml)
        {
            m_Document.LoadXml(xml);
            m_Namespaces = new XmlNamespaceManager(m_Document.NameTable);
            foreach (XmlAttribute attribute in m_Document.DocumentElement.Attributes)
            {
                if (attribute.Prefix == "xmlns")
                {
                    m_Namespaces.AddNamespace(attribute.LocalName, attribute.Value);
                }
                else if (attribute.Name == "xmlns")
                {
                    m_Namespaces.AddNamespace("x", attribute.Value);
                }
            }
        }

        public XmlNode SelectSingleNode(string xpath)
        {
            return m_Document.SelectSingleNode(xpath, m_Namespaces);
        }
    }
}
