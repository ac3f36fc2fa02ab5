/*
 * Each test starts a DTM through Frame.Start, sometimes with a SerialLine standing in for the
 * adapter, opens one AlriDor control in a real Form through Open, and then works it only through
 * the helpers below. Find locates a named control anywhere under the GUI, Edit types text and
 * fakes leaving the box, Click presses a button, and Var reads or sets the DTM's variables by
 * name. The assertions compare what is shown with what the variables, saved data and logged lines
 * hold. Every test closes its form at the end, through Close or the btClose button.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CWGenericBase;
using CWGuiControls.Container;
using Jigfdt.Fdt100;
using Xunit;

namespace UCPROG1DTM.Tests
{
    /// <summary>The three GUIs, opened as the frame opens them and looked at as a person would.</summary>
    public class GuiTests
    {
        /// <summary>
        /// Creates the control through FdtFrame by its prog id, hands it the DTM with Init, and
        /// shows it docked in a 700 by 520 window.
        /// </summary>
        private static Control Open(CWCommDTM dtm, string progId)
        {
            CWFDTGuiControlContainer gui = (CWFDTGuiControlContainer)FdtFrame.CreateObject(progId);
            gui.Init(dtm);
            gui.Dock = DockStyle.Fill;
            Form window = new Form { Size = new System.Drawing.Size(700, 520) };
            window.Controls.Add(gui);
            window.Show();
            // Runs pending window messages so that the assertions see the control after it has
            // been laid out and shown.
            Application.DoEvents();
            return gui;
        }

        /// <summary>
        /// Searches all descendants, not only direct children. Single throws when the name is
        /// missing or appears twice, so a renamed or duplicated control fails the test instead of
        /// matching the wrong one.
        /// </summary>
        private static T Find<T>(Control gui, string name) where T : Control { return (T)gui.Controls.Find(name, true).Single(); }

        private static string Text(Control gui, string name) { return Find<Control>(gui, name).Text; }

        private static void Edit(Control gui, string name, string text)
        {
            Control box = Find<Control>(gui, name);
            box.Text = text;
            // Setting Text does not raise Leave, so the protected OnLeave is invoked by reflection
            // to run what the control does when a user tabs away after typing.
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
        }

        private static void Click(Control gui, string name) { Find<Button>(gui, name).PerformClick(); }

        private static CWGenericDataType Var(CWCommDTM dtm, string name) { return dtm.BOModule.GetObjectByName(name); }

        [Fact]
        public void ConfigurationShowsHeaderTreeAndDisplays()
        {
            // VarSerialPort is set to 3 before the GUI opens, matching the line on port 3, so the
            // port shown later is 3.
            using (new SerialLine(3))
            {
                CWCommDTM dtm = Frame.Start(new Frame());
                Var(dtm, "VarSerialPort").Value = 3;
                Control gui = Open(dtm, "AlriDor.ConfigurationControl");
                Assert.Equal("UC-PROG1 RS232 programming adapter", Text(gui, "lblDeviceName") + " " + Text(gui, "lblDeviceDescription"));
                Assert.NotNull(Find<PictureBox>(gui, "picDeviceLogo").Image);
                TreeView tree = Find<TreeView>(gui, "trvMenu");
                Assert.Equal(new[] { "Overview", "Configuration", "About" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // On opening, the Overview display is expected to be visible and the Configuration
                // display hidden.
                Assert.True(Find<Control>(gui, "ctrlDisplayDeviceInfo").Visible && !Find<Control>(gui, "ctrlDisplayConfiguration").Visible);
                Assert.Equal("Manufacturer DORDEVEL+QUADALIO GmbH", Text(gui, "lblCVendor") + " " + Text(gui, "txtVendor"));
                Assert.Equal("Part number", Text(gui, "lblCOrderNumber"));
                Assert.False(Find<TextBox>(gui, "txtTag").ReadOnly);
                // Selecting the second tree node is what switches the visible display to
                // Configuration.
                tree.SelectedNode = tree.Nodes[1];
                Assert.True(Find<Control>(gui, "ctrlDisplayConfiguration").Visible);
                ComboBox port = Find<ComboBox>(gui, "cmbSerialPort");
                // With only the line on port 3 made here, the list is expected to offer that
                // single port.
                Assert.Equal(new[] { "3" }, port.Items.Cast<string>());
                Assert.Equal("3", port.SelectedItem);
                Assert.True(Find<TextBox>(gui, "txtSerialSettings").ReadOnly);
                Assert.Equal("Settings 9600,8,N,1", Text(gui, "lblCSerialSettings") + " " + Text(gui, "txtSerialSettings"));
                Assert.Equal("Logic RS232, 9600,8,N,1", Text(gui, "lblCLogic") + " " + Text(gui, "lblLogic"));
                tree.SelectedNode = tree.Nodes[2];
                Assert.Equal("Version 1.1.0.1", Text(gui, "lblCVersion") + " " + Text(gui, "txtVersion"));
                Assert.Contains("2006", Text(gui, "txtBuildDate"));
                gui.FindForm().Close();
            }
        }

        [Fact]
        public void EditsApplyDiscardAndDefault()
        {
            Frame frame = new Frame();
            CWCommDTM dtm = Frame.Start(frame);
            Control gui = Open(dtm, "AlriDor.ConfigurationControl");
            // Apply stays disabled until something has been edited.
            Assert.False(Find<Button>(gui, "btApply").Enabled);
            Edit(gui, "txtTag", "NEW");
            // The edit reaches the variable at once, before Apply is pressed.
            Assert.Equal("NEW", Var(dtm, "VarTag").String);
            Assert.True(Find<Button>(gui, "btApply").Enabled && Find<Button>(gui, "btDiscard").Enabled);
            Click(gui, "btApply");
            Assert.False(Find<Button>(gui, "btApply").Enabled);
            // After Apply, the new tag is part of the DTM's saved data.
            Assert.Contains("value=\"NEW\"", dtm.Save());
            Edit(gui, "txtTag", "OTHER");
            // Discard brings both the variable and the box back to the last applied value, NEW.
            Click(gui, "btDiscard");
            Assert.Equal("NEW", Var(dtm, "VarTag").String);
            Assert.Equal("NEW", Text(gui, "txtTag"));
            Var(dtm, "VarSerialPort").Value = 3;
            // frame.Answer is not yet set, so the question is declined and the tag stays NEW.
            Click(gui, "btDefault");
            Assert.Equal("ask Set the tag and the serial port back to their defaults?", frame.WaitFor("ask", 0));
            Assert.Equal("NEW", Var(dtm, "VarTag").String);
            frame.Answer = true;
            // With the answer now true, Default clears the tag and sets the serial port back to 1.
            Click(gui, "btDefault");
            Assert.Equal("", Text(gui, "txtTag"));
            Assert.Equal(1, Var(dtm, "VarSerialPort").Int);
            Form window = gui.FindForm();
            Click(gui, "btClose");
            Assert.False(window.Visible);
        }

        [Fact]
        public void NoEditsWhileOnline()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                Control gui = Open(dtm, "AlriDor.ConfigurationControl");
                // Brings the DTM online over the line before the edit below is tried.
                ChannelTests.Connected(frame, dtm, line);
                Assert.True(Find<TextBox>(gui, "txtTag").ReadOnly);
                Assert.False(Find<ComboBox>(gui, "cmbSerialPort").Enabled);
                // While online, the edit does not reach the variable, which keeps the empty value
                // of a fresh start.
                Edit(gui, "txtTag", "ONLINE");
                Assert.Equal("", Var(dtm, "VarTag").String);
                gui.FindForm().Close();
            }
        }

        [Fact]
        public void MonitorListsLoggedLinesAndClearKeepsItGoing()
        {
            using (SerialLine line = new SerialLine(3))
            {
                Frame frame = new Frame();
                CWCommDTM dtm = Frame.Start(frame);
                Control gui = Open(dtm, "AlriDor.MonitorControl");
                ListBox log = Find<ListBox>(gui, "lstLog");
                Assert.Equal("Clear", Text(gui, "btMonitorClear"));
                string commRef = ChannelTests.Connected(frame, dtm, line);
                // Waits on a message that is not expected, so the call serves as a 300 ms pause
                // for the log to fill.
                frame.WaitFor("never", 300);
                // Lines the DTM wrote start with "-Write: ", lines it read with "|Read : ", and
                // each carriage return shows as <CR>.
                Assert.Equal(new[] { "-Write: *!a<CR>", "|Read : UC-PROG1<CR>" }, log.Items.Cast<string>());
                Click(gui, "btMonitorClear");
                Assert.Empty(log.Items);
                // Disconnecting after Clear checks that the monitor keeps logging, here the QUIT
                // line sent on disconnect.
                dtm.GetChannel("UC-PROG1").DisconnectRequest("d", "<DisconnectRequest commRef=\"" + commRef + "\"/>");
                frame.WaitFor("never", 300);
                Assert.Equal(new[] { "-Write: QUIT<CR>" }, log.Items.Cast<string>());
                gui.FindForm().Close();
            }
        }

        [Fact]
        public void AboutShowsDeviceVersionDateAndCloseAlone()
        {
            Control gui = Open(Frame.Start(new Frame()), "AlriDor.AboutControl");
            Assert.Equal("UC-PROG1", Text(gui, "lblDeviceName"));
            Assert.Equal("Information", Text(gui, "lblHeadline"));
            Assert.Equal("Device UC-PROG1", Text(gui, "lblCDevice") + " " + Text(gui, "txtDevice"));
            Assert.Equal("1.1.0.1", Text(gui, "txtVersion"));
            Assert.Contains("2006", Text(gui, "txtBuildDate"));
            Assert.True(Find<Control>(gui, "ctrlDisplayAbout").Visible);
            // Of the four frame buttons, only Close is expected to be visible on the About
            // control.
            Assert.Equal(new[] { "Close" }, new[] { "btClose", "btApply", "btDiscard", "btDefault" }.Where(b => Find<Control>(gui, b).Visible).Select(b => Text(gui, b)));
            Form window = gui.FindForm();
            Click(gui, "btClose");
            Assert.False(window.Visible);
        }

        [Fact]
        public void LanguageWithoutOwnLabelsFallsBackToEnglish()
        {
            // Starts the DTM with language 1031, for which the labels and function names below are
            // expected in English.
            CWCommDTM dtm = Frame.Start(new Frame(), 1031);
            Control gui = Open(dtm, "AlriDor.ConfigurationControl");
            Assert.Equal("Manufacturer", Text(gui, "lblCVendor"));
            Assert.Contains("name=\"Log monitor\"", dtm.GetFunctions(""));
            gui.FindForm().Close();
        }
    }
}
