/*
 * Markup extension that resolves a static member as x:Static does and converts the result to the
 * type of the property it is assigned to.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
namespace WPFCommonFiles.Markup
{
    /// <summary>
    /// This is used when a enum or static field need converting before assigning to a DependencyProperty
    /// </summary>
    public class StaticAsTypeExtension : StaticExtension
    {
        public StaticAsTypeExtension()
            :base()
        {}
        public StaticAsTypeExtension(string member)
            :base(member)
        {}
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IProvideValueTarget provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            // For a DependencyProperty the type comes from PropertyType; e.g. an enum member set
            // on a double property arrives as its underlying number converted to double, and
            // Convert.ChangeType throws when no conversion exists.
            if (provideValueTarget.TargetProperty is DependencyProperty)
            {
                DependencyProperty targetProp = provideValueTarget.TargetProperty as DependencyProperty;
                return Convert.ChangeType(base.ProvideValue(serviceProvider), targetProp.PropertyType);
            }
            // Any target that is neither kind gives null here and the next line then throws, so
            // the extension needs a property target.
            PropertyInfo targetPropInfo = provideValueTarget.TargetProperty as PropertyInfo;
            return Convert.ChangeType(base.ProvideValue(serviceProvider), targetPropInfo.PropertyType);
        }
    }
}
