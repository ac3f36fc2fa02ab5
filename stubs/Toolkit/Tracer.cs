// Stand-in for the toolkit's tracer: exceptions go to standard error, the rest to the debug trace.
using System;
using System.Diagnostics;

namespace CWGenericBase
{
    public class CWTracer
    {
        public void TraceIn() { }

        public void TraceOut() { }

        public void Trace(TRACE_MODULE module, TRACE_LEVEL level, string text)
        {
            Debug.WriteLine(module + ": " + text);
        }

        public void Exception(TRACE_MODULE module, Exception e)
        {
            Console.Error.WriteLine(module + ": " + e);
        }
    }
}
