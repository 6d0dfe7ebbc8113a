using System.Collections.Generic;

namespace InteropDependencies.QuickProperties
{
    /// <summary>
    /// A quick property that the engine reports for the selection: its label, the objects it edits
    /// together, and the theme slots its values map to. The text, callout, visual, audio and arrow
    /// properties derive from it.
    /// </summary>
    public abstract class BaseQuickProperty
    {
        public string Label { get; protected set; }
        public IEnumerable<ObjectId> LinkedObjectIds { get; protected set; }
        public IEnumerable<QuickPropertyLinkedObject> LinkedObjects => System.Linq.Enumerable.Select(LinkedObjectIds ?? new List<ObjectId>(), id => new QuickPropertyLinkedObject { Id = id });
        public Dictionary<string, string> ThemeMappings { get; protected set; }
    }
}
