/*
 * Attached OnMouseDClick command for controls. Setting a command on a Control hooks its
 * MouseDoubleClick event. A double-click made while left Shift is held executes the stored
 * command, passing the control's DataContext as the parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ED.Shared.Behaviors
{
	public class DatagridRowClickProperty : DependencyObject
	{
		public static DependencyProperty OnMouseDoubleClickProperty =
			DependencyProperty.RegisterAttached("OnMouseDClick",
										typeof(ICommand),
										typeof(DatagridRowClickProperty),
										new UIPropertyMetadata(OnMouseDoubleClick));


		public static void SetOnMouseDClick(DependencyObject target, ICommand value)
		{
			target.SetValue(OnMouseDoubleClickProperty, value);
		}

		private static void OnMouseDoubleClick(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// Any target that isn't a Control throws as soon as the value changes.
			var uie = target as Control;

			if (uie == null)
			{
				throw new InvalidOperationException("This behavior can be attached to a DataGridRow item only.");
			}

			// Hooks only on a null-to-command change and unhooks only on command-to-null. Swapping
			// one command for another keeps one subscription, and the handler reads the current
			// command at click time.
			if (((e.NewValue != null) && (e.OldValue == null)))
			{
				uie.MouseDoubleClick += OnPreviewMouseDoubleClick;
			}
			else if ((e.NewValue == null) && (e.OldValue != null))
			{
				uie.MouseDoubleClick -= OnPreviewMouseDoubleClick;
			}

		}

		private static void OnPreviewMouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Without left Shift held, a double-click does nothing.
			if (Keyboard.IsKeyDown(Key.LeftShift))
			{
				var uie = (UIElement)sender;

				var command = (ICommand)uie.GetValue(OnMouseDoubleClickProperty);

				object dataItem = ((FrameworkElement)uie).DataContext;

				if (command != null)
				{
					command.Execute(dataItem);
				}
			}
		}
	}
}
