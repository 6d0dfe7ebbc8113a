/*
 * Chooses the WPF template for each transcript editor item: word view models get the word or
 * gap-token template according to IsGapToken, and any other item gets null.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.DynamicCaption;

namespace WPFCamtasia.DynamicCaption
{
    public class TranscriptEditorItemTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Both templates are assigned from outside; if one is left unset, that kind of word gets
        /// null.
        /// </summary>
        public DataTemplate WordDataTemplate { get; set; }
        public DataTemplate GapTokenDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is DynamicCaptionWordViewModel word)
            {
                if (!word.IsGapToken)
                    return WordDataTemplate;
                else
                    return GapTokenDataTemplate;
            }
            return null;
        }
    }
}
