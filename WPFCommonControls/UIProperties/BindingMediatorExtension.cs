using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace WPFCommonControls.UIProperties
{
    /// <summary>
    /// Binds a property to <see cref="Path"/> on the element's DataContext, as a plain
    /// {Binding Path=...} does; the target property's own default decides the binding mode.
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    public class BindingMediatorExtension : MarkupExtension
    {
        public BindingMediatorExtension()
        {
        }

        public BindingMediatorExtension(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The path of the bound value on the DataContext.
        /// </summary>
        [ConstructorArgument("path")]
        public string Path { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = string.IsNullOrEmpty(Path) ? new Binding() : new Binding(Path);
            return binding.ProvideValue(serviceProvider);
        }
    }
}
