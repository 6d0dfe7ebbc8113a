using System.Windows.Documents;
using System.Windows.Markup;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// Copies of flow documents.
    /// </summary>
    public static class FlowDocumentExtensionMethods
    {
        /// <summary>
        /// Returns a deep copy of <paramref name="document"/>, made by writing it to XAML and reading it
        /// back, so the copy can be shown in another viewer while the original is still in use.
        /// </summary>
        public static FlowDocument Clone(this FlowDocument document)
        {
            if (document == null)
            {
                return null;
            }

            return (FlowDocument)XamlReader.Parse(XamlWriter.Save(document));
        }
    }
}
