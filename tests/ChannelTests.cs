/*
 * Tests drive the DTM's UC-PROG1 channel as a child DTM would, through ConnectRequest,
 * TransactionRequest and DisconnectRequest, while a SerialLine on port 3 plays the adapter: the
 * test reads each line the DTM writes and writes back the answer. Answers to the frame arrive as
 * events recorded on the Frame, so Response waits for one by its prefix and parses the XML after
 * it. Connected is the common setup: it sets the port, sends the connect, answers the probe and
 * returns the commRef that later requests must carry. Windows the DTM opens are found through
 * Application.OpenForms while messages are pumped.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using CWBaseDefinitions;
using CWGenericBase;
using Xunit;

namespace UCPROG1DTM.Tests
{
    /// <summary>A child's requests at the channel UC-PROG1, the test playing the adapter on a pty.</summary>
    public class ChannelTests
    {
        private static CWChannel Channel(CWCommDTM dtm) { return dtm.GetChannel("UC-PROG1"); }

        private static CWGenericDataType Var(CWCommDTM dtm, string name) { return dtm.BOModule.GetObjectByName(name); }

        /// <summary>
        /// Waits for an event such as "connect c &lt;ConnectResponse .../&gt;" and cuts off the
        /// kind, the invoke id and the two spaces after them: for "connect" and "c" that is 7 + 1 +
        /// 2 = 10 characters, leaving only the XML; a missing event fails the test through
        /// Assert.NotNull.
        /// </summary>
        private static XElement Response(Frame frame, string kind, string invokeId, int ms = 5000)
        {
            string e = frame.WaitFor(kind + " " + invokeId + " ", ms);
            Assert.NotNull(e);
            return XElement.Parse(e.Substring(kind.Length + invokeId.Length + 2));
        }

        private static bool Connect(Frame frame, CWCommDTM dtm, string deviceType, int port = 3)
        {
            // The port has to be in the data set before the request, since the connect uses it:
            // port 5 with only port 3 present ends in "COM5 was not found".
            Var(dtm, "VarSerialPort").Value = port;
            Assert.True(Channel(dtm).ConnectRequest(frame, "c", "<ConnectRequest deviceType=\"" + deviceType + "\"/>"));
            return true;
        }

        /// <summary>Connects a child, answering the adapter's probe; its communication reference.</summary>
        internal static string Connected(Frame frame, CWCommDTM dtm, SerialLine line, string deviceType = "UDC")
        {
            Connect(frame, dtm, deviceType);
            // The probe differs by device type, "*!a" for UDC and "*!A" for the other type;
            // writing the adapter's name with a carriage return is the answer that makes the
            // connect succeed.
            Assert.Equal(deviceType == "UDC" ? "*!a" : "*!A", line.ReadLine());
            line.Write("UC-PROG1\r");
            XElement response = Response(frame, "connect", "c");
            Assert.Equal("true", (string)response.Attribute("result"));
            return (string)response.Attribute("commRef");
        }

        private static string Request(string commRef, string command, string data = null, int timeout = 1000)
        {
            // A null data leaves the attribute out, while an empty string keeps it: READ_MTYPE
            // goes out as "*!A=" with data "" but as "*!a" with no data.
            XElement request = new XElement("TransactionRequest", new XAttribute("commRef", commRef), new XAttribute("command", command), new XAttribute("timeout", timeout));
            if (data != null) request.SetAttributeValue("data", data);
            return request.ToString();
        }

        /// <summary>Connects a child that the adapter doesn't answer: two silent probes, then the connect window.</summary>
        private static Form ConnectWindow(Frame frame, CWCommDTM dtm, SerialLine line)
        {
            Connect(frame, dtm, "UDC");
            // No answer is written, so the DTM probes twice and then opens its connect window.
            for (int probe = 0; probe < 2; probe++) Assert.Equal("*!a", line.ReadLine());
            return OpenForm("frmConnect");
        }

        private static Form OpenForm(string name)
        {
            // Polls for up to 100 × 50 ms, about five seconds; DoEvents lets work posted to this
            // thread run, which can be what opens the form, so without it the form might never
            // appear. Gives null when no form of that name turns up.
            for (int i = 0; i < 100; i++)
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name);
                if (form != null) return form;
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return null;
        }

        [Fact]
        public void AddChildOnlyWhileChannelHasNone()
        {
            Frame frame = new Frame();
            CWChannel channel = Channel(Frame.Start(frame));
            // A channel takes a child only while the frame reports none; a null child list is
            // refused as well.
            Assert.True(channel.ValidateAddChild("child1"));
            frame.Children = new[] { "child1" };
            Assert.False(channel.ValidateAddChild("child2"));
            frame.Children = null;
            Assert.False(channel.ValidateAddChild("child2"));
        }

        [Fact]
        public void ConnectGoesOnlineAfterTheAdapterAnswersTheProbe()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                Assert.NotEmpty(Connected(frame, dtm, line));
                // Only the state events are compared, in the order they came.
                Assert.Equal(new[] { "state Connecting", "state VirtuallyOnline", "state Online" }, frame.Snapshot().Where(e => e.StartsWith("state")));
            }
        }

        [Fact]
        public void ConnectToUndetectedPortFailsWithMessage()
        {
            using (new SerialLine(3))
            {
                Frame frame = new Frame();
                Connect(frame, Frame.Start(frame), "UDC", 5);
                Assert.Equal("false", (string)Response(frame, "connect", "c").Attribute("result"));
                // The unknown port fails before any state change, so apart from the connect
                // response the single event is the error.
                Assert.Equal(new[] { "error The serial port COM5 was not found on this PC." }, frame.Snapshot().Where(e => !e.StartsWith("connect")));
            }
        }

        [Fact]
        public void ConnectToPortThatWontOpenGoesBackOffline()
        {
            string file = Path.GetTempFileName();
            // The variable maps COM4 to an ordinary temporary file; the expected message shows the
            // port is found but cannot be opened as a serial line, and the state falls back from
            // Connecting to Offline.
            System.Environment.SetEnvironmentVariable("RS232_COM4", file);
            try
            {
                Frame frame = new Frame();
                Connect(frame, Frame.Start(frame), "UDC", 4);
                Assert.Equal("false", (string)Response(frame, "connect", "c").Attribute("result"));
                Assert.Equal(new[] { "state Connecting", "state Offline", "error The serial port COM4 could not be opened." }, frame.Snapshot().Where(e => !e.StartsWith("connect")));
            }
            finally
            {
                // Cleared again so later tests in the process don't see COM4.
                System.Environment.SetEnvironmentVariable("RS232_COM4", null);
                File.Delete(file);
            }
        }

        [Fact]
        public void ConnectWindowCountsRetriesUntilTheAdapterAnswers()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                Form window = ConnectWindow(frame, dtm, line);
                // Probes go on while the window is open; after four silent probes the window shows
                // one retry.
                for (int probe = 2; probe < 4; probe++) Assert.Equal("*!a", line.ReadLine());
                // No event starts with "never", so this is a 300 ms pause that keeps pumping
                // messages and lets the window update its label.
                frame.WaitFor("never", 300);
                Assert.Equal("Retries: 1", window.Controls["lblRetries"].Text);
                line.Write("UC-PROG1\r");
                XElement connected = Response(frame, "connect", "c");
                Assert.Equal("true", (string)connected.Attribute("result"));
                Assert.True(Channel(dtm).TransactionRequest("t1", Request((string)connected.Attribute("commRef"), "READ_MTYPE")));
            }
        }

        [Fact]
        public void ConnectWindowCancelFailsTheConnect()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                Form window = ConnectWindow(frame, Frame.Start(frame), line);
                Assert.Equal("*!a", line.ReadLine());
                // The click runs on the window's own thread through Invoke; cancelling fails the
                // connect and sends QUIT to the adapter.
                window.Invoke(new MethodInvoker(((Button)window.Controls["btCancel"]).PerformClick));
                Assert.Equal("false", (string)Response(frame, "connect", "c").Attribute("result"));
                Assert.Equal("QUIT", line.ReadLine());
            }
        }

        [Fact]
        public void ReleaseWhileConnectingClosesTheConnectWindow()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                Form window = ConnectWindow(frame, dtm, line);
                dtm.ReleaseDtm();
                // Releasing while connecting must dispose the connect window at once, before
                // ReleaseDtm returns.
                Assert.True(window.IsDisposed);
            }
        }

        [Fact]
        public void TransactionSendsCommandLineAndReturnsAnswer()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                string commRef = Connected(frame, dtm, line);
                Assert.True(Channel(dtm).TransactionRequest("t1", Request(commRef, "READ_MTYPE", "X")));
                // The command line is the probe text with "=" and the data appended; the adapter's
                // answer line, without its carriage return, becomes the response value.
                Assert.Equal("*!a=X", line.ReadLine());
                line.Write("UC-PROG1\r");
                XElement response = Response(frame, "transaction", "t1");
                Assert.Equal("CERR_OK", (string)response.Attribute("error"));
                Assert.Equal("UC-PROG1", response.Value);
                // An unknown command and an empty timeout are both refused at once, with false and
                // no line sent.
                Assert.False(Channel(dtm).TransactionRequest("t2", Request(commRef, "NO_SUCH_COMMAND")));
                Assert.False(Channel(dtm).TransactionRequest("t3", Request(commRef, "READ_MTYPE").Replace("timeout=\"1000\"", "timeout=\"\"")));
            }
        }

        [Fact]
        public void MultiLineAnswerTakes129LinesAcrossChunks()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                string commRef = Connected(frame, dtm, line, "UPX");
                string[] lines = Enumerable.Range(0, 129).Select(i => "L" + i).ToArray();
                Channel(dtm).TransactionRequest("t1", Request(commRef, "READ_HRGSET"));
                // For this device type READ_HRGSET goes out as "READHRGSET,64".
                Assert.Equal("READHRGSET,64", line.ReadLine());
                string answer = string.Join("\r", lines) + "\r";
                // The 129-line answer is split into chunks of 1 and 6 characters and the rest,
                // with pauses between them, so the DTM must join lines across reads; the value
                // keeps the inner carriage returns but not the last one.
                line.Write(answer.Substring(0, 1));
                Thread.Sleep(200);
                line.Write(answer.Substring(1, 6));
                Thread.Sleep(200);
                line.Write(answer.Substring(7));
                Assert.Equal(string.Join("\r", lines), Response(frame, "transaction", "t1").Value);
            }
        }

        [Fact]
        public void RequestsQueueAndGoOutInOrder()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                string commRef = Connected(frame, dtm, line, "UPX");
                Assert.True(Channel(dtm).TransactionRequest("t1", Request(commRef, "READ_MTYPE", "")));
                Assert.True(Channel(dtm).TransactionRequest("t2", Request(commRef, "READ_HRAMPST")));
                Assert.Equal("*!A=", line.ReadLine());
                // Nothing is written within 500 ms: the second request waits until the first has
                // its answer.
                Assert.Null(line.ReadLine(500));
                line.Write("first\r");
                Assert.Equal("READHRAMPST,64", line.ReadLine());
                Assert.Equal("first", Response(frame, "transaction", "t1").Value);
            }
        }

        [Fact]
        public void NoAnswerEndsAsTimeoutAndIsLogged()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                string commRef = Connected(frame, dtm, line);
                List<string> log = new List<string>();
                // The first character of each log line is a marker, cut off here so only the text
                // is compared.
                Var(dtm, "VarLogLine").OnValueChanged += obj => log.Add(obj.String.Substring(1));
                Channel(dtm).TransactionRequest("t1", Request(commRef, "READ_MTYPE", null, 300));
                // "UC-" has no carriage return, so the line never completes and the 300 ms timeout
                // ends the transaction, with the partial read logged as "<TIMEOUT>".
                line.Write("UC-");
                Assert.Equal("CERR_DEVICE_TIMEOUT", (string)Response(frame, "transaction", "t1").Attribute("error"));
                Assert.Equal(new[] { "Write: *!a<CR>", "Read : UC-<TIMEOUT>" }, log);
            }
        }

        [Fact]
        public void LongTimeoutShowsCountdownWindowWhoseCancelEndsAsTimeout()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                string commRef = Connected(frame, dtm, line);
                // A 12000 ms timeout makes the DTM show a countdown window while it waits.
                Channel(dtm).TransactionRequest("t1", Request(commRef, "READ_MTYPE", null, 12000));
                Form window = OpenForm("frmCommunicationActive");
                frame.WaitFor("never", 1300);
                Assert.Equal("12 sec", window.Controls["lblRetries"].Text);
                window.Invoke(new MethodInvoker(((Button)window.Controls["btCancel"]).PerformClick));
                // Cancelling the countdown ends the transaction with the same error as a timeout,
                // well before the 12 seconds.
                Assert.Equal("CERR_DEVICE_TIMEOUT", (string)Response(frame, "transaction", "t1", 2000).Attribute("error"));
            }
        }

        [Fact]
        public void DisconnectSendsQuitAndGoesOffline()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                string commRef = Connected(frame, dtm, line);
                Assert.True(Channel(dtm).DisconnectRequest("d1", new XElement("DisconnectRequest", new XAttribute("commRef", commRef)).ToString()));
                Assert.Equal("QUIT", line.ReadLine());
                // Skip(3) passes over the three states of the connect.
                Assert.Equal(new[] { "state Closing", "state Offline" }, frame.Snapshot().Where(e => e.StartsWith("state")).Skip(3));
                Assert.Equal("true", (string)Response(frame, "disconnect", "d1").Attribute("result"));
            }
        }

        [Fact]
        public void LogCountsEveryLineAlsoEqualOnesInARow()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                string commRef = Connected(frame, dtm, line);
                List<string> log = new List<string>();
                Var(dtm, "VarLogLine").OnValueChanged += obj => log.Add(obj.String);
                Channel(dtm).TransactionRequest("t1", Request(commRef, "READ_HRGSET"));
                line.ReadLine();
                // 129 equal lines each give their own log entry, 1 write plus 129 reads = 130; the
                // first read carries the "|" marker and the next one "-", as the write does. With
                // the default device type the command is logged in lower case.
                line.Write(string.Concat(Enumerable.Repeat("SAME\r", 129)));
                Response(frame, "transaction", "t1");
                Assert.Equal(130, log.Count);
                Assert.Equal("-Write: readhrgset,64<CR>", log[0]);
                Assert.Equal(new[] { "|Read : SAME<CR>", "-Read : SAME<CR>" }, log.Skip(1).Take(2));
            }
        }

        [Fact]
        public void OnlineMakesTagAndPortReadOnlyAndSetsCommunication()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                string commRef = Connected(frame, dtm, line);
                // While online, the tag and port are read-only and a GUI write to the tag is
                // refused.
                Assert.True(Var(dtm, "VarTag").ReadOnly && Var(dtm, "VarSerialPort").ReadOnly);
                Assert.False(dtm.BOModule.WriteGUIValue(DATASET.LCC, Var(dtm, "VarTag").Id, "X"));
                Assert.Equal(HANDLING.GUI_DO_SET_COMMUNICATION, Var(dtm, "VarSerialPort").Handling);
                Channel(dtm).DisconnectRequest("d1", new XElement("DisconnectRequest", new XAttribute("commRef", commRef)).ToString());
                // Disconnecting undoes both: the tag is writable again and the port's handling
                // goes back to NOT_DO_ANYTHING.
                Assert.False(Var(dtm, "VarTag").ReadOnly);
                Assert.Equal(HANDLING.NOT_DO_ANYTHING, Var(dtm, "VarSerialPort").Handling);
            }
        }
    }
}
