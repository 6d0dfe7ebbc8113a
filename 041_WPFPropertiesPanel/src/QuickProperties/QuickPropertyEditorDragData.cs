namespace WPFPropertiesPanel.QuickProperties
{
    using System;

    using InteropDependencies.QuickProperties;
    using IQuickPropertyEditorQuickProperty = WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty;

    /// <summary>
    /// Bag of drag'n'drop data for the quick property editor
    /// </summary>
    public class QuickPropertyEditorDragData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertyEditorDragData" /> class.
        /// </summary>
        /// <param name="quickProperty">The quick property.</param>
        public QuickPropertyEditorDragData(IQuickPropertyEditorQuickProperty quickProperty)
        {
            // Null is rejected here, so drop handlers can use QuickProperty without checking it.
            QuickProperty = quickProperty ?? throw new ArgumentNullException(nameof(quickProperty));
        }

        /// <summary>
        /// Gets the quick property.
        /// </summary>
        public IQuickPropertyEditorQuickProperty QuickProperty { get; }
    }
}
