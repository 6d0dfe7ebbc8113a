namespace InteropDependencies.Effects
{
    /// <summary>
    /// Names one effect on one media, e.g. to remove it.
    /// </summary>
    public class EffectInfo
    {
        public ObjectId MediaId { get; set; }

        public ObjectId EffectId { get; set; }
    }
}
