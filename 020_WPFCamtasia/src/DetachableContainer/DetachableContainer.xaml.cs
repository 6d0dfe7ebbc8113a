/*
 * Presents content bound to a DetachableContainerViewModel supplied through the ContainerViewModel
 * dependency property. Once loaded, it makes that view model its DataContext and passes itself
 * back as the view model's Container, so the view model can reach the control.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.DetachableContainer
{
    [ExcludeFromCodeCoverage]
    public partial class DetachableContainer : ContentPresenter
    {
        public static readonly DependencyProperty ContainerViewModelProperty =
            DependencyProperty.Register("ContainerViewModel", typeof(DetachableContainerViewModel), typeof(DetachableContainer), null);

        public DetachableContainerViewModel ContainerViewModel
        {
            get => (DetachableContainerViewModel)GetValue(ContainerViewModelProperty);
            set => SetValue(ContainerViewModelProperty, value);
        }

        public DetachableContainer()
        {
            InitializeComponent();

            Loaded += OnLoaded;
        }

        /// <summary>
        /// If ContainerViewModel is unset or null when Loaded fires, the cast yields null and the
        /// Container assignment throws.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            DataContext = ContainerViewModel;

            (DataContext as DetachableContainerViewModel).Container = this;
        }
    }
}
