using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Services;
using ZALNETRO.WcfClient.Utils;

namespace Tests.Wcf
{
    [ServiceContract]
    public interface IFakeService
    {
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGet(AsyncCallback callback, object state);
        int EndGet(IAsyncResult result);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRun(string request, string operationGuid, AsyncCallback callback, object state);
        int EndRun(IAsyncResult result);
        [OperationContract(IsOneWay = true)]
        void Cancel(string operationGuid);
    }

    // A channel whose End answers through the given function; BeginRun never completes.
    class FakeProxy : IFakeService, ICommunicationObject
    {
        readonly Func<int> _answer;
        public int Begins, Cancels;
        public FakeProxy(Func<int> answer) { _answer = answer; }
        public IAsyncResult BeginGet(AsyncCallback callback, object state)
        {
            // The callback runs before Begin returns, so the call completes on the calling thread.
            Begins++;
            var done = Task.FromResult(0);
            callback(done);
            return done;
        }
        public int EndGet(IAsyncResult result) => _answer();
        /// <summary>
        /// This task never completes, so only cancellation can end a Run call.
        /// </summary>
        public IAsyncResult BeginRun(string request, string operationGuid, AsyncCallback callback, object state) { Begins++; return new TaskCompletionSource<int>().Task; }
        public int EndRun(IAsyncResult result) => _answer();
        public void Cancel(string operationGuid) => Cancels++;
#pragma warning disable 67
        /// <summary>
        /// The interface requires these events, but they are never raised.
        /// </summary>
        public event EventHandler Closed, Closing, Faulted, Opened, Opening;
#pragma warning restore 67
        /// <summary>
        /// State stays Opened whatever End throws.
        /// </summary>
        public CommunicationState State => CommunicationState.Opened;
        public void Abort() { }
        public void Close() { }
        public void Close(TimeSpan timeout) { }
        public IAsyncResult BeginClose(AsyncCallback callback, object state) => null;
        public IAsyncResult BeginClose(TimeSpan timeout, AsyncCallback callback, object state) => null;
        public void EndClose(IAsyncResult result) { }
        public void Open() { }
        public void Open(TimeSpan timeout) { }
        public IAsyncResult BeginOpen(AsyncCallback callback, object state) => null;
        public IAsyncResult BeginOpen(TimeSpan timeout, AsyncCallback callback, object state) => null;
        public void EndOpen(IAsyncResult result) { }
    }

    class FakeFactory : ChannelFactory<IFakeService>
    {
        readonly Queue<FakeProxy> _proxies;
        public FakeFactory(Queue<FakeProxy> proxies) : base(new BasicHttpBinding(), new EndpointAddress("http://localhost/fake")) { _proxies = proxies; }
        /// <summary>
        /// Each channel the client creates takes the next proxy in order. One creation too many
        /// throws InvalidOperationException from the empty queue.
        /// </summary>
        public override IFakeService CreateChannel(EndpointAddress address, Uri via) => _proxies.Dequeue();
    }

    class FakeClient : WcfClientChannel<IFakeService, FakeFactory>
    {
        public FakeClient(params FakeProxy[] proxies) : this(new Queue<FakeProxy>(proxies)) { }
        /// <summary>
        /// The client builds factories through this delegate, so every factory draws from the same
        /// queue.
        /// </summary>
        FakeClient(Queue<FakeProxy> proxies) : base(() => new FakeFactory(proxies)) { }
    }

    public class WcfClientTests
    {
        [Fact]
        public async Task TypedFault_ReachesCallerAtOnce()
        {
            // A typed fault is the service's own answer. It must reach the caller without a retry,
            // so the second proxy stays unused.
            var proxy = new FakeProxy(() => throw new FaultException<NoInternet>(new NoInternet()));
            var client = new FakeClient(proxy, new FakeProxy(() => 1));

            await Assert.ThrowsAsync<FaultException<NoInternet>>(() => client.InvokeAsync<int>(c => c.BeginGet, c => c.EndGet));
            // One Begin and the same channel show that no retry and no channel swap happened.
            Assert.Equal(1, proxy.Begins);
            Assert.Same(proxy, client.Channel);
        }

        [Fact]
        public async Task CommunicationError_IsRetriedOnANewChannel()
        {
            // A CommunicationException makes the client retry on a new channel. The second proxy
            // answers 42, and the broken one saw only one Begin.
            var broken = new FakeProxy(() => throw new CommunicationException("down"));
            var client = new FakeClient(broken, new FakeProxy(() => 42));

            Assert.Equal(42, await client.InvokeAsync<int>(c => c.BeginGet, c => c.EndGet));
            Assert.Equal(1, broken.Begins);
        }

        [Fact]
        public async Task CancelledCall_IsCancelledOnceAndNotRepeated()
        {
            var proxy = new FakeProxy(() => 1);
            var client = new FakeClient(proxy);

            // The token is already cancelled. The call still begins once and sends one Cancel. The
            // cancellation is not retried, since Begins stays at 1.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
                client.InvokeAsync<string, int>(c => c.BeginRun, c => c.EndRun, c => c.Cancel, "request", new CancellationToken(true)));
            Assert.Equal(1, proxy.Begins);
            Assert.Equal(1, proxy.Cancels);
        }

        [Fact]
        public void LastConnectedDevice_IsForgottenOnlyWhenThatDeviceDisconnects()
        {
            var callback = new ClientCallback();
            var device = new Device { DeviceUniqueIdentifier = "a" };
            callback.NotifyDeviceConnected(device);

            // Disconnects match by DeviceUniqueIdentifier. "b" leaves device "a" remembered, and a
            // different object with "a" clears it.
            callback.NotifyDeviceDisconnected(new Device { DeviceUniqueIdentifier = "b" });
            Assert.Same(device, callback.GetLastConnecteDevice());
            callback.NotifyDeviceDisconnected(new Device { DeviceUniqueIdentifier = "a" });
            Assert.Null(callback.GetLastConnecteDevice());
        }
    }
}
