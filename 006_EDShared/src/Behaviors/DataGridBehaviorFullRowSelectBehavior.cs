/*
 * Attached FullRowSelect property for DataGridEx grids. Turning it on forces single selection and
 * hooks MouseDown. The handler walks up the visual tree from the clicked element to the enclosing
 * DataGridRow and selects it. Turning it off, or setting a non-bool value, unhooks the handler.
 */
using System.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Input;
using ED.Shared.Controls.DataGrid;
using System.Windows.Media;

namespace ED.Shared.Behaviors
{
	public static class DataGridBehaviorFullRowSelectBehavior
	{
		public static readonly DependencyProperty FullRowSelectProperty =
			DependencyProperty.RegisterAttached("FullRowSelect", typeof(bool),
				typeof(DataGridBehaviorFullRowSelectBehavior), new UIPropertyMetadata(false, OnFullRowSelectChanged));

		public static bool GetFullRowSelect(System.Windows.Controls.DataGrid grid)
		{
			return (bool)grid.GetValue(FullRowSelectProperty);
		}

		public static void SetFullRowSelect(System.Windows.Controls.DataGrid grid, bool value)
		{
			grid.SetValue(FullRowSelectProperty, value);
		}

		private static void OnFullRowSelectChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
		{
			// Any object that isn't a DataGridEx is ignored, so the property has no effect on it.
			var datagrid = depObj as DataGridEx;
			if (datagrid == null) return;

			if (!(e.NewValue is bool) || !(bool)e.NewValue)
			{
				datagrid.MouseDown -= OnMouseDown;
			}
			else
			{
				datagrid.SelectionMode = DataGridSelectionMode.Single;
				datagrid.MouseDown += OnMouseDown;
			}
		}

		private static void OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			DependencyObject dep = (DependencyObject)e.OriginalSource;

			// Any exception during the walk is swallowed, so the selection stays unchanged.
			try
			{
				// Stops at the first DataGridRow ancestor or at the tree root. A click outside any
				// row leaves dep null and selects nothing.
				while ((dep != null) && !(dep is DataGridRow))
				{
					dep = VisualTreeHelper.GetParent(dep);
				}

				var row = dep as DataGridRow;

				if (row == null) return;

				row.IsSelected = true;
			}
			catch (Exception)
			{

			}
		}
	}

}
