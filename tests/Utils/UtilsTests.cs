using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ProtoBuf;
using Xunit;
using ZALNETRO.Utils;
using ZALNETRO.Utils.DefferedEvent;
using ZALNETRO.Utils.Virtualization;

namespace Tests.Utils
{
    public class UtilsTests
    {
        [Fact]
        public void CryptorEngineRoundTrips()
        {
            // All 256 byte values, then 44 more as the cast wraps past 255.
            var bytes = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            var cipher = CryptorEngine.Encrypt(bytes, true);
            // The cipher must differ from plain Base64 of the input, so encryption is more than
            // encoding.
            Assert.NotEqual(Convert.ToBase64String(bytes), cipher);
            Assert.Equal(bytes, CryptorEngine.DecryptToByteArray(cipher, true));

            var text = "Enigma – licence ✓";
            Assert.Equal(text, CryptorEngine.DecryptToString(CryptorEngine.Encrypt(text, true), true));
            // Bytes encrypted from UTF-8 come back as the same non-ASCII text through Decrypt, so
            // Decrypt reads them as UTF-8.
            Assert.Equal(text, CryptorEngine.Decrypt(CryptorEngine.Encrypt(Encoding.UTF8.GetBytes(text), true)));
        }

        [ProtoContract]
        public class Item
        {
            /// <summary>
            /// These field numbers are the wire identity, and renumbering breaks data already
            /// serialized.
            /// </summary>
            [ProtoMember(1)] public long Id { get; set; }
            [ProtoMember(2)] public string Name { get; set; }
        }

        [Fact]
        public void SerializationUtilsRoundTrips()
        {
            var items = new List<Item> { new Item { Id = 1, Name = "a" }, new Item { Id = 42, Name = "ü" } };
            var back = SerializationUtils.Deserialize<Item>(SerializationUtils.Serialize(items));
            Assert.Equal(items.Select(x => (x.Id, x.Name)), back.Select(x => (x.Id, x.Name)));
        }

        class Provider : IItemsProvider<string>
        {
            public readonly List<int> Fetches = new List<int>();
            public int FetchCount() => 25;
            public IList<string> FetchRange(int start, int count, out int overall)
            {
                Fetches.Add(start);
                overall = 25;
                // Math.Min trims the last page. Start 20 with count 10 yields 5 items, since the
                // total is 25.
                return Enumerable.Range(start, Math.Min(count, 25 - start)).Select(i => "item" + i).ToList();
            }
        }

        [Fact]
        public void VirtualizingCollectionFetchesPagesOnDemand()
        {
            var provider = new Provider();
            // Page size 10, so indexes 3 and 7 share the page starting at 0.
            var collection = new VirtualizingCollection<string>(provider, 10, 60000);
            Assert.Equal(25, collection.Count);
            // Count comes from FetchCount alone. No page is read until an index is.
            Assert.Empty(provider.Fetches);

            Assert.Equal("item3", collection[3].Data);
            Assert.Equal("item7", collection[7].Data);
            Assert.Equal(new[] { 0 }, provider.Fetches);

            var last = collection[24];
            Assert.Equal(("item24", 24), (last.Data, last.Index));
            // Index 24 loads only the page at 20, and the page at 10 is never fetched.
            Assert.Equal(new[] { 0, 20 }, provider.Fetches);
        }

        class Args : DeferredEventArgs { }

        [Fact]
        public async Task InvokeAsyncWaitsForDeferralTakenAfterAwait()
        {
            var done = false;
            EventHandler<Args> handler = null;
            handler += async (s, e) =>
            {
                // The deferral is taken after the first await, when this async void handler has
                // already returned to the invoker. InvokeAsync must still wait for it.
                await Task.Delay(50);
                var deferral = e.GetDeferral();
                _ = Task.Delay(100).ContinueWith(_ => { done = true; deferral.Complete(); });
            };

            await handler.InvokeAsync(this, new Args()).TimeoutAfter(5000);
            Assert.True(done);
        }
    }

    static class TaskTimeout
    {
        public static async Task TimeoutAfter(this Task task, int ms)
        {
            // The extra await rethrows the task's own exception rather than returning quietly.
            if (await Task.WhenAny(task, Task.Delay(ms)) != task) throw new TimeoutException();
            await task;
        }
    }
}
