using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// A call is signed with the Base64 HMAC-SHA256 of its timestamp (Unix time in seconds, e.g.
    /// "1700000000"), keyed with the signing key that the pairing QR code hands to the phone. The
    /// key is made once while the program runs; a timestamp more than five minutes away from now
    /// is refused, so a recorded call can't be replayed later.
    /// </summary>
    public class CallSignature : ICallSignature
    {
        private static readonly TimeSpan AllowedClockDifference = TimeSpan.FromMinutes(5);

        /// <summary>
        /// The signing key, Base64.
        /// </summary>
        public static string SigningKey { get; } = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));

        public bool IsValid(string signature, string timestamp)
        {
            if (!long.TryParse(timestamp, NumberStyles.None, CultureInfo.InvariantCulture, out var seconds)
                || Math.Abs(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - seconds) > AllowedClockDifference.TotalSeconds)
            {
                return false;
            }

            var expected = HMACSHA256.HashData(Convert.FromBase64String(SigningKey), Encoding.UTF8.GetBytes(timestamp));
            return CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(Convert.ToBase64String(expected)), Encoding.ASCII.GetBytes(signature));
        }
    }
}
