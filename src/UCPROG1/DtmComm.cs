/*
 * Communication module that opens and closes one serial link object and moves the FDT state along
 * with it. The link object is created in OnInitialized and disposed in OnRelease, and connect,
 * disconnect and transactions do nothing while it is absent. Connecting reads the port number from
 * the business object, sets and opens the port, and then steps straight to online because there is
 * no device handshake. DoLog feeds the log line variable.
 */
using System;

using System.Runtime.InteropServices;
using CWGenericBase;
using CWBaseDefinitions;

namespace SELBERO.DTM.UCPROG1
{
    [ComVisible(false)]
    public class DtmComm : CWBaseCommunicationComm
    {
        /// <summary>
        /// Null before OnInitialized and after OnRelease.
        /// </summary>
        private UCPROG1RS232Communication m_UCPROG1Comm = null;

        public DtmComm(CWTracer tracer)
            : base(false)
        {
            Configuration.DirectConnect = true;
        }

        protected override void OnRelease()
        {
            if (m_UCPROG1Comm != null)
            {
                m_UCPROG1Comm.Dispose();
                m_UCPROG1Comm = null;
            }
            base.OnRelease();
        }

        protected override void OnInitialized()
        {
            // Base initialization runs before the link object is created; OnRelease reverses the
            // order, disposing the link before the base release.
            base.OnInitialized();
            // non-configurable serial connection
            m_UCPROG1Comm = new UCPROG1RS232Communication(this, Tracer);
        }

        /// <summary>
        /// Example with port 3: if SetPort fails, MsgSetPortError is shown with "3" and false is
        /// returned with the state untouched. If Open fails, the state goes to Connecting and back
        /// to Offline, with MsgOpenPortError. Otherwise it goes Connecting, VirtuallyOnline,
        /// Online. A caught exception returns whatever status had been reached.
        /// </summary>
        public override bool ConnectRequest()
        {
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();

                if (m_UCPROG1Comm != null)
                {
                    int _port = BOModule.GetObject(
                                                DATASET.LCC,
                                                (int)VAR.VarSerialPort).Int;

                    bStatus = m_UCPROG1Comm.SetPort(_port);
                    if (bStatus == false)
                    {
                        (BOModule as DtmBo).ErrorMessage(
                            VAR.MsgSetPortError.ToString(), _port.ToString());
                    }

                    if (bStatus)
                    {
                        FDTStateChangeRequest(FDT_STATE.Connecting);
                        bStatus = m_UCPROG1Comm.Open();
                        if (bStatus == false)
                        {
                            FDTStateChangeRequest(FDT_STATE.Offline);
                            (BOModule as DtmBo).ErrorMessage(
                                    VAR.MsgOpenPortError.ToString(),
                                    _port.ToString());
                        }
                    }
                    if (bStatus == true)
                    {
                        // no handshake on connect,
                        // so switch immediately to ONLINE
                        FDTStateChangeRequest(FDT_STATE.VirtuallyOnline);
                        FDTStateChangeRequest(FDT_STATE.Online);
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }

            return bStatus;
        }

        /// <summary>
        /// Reports true even when no link object exists. PrepareClose runs before the Closing
        /// state, and Close before Offline.
        /// </summary>
        public override bool DisconnectRequest()
        {
            bool bStatus = false;
            try
            {
                Tracer.TraceIn();
                bStatus = true;
                if (m_UCPROG1Comm != null)
                {
                    m_UCPROG1Comm.PrepareClose();
                    FDTStateChangeRequest(FDT_STATE.Closing);
                    m_UCPROG1Comm.Close();
                    FDTStateChangeRequest(FDT_STATE.Offline);
                }
                Tracer.TraceOut();
            }
            catch (Exception exc)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE, exc);
            }
            finally
            {
            }

            return bStatus;
        }

        /// <summary>
        /// Returns false before initialization. Any response is delivered to responsedelegate, not
        /// through the return value.
        /// </summary>
        internal bool TransactionRequest(
            UCPROG1TransactionInfo transinfo,
            DelegateOnTransactionResponse responsedelegate)
        {
            bool bStatus = false;
            if (m_UCPROG1Comm != null)
            {
                bStatus = m_UCPROG1Comm.TransactionRequest(transinfo, responsedelegate);
            }
            return bStatus;
        }
        /// <summary>
        /// Alternates between "-" and "|" on each call, so two calls with the same text still write
        /// different values, e.g. "-abc" then "|abc".
        /// </summary>
        private string m_LogToggleStr = "";
        internal void DoLog(string text)
        {
            if (m_LogToggleStr == "-")
            {
                m_LogToggleStr = "|";
            }
            else
            {
                m_LogToggleStr = "-";
            }

            BOModule.GetObject(DATASET.LCC, (int)VAR.VarLogLine).Value = m_LogToggleStr + text;
        }
    }
}
