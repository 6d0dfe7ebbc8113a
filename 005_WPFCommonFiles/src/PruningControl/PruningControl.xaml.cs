/*
 * Lets content be shown or hidden through a bound flag. The selector returns an empty template for
 * a null or false item. Otherwise it finds the element named in the container's namescope and
 * returns that PruningControl's ActiveTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.PruningControl
{
	public class PruningControlTemplateSelector : DataTemplateSelector
	{
		private readonly DataTemplate _emptyTemplate = new DataTemplate();

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (item == null)
				return _emptyTemplate;

			// The cast throws if the container is not a ContentPresenter.
			var cp = (ContentPresenter)container;

			// Unboxing throws if the item is not a bool.
			if (!(bool)item)
				return _emptyTemplate;

			return (cp.FindName(NeverTranslateNS.NeverTranslateClass.NeverTranslate("pruningControl")) as PruningControl).ActiveTemplate;
		}
	}

	public partial class PruningControl : Grid
	{
		public PruningControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Defaults to true, so the control counts as active until it is set otherwise.
		/// </summary>
		public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
			NeverTranslateNS.NeverTranslateClass.NeverTranslate(("IsActive")),
			typeof(bool),
			typeof(PruningControl),
			new PropertyMetadata(true));

		public bool IsActive
		{
			get { return (bool)GetValue(IsActiveProperty); }
			set { SetValue(IsActiveProperty, value); }
		}

		public static readonly DependencyProperty ActiveTemplateProperty = DependencyProperty.Register(
			NeverTranslateNS.NeverTranslateClass.NeverTranslate(("ActiveTemplate")),
			typeof(DataTemplate),
			typeof(PruningControl),
			new PropertyMetadata((PropertyChangedCallback)null));

		public DataTemplate ActiveTemplate
		{
			get { return (DataTemplate)GetValue(ActiveTemplateProperty); }
			set { SetValue(ActiveTemplateProperty, value); }
		}
	}
}
