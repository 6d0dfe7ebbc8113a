namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// The identifiers issued for pairing QR codes while the program runs. Every instance sees the
    /// same identifiers, so one issued before the server starts is known to it.
    /// </summary>
    public class IdentifierRepository : IIdentifierRepository
    {
        private static readonly HashSet<string> Identifiers = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>
        /// Makes a new identifier and remembers it.
        /// </summary>
        public static string Issue()
        {
            var identifier = Guid.NewGuid().ToString("N");
            lock (Identifiers)
            {
                Identifiers.Add(identifier);
            }

            return identifier;
        }

        public bool Verify(string identifier)
        {
            lock (Identifiers)
            {
                return Identifiers.Contains(identifier);
            }
        }
    }
}
