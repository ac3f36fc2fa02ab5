/*
 * A stopwatch starts when the object is built, so TimeElapstMS counts from construction until the
 * first SetStart restarts it at zero.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.General
{
    /// <summary>
    /// Measures the milliseconds since the last SetStart.
    /// </summary>
    [ComVisible(false)]
    public class PerformanceTime
    {
        private Stopwatch m_Watch = Stopwatch.StartNew();

        public void SetStart()
        {
            m_Watch.Restart();
        }

        public long TimeElapstMS
        {
            get { return m_Watch.ElapsedMilliseconds; }
        }
    }
}
