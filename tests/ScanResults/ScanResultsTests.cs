using System;
using System.Linq;
using System.Threading.Tasks;
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using Xunit;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.ViewModel;

namespace Tests.ScanResults
{
    /// <summary>How the recovery tool's results take the items a scan sends.</summary>
    public class ScanResultsTests
    {
        sealed class Licence : ILicenseInfoViewModel
        {
            public event EventHandler<LicenseDataEventArgs> LicenseUpdated { add { } remove { } }
            public LicenseMode Mode { get; set; }
            public bool IsTrialMode => false;
            public int? AvailableSlots { get; set; }
            public bool CanUpgrade => false;
            public void Init(LicenseMode mode, string productName) { }
            public Task<bool?> CheckStatusAsync() => null;
            public Task<bool?> TryActivateAsync(string activationCode) => null;
            public string GetUtmLink() => null;
        }

        /// <summary>A messages list whose publishing (WPF) is left out.</summary>
        sealed class Conversations : ScanItemsViewModel
        {
            public Conversations() : base(null, new Licence(), typeof(Conversation), false, "Messages", null) { }
            protected override void Filter() { }
        }

        static Message Message(long id, long conversation, string name = null) => new Message { Id = id, ConversationId = conversation, Name = name };

        [Fact]
        public void MessagesOfSeveralBatchesGoUnderOneConversationEach()
        {
            var list = new Conversations();
            ScanResultsViewModel.AddItems(list, new BasicData[] { Message(1, 7, "Ann"), Message(2, 8, "Bob") }, null);
            ScanResultsViewModel.AddItems(list, new BasicData[] { Message(3, 7) }, null);

            Assert.Equal(new long[] { 7, 8 }, list.ScItems.Select(x => x.Item.Id));
            Assert.Equal(new long[] { 1, 3 }, list.ScItems[0].AllChildren.Select(x => x.Item.Id));
            Assert.Equal("Ann", ((Conversation)list.ScItems[0].Item).Name);
            Assert.All(list.ScItems, x => Assert.Same(list, x.ParentViewModel));
        }
    }
}
