/*
 * Markup extension that turns a column name into the index of the ColumnDefinition with that name
 * in the element's parent Grid.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace WPFCommonFiles.Markup
{
    // This class doesn't have 'Base' on its name so it works nicely with XAML
    public class GridColumnExtension : GridBandExtensionBase
    {
        public GridColumnExtension()
        {
        }

        public GridColumnExtension(string columnName)
        {
            ColumnName = columnName;
        }

        [ConstructorArgument("columnName")]
        public string ColumnName { get; set; }

        /// <summary>
        /// This is a linear scan in definition order, and the first match wins. With columns named
        /// Left, Center and Right, ColumnName Center gives 1. No match, including a null name,
        /// gives 0, which is the same as the first column.
        /// </summary>
        protected override int GetBandIndex(Grid grid)
        {
            for (var i = 0; i < grid.ColumnDefinitions.Count; i++)
            {
                if (grid.ColumnDefinitions[i].Name == ColumnName)
                {
                    return i;
                }
            }

            return 0;
        }
    }
}
