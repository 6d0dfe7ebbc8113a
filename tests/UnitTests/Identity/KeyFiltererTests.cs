/*
 * Checks KeyFilterer against three licences for a product at version 2024.2: one keyed to an older
 * major version, one current, and one flagged as counterfeit.
 */
using System.Collections.Generic;
using System.Linq;
using Identity.Product.Services.Impl.Activation;
using Identity.Product.Services.Model;
using Xunit;

namespace UnitTests.Identity
{
    public class KeyFiltererTests
    {
        [Fact]
        public void AKeyOfAnOlderMajorVersionThanTheProductsIsFilteredOut()
        {
            var keys = new List<License>
            {
                new License { Key = "OLD", ProductVersion = "2023.1" },
                new License { Key = "CURRENT", ProductVersion = "2024.0.1" },
                new License { Key = "COUNTERFEIT", ProductVersion = "2024", IsCounterfeitKey = true },
            };

            // Only CURRENT passes. OLD's major version 2023 is below 2024, and the counterfeit key
            // is dropped even though its 2024 matches. InvalidKeyWithHighestVersion passes the
            // counterfeit over as well and returns OLD.
            Assert.Equal(new[] { "CURRENT" }, KeyFilterer.ValidKeysForVersion(keys, "2024.2").Select(k => k.Key));
            // The older key is the one the window names as only an older version's.
            Assert.Equal("OLD", KeyFilterer.InvalidKeyWithHighestVersion(keys, "2024.2").Key);
        }
    }
}
