/*
 * When enabled and ClickCommand can execute, a left mouse press in the RichTextBox finds the word
 * under the pointer and executes the command with the character index where that word starts. The
 * press is then marked handled, so the box's normal press handling doesn't also run.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

using Microsoft.Xaml.Behaviors;

using WPFCamtasia.FlowDocumentUtil;
using WPFCamtasia.Helpers;
using System.Windows.Controls;

namespace WPFCamtasia.AttachedBehaviors
{
	public class ExecuteCommandOnClickWordBehavior : Behavior<RichTextBox>
	{
		public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register("ClickCommand", typeof(ICommand), typeof(ExecuteCommandOnClickWordBehavior));
        /// <summary>
        /// The default is false, so clicks do nothing until this is switched on.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(ExecuteCommandOnClickWordBehavior), new PropertyMetadata(false));

		public ICommand ClickCommand
		{
			get { return (ICommand)GetValue(ClickCommandProperty); }
			set { SetValue(ClickCommandProperty, value); }
		}

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

		protected override void OnAttached()
		{
			this.AssociatedObject.PreviewMouseLeftButtonDown += AssociatedObject_MouseLeftButtonDown;
		}

		protected override void OnDetaching()
		{
			this.AssociatedObject.PreviewMouseLeftButtonDown -= AssociatedObject_MouseLeftButtonDown;
		}

		private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
		{
			// CanExecute is asked with null, although Execute later receives an int.
			if (!IsEnabled || ClickCommand == null || !ClickCommand.CanExecute(null)) return;

			Point point = mouseButtonEventArgs.GetPosition(AssociatedObject);
			// GetPositionFromPoint with snapping off gives no position when the point isn't over
			// text. A null range means no word was found, and the press goes on unhandled.
			TextRange tr = TextPointerHelper.WordRangeAt(AssociatedObject.GetPositionFromPoint(point, false));
			if (tr == null) return;
			ClickCommand.Execute(Util.ToCharIndex(AssociatedObject.Document, tr.Start));
			mouseButtonEventArgs.Handled = true;
		}
	}
}
