// Stand-in for the outside company library's worker-thread base class
// (RenleTro.Threading.ThreadManager): not the vendor's code. It runs ThreadMain on a background
// thread, sets ShutdownEvent when asked to stop, and can be started again after it stopped.
using System;
using System.Threading;

namespace RenleTro.Threading
{
    public abstract class ThreadManager
    {
        private readonly object _lock = new object();
        private readonly ManualResetEvent _shutdownEvent = new ManualResetEvent(false);
        private Thread _thread;

        /// <summary>The worker thread's name.</summary>
        public abstract string Name { get; }

        /// <summary>The worker thread's body; it returns when ShutdownEvent is set.</summary>
        protected abstract void ThreadMain();

        /// <summary>Set when shutdown has been requested.</summary>
        protected WaitHandle ShutdownEvent { get { return _shutdownEvent; } }

        /// <summary>True while the worker thread is alive.</summary>
        public bool IsRunning
        {
            get { lock (_lock) { return _thread != null && _thread.IsAlive; } }
        }

        /// <summary>Starts the worker thread; does nothing while it already runs.</summary>
        public void Start()
        {
            lock (_lock)
            {
                if (_thread != null && _thread.IsAlive) return;
                _shutdownEvent.Reset();
                _thread = new Thread(Run);
                _thread.IsBackground = true;
                _thread.Name = Name;
                _thread.Start();
            }
        }

        /// <summary>Asks the worker thread to stop and returns at once.</summary>
        public void Shutdown()
        {
            _shutdownEvent.Set();
        }

        /// <summary>Asks the worker thread to stop and waits up to timeoutMs (-1 = forever); true when it stopped.</summary>
        public bool ShutdownWithWait(int timeoutMs)
        {
            Thread t;
            lock (_lock) { t = _thread; }
            _shutdownEvent.Set();
            if (t == null || t == Thread.CurrentThread) return true;
            return t.Join(timeoutMs < 0 ? Timeout.Infinite : timeoutMs);
        }

        private void Run()
        {
            try
            {
                ThreadMain();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                RenleTro.Logger.AppLogger.LogMsgUncond(RenleTro.Logger.LogLevel.System, "Thread {0} ended with an error: {1}", Name, ex);
            }
        }
    }
}
