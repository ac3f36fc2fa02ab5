// Stand-in for the toolkit's communication classes: the DTM's communication module, the channel
// that a child connects through, and the converter of the documents that cross it.
using System;
using System.Collections;
using CWBaseDefinitions;
using Jigfdt.Fdt100;

namespace CWGenericBase
{
    public class CWBaseComm
    {
        public CWTracer Tracer { get; private set; } = new CWTracer();
        public CWBaseDTM DTMModule { get; private set; }
        public CWBaseBusinessObject BOModule { get; private set; }

        internal void Initialize(CWBaseDTM dtm, CWBaseBusinessObject bo)
        {
            DTMModule = dtm;
            BOModule = bo;
            Tracer = dtm.Tracer;
            OnInitialized();
        }

        internal void Release() { OnRelease(); }

        protected virtual void OnInitialized() { }

        protected virtual void OnRelease() { }

        public virtual bool ConnectRequest() { return false; }

        public virtual bool DisconnectRequest() { return true; }

        /// <summary>Sets the DTM's online state and tells the frame; online the communication is set, offline released.</summary>
        protected void FDTStateChangeRequest(FDT_STATE state)
        {
            DTMModule.SetOnlineState(state);
            if (state == FDT_STATE.Online) BOModule.CommunicationSet();
            else if (state == FDT_STATE.Offline) BOModule.CommunicationReleased();
        }
    }

    public class CommConfiguration
    {
        public bool DirectConnect { get; set; }
    }

    public class CWBaseCommunicationComm : CWBaseComm
    {
        public CWBaseCommunicationComm(bool bOwnThread) { }

        public CommConfiguration Configuration { get; } = new CommConfiguration();
    }

    public class BaseConnectInfo
    {
        public string CommRef { get; set; }
        public string InvokeID { get; set; }
    }

    /// <summary>Reads and writes the connect and disconnect documents of a channel.</summary>
    public abstract class CWXMLConverter
    {
        /// <summary>The connection that a child asks for; null when the document is not one.</summary>
        public abstract BaseConnectInfo ConvertConnectRequest(string xml);
        public abstract string ConvertConnectResponse(BaseConnectInfo info, bool result);
        /// <summary>The communication reference that a child disconnects.</summary>
        public abstract string ConvertDisconnectRequest(string xml);
        public abstract string ConvertDisconnectResponse(string commRef, bool result);
    }

    public class CWChannel : IDisposable
    {
        private class Connection
        {
            public BaseConnectInfo Info;
            public IFdtCommunicationEvents Callback;
        }

        private readonly Hashtable m_Connections = new Hashtable();
        private bool m_CommConnected;

        public CWChannel(string name, CWBaseDTM dtm, CWBaseComm comm, CWBaseBusinessObject bo, bool bOwnThread, string[] supportedProtocols)
        {
            ChannelPath = name;
            DTMModule = dtm;
            CommModule = comm;
            BOModule = bo;
            Tracer = dtm.Tracer;
        }

        public string ChannelPath { get; private set; }
        public CWBaseDTM DTMModule { get; private set; }
        public CWBaseComm CommModule { get; private set; }
        public CWBaseBusinessObject BOModule { get; private set; }
        public CWTracer Tracer { get; private set; }
        public CWXMLConverter XMLConverter { get; private set; }
        public CWXMLConverter SetXMLConverter { set { XMLConverter = value; } }

        public void Dispose() { Dispose(true); }

        protected virtual void Dispose(bool Disposing) { m_Connections.Clear(); }

        public BaseConnectInfo GetCommInfo(string commRef)
        {
            lock (m_Connections) return commRef == null ? null : ((Connection)m_Connections[commRef])?.Info;
        }

        public IFdtCommunicationEvents GetCommCallback(string commRef)
        {
            lock (m_Connections) return commRef == null ? null : ((Connection)m_Connections[commRef])?.Callback;
        }

        #region for the DTM
        protected virtual bool HandleIFdtChannelSubTopology_ValidateAddChild(string childSystemTag) { return true; }

        protected virtual bool HandleIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame) { return false; }

        /// <summary>Answers a child's connect; a failed one drops its connection, and the line when it was the last.</summary>
        protected virtual bool Handle_OnConnectResponse(bool bResult, BaseConnectInfo info)
        {
            IFdtCommunicationEvents callback = GetCommCallback(info.CommRef);
            if (!bResult) DropConnection(info.CommRef);
            callback?.OnConnectResponse(info.InvokeID, XMLConverter.ConvertConnectResponse(info, bResult));
            return true;
        }

        private void DropConnection(string commRef)
        {
            bool bLast;
            lock (m_Connections)
            {
                m_Connections.Remove(commRef);
                bLast = m_Connections.Count == 0 && m_CommConnected;
                if (bLast) m_CommConnected = false;
            }
            if (bLast) CommModule.DisconnectRequest();
        }
        #endregion

        #region FDT entry points
        public bool ValidateAddChild(string childSystemTag)
        {
            return HandleIFdtChannelSubTopology_ValidateAddChild(childSystemTag);
        }

        /// <summary>The response comes through the callback, at once or later.</summary>
        public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string request)
        {
            BaseConnectInfo info = XMLConverter.ConvertConnectRequest(request);
            if (info == null) return false;
            info.InvokeID = invokeId;
            info.CommRef = Guid.NewGuid().ToString();
            bool bOpen;
            lock (m_Connections)
            {
                m_Connections[info.CommRef] = new Connection { Info = info, Callback = callback };
                bOpen = m_CommConnected;
            }
            bool bResult = bOpen || CommModule.ConnectRequest();
            lock (m_Connections) m_CommConnected |= bResult;
            Handle_OnConnectResponse(bResult, info);
            return true;
        }

        public bool TransactionRequest(string invokeId, string request)
        {
            return HandleIFdtCommunication_TransactionRequest(invokeId, request);
        }

        public bool DisconnectRequest(string invokeId, string request)
        {
            string commRef = XMLConverter.ConvertDisconnectRequest(request);
            IFdtCommunicationEvents callback = GetCommCallback(commRef);
            if (callback == null) return false;
            DropConnection(commRef);
            callback.OnDisconnectResponse(invokeId, XMLConverter.ConvertDisconnectResponse(commRef, true));
            return true;
        }
        #endregion
    }
}
