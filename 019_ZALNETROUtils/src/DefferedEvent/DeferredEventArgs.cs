using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZALNETRO.Utils.DefferedEvent
{
    /// <summary>
    /// Event arguments whose handlers can hold the raiser (InvokeAsync) until they are done with them.
    /// </summary>
    public class DeferredEventArgs : EventArgs
    {
        internal PendingWork Pending { get; set; }

        /// <summary>
        /// Holds InvokeAsync until Complete is called; may be taken after an await in an async handler.
        /// Outside InvokeAsync it holds nothing.
        /// </summary>
        public Deferral GetDeferral()
        {
            var pending = Pending;
            pending?.Add();
            return new Deferral(pending);
        }
    }

    public sealed class Deferral
    {
        private PendingWork _pending;

        internal Deferral(PendingWork pending)
        {
            _pending = pending;
        }

        /// <summary>Releases the raiser; a second call does nothing.</summary>
        public void Complete() => Interlocked.Exchange(ref _pending, null)?.Release();
    }

    /// <summary>
    /// Counts the work one InvokeAsync waits for: deferrals and async void handlers still running.
    /// </summary>
    internal sealed class PendingWork
    {
        private int _count = 1;
        private readonly TaskCompletionSource<bool> _done = new TaskCompletionSource<bool>();

        public Task Task => _done.Task;

        public void Add() => Interlocked.Increment(ref _count);

        public void Release()
        {
            if (Interlocked.Decrement(ref _count) == 0) _done.TrySetResult(true);
        }
    }

    /// <summary>
    /// Current while the handlers are called: an async void handler reports its start and end to the
    /// current context, which keeps InvokeAsync waiting until the handler has finished, so a deferral
    /// taken after an await still counts. Continuations go on to the caller's context or the thread pool.
    /// </summary>
    internal sealed class PendingWorkSynchronizationContext : SynchronizationContext
    {
        private readonly PendingWork _pending;
        private readonly SynchronizationContext _inner;

        public PendingWorkSynchronizationContext(PendingWork pending, SynchronizationContext inner)
        {
            _pending = pending;
            _inner = inner;
        }

        public override void OperationStarted() => _pending.Add();

        public override void OperationCompleted() => _pending.Release();

        public override void Post(SendOrPostCallback d, object state)
        {
            if (_inner != null) _inner.Post(d, state);
            else ThreadPool.QueueUserWorkItem(s => d(s), state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_inner != null) _inner.Send(d, state);
            else d(state);
        }

        public override SynchronizationContext CreateCopy() => this;
    }

    public static class DeferredEventExtensions
    {
        /// <summary>
        /// Calls every handler and completes once all of them have finished (async void ones included)
        /// and every deferral taken on args has been completed.
        /// </summary>
        public static Task InvokeAsync<T>(this EventHandler<T> handler, object sender, T args) where T : DeferredEventArgs
        {
            if (handler == null) return Task.FromResult(true);
            var pending = new PendingWork();
            args.Pending = pending;
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new PendingWorkSynchronizationContext(pending, previous));
            try
            {
                handler(sender, args);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            pending.Release();
            return pending.Task;
        }
    }
}
