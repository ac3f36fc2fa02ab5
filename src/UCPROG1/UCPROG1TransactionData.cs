/*
 * Pairs a transaction's request info with the delegate to call when it finishes, forming one entry
 * in the serial layer's queue; the same object becomes the pending transaction while it is on the
 * wire.
 */
using System;
using System.Runtime.InteropServices;

using CWGenericBase;
using CWBaseDefinitions;

namespace SELBERO.DTM.UCPROG1
{
    #region UCPROG1 class UCPROG1TransactionData
    [ComVisible(false)]
    class UCPROG1TransactionData : SELBERO.DTM.General.BaseClass
    {
        /// <summary>
        /// Updated in place with the error code or the response text before the delegate is invoked
        /// with it.
        /// </summary>
        private UCPROG1TransactionInfo m_Info = null;
        private DelegateOnTransactionResponse m_ResponsDelegate = null;

        public UCPROG1TransactionData(CWGenericBase.CWTracer tracer, UCPROG1TransactionInfo info, DelegateOnTransactionResponse responsedelegate)
            : base(tracer)
        {
            m_Info = info;
            m_ResponsDelegate = responsedelegate;
        }

        /// <summary>
        /// Both branches only drop the two references; nothing is closed or disposed here.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool bDispose = false;
            try
            {
                Tracer.TraceIn();
                if (disposing)
                {
                    bDispose = true;
                }
                else
                {
                    bDispose = true;
                }
                if (bDispose)
                {
                    m_ResponsDelegate = null;
                    m_Info = null;
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.TRACE_DEFAULT, e);
            }
            return bDispose;
        }

        public UCPROG1TransactionInfo Info
        {
            get { return m_Info; }
        }

        public DelegateOnTransactionResponse ResponsDelegate
        {
            get { return m_ResponsDelegate; }
        }

    }
    #endregion
}
