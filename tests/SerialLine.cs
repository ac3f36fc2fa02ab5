/*
 * Joins two pseudo-terminals with socat, linked in a fresh temporary directory as COM<n> and
 * dev<n>, and points the DTM at COM<n> through the RS232_COM<n> environment variable. The test
 * reads and writes dev<n> through two streams, one for each direction. ReadLine gathers bytes in
 * m_Pending until a carriage return arrives, so data after a CR waits for the next call. Dispose
 * undoes the setup in reverse: variable, streams, process, directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace UCPROG1DTM.Tests
{
    /// <summary>
    /// A cable for the DTM: socat links DIR/COM&lt;n&gt; (RS232_COM&lt;n&gt;, the DTM's end) to
    /// DIR/dev&lt;n&gt;, where the test plays the adapter.
    /// </summary>
    public sealed class SerialLine : IDisposable
    {
        private readonly Process m_Socat;
        private readonly FileStream m_In, m_Out;
        private readonly string m_Dir;
        private readonly int m_Port;
        /// <summary>
        /// Bytes read from the line but not yet returned by ReadLine.
        /// </summary>
        private string m_Pending = "";

        public SerialLine(int port)
        {
            m_Port = port;
            // A new GUID in the name keeps lines made by different tests from sharing links.
            m_Dir = Path.Combine(Path.GetTempPath(), "ucprog1-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Dir);
            string dev = m_Dir + "/dev" + port, com = m_Dir + "/COM" + port;
            m_Socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + com + " pty,raw,echo=0,link=" + dev) { UseShellExecute = false });
            // Waits up to 100 × 50 ms = 5 s for socat to create both links.
            for (int i = 0; i < 100 && !(File.Exists(dev) && File.Exists(com)); i++) Thread.Sleep(50);
            // With min 0 time 1 a read returns after at most a tenth of a second even when nothing
            // came, so ReadLine can check its deadline.
            Process.Start(new ProcessStartInfo("stty", "-F " + dev + " raw -echo min 0 time 1") { UseShellExecute = false }).WaitForExit();
            // A buffer size of 1 keeps the streams from holding bytes back.
            m_In = new FileStream(dev, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            m_Out = new FileStream(dev, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Environment.SetEnvironmentVariable("RS232_COM" + port, com);
        }

        /// <summary>The next line that the DTM wrote, without its CR; null when none came in time.</summary>
        public string ReadLine(int ms = 3000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            byte[] buffer = new byte[4096];
            // Example: if m_Pending holds "A\rB", no read is done, "A" is returned and "B" stays
            // pending.
            while (!m_Pending.Contains("\r") && DateTime.Now < end)
            {
                int n = m_In.Read(buffer, 0, buffer.Length);
                m_Pending += Encoding.ASCII.GetString(buffer, 0, n);
            }
            int cr = m_Pending.IndexOf('\r');
            // On timeout the partial text stays in m_Pending for the next call.
            if (cr < 0) return null;
            string line = m_Pending.Substring(0, cr);
            m_Pending = m_Pending.Substring(cr + 1);
            return line;
        }

        public void Write(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            m_Out.Write(data, 0, data.Length);
            m_Out.Flush();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RS232_COM" + m_Port, null);
            m_In.Dispose();
            m_Out.Dispose();
            m_Socat.Kill();
            m_Socat.WaitForExit();
            Directory.Delete(m_Dir, true);
        }
    }
}
