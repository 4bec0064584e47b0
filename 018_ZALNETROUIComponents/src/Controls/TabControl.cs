/*
 * Turns a ListBox into a single-selection tab strip whose items are wrapped in TabItem containers.
 * It selects the first item whenever items exist and nothing is selected. The check runs both
 * after the item collection changes and after the container generator reports generated
 * containers, so a list set at load time still ends with a selection.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZALNETRO.UIComponents.Controls
{
    public class TabControl : ListBox
    {
        static TabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabControl), new FrameworkPropertyMetadata(typeof(TabControl)));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TabItem();
        }

        /// <summary>
        /// Items that are already TabItems are used directly, and any other item gets a new TabItem
        /// from the override above.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TabItem;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            SelectionMode = SelectionMode.Single;
            ItemContainerGenerator.StatusChanged += ItemContainerGeneratorOnStatusChanged;
        }

        private void ItemContainerGeneratorOnStatusChanged(object sender, EventArgs eventArgs)
        {
            // Acts only once containers are generated, and ignores every other generator status.
            if (ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
            {
                return;
            }

            if (Items.Count > 0 && SelectedIndex == -1)
            {
                SelectedIndex = 0;
            }
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // For example, adding three items to an empty control leaves SelectedIndex at -1, so
            // it becomes 0. A selection at index 2 is kept. If removing the selected item clears
            // the selection, the first remaining item is selected.
            if (Items.Count > 0 && SelectedIndex == -1)
            {
                SelectedIndex = 0;
            }
        }
    }

}
