/*
 * Row version of the column extension: it turns a row name into the index of the matching
 * RowDefinition in the parent Grid.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace WPFCommonFiles.Markup
{
    public class GridRowExtension : GridBandExtensionBase
    {
        public GridRowExtension()
        {
        }

        public GridRowExtension(string rowName)
        {
            RowName = rowName;
        }

        [ConstructorArgument("rowName")]
        public string RowName { get; set; }

        /// <summary>
        /// The first matching row name wins. An unknown or null name returns 0, which cannot be
        /// told apart from the first row.
        /// </summary>
        protected override int GetBandIndex(Grid grid)
        {
            for (var i = 0; i < grid.RowDefinitions.Count; i++)
            {
                if (grid.RowDefinitions[i].Name == RowName)
                {
                    return i;
                }
            }

            return 0;
        }
    }
}
