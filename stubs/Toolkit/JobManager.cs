// Stand-in for the toolkit's job manager: jobs run in order on one thread of its own that pumps
// window messages, so the windows that jobs open live and update there.
using System;
using System.Threading;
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

        /// <summary>False when the thread can't be started, for example without a display.</summary>
        public bool QueueJob(clsAsyncJob job)
        {
            lock (this)
            {
                if (m_Invoker == null && !Start()) return false;
                m_Invoker.BeginInvoke(new MethodInvoker(job.Run));
            }
            return true;
        }

        public void Stop()
        {
            lock (this)
            {
                m_Invoker?.BeginInvoke(new MethodInvoker(Application.ExitThread));
                m_Invoker = null;
            }
        }

        private bool Start()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    Control invoker = new Control();
                    invoker.CreateControl();
                    m_Invoker = invoker;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Job manager: " + e.Message);
                }
                ready.Set();
                if (m_Invoker != null) Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return m_Invoker != null;
        }
    }
}
