/*
 * A WPF user control that shows one store purchase option as a header with an expandable body. Its
 * state lives in dependency properties: an icon, the option and its selected variation, a buy
 * command, an upgrade flag and the expanded state. Content written inside the element in XAML goes
 * to AdditionalContent, whose DataContext is then bound to the control's own DataContext. Changing
 * IsExpanded through its property setter also runs the matching expand or collapse storyboard from
 * the control's resources.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;

namespace ZALNETRO.Console.Controls
{
    /// <summary>
    /// Interaction logic for StoreExpander.xaml
    /// </summary>
    [ContentProperty("AdditionalContent")]
    public partial class StoreExpander : UserControl
    {
        public StoreExpander()
        {
            this.InitializeComponent();
        }

        #region Icon

        public static readonly DependencyProperty IconProperty =
           DependencyProperty.Register("Icon", typeof(object), typeof(StoreExpander), new PropertyMetadata(null));

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        #endregion

        #region AdditionalContent

        public static readonly DependencyProperty AdditionalContentProperty =
           DependencyProperty.Register("AdditionalContent", typeof(FrameworkElement), typeof(StoreExpander),
           new FrameworkPropertyMetadata(null, OnAdditionalContentChanged));

        public FrameworkElement AdditionalContent
        {
            get { return (FrameworkElement)GetValue(AdditionalContentProperty); }
            set { SetValue(AdditionalContentProperty, value); }
        }

        /// <summary>
        /// Static change callback that forwards to the overridable instance method, passing the
        /// previous element and the value now stored in the property.
        /// </summary>
        private static void OnAdditionalContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = d as StoreExpander;
            var oldValue = e.OldValue as FrameworkElement;
            var newValue = target.AdditionalContent;
            target.OnAdditionalContentChanged(oldValue, newValue);
        }

        /// <summary>
        /// Only the new element is handled, so an element that was replaced keeps whatever
        /// DataContext binding it was given earlier.
        /// </summary>
        protected virtual void OnAdditionalContentChanged(FrameworkElement oldAdditionalContent, FrameworkElement newAdditionalContent)
        {
            if (newAdditionalContent != null)
            {
                // The binding uses this control as its source with path DataContext, so the
                // content always follows the control's DataContext, including later changes to it.
                newAdditionalContent.SetBinding(FrameworkElement.DataContextProperty, new System.Windows.Data.Binding { Source = this, Path = new PropertyPath("DataContext") });
            }
        }

        #endregion

        #region StorePurchaseOption

        public static readonly DependencyProperty StorePurchaseOptionProperty =
            DependencyProperty.Register("StorePurchaseOption", typeof(StorePurchaseOption), typeof(StoreExpander), new PropertyMetadata(default(StorePurchaseOption)));


        public StorePurchaseOption StorePurchaseOption
        {
            get { return (StorePurchaseOption)GetValue(StorePurchaseOptionProperty); }
            set { SetValue(StorePurchaseOptionProperty, value); }
        }

        #endregion

        /// <summary>
        /// Two-way by default, so a selection made inside the control flows back to a bound source
        /// without the binding having to state Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SelectedOptionProperty =
            DependencyProperty.Register("SelectedOption", typeof(StorePurchaseOptionVariation), typeof(StoreExpander), new FrameworkPropertyMetadata(default(StorePurchaseOptionVariation), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public StorePurchaseOptionVariation SelectedOption
        {
            get { return (StorePurchaseOptionVariation)GetValue(SelectedOptionProperty); }
            set { SetValue(SelectedOptionProperty, value); }
        }

        public static readonly DependencyProperty BuyUpgradeCommandProperty =
            DependencyProperty.Register("BuyUpgradeCommand", typeof(ICommand), typeof(StoreExpander), new PropertyMetadata(default(ICommand)));

        public ICommand BuyUpgradeCommand
        {
            get { return (ICommand)GetValue(BuyUpgradeCommandProperty); }
            set { SetValue(BuyUpgradeCommandProperty, value); }
        }

        /// <summary>
        /// Starts as false when nothing sets it.
        /// </summary>
        public static readonly DependencyProperty ShowUpgradeProperty =
            DependencyProperty.Register("ShowUpgrade", typeof(bool), typeof(StoreExpander), new FrameworkPropertyMetadata(false));

        public bool ShowUpgrade
        {
            get { return (bool)GetValue(ShowUpgradeProperty); }
            set { SetValue(ShowUpgradeProperty, value); }
        }

        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(StoreExpander), new PropertyMetadata(false));

        /// <summary>
        /// The storyboard only starts when this CLR setter runs; a binding or a direct SetValue
        /// call on IsExpandedProperty changes the value without animating.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set
            {
                SetValue(IsExpandedProperty, value);
                ((Storyboard)FindResource(value ? "ExpandAnimation" : "CollapseAnimation")).Begin();
            }
        }

        /// <summary>
        /// Routed event handler that toggles the state through the property setter, so each click
        /// runs the animation for the new state.
        /// </summary>
        private void ExpandCollapse(object sender, RoutedEventArgs e)
        {
            IsExpanded = !IsExpanded;
        }
    }
}
