using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using ZALNETRO.Utils;

namespace ZALNETRO.WcfClient.Utils {
    /// <summary>
    /// Wraps one WCF channel proxy and its factory, retrying calls made through the Begin/End pair
    /// of the proxy. The factory is built once, in the constructor. Replacement channels come from
    /// that same factory instance.
    /// </summary>
    internal class WcfClientChannel<TChannel, TChannelFactory> where TChannelFactory : ChannelFactory<TChannel> {
        TChannelFactory _factory;
        readonly Func<TChannelFactory> _channelFactoryFactory;
        const int RetryCount = 10;
        public TChannel Channel { get; private set; }

        /// <summary>
        /// Builds the factory and the first channel right away, so any failure in the supplied
        /// delegate or in CreateChannel surfaces from the constructor.
        /// </summary>
        protected WcfClientChannel(Func<TChannelFactory> channelFactoryFactory) {
            _channelFactoryFactory = channelFactoryFactory;
            CreateChannels();
        }


        void CreateChannels() {
            try {
                _factory = _channelFactoryFactory();
                Channel = _factory.CreateChannel();
                ((ICommunicationObject) Channel).Faulted += ChannelFaulted;
            }
            catch (Exception) {
                // A bare throw keeps the original stack trace of the factory or channel failure.
                throw;
            }
        }

        /// <summary>
        /// Only the channel made in CreateChannels has this handler attached. Channels created
        /// later in the retry loops are not subscribed.
        /// </summary>
        void ChannelFaulted(object sender, EventArgs e) {
            ((ICommunicationObject) sender).Abort();
            // The sender is aborted first, and Channel is swapped only when the sender is the
            // proxy itself.
            if (sender is TChannel)
                Channel = _factory.CreateChannel();
        }

        /// <summary>
        /// Each InvokeAsync overload makes at most RetryCount attempts. A CommunicationException
        /// waits one second and then takes a new channel before the next attempt. With ten
        /// communication failures the caller waits about ten seconds, because the delay also runs
        /// after the last attempt. A FaultException (the service's typed answer) and a cancelled
        /// call reach the caller at once.
        /// </summary>
        public async Task InvokeAsync(
            Func<TChannel, Func<AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Action<IAsyncResult>> endMethodGetter) {
            Exception lastException = null;
            // RetryCount is above zero, so the loop runs at least once and lastException is set
            // whenever the loop ends without a return.
            for (var i = 0; i < RetryCount; i++) {
                try {
                    // The Begin and End delegates are fetched from Channel on every attempt, so a
                    // retry uses whatever channel is current at that moment.
                    await Task.Factory.FromAsync(beginMethodGetter(Channel), endMethodGetter(Channel), null);
                    return;
                }
                catch (Exception ex) {
                    if (ex is FaultException)
                        throw;
                    lastException = ex;
                    // Any other exception is retried at once here, with no delay and on the same
                    // channel.
                    if (ex is CommunicationException) {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        // The previous channel is not closed or aborted at this point. It is only
                        // replaced in Channel.
                        Channel = _factory.CreateChannel();
                    }
                }
            }
            // Throwing the stored exception object restarts its stack trace at this line.
            if (lastException != null)
                throw lastException;
        }

        public async Task InvokeAsync<TParam1>(
            Func<TChannel, Func<TParam1, AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Action<IAsyncResult>> endMethodGetter, TParam1 param1) {
            Exception lastException = null;
            for (var i = 0; i < RetryCount; i++) {
                try {
                    await Task.Factory.FromAsync(beginMethodGetter(Channel), endMethodGetter(Channel), param1, null);
                    return;
                }
                catch (Exception ex) {
                    if (ex is FaultException)
                        throw;
                    lastException = ex;
                    if (ex is CommunicationException) {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        Channel = _factory.CreateChannel();
                    }
                }
            }

            if (lastException != null)
                throw lastException;
        }

        public async Task InvokeAsync<TParam1>(
            Func<TChannel, Func<TParam1, string, AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Action<IAsyncResult>> endMethodGetter,
            Func<TChannel, Action<string>> cancelMethodGetter,
            TParam1 param1,
            CancellationToken cancellationToken) {
            Exception lastException = null;
            for (var i = 0; i < RetryCount; i++) {
                try {
                    // The token goes both to the call and to the delay, so cancellation can end
                    // the operation in flight or the wait between attempts.
                    await Task.Factory.FromAsyncWithCancellation(
                        beginMethodGetter(Channel),
                        endMethodGetter(Channel),
                        cancelMethodGetter(Channel),
                        param1,
                        cancellationToken,
                        null);
                    return;
                }
                catch (Exception ex) {
                    if (ex is FaultException || ex is OperationCanceledException)
                        throw;
                    lastException = ex;
                    if (ex is CommunicationException) {
                        // If the token is cancelled, this delay throws and ends the loop at once.
                        // That exception is thrown from inside the catch block, so it is not
                        // stored in lastException.
                        await Task.Delay(TimeSpan.FromSeconds(1), cancellationToken);
                        Channel = _factory.CreateChannel();
                    }
                }
            }
            if (lastException != null)
                throw lastException;
        }

        public async Task InvokeAsync<TParam1, TParam2>(
            Func<TChannel, Func<TParam1, TParam2, AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Action<IAsyncResult>> endMethodGetter,
            TParam1 param1,
            TParam2 param2) {
            Exception lastException = null;
            for (var i = 0; i < RetryCount; i++) {
                try {
                    await Task.Factory.FromAsync(beginMethodGetter(Channel), endMethodGetter(Channel), param1, param2,
                        null);
                    return;
                }
                catch (Exception ex) {
                    if (ex is FaultException)
                        throw;
                    lastException = ex;
                    // In this overload and the three-parameter ones, a failure that is not a
                    // CommunicationException propagates immediately with its original stack, and
                    // no further attempts are made.
                    if (ex is CommunicationException) {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        Channel = _factory.CreateChannel();
                    }
                    else
                        throw;
                }
            }
            if (lastException != null)
                throw lastException;
        }


        public async Task InvokeAsync<TParam1, TParam2, TParam3>(
            Func<TChannel, Func<TParam1, TParam2, TParam3, AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Action<IAsyncResult>> endMethodGetter,
            TParam1 param1,
            TParam2 param2,
            TParam3 param3) {
            Exception lastException = null;
            for (var i = 0; i < RetryCount; i++) {
                try {
                    await Task.Factory.FromAsync(beginMethodGetter(Channel), endMethodGetter(Channel), param1, param2,
                        param3,
                        null);
                    return;
                }
                catch (Exception ex) {
                    if (ex is FaultException)
                        throw;
                    lastException = ex;
                    if (ex is CommunicationException) {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        Channel = _factory.CreateChannel();
                    }
                    else throw;
                }
            }
            if (lastException != null)
                throw lastException;
        }

        /// <summary>
        /// In the result-returning overloads the final throw is unconditional, since the only way
        /// out of the loop without returning is ten failed attempts.
        /// </summary>
        public async Task<TResult> InvokeAsync<TResult>(
            Func<TChannel, Func<AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Func<IAsyncResult, TResult>> endMethodGetter) {
            Exception lastException = null;
            for (var i = 0; i < RetryCount; i++) {
                try {
                    var result =
                        await Task.Factory.FromAsync(beginMethodGetter(Channel), endMethodGetter(Channel), null);
                    return result;
                }
                catch (Exception ex) {
                    if (ex is FaultException)
                        throw;
                    lastException = ex;
                    if (ex is CommunicationException) {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        Channel = _factory.CreateChannel();
                    }
                }
            }
            // The stored exception is from the last attempt. Earlier failures are discarded.
            throw lastException;
        }



        public async Task<TResult> InvokeAsync<TParam1, TResult>(
            Func<TChannel, Func<TParam1, AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Func<IAsyncResult, TResult>> endMethodGetter,
            TParam1 param1) {
            Exception lastException = null;
            for (var i = 0; i < RetryCount; i++) {
                try {
                    var result = await Task.Factory.FromAsync(beginMethodGetter(Channel), endMethodGetter(Channel),
                        param1, null);
                    return result;
                }
                catch (Exception ex) {
                    if (ex is FaultException)
                        throw;
                    lastException = ex;
                    if (ex is CommunicationException) {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        Channel = _factory.CreateChannel();
                    }
                }
            }
            throw lastException;
        }

        public async Task<TResult> InvokeAsync<TParam1, TResult>(
            Func<TChannel, Func<TParam1, string, AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Func<IAsyncResult, TResult>> endMethodGetter,
            Func<TChannel, Action<string>> cancelMethodGetter,
            TParam1 param1,
            CancellationToken cancellationToken) {
            Exception lastException = null;
            for (var i = 0; i < RetryCount; i++) {
                try {
                    var result = await Task.Factory.FromAsyncWithCancellation(beginMethodGetter(Channel),
                        endMethodGetter(Channel),
                        cancelMethodGetter(Channel),
                        param1,
                        cancellationToken,
                        null);
                    return result;
                }
                catch (Exception ex) {
                    if (ex is FaultException || ex is OperationCanceledException)
                        throw;
                    lastException = ex;
                    if (ex is CommunicationException) {
                        // The delay observes cancellation, so a cancelled token raises out of the
                        // catch block instead of starting another attempt.
                        await Task.Delay(TimeSpan.FromSeconds(1), cancellationToken);
                        Channel = _factory.CreateChannel();
                    }
                }
            }
            throw lastException;
        }

        public async Task<TResult> InvokeAsync<TParam1, TParam2, TResult>(
            Func<TChannel, Func<TParam1, TParam2, AsyncCallback, object, IAsyncResult>> beginMethodGetter,
            Func<TChannel, Func<IAsyncResult, TResult>> endMethodGetter,
            TParam1 param1,
            TParam2 param2) {
            Exception lastException = null;
            for (var i = 0; i < RetryCount; i++) {
                try {
                    var result = await Task.Factory.FromAsync(beginMethodGetter(Channel), endMethodGetter(Channel),
                        param1,
                        param2, null);
                    return result;
                }
                catch (Exception ex) {
                    if (ex is FaultException)
                        throw;
                    lastException = ex;
                    if (ex is CommunicationException) {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        Channel = _factory.CreateChannel();
                    }
                    else
                        throw;
                }
            }
            throw lastException;
        }
    }
}
