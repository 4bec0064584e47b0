/*
 * Attached property that takes over DataGrid column sorting. Turning AllowCustomSort on routes the
 * grid's Sorting event to a handler that stops the built-in sort. The handler instead gives the
 * ScanItemsViewModel behind the grid's virtualizing ItemsSource a CustomSorter with a toggled
 * direction and the column's SortMemberPath. It then stores that direction on the column, so the
 * next click flips it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ED.Shared.ScanItems.Base;
using ED.Shared.Data;
using ZALNETRO.Utils.Virtualization;
using ZALNETRO.MVVM.Infrastructure;

namespace ED.Shared.Behaviors
{
	public class CustomSortBehavior
	{
		public static readonly DependencyProperty AllowCustomSortProperty = DependencyProperty.RegisterAttached(
			"AllowCustomSort",
			typeof (bool),
			typeof (CustomSortBehavior),
			new UIPropertyMetadata(false, OnAllowCustomSortChanged)
			);

		public static bool GetAllowCustomSort(DataGrid grid)
		{
			return (bool)grid.GetValue(AllowCustomSortProperty);
		}

		public static void SetAllowCustomSort(DataGrid grid, bool value)
		{
			grid.SetValue(AllowCustomSortProperty, value);
		}

		private static void HandleCustomSorting(object sender, DataGridSortingEventArgs e)
		{
			var dataGrid = sender as DataGrid;
			if (dataGrid == null || !GetAllowCustomSort(dataGrid))
				return;

			// we'll handle the sorting from here ...
			e.Handled = true;

			// The grid must be bound to exactly this collection type, and its provider must be a
			// ScanItemsViewModel; otherwise the click throws instead of sorting.
			var collection = dataGrid.ItemsSource as VirtualizingCollection<ScanItemWithChildrenViewModelBase<BasicData>>;
			if (collection == null)
			{
				throw new Exception("The DataGrid's ItemsSource property must be of type, VirtualizingCollection<ScanItemWithChildrenViewModelBase<BasicData>>");
			}
			var itemsProvider = collection.ItemsProvider as ScanItemsViewModel;
			if (itemsProvider == null)
			{
				throw new Exception("ItemsProvider property must be of type, ScanItemsViewModel");
			}
			// Null (unsorted) and Descending both become Ascending, and only Ascending becomes
			// Descending.
			var newDirection = (e.Column.SortDirection != ListSortDirection.Ascending)
			                   	? ListSortDirection.Ascending
			                   	: ListSortDirection.Descending;

			itemsProvider.Sorting = new CustomSorter(newDirection, e.Column.SortMemberPath);
			e.Column.SortDirection = newDirection;
		}



		private static void OnAllowCustomSortChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var dataGrid = d as DataGrid;
			if (dataGrid == null)
				return;

			var oldValue = (bool)e.OldValue;
			var newValue = (bool)e.NewValue;

			// Subscribes only on a false-to-true change. Every other change unsubscribes, and
			// removing a handler that was never added does nothing.
			if (!(oldValue) && (newValue))
			{
				dataGrid.Sorting += HandleCustomSorting;
			}
			else
			{
				dataGrid.Sorting -= HandleCustomSorting;
			}
		}
	}
}
