/*
 * Runs delegates on one dedicated worker thread, one at a time. The worker polls every
 * millisecond. Execute publishes a delegate in _func, spins until the worker clears the field, and
 * then rethrows on the caller's thread any exception the delegate threw. Destroy stops the loop
 * and joins the thread.
 */
using System;
using System.Threading;

namespace ZALNETRO.RecoveryLibWrapper
{
    public class SerialThread
    {
        public delegate void Func();

        /// <summary>
        /// _func is also the handoff flag: non-null means work is pending, and the worker sets it
        /// back to null when the run is done.
        /// </summary>
        private volatile Func _func;

        private readonly object _executeLock = new object();

        /// <summary>
        /// The worker writes this before it clears _func, so Execute sees the failure as soon as
        /// its wait ends.
        /// </summary>
        private volatile Exception _exception;
        private Thread _thread;
        private volatile bool _run = true;

        public SerialThread()
        {
            // The thread keeps the default IsBackground value of false, so it keeps the process
            // alive until Destroy stops the loop.
            _thread = new Thread(ThreadLoop);
            _thread.Start();
        }

        public void Destroy()
        {
            _run = false;        
            // Join returns once any running delegate has finished and the loop has seen _run go
            // false.
            _thread.Join();      

            _func = null;        
            _thread = null;   
            _exception = null;   
        }

        /// <summary>
        /// Busy-waits in 1 ms steps until the worker clears _func, then rethrows any exception the
        /// delegate raised. Concurrent callers take turns, one delegate at a time.
        /// </summary>
        public void Execute(Func func)
        {
            lock (_executeLock)
            {
                _func = func;
                while (_func != null)
                    Thread.Sleep(1);  
                if (_exception != null)
                    throw _exception;
            }
        }

        private void ThreadLoop()
        {
            while (_run)
            {
                if (_func != null)
                {
                    // The field is reset before each run, so an earlier failure is not rethrown
                    // for a later call that succeeds.
                    _exception = null;
                    try
                    {
                        _func();
                    }
                    catch (Exception ex)
                    {

                        _exception = ex;
                    }
                    _func = null;
                }

                Thread.Sleep(1);
            }
        }
    }
}
