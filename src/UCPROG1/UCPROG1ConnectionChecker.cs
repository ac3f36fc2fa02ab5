/*
 * Checks that a device answers on a channel by sending a READ_MTYPE transaction and retrying until
 * it replies, a request cannot be started, or the user cancels. Start sends the first attempt, and
 * OnTransactionResponse handles every result after that. After the first failure it retries once
 * without any UI. After the next failure it queues a job that opens a connect form, and showing
 * the form sends another attempt; further attempts follow while the form is open and not
 * cancelled. Each ending goes through CloseConnectForm or the failure branch of ShowConnectForm,
 * which close the form and report m_Success to the channel through OnConnectCheckerResponse.
 */
using System;
using System.Runtime.InteropServices;

using CWGenericBase;
using CodeWrights.JobManager;

namespace SELBERO.DTM.UCPROG1
{
    //
    // UCPROG1ConnectionChecker
    // 
    [ComVisible(false)]
    class UCPROG1ConnectionChecker : SELBERO.DTM.General.BaseClass
    {
        /*********************************************************************************************/
        #region Definitions
        //--- channel reference
        private DtmChannel m_Channel = null;
        //--- device parameter used for connect
        private CWGenericBase.BaseConnectInfo m_ConnectInfo = null;
        /// <summary>
        /// Runs the jobs that show and close the connect form; when QueueJob returns false, the
        /// close is done directly on the calling thread instead.
        /// </summary>
        private CodeWrights.JobManager.clsJobManager m_JobManager = null;
        /// <summary>
        /// Set while the connect form is shown; null before the second failed attempt and again
        /// after the form is closed. Its Cancel flag stops the retries, and each further attempt
        /// increments its retry counter.
        /// </summary>
        private frmConnect m_FrmConnect = null;
        //--- avoid simultaneous call
        private object m_ConnectLockObject = new object();

        /// <summary>
        /// Becomes true only on a CERR_OK response and is never reset here, so failure paths report
        /// false unless a reply has already succeeded.
        /// </summary>
        private bool m_Success = false;
        /// <summary>
        /// True while the attempt started by Start is outstanding; its failure leads to one silent
        /// retry before any form is shown.
        /// </summary>
        private bool m_FirstTry = false;
        #endregion
        /*********************************************************************************************/
        #region Constructor/Destructor
        public UCPROG1ConnectionChecker(CWGenericBase.CWTracer tracer, DtmChannel channel, CWGenericBase.BaseConnectInfo info, CodeWrights.JobManager.clsJobManager jobmanager)
            : base(tracer)
        {
            // Only stores references; no transaction is sent until Start is called.
            try
            {
                Tracer.TraceIn();
                //
                // Store for later use
                m_Channel = channel;
                m_ConnectInfo = info;
                m_JobManager = jobmanager;
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
        }

        /// <summary>
        /// Both branches end by dropping the form, channel and connect-info references; only a
        /// disposing call closes and disposes an open connect form first. Returns true unless an
        /// exception is traced.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool bDispose = false;
            try
            {
                Tracer.TraceIn();
                if (disposing)
                {
                    if (m_FrmConnect != null)
                    {
                        m_FrmConnect.Close();
                        m_FrmConnect.Dispose();
                    }
                    bDispose = true;
                }
                else
                {
                    bDispose = true;
                }
                if (bDispose)
                {
                    m_FrmConnect = null;
                    m_Channel = null;
                    m_ConnectInfo = null;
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
        #region Interface
        public bool Start()
        {
            // Returns what TransactionRequest returns; the outcome arrives later through
            // OnTransactionResponse.
            bool bCheck = false;
            m_FirstTry = true;
            //
            // Do first try
            bCheck = ((DtmComm)m_Channel.CommModule).TransactionRequest(UCPROG1TransactionInfo.MakeTransaction(m_ConnectInfo, UCPROG1CMD.READ_MTYPE, null), new DelegateOnTransactionResponse(OnTransactionResponse));
            return bCheck;
        }
        #endregion
        /*********************************************************************************************/
        #region Device Communication
        private bool ShowConnectForm(clsAsyncJob job, bool bSynchronous)
        {
            // Runs as a queued job and builds the form from the DTM module's resource, its device
            // name and the physical tag read from the PD information dataset.
            m_FrmConnect = new frmConnect(m_Channel.DTMModule.Resource, m_Channel.DTMModule.DtmDeviceName, m_Channel.BOModule.GetObject(CWBaseDefinitions.DATASET.DS_PD_INFORMATION, CWBaseDefinitions.PD_INFORMATION_INDEX.PDI_PHYSICAL_TAG).String);
            //
            // Show window
            m_FrmConnect.Show();
            //
            // try do connect
            if (!((DtmComm)m_Channel.CommModule).TransactionRequest(UCPROG1TransactionInfo.MakeTransaction(m_ConnectInfo, UCPROG1CMD.READ_MTYPE, null), new DelegateOnTransactionResponse(OnTransactionResponse)))
            {
                // The request could not be started, so no response will arrive to end the check;
                // the form is taken under the lock, closed here and the result reported.
                SELBERO.DTM.UCPROG1.frmConnect frmc = null;
                lock (m_ConnectLockObject)
                {
                    if (m_FrmConnect != null)
                    {
                        frmc = m_FrmConnect;
                        m_FrmConnect = null;
                    }
                }
                if (frmc != null)
                {
                    frmc.Close();
                    frmc.Dispose();
                    frmc = null;
                }
                // m_Success is still false at this point unless an earlier attempt succeeded.
                m_Channel.OnConnectCheckerResponse(this, m_Success);
            }
            // Reports true to the job manager in every case, even when the attempt could not be
            // sent.
            return true;
        }
        #endregion
        #region Form
        /// <summary>
        /// Takes the form under the lock so it is closed and disposed only once, then reports the
        /// outcome. It runs both as a queued job and, with a null job, as a direct fallback.
        /// </summary>
        private bool CloseConnectForm(clsAsyncJob job, bool bSynchronous)
        {
            SELBERO.DTM.UCPROG1.frmConnect frmc = null;
            lock (m_ConnectLockObject)
            {
                if (m_FrmConnect != null)
                {
                    frmc = m_FrmConnect;
                    m_FrmConnect = null;
                }
            }
            if (frmc != null)
            {
                frmc.Close();
                frmc.Dispose();
            }
            m_Channel.OnConnectCheckerResponse(this, m_Success);
            return true;
        }
        #endregion
        /*********************************************************************************************/
        #region Response
        private void OnTransactionResponse(UCPROG1TransactionInfo info)
        {
            // Called back by the communication layer when a transaction completes, times out or is
            // cancelled; any CommError other than CERR_OK counts as a failed attempt.
            switch (info.CommError)
            {
                case CWBaseDefinitions.COMMUNICATION_ERROR.CERR_OK:
                    {
                        m_Success = true;
                        // If the job cannot be queued, the form is closed and the result reported
                        // on this thread.
                        if (!this.m_JobManager.QueueJob(new clsAsyncJob(0, "Close connect window", new delAsyncJobExecute(CloseConnectForm))))
                        {
                            CloseConnectForm(null, false);
                        }
                        break;
                    }
                default:
                    {
                        bool bFailed = false;
                        if (m_FirstTry)
                        {
                            m_FirstTry = false;
                            // Second attempt, still without a form; the form is shown only if this
                            // one fails too.
                            bFailed = !((DtmComm)m_Channel.CommModule).TransactionRequest(UCPROG1TransactionInfo.MakeTransaction(m_ConnectInfo, UCPROG1CMD.READ_MTYPE, null), new DelegateOnTransactionResponse(OnTransactionResponse));
                        }
                        else
                        {
                            if (m_FrmConnect == null)
                            {
                                //
                                // init UI
                                bFailed = !this.m_JobManager.QueueJob(new clsAsyncJob(0, "Show connect window", new delAsyncJobExecute(ShowConnectForm)));
                            }
                            else if (m_FrmConnect.Cancel)
                            {
                                //
                                // Cancel transaction
                                bFailed = true;
                            }
                            else
                            {
                                //
                                // retry transaction
                                bFailed = !((DtmComm)m_Channel.CommModule).TransactionRequest(UCPROG1TransactionInfo.MakeTransaction(m_ConnectInfo, UCPROG1CMD.READ_MTYPE, null), new DelegateOnTransactionResponse(OnTransactionResponse));
                            }
                        }
                        // bFailed means a cancel, or that a request or job could not be started;
                        // in either case the check ends and reports.
                        if (bFailed)
                        {
                            //
                            // Close window
                            if (!this.m_JobManager.QueueJob(new clsAsyncJob(0, "Close connect window", new delAsyncJobExecute(CloseConnectForm))))
                            {
                                CloseConnectForm(null, false);
                            }
                        }
                        else if (m_FrmConnect != null)
                        {
                            // Counts each new attempt on the visible form; nothing is counted on
                            // the silent first retry, because no form exists yet.
                            m_FrmConnect.IncrementRetries();
                        }
                        break;
                    }
            }
        }
        #endregion
        /*********************************************************************************************/
        #region Access

        internal DtmChannel Channel
        {
            get { return m_Channel; }
        }

        internal BaseConnectInfo ConnectInfo
        {
            get { return m_ConnectInfo; }
        }

        #endregion
        /*********************************************************************************************/
    }
}
