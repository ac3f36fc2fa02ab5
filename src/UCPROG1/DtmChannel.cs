/*
 * Channel that confirms a successful connect through a UCPROG1ConnectionChecker and relays
 * transaction frames between the FDT caller and DtmComm. On a successful connect response, a
 * checker is listed and started, and the base connect response waits until the checker calls
 * OnConnectCheckerResponse. A failed connect, or a checker that won't start, reports failure to
 * the base at once. Requests are converted by UCPROG1XMLConverter and sent with the shared
 * response delegate; answers are converted back and passed to the caller's communication events.
 * Every access to the pending checker list holds its SyncRoot lock.
 */
using System.Collections;
using System.Collections.Generic;
using Jigfdt.Fdt100;
using CWGenericBase;
using CWBaseDefinitions;

namespace SELBERO.DTM.UCPROG1
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class DtmChannel : CWChannel
    {
        /// <summary>
        /// Checkers still waiting for a result. Each leaves the list when it completes, when its
        /// start fails, or when the channel is disposed.
        /// </summary>
        private ArrayList m_ConnectCheckList = null;

        // for transaction responses
        private DelegateOnTransactionResponse m_ResponseDelegate = null;

        public DtmChannel(
            string ChannelName,
            CWBaseDTM DTMModule,
            CWBaseComm CommunicationModule,
            CWBaseBusinessObject BOModule,
            string[] supp)
            : base(ChannelName, DTMModule, CommunicationModule, BOModule, false, supp)
        {
            // overwrite XMLConverter    
            SetXMLConverter = new UCPROG1XMLConverter();
            
            //
            m_ConnectCheckList = new ArrayList();
            // Created once and passed with every transaction request.
            m_ResponseDelegate = new DelegateOnTransactionResponse(OnTransactionResponse);
        }

        /// <summary>
        /// Disposes the pending checkers before the list and the delegate are dropped and the base
        /// is disposed.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            // Pending checkers close their connect windows.
            lock (m_ConnectCheckList.SyncRoot)
                foreach (UCPROG1ConnectionChecker checker in m_ConnectCheckList)
                    checker.Dispose();
            m_ConnectCheckList = null;
            m_ResponseDelegate = null;
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Example: with bResult true and Start true, it returns true without calling the base now.
        /// With Start false, the checker is removed and disposed and bResult becomes false, so the
        /// base gets false and its result is returned.
        /// </summary>
        protected override bool Handle_OnConnectResponse(bool bResult, BaseConnectInfo CInfo)
        {
            bool bStatus = false;
            if (bResult)
            {
                UCPROG1ConnectionChecker checker = new UCPROG1ConnectionChecker(Tracer,this, CInfo, DTMModule.JobManager);
                lock (m_ConnectCheckList.SyncRoot)
                    m_ConnectCheckList.Add(checker);
                bStatus = checker.Start();
                if (!bStatus)
                {
                    lock (m_ConnectCheckList.SyncRoot)
                        m_ConnectCheckList.Remove(checker);
                    checker.Dispose();
                    bResult = false;
                }
            }

            if (bResult == false){
                bStatus = base.Handle_OnConnectResponse(bResult, CInfo);
            }
            return bStatus;
        }

        protected override bool HandleIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame)
        {
            bool bStatus = false;
            // With any other converter type, every request fails with false.
            if (XMLConverter is UCPROG1XMLConverter)
            {
                UCPROG1TransactionInfo transactionInfo = null;
                transactionInfo = 
                    (XMLConverter as UCPROG1XMLConverter).ConvertTransactionRequest(this, invokeId, fieldbusFrame);

                // A frame the converter can't turn into transaction info is rejected without
                // reaching DtmComm.
                bStatus = (transactionInfo != null);

                if(bStatus){
                    transactionInfo.ContextInfo = GetCommInfo(transactionInfo.CommRef);
                    bStatus = ((DtmComm)CommModule).TransactionRequest(transactionInfo,m_ResponseDelegate);
                }
            }
            return bStatus;
        }

        /// <summary>
        /// Accepts a child only when the base accepts it and the topology lookup succeeds with an
        /// empty array, so the channel holds at most one child. A null array also rejects.
        /// </summary>
        protected override bool HandleIFdtChannelSubTopology_ValidateAddChild(string childsystemTag)
        {
            bool bStatus = false;
            bStatus = base.HandleIFdtChannelSubTopology_ValidateAddChild(childsystemTag);
            if (bStatus)
            {
                string[] children = null;
                bStatus = DTMModule.Topology.GetChildNodes(
                                    DTMModule.SystemTag,
                                    ChannelPath,
                                    ref children);
                if (bStatus)
                {
                    if (children == null || children.Length > 0)
                    {
                        bStatus = false;
                    }
                }
            }
            return bStatus;
        }
        
        /// <summary>
        /// The checker leaves the list before its result is reported, so the list keeps only
        /// pending checkers. It is disposed only after its ConnectInfo has been read.
        /// </summary>
        internal void OnConnectCheckerResponse(UCPROG1ConnectionChecker checker, bool success)
        {
            lock(m_ConnectCheckList.SyncRoot)
                    m_ConnectCheckList.Remove(checker);

            base.Handle_OnConnectResponse(success, checker.ConnectInfo);

            checker.Dispose();
        }

        /// <summary>
        /// A response is dropped silently when no callback is registered for its comm ref or the
        /// converter rejects it.
        /// </summary>
        private void OnTransactionResponse(UCPROG1TransactionInfo info)
        {
            if (XMLConverter is UCPROG1XMLConverter)
            {
                IFdtCommunicationEvents iFdtCommunicationEvents = GetCommCallback(info.CommRef);
                if (iFdtCommunicationEvents != null)
                {
                    if ((XMLConverter as UCPROG1XMLConverter).ConvertTransactionResponse(info))
                    {
                        iFdtCommunicationEvents.OnTransactionResponse(
                                                        info.InvokeID,
                                                        info.FieldbusFrameResponse);
                    }
                }
            }
        }         
    }
}
