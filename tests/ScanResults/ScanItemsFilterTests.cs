using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ED.Shared.Data;
using ED.Shared.Infrastructure;
using ED.Shared.ScanItems.Base;
using Xunit;
using ZALNETRO.Utils.Enums;
using ZALNETRO.Utils.Virtualization;
using ZALNETRO.Utils.Virtualization.EntityFilter;

namespace Tests.ScanResults
{
    /// <summary>The filter stages and the sort of the scan results lists (006 ScanItemsViewModel, as 008 builds it).</summary>
    public class ScanItemsFilterTests
    {
        /// <summary>The stages are run by FilterItems directly.</summary>
        sealed class Items : TestList
        {
            public Items(Type type, params BasicData[] items) : base(type)
            {
                // FilterItems reads ScItems, while AllScanItems is the list the sort reorders.
                ScItems.AddRange(items.Select(Wrap));
                AllScanItems.AddRange(ScItems);
            }
            public List<ScanItemWithChildrenViewModelBase<BasicData>> Filtered() => FilterItems();
            public List<BasicData> Shown() => Filtered().Select(x => x.Item).ToList();
        }

        static ScanItemWithChildrenViewModelBase<BasicData> Wrap(BasicData item) => new ScanItemWithChildrenViewModelBase<BasicData>(item, null);

        static Note Note(bool removed) => new Note { IsRemoved = removed };

        [Theory]
        [InlineData(DeletedExistingTypes.Unselected, 3)]
        [InlineData(DeletedExistingTypes.Both, 3)]
        [InlineData(DeletedExistingTypes.DeletedOnly, 1)]
        [InlineData(DeletedExistingTypes.ExistingOnly, 2)]
        public void DeletedExistingFilterOnAFlatList(DeletedExistingTypes filter, int shown)
        {
            // One item is deleted and two exist: Unselected and Both show 3, DeletedOnly shows 1,
            // and ExistingOnly shows 2.
            var items = new Items(typeof(Note), Note(true), Note(false), Note(false));
            // Unselected is a new list's filter and the one leaving a list resets to.
            items.DeletedExistingFilter = filter;
            Assert.Equal(shown, items.Shown().Count);
        }

        [Fact]
        public void DeletedFilterOnConversationsKeepsOnlyDeletedMessagesUnderTheirConversation()
        {
            var conversation = Wrap(new Conversation(7, false, "Bob", null, null, null));
            // Messages 0 and 2 are deleted; the conversation itself is not.
            conversation.AllChildren.AddRange(new[] { true, false, true }.Select((removed, i) =>
                Wrap(new Message { Id = i, ConversationId = 7, IsRemoved = removed, DateStamp = new DateTime(2020, 1, 1 + i) })));
            var items = new Items(typeof(Conversation));
            // The conversation is added after construction, to ScItems only, which is the list
            // FilterItems reads.
            items.ScItems.Add(conversation);
            items.DeletedExistingFilter = DeletedExistingTypes.DeletedOnly;

            var shown = items.Filtered();
            var group = Assert.Single(shown);
            Assert.Equal(new long[] { 0, 2 }, group.AllChildren.Select(x => x.Item.Id));
            // The kept conversation is shown as deleted, though its own item was not.
            Assert.True(group.Item.IsRemoved);
        }

        [Fact]
        public void DateFilterKeepsCallsInTheRange()
        {
            var items = new Items(typeof(Call), new Call { Id = 1, DateTime = new DateTime(2020, 1, 1) }, new Call { Id = 2, DateTime = new DateTime(2021, 6, 1) });
            // Both lets every item through the deleted stage, so only the date range decides.
            items.DeletedExistingFilter = DeletedExistingTypes.Both;
            // Call 2 on 2021-06-01 falls in the range; call 1 on 2020-01-01 does not.
            items.DateTimeFilter = new DateTimeRange(new DateTime(2021, 1, 1), new DateTime(2021, 12, 31));
            Assert.Equal(new long[] { 2 }, items.Shown().Select(x => x.Id));
        }

        [Fact]
        public void TextFilterMatchesContactNameOrCompanyIgnoringCaseAndSkipsEmptyFields()
        {
            // Contact 3 has every field null and must be skipped rather than fail the match.
            var items = new Items(typeof(Contact), new Contact(1, 0, "Alice", null, "Smith", null), new Contact(2, 0, null, null, null, "ACME"), new Contact(3, 0, null, null, null, null));
            items.DeletedExistingFilter = DeletedExistingTypes.Both;
            items.TextFilter = "acme";
            Assert.Equal(new long[] { 2 }, items.Shown().Select(x => x.Id));
            // "smi" finds Alice by her last name, so the match covers the full name, not only the
            // first name.
            items.TextFilter = "smi";
            Assert.Equal(new long[] { 1 }, items.Shown().Select(x => x.Id));
        }

        [Fact]
        public void SizeFilterOfTheAdvancedSearchIsApplied()
        {
            var items = new Items(typeof(Photo), new Photo { Id = 1, DataSize = 5 }, new Photo { Id = 2, DataSize = 50 });
            // Date and text are passed as null. The second call replaces the first call's size
            // filter rather than adding to it.
            items.ApplyFilters(null, null, new SizeParameters(SizeOptionType.LessThan, 10));
            Assert.Equal(new long[] { 1 }, items.Shown().Select(x => x.Id));
            items.ApplyFilters(null, null, new SizeParameters(SizeOptionType.MoreThan, 10));
            Assert.Equal(new long[] { 2 }, items.Shown().Select(x => x.Id));
        }

        [Theory]
        [InlineData("Item.Company", new long[] { 1, 2 })]
        [InlineData("Item.Name", new long[] { 2, 1 })]
        public void SortingContactsOrdersByANameAndKeepsTheListForAColumnWithoutSort(string column, long[] order)
        {
            var items = new Items(typeof(Contact), new Contact(1, 0, "Zoe", null, null, "B"), new Contact(2, 0, "Adam", null, null, "A"));
            items.Sorting = new CustomSorter(ListSortDirection.Ascending, column);
            // The sort reorders AllScanItems in place.
            Assert.Equal(order, items.AllScanItems.Select(x => x.Item.Id));
        }
    }
}
