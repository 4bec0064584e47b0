using System.Linq;
using ED.Shared.Data;
using Xunit;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;

namespace Tests.ScanResults
{
    /// <summary>How the recovery tool's results take the items a scan sends.</summary>
    public class ScanResultsTests
    {
        static Message Message(long id, long conversation, string name = null) => new Message { Id = id, ConversationId = conversation, Name = name };

        [Fact]
        public void MessagesOfSeveralBatchesGoUnderOneConversationEach()
        {
            // Messages are listed under their conversation, so the list holds Conversation items
            // built from each message's ConversationId.
            var list = new TestList(typeof(Conversation), "Messages");
            ScanResultsViewModel.AddItems(list, new BasicData[] { Message(1, 7, "Ann"), Message(2, 8, "Bob") }, null);
            // Message 3 joins conversation 7 from the first batch instead of starting a second
            // entry.
            ScanResultsViewModel.AddItems(list, new BasicData[] { Message(3, 7) }, null);

            Assert.Equal(new long[] { 7, 8 }, list.ScItems.Select(x => x.Item.Id));
            Assert.Equal(new long[] { 1, 3 }, list.ScItems[0].AllChildren.Select(x => x.Item.Id));
            // The name comes from the message that created the conversation. Message 3 carries
            // none.
            Assert.Equal("Ann", ((Conversation)list.ScItems[0].Item).Name);
            Assert.All(list.ScItems, x => Assert.Same(list, x.ParentViewModel));
        }
    }
}
