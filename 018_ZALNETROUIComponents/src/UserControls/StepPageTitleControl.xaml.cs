/*
 * Builds a breadcrumb-style step title inside the stackPanel element each time Title changes.
 * OnTitleChanged passes each change to the virtual OnTitleResultChanged. On step 1 that method
 * resets the panel to a single text block. On other steps it turns the existing entries into
 * LinkButtons bound to Action, then appends a separator and the new title. The branch depends on
 * StepNumber at the moment Title changes, so StepNumber has to be set first; its default of 0
 * takes the non-first branch.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.UIComponents.UserControls
{
    /// <summary>
    /// Interaction logic for StepPageTitleControl.xaml
    /// </summary>
    public partial class StepPageTitleControl
    {
        public static readonly DependencyProperty StepNumberProperty = DependencyProperty.Register(
            "StepNumber", typeof(int), typeof(StepPageTitleControl), new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(StepPageTitleControl), new FrameworkPropertyMetadata(null, OnTitleChanged));

        public static readonly DependencyProperty ActionProperty = DependencyProperty.Register(
            "Action", typeof(ICommand), typeof(StepPageTitleControl), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Runs only when the Title value actually changes, so setting the same string again does
        /// not rebuild the panel.
        /// </summary>
        private static void OnTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = (StepPageTitleControl)d;
            var oldTitle = (string)e.OldValue;
            var newTitle = o?.Title;
            o?.OnTitleResultChanged(oldTitle, newTitle);
        }

        protected virtual void OnTitleResultChanged(string oldTitle, string newTitle)
        {
            if (StepNumber == 1)
            {
                stackPanel.Children.Clear();

                var elem = new TextBlock();
                elem.Text = newTitle;
                stackPanel.Children.Add(elem);
            }
            else
            {
                // The text of every TextBlock and LinkButton child is gathered in order,
                // separators included. For example, [A] on step 2 with title B becomes [link A, "
                // / ", B], and step 3 with title C then gives [link A, link " / ", link B, " / ",
                // C].
                var titleX = new System.Collections.Generic.List<string>();

                foreach (var elem in stackPanel.Children)
                {
                    if(elem is TextBlock tb){ titleX.Add(tb.Text); }
                    if (elem is LinkButton lb) { titleX.Add(lb.Text); }
                }

                stackPanel.Children.Clear();

                if (titleX.Count >= 1)
                {
                    foreach (var t in titleX)
                    {
                        // Action is copied into each button when the button is created, so a later
                        // change to Action leaves existing buttons on the old command.
                        var smth = new LinkButton { Text = t, Command = Action, Margin = new Thickness(0,5,0,0)};
                        stackPanel.Children.Add(smth);
                    }
                }

                var cov = new TextBlock { Text = " / " };
                stackPanel.Children.Add(cov);

                var titleY = new TextBlock { Text = newTitle };
                stackPanel.Children.Add(titleY);
            }
        }

        public StepPageTitleControl()
        {
            InitializeComponent();
        }

        public int StepNumber
        {
            get => (int) GetValue(StepNumberProperty);
            set => SetValue(StepNumberProperty, value);
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ICommand Action
        {
            get => (ICommand)GetValue(ActionProperty);
            set => SetValue(ActionProperty, value);
        }
    }
}
