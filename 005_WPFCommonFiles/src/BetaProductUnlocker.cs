namespace WPFCommonFiles
{
    using WPFCommonFiles.Interfaces;

    /// <summary>
    /// A product unlocker with features explicitly unlocked.
    /// </summary>
    public class BetaProductUnlocker : IProductUnlocker
    {
        /// <summary>
        /// Whether or not the beta product has features unlocked.
        /// </summary>
        private readonly bool _shouldUnlock;

        /// <summary>
        /// Initializes a new instance of the <see cref="BetaProductUnlocker"/> class.
        /// </summary>
        /// <param name="shouldUnlock"> 
        /// A <see cref="bool"/> indicating whether or not this instance should unlock features or not. 
        /// </param>
        public BetaProductUnlocker(bool shouldUnlock) 
        {
            // Fixed once per instance; the field is readonly, so every Unlock call returns this
            // same value.
            _shouldUnlock = shouldUnlock;
        }

        /// <summary>
        /// Determines whether or not this implementation unlocks features, regardless of the key provided.
        /// </summary>
        /// <param name="key"> The key containing license information. </param>
        /// <returns> A <see cref="bool"/>. </returns>
        public bool Unlock(string key)
        {
            // The key is never read: null, empty or any other key gives the value fixed at
            // construction.
            return _shouldUnlock;
        }
    }
}
