/*
 * Plays the frame towards a DTM: Start creates the DTM by its prog id, hands it this object as
 * environment, sets the language and runs InitNew or, with a saved string, Load. Every callback
 * the DTM makes is turned into a short text such as "state Online" and appended to Events under a
 * lock, so tests can read a Snapshot or wait with WaitFor while messages are pumped. The tests
 * share serial ports, environment variables and open forms, so the assembly attribute runs them
 * one after another.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGenericBase;
using Jigfdt.Fdt100;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UCPROG1DTM.Tests
{
    /// <summary>A frame's part, as a test plays it: it creates the DTM and records what comes back.</summary>
    public class Frame : IFdtContainer, IFdtCommunicationEvents
    {
        public readonly List<string> Events = new List<string>();
        /// <summary>
        /// What GetChildNodes returns; tests set it to one child or to null.
        /// </summary>
        public string[] Children = new string[0];
        /// <summary>
        /// What UserDialog answers to every question.
        /// </summary>
        public bool Answer;

        public static CWCommDTM Start(Frame frame, int language = 1033, string saved = null)
        {
            CWCommDTM dtm = (CWCommDTM)FdtFrame.CreateObject("AlriDor.DtmMain");
            dtm.Environment("DTM1", frame);
            dtm.SetLanguage(language);
            Assert.True(saved == null ? dtm.InitNew("UC-PROG1") : dtm.Load(saved));
            return dtm;
        }

        private void Add(string e) { lock (Events) Events.Add(e); }

        /// <summary>
        /// Returns a copy, so callers can enumerate it while callbacks keep adding events.
        /// </summary>
        public string[] Snapshot() { lock (Events) return Events.ToArray(); }

        /// <summary>The first event starting with prefix, waiting up to ms for it while pumping messages.</summary>
        public string WaitFor(string prefix, int ms = 5000)
        {
            // Checks at least once even when ms is 0, then every 20 ms while pumping messages;
            // gives null when time runs out, which tests use as a pause that keeps windows
            // updating.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                foreach (string e in Snapshot()) if (e.StartsWith(prefix)) return e;
                Application.DoEvents();
                Thread.Sleep(20);
            } while (DateTime.Now < end);
            return null;
        }

        public void OnInvokedFunctionFinished(string invokeId, bool result) { Add("finished " + invokeId + " " + result); }
        public void OnErrorMessage(string systemTag, string message) { Add("error " + message); }
        public void OnOnlineStateChanged(string systemTag, FDT_STATE state) { Add("state " + state); }
        public void OnParameterChanged(string systemTag, string parameter) { Add("changed " + parameter); }
        public string[] GetChildNodes(string systemTag, string channelPath) { return Children; }
        public bool UserDialog(string systemTag, string question) { Add("ask " + question); return Answer; }
        public void OnConnectResponse(string invokeId, string response) { Add("connect " + invokeId + " " + response); }
        public void OnTransactionResponse(string invokeId, string response) { Add("transaction " + invokeId + " " + response); }
        public void OnDisconnectResponse(string invokeId, string response) { Add("disconnect " + invokeId + " " + response); }
    }
}
