using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;

namespace SELBERO.DTM.Printing
{
    /// <summary>
    /// A node of a print tree, named by the variable or label that it prints.
    /// </summary>
    [ComVisible(false)]
    public abstract class PrintNode : BaseClass
    {
        private string m_Name = "";

        protected PrintNode(CWTracer tracer, string name)
            : base(tracer)
        {
            m_Name = name;
        }

        public string Name
        {
            get { return m_Name; }
        }

        internal abstract XmlElement ToXml(XmlDocument doc, BaseBo bo);

        protected XmlElement CreateElement(XmlDocument doc, string element, BaseBo bo)
        {
            XmlElement node = doc.CreateElement(element);
            node.SetAttribute("name", m_Name);
            node.SetAttribute("label", bo.GetLangString(m_Name, m_Name));
            return node;
        }
    }

    /// <summary>
    /// A menu with its sub menus and variables, in the order they were added.
    /// </summary>
    [ComVisible(false)]
    public class PrintMenu : PrintNode
    {
        private ArrayList m_SubNodes = new ArrayList();

        public PrintMenu(CWTracer tracer, string name)
            : base(tracer, name)
        {
        }

        public void AddSubNode(PrintNode node)
        {
            m_SubNodes.Add(node);
        }

        internal override XmlElement ToXml(XmlDocument doc, BaseBo bo)
        {
            XmlElement menu = CreateElement(doc, "Menu", bo);
            foreach (PrintNode node in m_SubNodes)
            {
                menu.AppendChild(node.ToXml(doc, bo));
            }
            return menu;
        }
    }

    /// <summary>
    /// A variable with its label and current value.
    /// </summary>
    [ComVisible(false)]
    public class PrintVariable : PrintNode
    {
        public PrintVariable(CWTracer tracer, string name)
            : base(tracer, name)
        {
        }

        internal override XmlElement ToXml(XmlDocument doc, BaseBo bo)
        {
            XmlElement variable = CreateElement(doc, "Variable", bo);
            CWGenericDataType obj = bo.GetObjectByName(Name);
            variable.SetAttribute("value", obj == null ? "" : obj.String);
            return variable;
        }
    }

    /// <summary>
    /// The top of a print tree, which the DTM's documentation prints.
    /// </summary>
    [ComVisible(false)]
    public class PrintRootMenu : PrintMenu
    {
        public PrintRootMenu(CWTracer tracer, string name)
            : base(tracer, name)
        {
        }

        public string GetPrintXml(CWBaseDTM dtm)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Documentation");
            root.SetAttribute("device", dtm.DtmDeviceName);
            doc.AppendChild(root);
            root.AppendChild(ToXml(doc, dtm.BOModule as BaseBo));
            return doc.OuterXml;
        }
    }
}
