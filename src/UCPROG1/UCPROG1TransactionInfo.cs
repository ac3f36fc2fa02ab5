using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;

namespace SELBERO.DTM.UCPROG1
{
    /// <summary>
    /// The adapter's commands; the line sent is the name without underscores.
    /// </summary>
    public enum UCPROG1CMD
    {
        READ_MTYPE,
        READ_HRGSET,
        READ_HRAMPST
    }

    /// <summary>
    /// A child's connection through the channel; the device type decides the command's case.
    /// </summary>
    [ComVisible(false)]
    public class UCPROG1ConnectInfo : BaseConnectInfo
    {
        private string m_DeviceType = "";

        public UCPROG1ConnectInfo(string devicetype)
        {
            m_DeviceType = devicetype;
        }

        public string DeviceType
        {
            get { return m_DeviceType; }
        }
    }

    /// <summary>
    /// One command to the adapter and its answer.
    /// </summary>
    [ComVisible(false)]
    public class UCPROG1TransactionInfo
    {
        /// <summary>
        /// Milliseconds that a command made by MakeTransaction waits for its answer.
        /// </summary>
        public const int CDEFAULT_TIMEOUT = 1000;

        private UCPROG1CMD m_Cmd;
        private string m_CmdRequestData = null;
        private string m_CmdResponseData = "";
        private int m_Timeout = CDEFAULT_TIMEOUT;
        private COMMUNICATION_ERROR m_CommError = COMMUNICATION_ERROR.CERR_OK;
        private BaseConnectInfo m_ContextInfo = null;
        private string m_CommRef = null;
        private string m_InvokeID = null;
        private string m_FieldbusFrameResponse = "";

        public UCPROG1TransactionInfo(string commref, string invokeid, UCPROG1CMD cmd, string requestdata, int timeout)
        {
            m_CommRef = commref;
            m_InvokeID = invokeid;
            m_Cmd = cmd;
            m_CmdRequestData = requestdata;
            m_Timeout = timeout;
        }

        /// <summary>
        /// A command of the DTM's own on a child's connection, with the default timeout.
        /// </summary>
        public static UCPROG1TransactionInfo MakeTransaction(BaseConnectInfo info, UCPROG1CMD cmd, string requestdata)
        {
            UCPROG1TransactionInfo transaction = new UCPROG1TransactionInfo(info.CommRef, null, cmd, requestdata, CDEFAULT_TIMEOUT);
            transaction.ContextInfo = info;
            return transaction;
        }

        public UCPROG1CMD Cmd
        {
            get { return m_Cmd; }
        }

        /// <summary>
        /// Sent after '='; null sends the command alone.
        /// </summary>
        public string CmdRequestData
        {
            get { return m_CmdRequestData; }
        }

        public string CmdResponseData
        {
            get { return m_CmdResponseData; }
        }

        /// <summary>
        /// Milliseconds; a negative value waits without limit.
        /// </summary>
        public int Timeout
        {
            get { return m_Timeout; }
        }

        public COMMUNICATION_ERROR CommError
        {
            get { return m_CommError; }
            set { m_CommError = value; }
        }

        public BaseConnectInfo ContextInfo
        {
            get { return m_ContextInfo; }
            set { m_ContextInfo = value; }
        }

        public string CommRef
        {
            get { return m_CommRef; }
        }

        public string InvokeID
        {
            get { return m_InvokeID; }
        }

        public string FieldbusFrameResponse
        {
            get { return m_FieldbusFrameResponse; }
            set { m_FieldbusFrameResponse = value; }
        }

        public void SetCmdResponseData(string data)
        {
            m_CmdResponseData = data;
        }
    }
}
