using System;
using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.DTM.General
{
    /// <summary>
    /// Base of the DTM's helper classes: holds the tracer and gives them one dispose pattern.
    /// </summary>
    [ComVisible(false)]
    public class BaseClass : IDisposable
    {
        private CWTracer m_Tracer = null;

        public BaseClass(CWTracer tracer)
        {
            m_Tracer = tracer;
        }

        public CWTracer Tracer
        {
            get { return m_Tracer; }
        }

        public void Dispose()
        {
            if (Dispose(true))
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Releases what the class holds; true when it was released.
        /// </summary>
        protected virtual bool Dispose(bool disposing)
        {
            return true;
        }
    }
}
