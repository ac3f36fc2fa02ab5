// An FDT frame's part, and no more: it creates the DTM from its ProgID, hands it the frame's
// callbacks, builds its menu from the DTM's functions, hosts its GUIs, plays one child under the
// channel UC-PROG1, and shows what comes back. Usage: FrameExample.exe [saved file] [1033|1031]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CWBaseDefinitions;
using CWGenericBase;
using CWGuiControls.Container;
using Jigfdt.Fdt100;

namespace UCPROG1DTM.Example
{
    /// <summary>
    /// The form is the DTM's container and also the communication sink handed to ConnectRequest.
    /// Log and UserDialog check InvokeRequired so that callbacks arriving on another thread are run
    /// on the UI thread.
    /// </summary>
    public class FrameForm : Form, IFdtContainer, IFdtCommunicationEvents
    {
        private const string CCHANNEL = "UC-PROG1";
        private readonly TextBox txtLog = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };
        private readonly MenuStrip mnuMain = new MenuStrip();
        /// <summary>
        /// Names that ValidateAddChild accepted. GetChildNodes returns them for every system tag
        /// and channel path.
        /// </summary>
        private readonly List<string> m_Children = new List<string>();
        private readonly string m_SaveFile;
        private readonly CWCommDTM m_Dtm;
        /// <summary>
        /// Stays "" until a connect response with result "true" sets it. Transaction and Disconnect
        /// send whatever it holds, so before a connect they send commRef="".
        /// </summary>
        private string m_CommRef = "";
        /// <summary>
        /// Only NextInvokeId changes it, so each request gets a new id.
        /// </summary>
        private int m_InvokeId;

        [STAThread]
        public static void Main(string[] args)
        {
            // With no arguments this is frame.xml and 1033. A second argument that is not a number
            // makes int.Parse throw before the form exists.
            Application.Run(new FrameForm(args.Length > 0 ? args[0] : "frame.xml", args.Length > 1 ? int.Parse(args[1]) : 1033));
        }

        public FrameForm(string saveFile, int language)
        {
            Text = "FDT frame example";
            Size = new Size(900, 600);
            // The log is added before the menu strip, so the strip docks first and keeps the top
            // while the fill-docked log takes the rest. Swapping the two lets the log run under
            // the menu.
            Controls.Add(txtLog);
            Controls.Add(mnuMain);
            MainMenuStrip = mnuMain;
            m_SaveFile = saveFile;
            // The created object must be a CWCommDTM, otherwise the cast throws and the form is
            // never built.
            m_Dtm = (CWCommDTM)FdtFrame.CreateObject("AlriDor.DtmMain");
            // Happens before SetLanguage and before Load or InitNew.
            m_Dtm.Environment("UC-PROG1 #1", this);
            m_Dtm.SetLanguage(language);
            bool bLoad = File.Exists(saveFile);
            // An existing save file is loaded from its whole text. Otherwise a new data set is
            // made for "UC-PROG1". Either result is logged after the action's name.
            Log((bLoad ? "Load " + saveFile : "InitNew UC-PROG1") + ": " + (bLoad ? m_Dtm.Load(File.ReadAllText(saveFile)) : m_Dtm.InitNew("UC-PROG1")));
            AddMenu("DTM",
                Item("Information", () => Log(m_Dtm.GetInformation())),
                Item("Parameters", () => Log(m_Dtm.GetParameters(""))),
                Item("Documentation", () => Log(m_Dtm.GetDocumentation(100, ""))),
                Item("New tag...", NewTag),
                Item("Save", Save));
            ToolStripMenuItem functions = AddMenu("Functions");
            // The list is rebuilt on every opening, so it follows the DTM's current functions. The
            // call below fills it once at start.
            functions.DropDownOpening += delegate { BuildFunctions(functions); };
            BuildFunctions(functions);
            // Disconnect builds its request inline from the current m_CommRef and does not clear
            // it. OnDisconnectResponse only logs the answer.
            AddMenu("Child",
                Item("Add child", AddChild),
                Item("Connect...", Connect),
                Item("Transaction...", Transaction),
                Item("Disconnect", () => Log("DisconnectRequest: " + m_Dtm.GetChannel(CCHANNEL).DisconnectRequest(NextInvokeId(), new XElement("DisconnectRequest", new XAttribute("commRef", m_CommRef)).ToString()))));
        }

        #region menu
        /// <summary>
        /// Returns the menu so a caller can fill it later, as the Functions menu is.
        /// </summary>
        private ToolStripMenuItem AddMenu(string text, params ToolStripItem[] items)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(text);
            menu.DropDownItems.AddRange(items);
            mnuMain.Items.Add(menu);
            return menu;
        }

        private static ToolStripItem Item(string text, Action click)
        {
            // The click handler ignores sender and event arguments.
            return new ToolStripMenuItem(text, null, delegate { click(); });
        }

        /// <summary>The DTM's functions, asked anew each time: a GUI opens in a window, any other is invoked.</summary>
        private void BuildFunctions(ToolStripMenuItem menu)
        {
            // Clearing first keeps a rebuild from adding the functions twice.
            menu.DropDownItems.Clear();
            // Each child element of the GetFunctions answer becomes one item. The id is cast to
            // int, so an element without a numeric id throws while the menu is built.
            foreach (XElement function in XElement.Parse(m_Dtm.GetFunctions("")).Elements())
            {
                int id = (int)function.Attribute("id");
                string name = (string)function.Attribute("name"), progId = (string)function.Attribute("progId");
                // An element with id 3 and name "" shows as "Function 3".
                string text = name != "" ? name : "Function " + id;
                menu.DropDownItems.Add(Item(text, () =>
                {
                    // id, progId and text are locals of this iteration, so each item keeps its
                    // own. The invoke result is logged at once; the finish arrives later in
                    // OnInvokedFunctionFinished under the same invoke id.
                    if (progId != "") OpenGui(progId, text);
                    else Log("InvokeFunctionRequest " + id + ": " + m_Dtm.InvokeFunctionRequest(NextInvokeId(), id, ""));
                }));
            }
        }

        private void OpenGui(string progId, string text)
        {
            // The GUI object must be a CWFDTGuiControlContainer and is given the DTM before it is
            // hosted.
            CWFDTGuiControlContainer gui = (CWFDTGuiControlContainer)FdtFrame.CreateObject(progId);
            gui.Init(m_Dtm);
            gui.Dock = DockStyle.Fill;
            Form window = new Form { Text = text, Size = new Size(700, 520) };
            window.Controls.Add(gui);
            // Non-modal and owned by the frame, so it stays above it and closes with it. Each
            // click opens a new window.
            window.Show(this);
        }
        #endregion

        #region jobs
        private void NewTag()
        {
            string[] tag = Prompt("New tag", "Tag");
            if (tag == null) return;
            // The root declares both prefixes, and the document carries only the tag attribute on
            // DtmDevice. It is set with an empty path.
            XNamespace x = "urn:frame-example:fdt", fdt = "urn:frame-example:fdt-types";
            XElement doc = new XElement(x + "FDT", new XAttribute(XNamespace.Xmlns + "x", x), new XAttribute(XNamespace.Xmlns + "fdt", fdt),
                new XElement(x + "DtmDevice", new XAttribute(fdt + "tag", tag[0])));
            Log("SetParameters: " + m_Dtm.SetParameters("", doc.ToString()));
        }

        private void Save()
        {
            // Overwrites the file with the DTM's whole saved text, which the constructor loads on
            // the next start.
            File.WriteAllText(m_SaveFile, m_Dtm.Save());
            Log("Saved to " + m_SaveFile);
        }

        private void AddChild()
        {
            // The name follows the count of accepted children: after two, the next is "Child #3".
            // A refused name is not stored, so the same name is tried again.
            string child = "Child #" + (m_Children.Count + 1);
            bool bValid = m_Dtm.GetChannel(CCHANNEL).ValidateAddChild(child);
            if (bValid) m_Children.Add(child);
            Log("ValidateAddChild " + child + ": " + bValid);
        }

        private void Connect()
        {
            string[] type = Prompt("Connect", "Device type of the child (for example UDC)");
            if (type == null) return;
            // The form is passed as sink, and the answer comes back in OnConnectResponse under
            // this invoke id.
            Log("ConnectRequest: " + m_Dtm.GetChannel(CCHANNEL).ConnectRequest(this, NextInvokeId(), new XElement("ConnectRequest", new XAttribute("deviceType", type[0])).ToString()));
        }

        private void Transaction()
        {
            string[] fields = Prompt("Transaction", "Command (READ_MTYPE, READ_HRGSET, READ_HRAMPST)", "Data (empty: none)", "Timeout in ms");
            if (fields == null) return;
            // The timeout text goes in unchecked, and commRef comes from the last successful
            // connect.
            XElement request = new XElement("TransactionRequest", new XAttribute("commRef", m_CommRef), new XAttribute("command", fields[0]), new XAttribute("timeout", fields[2]));
            // Empty data leaves the attribute out rather than sending data="".
            if (fields[1] != "") request.SetAttributeValue("data", fields[1]);
            Log("TransactionRequest: " + m_Dtm.GetChannel(CCHANNEL).TransactionRequest(NextInvokeId(), request.ToString()));
        }

        private string NextInvokeId()
        {
            // Pre-increment makes the first id "invoke1".
            return "invoke" + (++m_InvokeId);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Saves while the DTM is still loaded, then releases it.
            Save();
            m_Dtm.ReleaseDtm();
            base.OnFormClosing(e);
        }
        #endregion

        #region helpers
        private void Log(string text)
        {
            // BeginInvoke does not block the calling thread. A null text shows "(null)", and
            // "OK\r\n" shows as "OK<CR>" followed by a line break.
            if (InvokeRequired) BeginInvoke(new Action<string>(Log), text);
            else txtLog.AppendText(DateTime.Now.ToString("HH:mm:ss ") + (text ?? "(null)").Replace("\r", "<CR>").Replace("\n", Environment.NewLine) + Environment.NewLine);
        }

        /// <summary>Asks for one text a field; null when cancelled.</summary>
        private string[] Prompt(string title, params string[] fields)
        {
            // The height grows 48 pixels per field: three fields give 80 + 144 = 224.
            using (Form dialog = new Form { Text = title, Size = new Size(460, 80 + fields.Length * 48), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                TextBox[] boxes = fields.Select((f, i) => new TextBox { Location = new Point(12, 28 + i * 48), Width = 420 }).ToArray();
                for (int i = 0; i < fields.Length; i++) dialog.Controls.Add(new Label { Text = fields[i], Location = new Point(12, 8 + i * 48), AutoSize = true });
                dialog.Controls.AddRange(boxes);
                // OK closes with DialogResult.OK, and Enter triggers it. With no cancel button,
                // closing the window gives a result other than OK and so returns null.
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(356, 20 + fields.Length * 48) };
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                return dialog.ShowDialog(this) == DialogResult.OK ? boxes.Select(b => b.Text).ToArray() : null;
            }
        }
        #endregion

        #region IFdtContainer, IFdtCommunicationEvents
        public void OnInvokedFunctionFinished(string invokeId, bool result) { Log("Event: function finished " + invokeId + ": " + result); }
        public void OnErrorMessage(string systemTag, string message) { Log("Error message: " + message); }
        public void OnOnlineStateChanged(string systemTag, FDT_STATE state) { Log("Event: online state " + state); }
        public void OnParameterChanged(string systemTag, string parameter) { Log("Event: parameter changed " + parameter); }
        public string[] GetChildNodes(string systemTag, string channelPath) { return m_Children.ToArray(); }

        public bool UserDialog(string systemTag, string question)
        {
            // A synchronous Invoke is used because the caller needs the answer. Yes gives true.
            if (InvokeRequired) return (bool)Invoke(new Func<string, string, bool>(UserDialog), systemTag, question);
            return MessageBox.Show(this, question, systemTag, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public void OnConnectResponse(string invokeId, string response)
        {
            // A response that is not XML throws here. A failed connect keeps the previous commRef.
            XElement xml = XElement.Parse(response);
            if ((string)xml.Attribute("result") == "true") m_CommRef = (string)xml.Attribute("commRef");
            Log("Connect response " + invokeId + ": " + response);
        }

        public void OnTransactionResponse(string invokeId, string response) { Log("Transaction response " + invokeId + ": " + response); }
        public void OnDisconnectResponse(string invokeId, string response) { Log("Disconnect response " + invokeId + ": " + response); }
        #endregion
    }
}
