/*
 * Attached properties FormattedInlineText and TextInlines feed InlineTextInjector. A change to
 * either property rebuilds the TextBlock's Inlines from the current pair, and so does an edit to a
 * collection created by GetTextInlines. A collection passed to SetTextInlines is not watched for
 * item changes.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedProperties
{
	[ExcludeFromCodeCoverage]
	public class InlineTextInjectorProperties : DependencyObject
	{
		/// <summary>
		/// Non-TextBlock senders are ignored. On a TextBlock with no collection, GetTextInlines
		/// stores a new one, which raises this callback once more before the outer rebuild
		/// finishes.
		/// </summary>
		private static void UpdateTextBlock(object sender, DependencyPropertyChangedEventArgs e)
		{
			var textBlock = sender as TextBlock;
			if (textBlock != null)
			{
				var injector = new InlineTextInjector(textBlock, GetFormattedInlineText(textBlock), GetTextInlines(textBlock));
				injector.InjectInlines();
			}
		}

		/// <summary>
		/// Defaults to an empty string, which splits to one empty token, so a rebuild with inlines
		/// but no format text leaves a single empty Run.
		/// </summary>
		public static readonly DependencyProperty FormattedInlineTextProperty =
			DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("FormattedInlineText"), typeof(string), typeof(TextBlock),
				new FrameworkPropertyMetadata(string.Empty, UpdateTextBlock));

		public static void SetFormattedInlineText(DependencyObject textBlock, string value)
		{
			textBlock.SetValue(FormattedInlineTextProperty, value);
		}

		public static string GetFormattedInlineText(DependencyObject textBlock)
		{
			return (string)textBlock.GetValue(FormattedInlineTextProperty);
		}

		/// <summary>
		/// Every TextBlock that doesn't set its own list gets its own collection on first access.
		/// </summary>
		public static readonly DependencyProperty TextInlinesProperty =
			DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("TextInlines"), typeof(ObservableCollection<Inline>), typeof(TextBlock),
				new FrameworkPropertyMetadata(null, UpdateTextBlock));

		public static void SetTextInlines(DependencyObject textBlock, ObservableCollection<Inline> value)
		{
			textBlock.SetValue(TextInlinesProperty, value);
		}

		public static ObservableCollection<Inline> GetTextInlines(DependencyObject textBlock)
		{
			var inlines = (ObservableCollection<Inline>)textBlock.GetValue(TextInlinesProperty);
			if (inlines == null)
			{
				inlines = new ObservableCollection<Inline>();
				// The captured TextBlock is rebuilt on every Add, Remove or other change to this
				// collection; the event args passed are a default value that UpdateTextBlock never
				// reads.
				inlines.CollectionChanged += (s, args) => UpdateTextBlock(textBlock, default(DependencyPropertyChangedEventArgs));
				textBlock.SetValue(TextInlinesProperty, inlines);
			}
			return inlines;
		}
	}
}
