using System;
namespace WPFCommonFiles
{
    /// <summary>
    /// Used to provide confirmation that we can enble "edit all animations"
    /// </summary>
    public class IsEditAllAnimationsEnabledEventArgs : EventArgs
    {
        /// <summary>
        /// Result containing whether edit all animations is enabled
        /// </summary>
        public bool Result { get; set; }
    }
}
