// Replacement for the RS232 serial library: COM port n is the device named by the environment
// variable RS232_COM<n>, set up with stty and read as a file on a thread of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace RS232
{
    public delegate void ByteFunc(byte[] data);

    public enum LineSpeed { _9600 = 9600 }
    public enum Parity { _NONE }
    public enum ByteSize { _8 = 8 }
    public enum StopBits { _1 = 1 }

    public class clsRS232Config
    {
        public clsRS232Config(int port) { Port = port; }

        public int Port { get; private set; }
        public LineSpeed BaudRate { get; set; }
        public Parity Parity { get; set; }
        public ByteSize DataBits { get; set; }
        public StopBits StopBits { get; set; }

        internal static string DeviceOf(int port)
        {
            return Environment.GetEnvironmentVariable("RS232_COM" + port);
        }
    }

    public class RS232PortDetection
    {
        private readonly List<int> m_Ports = new List<int>();

        /// <summary>The ports whose device exists.</summary>
        public void DetectCOMPorts()
        {
            m_Ports.Clear();
            foreach (DictionaryEntry e in Environment.GetEnvironmentVariables())
            {
                Match m = Regex.Match((string)e.Key, "^RS232_COM([0-9]+)$");
                if (m.Success && File.Exists((string)e.Value)) m_Ports.Add(int.Parse(m.Groups[1].Value));
            }
            m_Ports.Sort();
        }

        public int[] GetExistingCOMPortArray() { return m_Ports.ToArray(); }
    }

    public class clsRS232Port
    {
        private FileStream m_In;
        private FileStream m_Out;
        private Thread m_Reader;
        private volatile bool m_Closed;

        public event ByteFunc RxChar;

        public clsRS232Config Cnfg { get; set; }

        public bool Open()
        {
            string device = clsRS232Config.DeviceOf(Cnfg.Port);
            if (device == null || !File.Exists(device)) return false;
            // Reads return after a tenth of a second without data, so the reader sees Close.
            string settings = string.Format("-F {0} {1} cs{2} -parenb -cstopb raw -echo min 0 time 1", device, (int)Cnfg.BaudRate, (int)Cnfg.DataBits);
            try
            {
                using (Process stty = Process.Start(new ProcessStartInfo("stty", settings) { UseShellExecute = false }))
                {
                    stty.WaitForExit();
                    if (stty.ExitCode != 0) return false;
                }
                m_In = new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                m_Out = new FileStream(device, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            }
            catch (Exception)
            {
                m_In?.Dispose();
                return false;
            }
            m_Closed = false;
            m_Reader = new Thread(Read) { IsBackground = true, Name = "RS232 COM" + Cnfg.Port };
            m_Reader.Start();
            return true;
        }

        public void Close()
        {
            m_Closed = true;
            if (m_Reader != null && m_Reader != Thread.CurrentThread) m_Reader.Join();
            m_In?.Dispose();
            m_Out?.Dispose();
            m_In = m_Out = null;
        }

        public void Flush() { m_Out.Flush(); }

        public void Send(byte[] data)
        {
            m_Out.Write(data, 0, data.Length);
            m_Out.Flush();
        }

        private void Read()
        {
            byte[] buffer = new byte[4096];
            while (!m_Closed)
            {
                int n;
                try { n = m_In.Read(buffer, 0, buffer.Length); }
                catch (IOException) { break; }
                if (n > 0 && !m_Closed)
                {
                    byte[] chunk = new byte[n];
                    Array.Copy(buffer, chunk, n);
                    RxChar?.Invoke(chunk);
                }
            }
        }
    }
}
