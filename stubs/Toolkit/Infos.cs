// Stand-in for the toolkit's FDT information documents: what a DTM fills in, written as plain XML
// for the frame.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CWBaseDefinitions;

namespace CWGenericBase
{
    public class CWInfo
    {
        private readonly List<XElement> m_Items = new List<XElement>();
        private readonly XElement m_Root;

        protected CWInfo(string element) { m_Root = new XElement(element); }

        public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date)
        {
            m_Root.SetAttributeValue("name", name);
            m_Root.SetAttributeValue("vendor", vendor);
            m_Root.SetAttributeValue("access", access);
            m_Root.SetAttributeValue("version", version);
            m_Root.SetAttributeValue("date", date.ToString("yyyy-MM-dd"));
        }

        protected void SetAttribute(string name, object value) { m_Root.SetAttributeValue(name, value); }

        protected void AddItem(XElement item) { m_Items.Add(item); }

        public void AddLanguage(LANGUAGE_ID language)
        {
            AddItem(new XElement("Language", new XAttribute("id", language.ToString().Replace('_', '-'))));
        }

        public void AddBusCategory(string id, string name, COMMTYPE type)
        {
            AddItem(new XElement("BusCategory", new XAttribute("id", id), new XAttribute("name", name), new XAttribute("type", type)));
        }

        public XElement ToXml()
        {
            XElement xml = new XElement(m_Root);
            xml.Add(m_Items);
            return xml;
        }
    }

    public class DeviceTypeInfo : CWInfo
    {
        public DeviceTypeInfo(string name, string vendor, string model, string physicalLayers, string revision, DTMACCESS access, string version, DateTime date)
            : base("DtmDeviceType")
        {
            Initialize(name, vendor, access, version, date);
        }

        public void SetIcon(string path) { SetAttribute("icon", path); }
    }

    public class ParameterInfo : CWInfo
    {
        public ParameterInfo() : base("DtmParameters") { }

        public string Description { set { SetAttribute("description", value); } }

        public string Tag { set { SetAttribute("tag", value); } }
    }

    public class InformationInfo : CWInfo
    {
        public InformationInfo() : base("DtmInformation") { }

        public void AddDeviceType(DeviceTypeInfo info) { AddItem(info.ToXml()); }
    }

    public class FunctionInfo : CWInfo
    {
        public FunctionInfo() : base("DtmFunctions") { }

        public void AddStandardFunction(APPLIDS application, string text, string helpText, int id, STATUS status, FEATURE feature, string iconPath, string helpPath, DATASET dataset, string progId)
        {
            AddFunction("StandardFunction", "", id, status, feature, progId);
        }

        public void AddUserFunction(string name, string text, string helpText, int id, STATUS status, FEATURE feature, string iconPath, string helpPath, DATASET dataset, string progId = "")
        {
            AddFunction("UserFunction", name, id, status, feature, progId);
        }

        private void AddFunction(string kind, string name, int id, STATUS status, FEATURE feature, string progId)
        {
            AddItem(new XElement(kind, new XAttribute("id", id), new XAttribute("name", name), new XAttribute("status", status),
                new XAttribute("feature", feature), new XAttribute("progId", progId)));
        }
    }
}
