/*
 * A control exposes an IsActive flag, which defaults to true, and a template to show while active.
 * A selector turns a boolean content value into a template. For null or false it returns a shared
 * blank template. Otherwise it looks up the element named "pruningControl" through the container
 * and returns that control's ActiveTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace WPFCamtasia.MediaBin.Views
{
    public partial class PruningControl
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(PruningControl), new PropertyMetadata(true));

        public static readonly DependencyProperty ActiveTemplateProperty = DependencyProperty.Register(
            nameof(ActiveTemplate), typeof(DataTemplate), typeof(PruningControl), new PropertyMetadata(null));

        public PruningControl()
        {
            InitializeComponent();
        }

        public bool IsActive
        {
            get => (bool) GetValue(IsActiveProperty);

            set => SetValue(IsActiveProperty, value);
        }

        public DataTemplate ActiveTemplate
        {
            get => (DataTemplate) GetValue(ActiveTemplateProperty);

            set => SetValue(ActiveTemplateProperty, value);
        }
    }

    public class PruningControlTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// One blank template, reused for every null or false item.
        /// </summary>
        private readonly DataTemplate _emptyTemplate = new DataTemplate();

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return _emptyTemplate;
            }

            // The container must be a ContentPresenter and a non-null item must be a bool;
            // otherwise the casts throw.
            var presenter = (ContentPresenter) container;

            if (!(bool) item)
            {
                return _emptyTemplate;
            }

            var pruningControlTemplate = presenter.FindName(NeverTranslateNS.NeverTranslateClass.NeverTranslate("pruningControl")) as PruningControl;

            return pruningControlTemplate.ActiveTemplate;
        }
    }
}
