/*
 * Drives a serial port as a queue of request and response transactions, with one transaction in
 * flight at a time. TransactionRequest appends to m_TransactionCol, and SendNextTransaction moves
 * the head into m_PendingData, writes a frame built by GetSendData and arms a one-shot timer.
 * RS232_RxChar assembles the reply from <CR>-terminated lines. A completed reply, a timeout in
 * OnTimer or the communication window's cancel button each clear m_PendingData under m_CommLock
 * and pass it to DoTransactionResponse. That method closes the window, calls the requester's
 * delegate and starts the next queued transaction. Open must succeed before requests are made,
 * because sending uses the port, stopwatch and timer that Open creates.
 */
using System;
using System.Threading;

using CodeWrights.JobManager;
using System.Collections;
using RS232;
using System.Runtime.InteropServices;
using SELBERO.DTM.General;

namespace SELBERO.DTM.UCPROG1
{
    //
    // UCPROG1RS232Communication
    // 
    [ComVisible(false)]
    class UCPROG1RS232Communication : BaseClass
    {
        /*********************************************************************************************/
        #region Definitions

        private RS232.clsRS232Port m_RS232Comm;
        /// <summary>
        /// Port numbers found at construction; null when detection throws, in which case SetPort
        /// accepts nothing.
        /// </summary>
        private int[] m_Ports = null;
        /// <summary>
        /// Defaults to the first detected port and stays 0 when none were found.
        /// </summary>
        private int m_SelectedPort = 0;
        /// <summary>
        /// FIFO of UCPROG1TransactionData waiting to be sent, guarded by its SyncRoot. Close
        /// replaces it with an empty list, so queued requests are dropped without their delegates
        /// being called.
        /// </summary>
        private ArrayList m_TransactionCol = null;
        /// <summary>
        /// The transaction currently on the wire; non-null means a send is outstanding and received
        /// bytes belong to it.
        /// </summary>
        private UCPROG1TransactionData m_PendingData = null;
        /// <summary>
        /// Bytes received since the last &lt;CR&gt;, kept across RxChar calls until a line is
        /// complete.
        /// </summary>
        private byte[] m_RcvData = null;
        /// <summary>
        /// Number of lines expected after the first one; the response ends once m_RcvCount exceeds
        /// it, so 0 means a single line.
        /// </summary>
        private int m_RcvCountMax = 0;
        private int m_RcvCount = 0;
        /// <summary>
        /// Lines of the current response joined with "\r", passed to SetCmdResponseData on
        /// completion.
        /// </summary>
        private String m_ResponseData = "";
        private delegate void DoTransactionResponseDelegate(UCPROG1TransactionData data);
        /// <summary>
        /// Invoked from the receive thread via BeginInvoke, so completion handling runs off that
        /// thread.
        /// </summary>
        private DoTransactionResponseDelegate m_ResponseDlgt = null;
        private DtmComm m_Comm = null;
        /// <summary>
        /// One-shot timer that checks for a receive timeout; Open creates it disarmed and each send
        /// arms it.
        /// </summary>
        private System.Threading.Timer m_Timer = null;
        /// <summary>
        /// Stopwatch restarted at each send and at each received chunk, so the timeout measures
        /// silence rather than total reply time.
        /// </summary>
        private PerformanceTime m_TimeoutTimer = null;
        /// <summary>
        /// Guards the pending transaction and the receive state shared by the send path, the
        /// receive thread, the timer and the cancel button.
        /// </summary>
        private Object m_CommLock = new Object();
        private frmCommunicationActive m_FrmCommunicationActive = null;
        private Object m_FrmCommunicationLock = new Object();
        /// <summary>
        /// Timeout of the transaction that opened the communication window, passed to that window.
        /// </summary>
        private int m_Timeout = 0;
        private clsJobManager m_JobManager = null;
        #endregion
        /*********************************************************************************************/
        #region Constructor/Destructor
        public UCPROG1RS232Communication(DtmComm comm, CWGenericBase.CWTracer tracer)
            : base(tracer)
        {
            try
            {
                Tracer.TraceIn();
                //
                // Get job manager
                m_JobManager = comm.DTMModule.JobManager;
                
                //
                // Get COM ports
                try
                {
                    // A detection failure is traced and leaves the instance usable, but without
                    // selectable ports.
                    RS232.RS232PortDetection p = new RS232.RS232PortDetection();
                    p.DetectCOMPorts();
                    m_Ports = p.GetExistingCOMPortArray();
                    if (m_Ports != null && m_Ports.Length > 0)
                    {
                        m_SelectedPort = m_Ports[0];
                    }
                }
                catch (Exception e)
                {
                    Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
                    m_Ports = null;
                }
                //
                // Setups
                m_TransactionCol = new ArrayList();
                m_ResponseDlgt = new DoTransactionResponseDelegate(DoTransactionResponse);
                m_Comm = comm;
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
        }

        /// <summary>
        /// Clears the queue and disposes the timer when disposing. In both cases the shared fields
        /// are nulled under m_CommLock, so a late OnTimer or RxChar call finds no pending
        /// transaction and does nothing.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool bDispose = false;
            try
            {
                Tracer.TraceIn();
                if (disposing)
                {
                    if (m_TransactionCol != null)
                    {
                        m_TransactionCol.Clear();
                    }
                    if (m_Timer != null)
                    {
                        m_Timer.Dispose();
                    }
                    bDispose = true;
                }
                else
                {
                    bDispose = true;
                }
                if (bDispose)
                {
                    lock (m_CommLock)
                    {
                        m_TransactionCol = null;
                        m_Comm = null;
                        m_ResponseDlgt = null;
                        m_Timer = null;
                        m_TimeoutTimer = null;
                        m_PendingData = null;
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
            return bDispose;
        }

        #endregion
        
        /*********************************************************************************************/
        #region Port
        public bool SetPort(int port)
        {
            bool bSet = false;
            try
            {
                Tracer.TraceIn();
                // Accepts only a positive port that was detected at construction; otherwise the
                // current selection is kept and false is returned.
                if (port > 0 && m_Ports != null)
                {
                    for (int i = 0; i < m_Ports.Length; i++)
                    {
                        if (m_Ports[i] == port)
                        {
                            // Takes effect on the next Open; a port that is already open keeps its
                            // configuration, because Open only configures when no port exists.
                            m_SelectedPort = port;
                            bSet = true;
                            break;
                        }
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
            return bSet;
        }

        public int Port
        {
            get { return m_SelectedPort; }
        }
        #endregion
        /*********************************************************************************************/
        #region Open/Close

        public bool Open()
        {
            bool bOpen = false;
            try
            {
                Tracer.TraceIn();
                // Open and Close lock on this, while transaction traffic uses m_CommLock; Close and
                // Dispose drop the fields that this traffic reads under m_CommLock.
                lock (this)
                {
                    //
                    // Already one try to open
                    if (m_RS232Comm == null)
                    {
                        //
                        // Initialize property
                        m_RS232Comm = new RS232.clsRS232Port();
                        // Only the port number is configurable; line settings are fixed at 9600
                        // baud, no parity, 8 data bits and 1 stop bit.
                        m_RS232Comm.Cnfg = new RS232.clsRS232Config(m_SelectedPort);
                        m_RS232Comm.Cnfg.BaudRate = RS232.LineSpeed._9600;
                        m_RS232Comm.Cnfg.Parity = RS232.Parity._NONE;
                        m_RS232Comm.Cnfg.DataBits = RS232.ByteSize._8;
                        m_RS232Comm.Cnfg.StopBits = RS232.StopBits._1;
                        //
                        // Register for Rx
                        m_RS232Comm.RxChar += new RS232.ByteFunc(RS232_RxChar);
                        //
                        // Open device
                        bOpen = m_RS232Comm.Open();
                        if (bOpen)
                        {
                            // The stopwatch and timer exist only after a successful open; the
                            // timer starts disarmed, with -1 (Timeout.Infinite) as both due time
                            // and period.
                            m_TimeoutTimer = new PerformanceTime();
                            m_Timer = new System.Threading.Timer(new TimerCallback(OnTimer), null, -1, -1);
                        }
                        else
                        {
                            // Dropping the failed port lets a later Open try again; an Open while
                            // a port already exists returns false without touching it.
                            m_RS232Comm = null;
                        }
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
            return bOpen;
        }

        public void Close()
        {
            try
            {
                Tracer.TraceIn();
                lock (this)
                {
                    if (m_RS232Comm != null)
                    {
                        //
                        // Close all
                        lock (m_CommLock)
                        {
                            // The timer and pending state are dropped under m_CommLock before the
                            // port closes, so a firing timer or a receive callback sees no pending
                            // transaction.
                            if (m_Timer != null)
                            {
                                m_Timer.Dispose();
                                m_Timer = null;
                            }
                            m_TimeoutTimer = null;
                            m_PendingData = null;
                        }
                        m_RS232Comm.Close();
                        m_RS232Comm = null;
                        m_TransactionCol = new ArrayList();
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }

        }

        /// <summary>
        /// Writes a fixed five-byte command ending in &lt;CR&gt; straight to the port, bypassing
        /// the queue, timer and pending state, so no response is awaited. With no open port, the
        /// resulting exception is only traced.
        /// </summary>
        internal void PrepareClose()
        {
            try {
                Tracer.TraceIn();
                byte[] data = new byte[5] { (byte)'Q', (byte)'U', (byte)'I', (byte)'T', 0x0D };
                m_RS232Comm.Flush();
                m_RS232Comm.Send(data);
                m_Comm.DoLog("Write: " + ToolFunctions.ByteToString(data));
                Tracer.TraceOut();
            }
            catch (Exception e) {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
        }
        #endregion
        /*********************************************************************************************/
        #region Rcv Timeout

        private void OnCancelClick(object sender, System.EventArgs e)
        {
            // Raised by the communication window's cancel button. The pending transaction is
            // finished with CERR_DEVICE_TIMEOUT, the same result as a real timeout, and any
            // partial bytes are logged.
            try
            {
                UCPROG1TransactionData respdata = null;
                lock (m_CommLock)
                {
                    if (m_PendingData != null)
                    {
                        String s = "";
                        bool bLog = true;
                        m_PendingData.Info.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.CERR_DEVICE_TIMEOUT;
                        s = ToolFunctions.ByteToString(m_RcvData);
                        // A single buffered byte is also logged in hex; for example, a byte of
                        // value 10 adds " (HEX=0A)".
                        if (m_RcvData != null && m_RcvData.Length == 1)
                        {
                            s = s + " (HEX=" + m_RcvData[0].ToString("X2") + ")";
                        }
                        m_RcvData = null;
                        if (bLog)
                        {
                            m_Comm.DoLog("Read : " + s + "<TIMEOUT>");
                        }
                        //
                        // Send response
                        respdata = m_PendingData;
                        m_PendingData = null;
                    }
                }
                // The response is delivered outside the lock, so the requester's callback and the
                // next send do not run while holding m_CommLock.
                if (respdata != null)
                {
                    DoTransactionResponse(respdata);
                }
            }
            catch (Exception err)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, err);
            }
        }

        #endregion
        /*********************************************************************************************/
        #region Rcv Transaction Response
        private void DoTransactionResponse(UCPROG1TransactionData respdata)
        {
            // Common completion step for a reply, a timeout and a cancel. A request made inside
            // the delegate starts sending at once, because m_PendingData is already null. The
            // following SendNextTransaction then finds a transaction pending and sends nothing.
            try
            {
                Tracer.TraceIn();
                // The window is closed through a job; if queueing fails, it is closed directly on
                // this thread.
                if (!m_JobManager.QueueJob(new clsAsyncJob(0, "Close communication window", new delAsyncJobExecute(CloseCommunicationWindow))))
                {
                    CloseCommunicationWindow(null, false);
                }
                //
                // send response
                respdata.ResponsDelegate(respdata.Info);
                //
                // Send next data
                SendNextTransaction();
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
        }
        #endregion
        /*********************************************************************************************/
        #region RS232 communication
        /*********************************************************************************************/
        #region Rcv Timeout
        private void OnTimer(Object stateInfo)
        {
            // Timer callback on a thread-pool thread. Example: with Timeout 3000 ms and a chunk
            // arriving 2000 ms after the send, the timer fires at 3000 ms with 1000 ms elapsed and
            // is re-armed for 2000 ms.
            try
            {
                UCPROG1TransactionData respdata = null;
                lock (m_CommLock)
                {
                    if (m_PendingData != null && m_TimeoutTimer != null)
                    {
                        //
                        // Check for connect timeout
                        bool bExceeded = false;
                        if (!bExceeded && m_PendingData.Info.Timeout >= 0)
                        {
                            // The comparison is strict, so elapsed time equal to Timeout is not
                            // yet a timeout.
                            bExceeded = (m_TimeoutTimer.TimeElapstMS > m_PendingData.Info.Timeout);
                        }
                        //
                        // Timeout exceeded !!
                        if (bExceeded)
                        {
                            String s = "";
                            bool bLog = true;
                            m_PendingData.Info.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.CERR_DEVICE_TIMEOUT;
                            s = ToolFunctions.ByteToString(m_RcvData);
                            if (m_RcvData != null && m_RcvData.Length == 1)
                            {
                                s = s + " (HEX=" + m_RcvData[0].ToString("X2") + ")";
                            }
                            m_RcvData = null;
                            if (bLog)
                            {
                                m_Comm.DoLog("Read : " + s + "<TIMEOUT>");
                            }
                            //
                            // Send response
                            respdata = m_PendingData;
                            m_PendingData = null;
                        }
                        else
                        {
                            //
                            // Reinitialize timer
                            int interval = m_PendingData.Info.Timeout - (int)m_TimeoutTimer.TimeElapstMS;
                            // Zero makes the timer fire again at once, so the next check sees the
                            // larger elapsed time.
                            if (interval < 0)
                            {
                                interval = 0;
                            }
                            m_Timer.Change(interval, System.Threading.Timeout.Infinite);
                        }
                    }
                }
                if (respdata != null)
                {
                    DoTransactionResponse(respdata);
                }
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
        }
        #endregion
        /*********************************************************************************************/
        #region Rcv response
        private void RS232_RxChar(byte[] b)
        {
            // Runs on the serial receive thread; it processes every complete <CR> line in the
            // buffer.
            UCPROG1TransactionData respdata = null;
            lock (m_CommLock)
            {
                // Bytes that arrive while nothing is pending are ignored and not buffered.
                if (m_PendingData != null)
                {
                    //
                    // Analyze rx data
                    byte[] buffer = null;
                    int crpos = -1;
                    String s;
                    //
                    // Detect timeout behaviour
                    m_TimeoutTimer.SetStart();
                    //
                    // Concat old and new data
                    if (m_RcvData == null)
                    {
                        // A chunk may hold part of a line, one line or several; it is appended to
                        // any bytes left over from earlier calls.
                        m_RcvData = new byte[b.Length];
                        b.CopyTo(m_RcvData, 0);
                    }
                    else
                    {
                        buffer = new Byte[m_RcvData.Length];
                        m_RcvData.CopyTo(buffer, 0);
                        m_RcvData = new byte[buffer.Length + b.Length];
                        buffer.CopyTo(m_RcvData, 0);
                        b.CopyTo(m_RcvData, buffer.Length);
                    }
                    // Repeats while a line was found, the response is still open and bytes remain,
                    // so a chunk holding several lines is fully consumed.
                    do
                    {
                    crpos = -1;
                    //
                    // Scan for <CR>
                    for (int pos = 0; pos < m_RcvData.Length; pos++)
                    {
                        // The first <CR> ends this line; bytes after it stay buffered for the
                        // next line.
                        if (m_RcvData[pos] == 0x0D)
                        {
                            crpos = pos;
                            break;
                        }
                    }
                    //
                    // Data complete ?
                    if (crpos >= 0)
                    {
                        bool bLog = true;
                        //
                        // Get rx data
                        if (crpos > 0)
                        {
                            buffer = new byte[crpos];
                            for (int i = 0; i < crpos; i++)
                            {
                                buffer[i] = m_RcvData[i];
                            }
                            s = ToolFunctions.ByteToString(buffer);
                            m_ResponseData = m_ResponseData + s;
                            s = s + "<CR>";
                            if (buffer.Length == 1)
                            {
                                s = s + " (HEX=" + buffer[0].ToString("X2") + ")";
                            }
                        }
                        else
                        {
                            s = "<CR>";
                        }
                        if (bLog)
                        {
                            m_Comm.DoLog("Read : " + s);
                        }
                        Tracer.Trace(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, CWGenericBase.TRACE_LEVEL.TRACE_IN, "READ : " + s);
                        //
                        // More data ?
                        if (m_RcvData.Length > (crpos + 1))
                        {
                            //
                            // Copy rest to buffer
                            buffer = new Byte[m_RcvData.Length - crpos - 1];
                            for (int i = 0; i < buffer.Length; i++)
                            {
                                buffer[i] = m_RcvData[crpos + 1 + i];
                            }
                            m_RcvData = new byte[buffer.Length];
                            buffer.CopyTo(m_RcvData, 0);
                        }
                        else
                        {
                            m_RcvData = null;
                        }
                        m_RcvCount++;
                        //
                        // Response complete ?
                        if (m_RcvCount > m_RcvCountMax)
                        {
                            m_PendingData.Info.SetCmdResponseData(m_ResponseData);
                            // Any bytes left after the final line are discarded with the buffer.
                            m_RcvData = null;
                            respdata = m_PendingData;
                            m_PendingData = null;
                        }
                        else
                        {
                            m_ResponseData = m_ResponseData + "\r";
                        }
                    }
                    } while (crpos >= 0 && m_PendingData != null && m_RcvData != null);
                }
            }
            if (respdata != null)
            {
                // BeginInvoke runs DoTransactionResponse on a thread-pool thread, so the receive
                // thread returns without waiting for the callback or the next send.
                m_ResponseDlgt.BeginInvoke(respdata, null, null);
            }
        }
        #endregion
        /*********************************************************************************************/
        #region Tx request
        private bool CloseCommunicationWindow(clsAsyncJob job, bool bSynchronous)
        {
            // Runs as a job after each finished transaction. It clears the field and unsubscribes
            // before closing, so a later click cannot reach OnCancelClick. It returns true whether
            // or not a window was open.
            frmCommunicationActive frac = m_FrmCommunicationActive;
            if (frac != null)
            {
                m_FrmCommunicationActive = null;
                frac.OnCancelClick -= new System.EventHandler(OnCancelClick);
                frac.Close();
                frac.Dispose();
            }
            return true;
        }


        private bool ShowCommunicationWindow(clsAsyncJob job, bool bSynchronous)
        {
            // Shown only for transactions whose Timeout is above 10000 ms or negative; its cancel
            // button ends the pending transaction through OnCancelClick.
            m_FrmCommunicationActive = new frmCommunicationActive(m_Comm.DTMModule.Resource, m_Comm.DTMModule.DtmDeviceName, m_Comm.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_PD_INFORMATION, CWBaseDefinitions.PD_INFORMATION_INDEX.PDI_PHYSICAL_TAG).String, m_Timeout);
            m_FrmCommunicationActive.OnCancelClick += new System.EventHandler(OnCancelClick);
            m_FrmCommunicationActive.Show();
            return true;
        }


        private byte[] GetSendData(UCPROG1TransactionInfo transinfo, out int maxrcvcount)
        {
            // Builds the ASCII frame "command[=data]<CR>" and sets, through maxrcvcount, how many
            // extra response lines to expect.
            byte[] data = null;
            int datalen = 0;
            String s = "";
            bool bIsUDC = false;
            UCPROG1ConnectInfo connectinfo = transinfo.ContextInfo as UCPROG1ConnectInfo;
            if (connectinfo != null)
            {
                // Lowercase is used only when the context is a UCPROG1ConnectInfo whose DeviceType
                // is exactly "UDC"; any other context, including null, keeps the case.
                bIsUDC = (connectinfo.DeviceType == "UDC");
            }
            maxrcvcount = 0;
            switch (transinfo.Cmd)
            {
                case UCPROG1CMD.READ_HRAMPST:
                case UCPROG1CMD.READ_HRGSET:
                    {
                        // These two reads expect 129 lines in total; every other command expects
                        // one.
                        maxrcvcount = 128;
                        // For example, READ_HRGSET becomes "READHRGSET,64".
                        s = transinfo.Cmd.ToString().Replace("_", "") + ",64";
                        break;
                    }
                case UCPROG1CMD.READ_MTYPE:
                    {
                        s = "*!A";
                        break;
                    }
                default:
                    {
                        // The command text is the enum name with all underscores removed.
                        s = transinfo.Cmd.ToString().Replace("_", "");
                        break;
                    }
            }
            if (bIsUDC)
            {
                s = s.ToLower();
            }

            //--- compose command frame
            datalen = s.Length + 1;
            if (transinfo.CmdRequestData != null)
            {
                datalen = datalen + transinfo.CmdRequestData.Length + 1;
            }
            data = new byte[datalen];
            //--- command string
            System.Text.Encoding.ASCII.GetBytes(s).CopyTo(data, 0);
            //--- '=' delimiter and data
            if (transinfo.CmdRequestData != null)
            {
                data[s.Length] = Convert.ToByte('=');
                // Empty data still sends the '=', giving the frame "command=<CR>".
                if (transinfo.CmdRequestData != "")
                {
                    System.Text.Encoding.ASCII.GetBytes(transinfo.CmdRequestData).CopyTo(data, s.Length + 1);
                }
            }
            //--- <CR> terminator
            data[datalen - 1] = Convert.ToByte('\r');
            return data;
        }

        private bool SendNextTransaction()
        {
            // Sends nothing while a transaction is pending; otherwise dequeues the oldest request
            // and transmits it. Returns true only when a frame was written.
            bool bSend = false;
            lock (m_CommLock)
            {
                if (m_PendingData == null)
                {
                    //
                    // Is data available ?
                    lock (m_TransactionCol.SyncRoot)
                    {
                        if (m_TransactionCol.Count > 0)
                        {
                            m_PendingData = (UCPROG1TransactionData)m_TransactionCol[0];
                            m_TransactionCol.Remove(m_PendingData);
                        }
                    }
                    //
                    // Something to transmit ?
                    if (m_PendingData != null)
                    {
                        // m_RcvCountMax is set for this transaction through the out parameter.
                        byte[] data = GetSendData(m_PendingData.Info, out m_RcvCountMax);
                        if (data != null)
                        {
                            bool bLog = true;
                            //
                            // Prepare receive
                            m_RcvData = null;
                            // Receive state is reset and the port flushed before sending, so stale
                            // bytes are not read as part of this reply.
                            m_RcvCount = 0;
                            m_ResponseData = "";
                            m_RS232Comm.Flush();
                            //
                            // Show communication window
                            if (m_PendingData.Info.Timeout > 10000 || m_PendingData.Info.Timeout < 0)
                            {
                                // The window is shown by a separate job, so the send does not wait
                                // for it.
                                m_Timeout = m_PendingData.Info.Timeout;
                                this.m_JobManager.QueueJob(new clsAsyncJob(0, "Show communication window", new delAsyncJobExecute(ShowCommunicationWindow)));
                            }
                            //
                            // Send data
                            m_RS232Comm.Send(data);
                            if (bLog)
                            {
                                m_Comm.DoLog("Write: " + ToolFunctions.ByteToString(data));
                            }
                            Tracer.Trace(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, CWGenericBase.TRACE_LEVEL.TRACE_IN, "WRITE: " + ToolFunctions.ByteToString(data));
                            //
                            // Setup timeout timer
                            m_TimeoutTimer.SetStart();
                            //
                            // Start timer
                            m_Timer.Change(m_PendingData.Info.Timeout, System.Threading.Timeout.Infinite);
                            bSend = true;
                        }
                    }
                }
            }
            return bSend;
        }
        #endregion
        /*********************************************************************************************/
        #region Interface
        public bool TransactionRequest(UCPROG1TransactionInfo transinfo, DelegateOnTransactionResponse responsedelegate)
        {
            bool bRequest = false;
            // The request is queued in every case. True means it was sent at once or another
            // transaction is already pending, so true does not mean the request has reached the
            // device.
            lock (m_TransactionCol.SyncRoot)
            {
                m_TransactionCol.Add(new UCPROG1TransactionData(Tracer, transinfo, responsedelegate));
            }
            if (m_PendingData == null)
            {
                bRequest = SendNextTransaction();
            }
            else
            {
                bRequest = true;
            }
            return bRequest;
        }
        #endregion

    }
    #endregion
}
