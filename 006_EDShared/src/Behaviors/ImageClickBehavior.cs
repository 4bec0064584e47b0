/*
 * Image behavior that toggles the check state of the scan item it shows. On left mouse down it
 * reads the image's DataContext, flips IsChecked and runs the parent view model's
 * ItemCheckCommand. The handler is added in OnAttached and removed in OnDetaching.
 */
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Controls;
using ZALNETRO.Utils.Virtualization;
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using ZALNETRO.MVVM.Infrastructure;

namespace ED.Shared.Behaviors
{
	public class ImageClickBehavior : Behavior<Image>
	{
		protected override void OnAttached()
		{
			AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
		}

		private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			object obj = AssociatedObject.DataContext;

			if (obj != null)
			{
				// Exact type match, so subclasses of the wrapper, or any other DataContext, are
				// ignored.
				if (obj.GetType()
					== typeof(DataWrapper<ScanItemWithChildrenViewModelBase<BasicData>>))
				{
					var item = obj as
						   DataWrapper<ScanItemWithChildrenViewModelBase<BasicData>>;
					// A null check state is left unchanged and no command runs.
					if (item.Data.IsChecked.HasValue == false)
					{
						return;
					}

					item.Data.IsChecked = item.Data.IsChecked.Value ? false : true;

					// Let the parent view model react to the changed check state
					item.Data.ParentViewModel.ItemCheckCommand.Execute(null);
				}
			}
		}

		protected override void OnDetaching()
		{
			AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
		}
	}
}
