// Stands in for DryIoc.Reuse of the DryIoc package.
namespace DryIoc
{
    /// <summary>
    /// How long a built object is reused: never (transient) or for the container's life (singleton).
    /// </summary>
    public sealed class Reuse
    {
        public static readonly Reuse Transient = new Reuse();

        public static readonly Reuse Singleton = new Reuse();

        private Reuse()
        {
        }
    }
}
