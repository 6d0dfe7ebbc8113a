/*
 * Extends the base effect definition, built from model name and category, with a type string and
 * raw JSON content.
 */
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public class AddOnEffect : EffectDef
    {
        public string JsonContent { get; }
        public string Type { get; }
        public AddOnEffect(string modelName, string category, string type, string jsonContent) : base(modelName, category)
        {
            JsonContent = jsonContent;
            Type = type;
        }
    }
}
