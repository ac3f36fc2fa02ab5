/*
 * Calls the jobs a frame uses on the DTM directly and checks what comes back: startup with
 * detected ports, device information, parameters, functions, help, documentation, setting, saving
 * and loading parameters, COM registration and release. Most results are XML strings, parsed here
 * and compared attribute by attribute. Help and registration tests change the process's
 * environment, or the registry, and put it back in finally blocks or by unregistering.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using CWBaseDefinitions;
using CWGenericBase;
using Microsoft.Win32;
using Xunit;

namespace UCPROG1DTM.Tests
{
    /// <summary>The jobs that a frame calls on the DTM itself.</summary>
    public class FrameJobsTests
    {
        /// <summary>
        /// Namespace declarations for the documents passed to SetParameters; the prefixes x and fdt
        /// used there are bound here.
        /// </summary>
        private const string CNS = "xmlns:x=\"urn:test:fdt\" xmlns:fdt=\"urn:test:fdt-types\"";

        private static CWGenericDataType Var(CWBaseDTM dtm, string name) { return dtm.BOModule.GetObjectByName(name); }

        [Fact]
        public void StartBuildsDataSetWithDetectedPortsAndChannel()
        {
            using (new SerialLine(3))
            {
                CWCommDTM dtm = Frame.Start(new Frame());
                // Only the port the SerialLine provides is detected, so it is the single valid
                // choice.
                Assert.Equal(new[] { 3 }, Var(dtm, "VarSerialPort").ValidEnums);
                Assert.Equal("UC-PROG1", Var(dtm, "VarDeviceName").String);
                Assert.NotNull(dtm.GetChannel("UC-PROG1"));
            }
        }

        [Fact]
        public void InitNewRefusesDeviceTypeWithoutDescription()
        {
            CWCommDTM dtm = (CWCommDTM)Jigfdt.Fdt100.FdtFrame.CreateObject("AlriDor.DtmMain");
            // Without a description for the device type InitNew fails, here even without an
            // environment set.
            Assert.False(dtm.InitNew("UC-PROG2"));
        }

        [Fact]
        public void InformationListsOneDeviceTypePerDescription()
        {
            CWCommDTM dtm = Frame.Start(new Frame());
            // Single also asserts that exactly one device type is listed.
            XElement type = XElement.Parse(dtm.GetInformation()).Elements("DtmDeviceType").Single();
            Assert.Equal("UC-PROG1", (string)type.Attribute("name"));
            Assert.Equal("DORDEVEL+QUADALIO GmbH", (string)type.Attribute("vendor"));
            Assert.Equal("1.1.0", (string)type.Attribute("version"));
            Assert.Equal("2006-12-06", (string)type.Attribute("date"));
            Assert.EndsWith("UCPROG1DTM.ico", (string)type.Attribute("icon"));
            Assert.Equal("A12EA18C-3799-40B6-80F9-36A9E4CE51C3", (string)type.Element("BusCategory").Attribute("id"));
            Assert.Equal("SERIAL", (string)type.Element("BusCategory").Attribute("type"));
            Assert.Equal(new[] { "en-US", "de-DE" }, type.Elements("Language").Select(l => (string)l.Attribute("id")));
        }

        [Fact]
        public void ParametersCarryWhatCalculateParametersPutsIn()
        {
            XElement p = XElement.Parse(Frame.Start(new Frame()).GetParameters(""));
            Assert.Equal("UC-PROG1", (string)p.Attribute("name"));
            Assert.Equal("1.1.0.1", (string)p.Attribute("version"));
            Assert.Equal("RS232 programming adapter", (string)p.Attribute("description"));
            Assert.Equal("", (string)p.Attribute("tag"));
            Assert.Equal(2, p.Elements("Language").Count());
            Assert.Equal("UC-PROG1", (string)p.Element("BusCategory").Attribute("name"));
        }

        [Fact]
        public void FunctionsNameTheGuisAndHelp()
        {
            XElement f = XElement.Parse(Frame.Start(new Frame()).GetFunctions(""));
            Assert.Equal("AlriDor.ConfigurationControl", (string)f.Element("StandardFunction").Attribute("progId"));
            // Help has no GUI, so its prog id is empty.
            Assert.Equal(new[] { "200 Log monitor AlriDor.MonitorControl", "190 Help... ", "300 About AlriDor.AboutControl" },
                f.Elements("UserFunction").Select(u => u.Attribute("id").Value + " " + u.Attribute("name").Value + " " + u.Attribute("progId").Value));
        }

        [Fact]
        public void HelpOpensTheLanguagesFileOrElseTheDefault()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ucprog1-open-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A fake xdg-open ahead of the real one on PATH appends each path it is given to the
            // file "opened", so the test sees what help tries to open.
            File.WriteAllText(dir + "/xdg-open", "#!/bin/sh\necho \"$1\" >> " + dir + "/opened\n");
            System.Diagnostics.Process.Start("chmod", "+x " + dir + "/xdg-open").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                foreach (int language in new[] { 1033, 1031 })
                {
                    Frame frame = new Frame();
                    // Help is asked once in language 1033 and once in 1031; each must finish with
                    // True.
                    Assert.True(Frame.Start(frame, language).InvokeFunctionRequest("help" + language, 190, ""));
                    Assert.Equal("finished help" + language + " True", frame.WaitFor("finished"));
                }
                // Opening runs apart from the job, so this waits up to 50 × 100 ms for two
                // recorded lines.
                for (int i = 0; i < 50 && (!File.Exists(dir + "/opened") || File.ReadAllLines(dir + "/opened").Length < 2); i++) Thread.Sleep(100);
                // Both languages open the file named for 1033 (409 in hex): with no file of its
                // own, 1031 falls back to the default.
                Assert.Equal(new[] { "UCPROG1_409.html", "UCPROG1_409.html" }, File.ReadAllLines(dir + "/opened").Select(Path.GetFileName));
            }
            finally
            {
                // Restores PATH and removes the script so later tests use the real opener.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void UnknownFunctionIsRefusedWithoutEvent()
        {
            Frame frame = new Frame();
            Assert.False(Frame.Start(frame).InvokeFunctionRequest("x", 999, ""));
            // Refusal comes back as false alone; no event is recorded.
            Assert.Empty(frame.Snapshot());
        }

        [Fact]
        public void DocumentationPrintsConfigurationTreeOnly()
        {
            CWCommDTM dtm = Frame.Start(new Frame());
            Var(dtm, "VarTag").Value = "TAG-7";
            XElement doc = XElement.Parse(dtm.GetDocumentation(100, ""));
            Assert.Equal(new[] { "Manufacturer=DORDEVEL+QUADALIO GmbH", "Type=UC-PROG1", "Function=RS232 programming adapter", "Part number=", "Tag=TAG-7", "Port=1", "Settings=9600,8,N,1" },
                doc.Descendants("Variable").Select(v => v.Attribute("label").Value + "=" + v.Attribute("value").Value));
            Assert.Equal(new[] { "Configuration", "Overview", "Device information", "Configuration", "User specific information", "RS232 communication" },
                doc.Descendants("Menu").Select(m => (string)m.Attribute("label")));
            // Only documentation type 100 is produced; 200 gives null.
            Assert.Null(dtm.GetDocumentation(200, ""));
        }

        [Fact]
        public void NewTagFromFrameDocumentIsChangedAndReported()
        {
            Frame frame = new Frame();
            CWCommDTM dtm = Frame.Start(frame);
            Assert.True(dtm.SetParameters("", "<x:FDT " + CNS + "><x:DtmDevice fdt:tag=\"TT-1\"/></x:FDT>"));
            Assert.Equal(OBJECT_STATUS.CHANGED, Var(dtm, "VarTag").Status);
            // Setting the tag from the frame's document marks the variable changed and reports it
            // to the frame once.
            Assert.Equal(new[] { "changed VarTag" }, frame.Snapshot());
            Assert.Equal("TT-1", (string)XElement.Parse(dtm.GetParameters("")).Attribute("tag"));
            // A device element without a tag leaves the tag as it was.
            Assert.True(dtm.SetParameters("", "<x:FDT " + CNS + "><x:DtmDevice/></x:FDT>"));
            Assert.Equal("TT-1", Var(dtm, "VarTag").String);
        }

        [Fact]
        public void SaveAndLoadKeepTagAndPort()
        {
            CWCommDTM dtm = Frame.Start(new Frame());
            Var(dtm, "VarTag").Value = "SAVED";
            Var(dtm, "VarSerialPort").Value = 4;
            // The saved string goes through Start's Load path instead of InitNew.
            CWCommDTM loaded = Frame.Start(new Frame(), 1033, dtm.Save());
            Assert.Equal("SAVED", Var(loaded, "VarTag").String);
            Assert.Equal(4, Var(loaded, "VarSerialPort").Int);
        }

        [Fact]
        public void RegistrationMarksAndUnmarksClasses()
        {
            Type dtm = Jigfdt.Fdt100.FdtFrame.CreateObject("AlriDor.DtmMain").GetType();
            // Key.Substring(18) drops "HKEY_CURRENT_USER\", 17 letters plus the backslash, to open
            // the key under Registry.CurrentUser.
            string key = "HKEY_CURRENT_USER\\Software\\UCPROG1Tests\\CLSID\\{" + dtm.GUID + "}";
            Regasm(dtm, typeof(ComRegisterFunctionAttribute), key);
            Assert.Equal("0847C0CB-2308-4CEA-8CDC-CF7C6ABF88F3", Registry.CurrentUser.OpenSubKey(key.Substring(18)).GetValue("FdtDtm"));
            Regasm(dtm, typeof(ComUnregisterFunctionAttribute), key);
            Assert.Null(Registry.CurrentUser.OpenSubKey(key.Substring(18)).GetValue("FdtDtm"));
            foreach (string progId in new[] { "AlriDor.ConfigurationControl", "AlriDor.MonitorControl", "AlriDor.AboutControl" })
            {
                // Turns a prog id into its class name, e.g. "AlriDor.ConfigurationControl" becomes
                // "ctrlConfigurationControl" and then "ctrlConfiguration".
                Type gui = Type.GetType("SELBERO.DTM.UI.Container." + progId.Replace("AlriDor.", "ctrl").Replace("Control", "") + ", UCPROG1DTM");
                string guiKey = "CLSID\\" + gui.GUID.ToString("B").ToUpper();
                // GUI registration functions receive the Type itself, while the DTM's received the
                // key string.
                Regasm(gui, typeof(ComRegisterFunctionAttribute), gui);
                Assert.Equal(gui.FullName, Registry.ClassesRoot.OpenSubKey(guiKey).GetValue("FdtGui"));
                Regasm(gui, typeof(ComUnregisterFunctionAttribute), gui);
                Assert.Null(Registry.ClassesRoot.OpenSubKey(guiKey).GetValue("FdtGui"));
            }
        }

        /// <summary>Calls a class's (un)registration function as regasm does.</summary>
        private static void Regasm(Type t, Type attribute, object argument)
        {
            // Single demands exactly one static method marked with the attribute; it is called
            // with no instance and the one argument.
            t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(m => m.IsDefined(attribute, false)).Invoke(null, new[] { argument });
        }

        [Fact]
        public void ReleaseReleasesCommunicationAndDataSet()
        {
            using (new SerialLine(3))
            {
                CWCommDTM dtm = Frame.Start(new Frame());
                Assert.True(dtm.ReleaseDtm());
                // After release the communication refuses to connect and the data set no longer
                // has the tag.
                Assert.False(dtm.CommModule.ConnectRequest());
                Assert.Null(Var(dtm, "VarTag"));
            }
        }
    }
}
