/*
 * Three ways to label AI content: never, when any source is AI, or always.
 */
namespace ObsaDex.Luma
{
    public enum AIContentLabelingPolicy
    {
        DontLabel,
        LabelAsAIIfAnySourcesAreAI,
        AlwaysLabelAsAIContent
    }
}
