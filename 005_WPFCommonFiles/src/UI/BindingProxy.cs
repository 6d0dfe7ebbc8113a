using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace WPFCommonFiles.UI
{
    /// <summary>
    /// <para>
    /// Use this class to proxy an object so that bindings can be established on a control that's not
    /// in the same visual tree of XAML node.
    /// </para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty
            = DependencyProperty.Register(nameof(Data), typeof(object), typeof(BindingProxy));

        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        #region Infrastructure

        /// <summary>
        /// Freezable requires this so clones and frozen copies come back as BindingProxy.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
        #endregion
    }
}
