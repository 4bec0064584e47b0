using System;
using System.Linq;
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using Xunit;

namespace Tests.Mvvm
{
    public class ScanItemsTests
    {
        sealed class Items : ScanItemsViewModel
        {
            /// <summary>
            /// Only the licence's trial flag matters here; the other arguments are left null.
            /// </summary>
            public Items(bool trial, Type type) : base(null, new Tests.ScanResults.Licence { IsTrialMode = trial }, type, false, "Items", null) { }
        }

        static ScanItemWithChildrenViewModelBase<BasicData> Item(bool removed) =>
            new ScanItemWithChildrenViewModelBase<BasicData>(new Note { IsRemoved = removed }, null);

        [Fact]
        public void ParentCheckCascadesToChildrenAndChildrenSetTheParentsTriState()
        {
            var parent = Item(false);
            parent.AllChildren.AddRange(new[] { Item(false), Item(false) });
            parent.IsChecked = true;
            Assert.All(parent.AllChildren, child => Assert.True(child.IsChecked));

            parent.AllChildren[0].IsChecked = false;
            // Unchecking a child leaves the parent unchanged until ItemCheckCommand recomputes it.
            // One of two children checked gives null, and none checked gives false.
            parent.ItemCheckCommand.Execute(null);
            Assert.Null(parent.IsChecked);
            parent.AllChildren[1].IsChecked = false;
            parent.ItemCheckCommand.Execute(null);
            Assert.False(parent.IsChecked);
        }

        [Theory]
        [InlineData(true, 3, 2)]
        [InlineData(false, 0, 0)]
        public void TrialMarksItemsBeyondFiveDeletedAndTwentyExisting(bool trial, int deletedMarked, int existingMarked)
        {
            // There are 8 deleted and 22 existing items. In trial, items past the first 5 deleted
            // and the first 20 existing are marked, so 3 and 2.
            var items = Enumerable.Range(0, 8).Select(_ => Item(true)).Concat(Enumerable.Range(0, 22).Select(_ => Item(false))).ToList();
            new Items(trial, typeof(Note)).EnsureTrialFlag(items);
            Assert.Equal(deletedMarked, items.Count(x => x.Item.IsRemoved && x.IsTrial));
            Assert.Equal(existingMarked, items.Count(x => !x.Item.IsRemoved && x.IsTrial));
        }
    }
}
