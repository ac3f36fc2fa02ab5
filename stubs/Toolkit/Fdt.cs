// Stand-in for the FDT interfaces: the frame's callbacks that a DTM calls, the communication
// callbacks of a child, and the frame's way of creating a COM object from its ProgID.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using CWBaseDefinitions;

namespace Jigfdt.Fdt100
{
    /// <summary>What the frame gives a DTM: its events, its topology and its user dialog.</summary>
    public interface IFdtContainer
    {
        void OnInvokedFunctionFinished(string invokeId, bool result);
        void OnErrorMessage(string systemTag, string message);
        void OnOnlineStateChanged(string systemTag, FDT_STATE state);
        void OnParameterChanged(string systemTag, string parameter);
        /// <summary>The system tags of the children under a channel; null when there is no list.</summary>
        string[] GetChildNodes(string systemTag, string channelPath);
        /// <summary>Puts a yes/no question to the user.</summary>
        bool UserDialog(string systemTag, string question);
    }

    /// <summary>The responses that a channel sends to a child.</summary>
    public interface IFdtCommunicationEvents
    {
        void OnConnectResponse(string invokeId, string response);
        void OnTransactionResponse(string invokeId, string response);
        void OnDisconnectResponse(string invokeId, string response);
    }

    public static class FdtFrame
    {
        /// <summary>There is no COM here: the class whose ProgId fits, from the program's own folder.</summary>
        public static object CreateObject(string progId)
        {
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                Type[] types;
                try { types = Assembly.LoadFrom(file).GetTypes(); }
                catch (Exception) { continue; }
                foreach (Type t in types)
                {
                    ProgIdAttribute id = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
                    if (id != null && id.Value == progId) return Activator.CreateInstance(t);
                }
            }
            throw new COMException("Class not registered: " + progId);
        }
    }
}
