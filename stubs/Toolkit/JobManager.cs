// Stand-in for the toolkit's job manager: jobs run in order on the thread that creates it, through a
// control made there, so that thread must pump window messages (the frame's window thread does), and
// the windows that jobs open live and update there. Under Mono's X11 driver a second window thread
// would share the frame's X connection and could take the events that the frame's thread waits for.
using System;
using System.Windows.Forms;

namespace CodeWrights.JobManager
{
    public delegate bool delAsyncJobExecute(clsAsyncJob job, bool bSynchronous);

    public class clsAsyncJob
    {
        private readonly delAsyncJobExecute m_Execute;

        public clsAsyncJob(int priority, string name, delAsyncJobExecute execute)
        {
            Name = name;
            m_Execute = execute;
        }

        public string Name { get; private set; }

        internal void Run()
        {
            try { m_Execute(this, false); }
            catch (Exception e) { Console.Error.WriteLine(Name + ": " + e); }
        }
    }

    public class clsJobManager
    {
        private Control m_Invoker;

        public clsJobManager()
        {
            try
            {
                m_Invoker = new Control();
                m_Invoker.CreateControl();
            }
            catch (Exception e)
            {
                m_Invoker = null;
                Console.Error.WriteLine("Job manager: " + e.Message);
            }
        }

        /// <summary>False when no control could be made, for example without a display, or after Stop.</summary>
        public bool QueueJob(clsAsyncJob job)
        {
            lock (this)
            {
                if (m_Invoker == null) return false;
                m_Invoker.BeginInvoke(new MethodInvoker(job.Run));
            }
            return true;
        }

        /// <summary>The jobs queued before still run; the control goes after them.</summary>
        public void Stop()
        {
            lock (this)
            {
                Control invoker = m_Invoker;
                m_Invoker = null;
                invoker?.BeginInvoke(new MethodInvoker(invoker.Dispose));
            }
        }
    }
}
