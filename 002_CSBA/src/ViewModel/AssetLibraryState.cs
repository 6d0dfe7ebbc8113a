namespace CSBA.ViewModel {
    /// <summary>
    /// AssetLibraryState
    /// </summary>
    public enum AssetLibraryState {
        
        /// <summary>
        /// Keep
        /// </summary>
        Keep = 0,
        
        /// <summary>
        /// Delete
        /// </summary>
        Delete = 1,
    }
}
