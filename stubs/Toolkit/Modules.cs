// Stand-ins for the toolkit's resource access (PacResource), its SDK manager component
// (XPCustomManager) and the label module that the manager starts.
using System;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using CWGenericBase;

namespace CWGenericBase
{
    /// <summary>The DTM's labels, from the label file Labels.xml in its data folder, in the current language or else in English.</summary>
    public class PacResource
    {
        private const int CDEFAULT_LANGUAGE = 1033;
        private readonly string m_File;
        private XElement m_Labels;

        public PacResource(string dataPath)
        {
            m_File = Path.Combine(dataPath, "Labels.xml");
        }

        public int LanguageId { get; set; }

        /// <summary>The label of a name; null when the file has none.</summary>
        public string GetString(string name)
        {
            if (m_Labels == null)
            {
                m_Labels = File.Exists(m_File) ? XElement.Load(m_File) : new XElement("Labels");
            }
            return Find(LanguageId, name) ?? Find(CDEFAULT_LANGUAGE, name);
        }

        private string Find(int languageId, string name)
        {
            foreach (XElement language in m_Labels.Elements("Language"))
            {
                if ((int)language.Attribute("id") != languageId) continue;
                foreach (XElement label in language.Elements("Label"))
                {
                    if ((string)label.Attribute("name") == name) return label.Value;
                }
            }
            return null;
        }
    }
}

namespace CodeWrights.SDKModule.LabelModule
{
    /// <summary>Gives the GUI controls the labels of the DTM that started it.</summary>
    public class LabelModuleBase : IComponent
    {
        private CWBaseDTM m_Dtm;

        public void Attach(CWBaseDTM dtm)
        {
            m_Dtm = dtm;
            dtm.LabelModule = this;
        }

        public string GetLabel(string name)
        {
            return string.IsNullOrEmpty(name) ? null : m_Dtm.Resource.GetString(name);
        }
    }
}

namespace XPComponent.CustomSDK1Manager
{
    public interface ICompModuleProvider2
    {
        bool StartModule(string name, Type moduleType, string arguments, int flags);
    }

    /// <summary>Starts SDK modules for the DTM it belongs to.</summary>
    public class XPCustomManager : IComponent, ICompModuleProvider2
    {
        private readonly Hashtable m_Modules = new Hashtable();
        private CWBaseDTM m_Dtm;

        public void Attach(CWBaseDTM dtm) { m_Dtm = dtm; }

        public bool StartModule(string name, Type moduleType, string arguments, int flags)
        {
            IComponent module = Activator.CreateInstance(moduleType) as IComponent;
            if (module == null) return false;
            module.Attach(m_Dtm);
            m_Modules[name] = module;
            return true;
        }
    }
}
