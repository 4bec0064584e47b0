using System;
using System.Threading.Tasks;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// Blocks on a task started on the thread pool, so a UI thread's context can't deadlock it.
    /// Exceptions come out unwrapped.
    /// </summary>
    public static class TaskHelper
    {
        public static void RunTaskSynchronously(Func<Task> task) => Task.Run(task).GetAwaiter().GetResult();

        public static T RunTaskSynchronously<T>(Func<Task<T>> task) => Task.Run(task).GetAwaiter().GetResult();
    }
}
