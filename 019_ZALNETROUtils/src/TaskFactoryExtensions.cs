/*
 * Wraps Begin/End style asynchronous operations into awaitable tasks that can also be cancelled
 * through a CancellationToken. Each call tags its operation with a fresh GUID string, passes it to
 * the begin method, and hands the same string to the cancel method when the token fires. A
 * TaskCompletionSource is completed by whichever happens first, the end callback or the
 * cancellation, and the Try methods turn the later one into a no-op.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// Extended Task factory supporting task cancelation.
    /// </summary>
    public static class TaskFactoryExtensions
    {
        public static async Task FromAsyncWithCancellation<TArg>(this TaskFactory taskFactory, 
            Func<TArg, string, AsyncCallback, object, IAsyncResult> beginMethod, Action<IAsyncResult> endMethod, Action<string> cancelMethod, 
            TArg arg, CancellationToken cancellationToken, object state)
        {
            var operationGuid = Guid.NewGuid().ToString("D");

            var mainTaskCompletionSource = new TaskCompletionSource<object>();

            // The callback runs endMethod. An OperationCanceledException from it yields a
            // cancelled task, and any other exception a faulted one.
            beginMethod(arg, operationGuid, ar =>
            {
                try
                {
                    endMethod(ar);
                    mainTaskCompletionSource.TrySetResult(null);
                }
                catch (OperationCanceledException)
                {
                    mainTaskCompletionSource.TrySetCanceled();
                }
                catch (Exception exc)
                {
                    mainTaskCompletionSource.TrySetException(exc);
                }
            }, null);

            // If the token is already cancelled, Register runs this at once, so cancelMethod may
            // be called right after beginMethod started.
            cancellationToken.Register(() =>
            {
                cancelMethod(operationGuid);
                mainTaskCompletionSource.TrySetCanceled();
            });

            await mainTaskCompletionSource.Task;
        }

        public static async Task<TResult> FromAsyncWithCancellation<TArg, TResult>(this TaskFactory taskFactory,
            Func<TArg, string, AsyncCallback, object, IAsyncResult> beginMethod, Func<IAsyncResult, TResult> endMethod, Action<string> cancelMethod,
            TArg arg, CancellationToken cancellationToken, object state)
        {
            var operationGuid = Guid.NewGuid().ToString("D");

            var mainTaskCompletionSource = new TaskCompletionSource<TResult>();

            beginMethod(arg, operationGuid, ar =>
            {
                try
                {
                    // The return value of endMethod becomes the awaited result.
                    mainTaskCompletionSource.TrySetResult(endMethod(ar));
                }
                catch (OperationCanceledException)
                {
                    mainTaskCompletionSource.TrySetCanceled();
                }
                catch (Exception exc)
                {
                    mainTaskCompletionSource.TrySetException(exc);
                }
            }, null);

            cancellationToken.Register(() =>
            {
                cancelMethod(operationGuid);
                mainTaskCompletionSource.TrySetCanceled();
            });

            return await mainTaskCompletionSource.Task;
        }
    }
}
