/*
 * Immutable record of one loaded transition: its identifier, display text, category and the full
 * JSON it was built from, all set once in the constructor.
 */
namespace WPFCommonFiles.Transitions.Data
{
    public class Transition
    {
        public string Name { get; }
        public string DisplayName { get; }
        public TransitionCategory Category { get; }
        public string JsonContent { get; }

        public Transition(string name, string displayName, TransitionCategory category, string jsonContent)
        {
            Name = name;
            DisplayName = displayName;
            Category = category;
            JsonContent = jsonContent;
        }
    }
}
