namespace Zoom.Cryptography {
    /// <summary>
    /// Create a session key for encryption and decryption saftey messaging.
    /// </summary>
    public interface ISessionKeyCreator {
        /// <summary>
        /// Each call gives a new key for one encrypted exchange.
        /// </summary>
        byte[] CreateSessionKey();
    }
}
