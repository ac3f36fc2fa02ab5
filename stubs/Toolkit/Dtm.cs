// Stand-in for the toolkit's DTM base classes (CWBaseDTM, CWCommDTM): the FDT entry points that a
// frame calls, handed on to the DTM's overrides, its business object and its communication.
using System;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;
using CWBaseDefinitions;
using CodeWrights.JobManager;
using CodeWrights.SDKModule.LabelModule;
using Jigfdt.Fdt100;

namespace CWGenericBase
{
    public class DTMConfiguration
    {
        public EXPORT ExportMode { get; set; }
    }

    /// <summary>The frame as the DTM sees it: its events, its topology and its user dialog.</summary>
    public class CWFrameAccess
    {
        private readonly CWBaseDTM m_Dtm;

        internal CWFrameAccess(CWBaseDTM dtm) { m_Dtm = dtm; }

        private IFdtContainer Frame { get { return m_Dtm.Frame; } }

        public void OnInvokedFunctionFinished(string invokeId, bool result) { Frame?.OnInvokedFunctionFinished(invokeId, result); }

        public void OnErrorMessage(string message) { Frame?.OnErrorMessage(m_Dtm.SystemTag, message); }

        public void OnOnlineStateChanged(FDT_STATE state) { Frame?.OnOnlineStateChanged(m_Dtm.SystemTag, state); }

        public void OnParameterChanged(string parameter) { Frame?.OnParameterChanged(m_Dtm.SystemTag, parameter); }

        public bool UserDialog(string question) { return Frame != null && Frame.UserDialog(m_Dtm.SystemTag, question); }

        public bool GetChildNodes(string systemTag, string channelPath, ref string[] children)
        {
            if (Frame == null) return false;
            children = Frame.GetChildNodes(systemTag, channelPath);
            return true;
        }
    }

    public interface IComponent
    {
        void Attach(CWBaseDTM dtm);
    }

    public class CWComponents
    {
        private readonly Hashtable m_Components = new Hashtable();
        private readonly CWBaseDTM m_Dtm;

        internal CWComponents(CWBaseDTM dtm) { m_Dtm = dtm; }

        public void AddComponent(string name, IComponent component)
        {
            m_Components[name] = component;
            component.Attach(m_Dtm);
        }

        public IComponent GetComponent(string name) { return (IComponent)m_Components[name]; }
    }

    public class CWBaseDTM
    {
        private string m_DataPath;
        private PacResource m_Resource;
        private clsJobManager m_JobManager;

        public CWBaseDTM()
        {
            Events = new CWFrameAccess(this);
            Components = new CWComponents(this);
        }

        public CWTracer Tracer { get; } = new CWTracer();
        public DTMConfiguration Configuration { get; } = new DTMConfiguration();
        public CWComponents Components { get; private set; }
        public CWFrameAccess Events { get; private set; }
        public CWFrameAccess Topology { get { return Events; } }
        public CWBaseBusinessObject BOModule { get; private set; }
        public CWBaseComm CommModule { get; private set; }
        public string SystemTag { get; private set; } = "";
        public string DtmDeviceName { get; private set; } = "";
        public int LanguageId { get; private set; } = (int)LANGUAGE_ID.en_US;
        public FDT_STATE OnlineState { get; private set; }
        internal IFdtContainer Frame { get; private set; }
        internal LabelModuleBase LabelModule { get; set; }

        /// <summary>The data folder beside the DTM's assembly (where it was loaded from, also when shadow-copied).</summary>
        public string DtmDataPath
        {
            get
            {
                if (m_DataPath == null)
                {
                    m_DataPath = Path.Combine(Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath), "Data");
                }
                return m_DataPath;
            }
        }

        public PacResource Resource
        {
            get { return m_Resource ?? (m_Resource = new PacResource(DtmDataPath) { LanguageId = LanguageId }); }
        }

        public clsJobManager JobManager
        {
            get { return m_JobManager ?? (m_JobManager = new clsJobManager()); }
        }

        #region registration
        public static void RegisterAll(string key, string clsid)
        {
            using (RegistryKey k = OpenRegistryKey(key, true)) k.SetValue("FdtDtm", clsid);
        }

        public static void UnregisterAll(string key, string clsid)
        {
            using (RegistryKey k = OpenRegistryKey(key, false)) k?.DeleteValue("FdtDtm", false);
        }

        /// <summary>Opens a key given as regasm gives it, with its hive first.</summary>
        internal static RegistryKey OpenRegistryKey(string key, bool create)
        {
            int cut = key.IndexOf('\\');
            string hive = key.Substring(0, cut), path = key.Substring(cut + 1);
            RegistryKey root = hive == "HKEY_CURRENT_USER" ? Registry.CurrentUser
                : hive == "HKEY_LOCAL_MACHINE" ? Registry.LocalMachine : Registry.ClassesRoot;
            return create ? root.CreateSubKey(path) : root.OpenSubKey(path, true);
        }
        #endregion

        #region for the DTM
        protected bool InitializeComponents(CWBaseComm comm, CWBaseBusinessObject bo)
        {
            BOModule = bo;
            bo.DTMModule = this;
            bo.Tracer = Tracer;
            CommModule = comm;
            comm.Initialize(this, bo);
            return true;
        }

        internal void SetOnlineState(FDT_STATE state)
        {
            OnlineState = state;
            BOModule.OnlineStateChanged(state);
            Events.OnOnlineStateChanged(state);
        }

        private FunctionInfo m_Functions = new FunctionInfo();

        protected bool RecalculateFunctions(bool bNotifyFrame)
        {
            FunctionInfo functions = new FunctionInfo();
            bool bStatus = CalculateFunctions(ref functions);
            m_Functions = functions;
            return bStatus;
        }

        protected virtual bool CheckLicense(string deviceName) { return false; }
        protected virtual void UncheckLicense() { }
        protected virtual bool InitializeChannels(string deviceName) { return true; }
        protected virtual bool CalculateParameters(ref ParameterInfo info) { return false; }
        protected virtual bool CalculateFunctions(ref FunctionInfo info) { return false; }

        protected virtual bool HandleIDtm_GetFunctions(string operationState, ref string functions)
        {
            functions = m_Functions.ToXml().ToString();
            return true;
        }

        protected virtual bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall) { return false; }
        protected virtual void HandleIDtmInformation_GetInformation(ref InformationInfo info) { }
        protected virtual bool HandleIDtmDocumentation_GetDocumentation(string functionCall, int functionId, ref string documentation) { return false; }
        protected virtual bool HandleIDtmParameter_SetParameters(string parameterPath, string xml) { return true; }
        protected virtual void OnRelease() { }
        #endregion

        #region FDT entry points
        public bool Environment(string systemTag, IFdtContainer container)
        {
            SystemTag = systemTag;
            Frame = container;
            return true;
        }

        public bool SetLanguage(int languageId)
        {
            LanguageId = languageId;
            Resource.LanguageId = languageId;
            return true;
        }

        /// <summary>A new instance of a device type; refused without a licence for it.</summary>
        public bool InitNew(string deviceType)
        {
            if (!CheckLicense(deviceType)) return false;
            DtmDeviceName = deviceType;
            return BOModule.Initialize(deviceType) && InitializeChannels(deviceType);
        }

        public bool Load(string data)
        {
            XElement root = XElement.Parse(data);
            if (!InitNew((string)root.Attribute("deviceType"))) return false;
            BOModule.LoadData(root.Element("Data"));
            return true;
        }

        public string Save()
        {
            return new XElement("DtmData", new XAttribute("deviceType", DtmDeviceName), BOModule.SaveData()).ToString();
        }

        public string GetFunctions(string operationState)
        {
            string functions = "";
            return HandleIDtm_GetFunctions(operationState, ref functions) ? functions : null;
        }

        public bool InvokeFunctionRequest(string invokeId, int functionId, string functionCall)
        {
            return HandleIDtm_InvokeFunctionRequest(invokeId, functionId, functionCall);
        }

        public string GetInformation()
        {
            InformationInfo info = new InformationInfo();
            HandleIDtmInformation_GetInformation(ref info);
            return info.ToXml().ToString();
        }

        public string GetParameters(string parameterPath)
        {
            ParameterInfo info = new ParameterInfo();
            return CalculateParameters(ref info) ? info.ToXml().ToString() : null;
        }

        public bool SetParameters(string parameterPath, string xml)
        {
            return HandleIDtmParameter_SetParameters(parameterPath, xml);
        }

        public string GetDocumentation(int functionId, string functionCall)
        {
            string documentation = "";
            return HandleIDtmDocumentation_GetDocumentation(functionCall, functionId, ref documentation) ? documentation : null;
        }

        public bool ReleaseDtm()
        {
            OnRelease();
            CommModule.Release();
            BOModule.Release();
            UncheckLicense();
            m_JobManager?.Stop();
            return true;
        }
        #endregion
    }

    public class CWCommDTM : CWBaseDTM
    {
        private readonly Hashtable m_Channels = new Hashtable();

        protected void AddChannel(CWChannel channel)
        {
            m_Channels[channel.ChannelPath] = channel;
        }

        /// <summary>A channel by its path, for the frame to put children under.</summary>
        public CWChannel GetChannel(string channelPath)
        {
            return (CWChannel)m_Channels[channelPath];
        }

        protected override void OnRelease()
        {
            foreach (CWChannel channel in m_Channels.Values) channel.Dispose();
            m_Channels.Clear();
        }
    }
}
