/*
 * Holds a validation error message as a dependency property, so the text can be set or bound in
 * XAML even though a ValidationRule is not a dependency object. The message defaults to an empty
 * string.
 */
using System;
using System.Windows;

#nullable enable

namespace WPFCommonFiles.ValidationRules
{
    public class ErrorMessageContainer : FrameworkElement
    {
        #region Properties

        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register("ErrorMessage", typeof(string), typeof(ErrorMessageContainer), new PropertyMetadata(String.Empty));

        public String ErrorMessage
        {
            get => (String)GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }

        #endregion Properties
    }
}
