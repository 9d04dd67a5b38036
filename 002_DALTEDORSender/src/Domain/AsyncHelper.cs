/*
 * Runs an async delegate on the default thread-pool scheduler and blocks until it completes, so
 * its awaits do not resume on the blocked caller's synchronization context.
 */
using System;
using System.Threading.Tasks;

namespace DALTEDOR.Sender.Domain
{
    internal static class AsyncHelper
    {
        static readonly TaskFactory _myTaskFactory = new
            TaskFactory(System.Threading.CancellationToken.None,
                TaskCreationOptions.None,
                TaskContinuationOptions.None,
                TaskScheduler.Default);

        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            // GetAwaiter().GetResult() rethrows the delegate's own exception rather than wrapping
            // it in an AggregateException.
            return AsyncHelper._myTaskFactory.
              StartNew<Task<TResult>>(func).Unwrap<TResult>().GetAwaiter().
              GetResult();
        }

        public static void RunSync(Func<Task> func)
        {
            AsyncHelper._myTaskFactory.
              StartNew<Task>(func).Unwrap().GetAwaiter().
              GetResult();
        }
    }
}
