using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonControls.Converters
{
    /// <summary>
    /// Computes a number from the bound values. The converter parameter is an arithmetic expression
    /// in which {0}, {1}, ... stand for the values, such as "({0} - {1}) / 2"; it may use + - * /,
    /// parentheses and numbers written with a point. Without a parameter the values are added. When
    /// a value is not a number, or the expression is malformed, the result is
    /// <see cref="DependencyProperty.UnsetValue"/>.
    /// </summary>
    public class MathMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var numbers = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                if (!TryGetNumber(values[i], out numbers[i]))
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            var expression = parameter as string;
            if (string.IsNullOrWhiteSpace(expression))
            {
                double sum = 0;
                foreach (double number in numbers)
                {
                    sum += number;
                }

                return sum;
            }

            var parser = new ExpressionParser(expression, numbers);
            return parser.TryEvaluate(out double result) ? result : DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static bool TryGetNumber(object value, out double number)
        {
            number = 0;
            if (value == null || value == DependencyProperty.UnsetValue || value is bool)
            {
                return false;
            }

            try
            {
                number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// A recursive descent parser over the expression text:
        /// sum := product (('+' | '-') product)*, product := factor (('*' | '/') factor)*,
        /// factor := '-' factor | number | '{' index '}' | '(' sum ')'.
        /// </summary>
        private sealed class ExpressionParser
        {
            private readonly string _text;
            private readonly double[] _values;
            private int _position;

            public ExpressionParser(string text, double[] values)
            {
                _text = text;
                _values = values;
            }

            public bool TryEvaluate(out double result)
            {
                try
                {
                    result = ParseSum();
                    SkipWhiteSpace();
                    return _position == _text.Length;
                }
                catch (FormatException)
                {
                    result = 0;
                    return false;
                }
            }

            private double ParseSum()
            {
                double value = ParseProduct();
                while (true)
                {
                    if (TryTake('+'))
                    {
                        value += ParseProduct();
                    }
                    else if (TryTake('-'))
                    {
                        value -= ParseProduct();
                    }
                    else
                    {
                        return value;
                    }
                }
            }

            private double ParseProduct()
            {
                double value = ParseFactor();
                while (true)
                {
                    if (TryTake('*'))
                    {
                        value *= ParseFactor();
                    }
                    else if (TryTake('/'))
                    {
                        value /= ParseFactor();
                    }
                    else
                    {
                        return value;
                    }
                }
            }

            private double ParseFactor()
            {
                if (TryTake('-'))
                {
                    return -ParseFactor();
                }

                if (TryTake('('))
                {
                    double inner = ParseSum();
                    Expect(')');
                    return inner;
                }

                if (TryTake('{'))
                {
                    int start = _position;
                    while (_position < _text.Length && char.IsDigit(_text[_position]))
                    {
                        _position++;
                    }

                    if (!int.TryParse(_text.Substring(start, _position - start), NumberStyles.None, CultureInfo.InvariantCulture, out int index)
                        || index >= _values.Length)
                    {
                        throw new FormatException();
                    }

                    Expect('}');
                    return _values[index];
                }

                SkipWhiteSpace();
                int numberStart = _position;
                while (_position < _text.Length && (char.IsDigit(_text[_position]) || _text[_position] == '.'))
                {
                    _position++;
                }

                if (!double.TryParse(_text.Substring(numberStart, _position - numberStart), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double number))
                {
                    throw new FormatException();
                }

                return number;
            }

            private bool Peek(char expected)
            {
                SkipWhiteSpace();
                return _position < _text.Length && _text[_position] == expected;
            }

            private bool TryTake(char expected)
            {
                if (!Peek(expected))
                {
                    return false;
                }

                _position++;
                return true;
            }

            private void Expect(char expected)
            {
                if (!TryTake(expected))
                {
                    throw new FormatException();
                }
            }

            private void SkipWhiteSpace()
            {
                while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
                {
                    _position++;
                }
            }
        }
    }
}
