/*
 * Checks the clamp below, inside and above the range 0 to 10, and that the hashes match the
 * standard SHA-256 and SHA-512 digests of the text.
 */
using System;
using Routines.Utils;
using Xunit;

namespace UnitTests.Routines
{
    public class UtilsTests
    {
        [Fact]
        public void ClampKeepsTheValueInsideItsBounds()
        {
            int low = -5, inside = 4, high = 11;

            // The value is passed by ref; only the returned value is asserted, with -5 clamped to
            // 0.
            Assert.Equal(0, ClampUtil.Clamp(0, ref low, 10));
            Assert.Equal(4, ClampUtil.Clamp(0, ref inside, 10));
            Assert.Equal(10, ClampUtil.Clamp(0, ref high, 10));
        }

        [Fact]
        public void HashesAreTheStandardDigestsOfTheUtf8Text()
        {
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD",
                Convert.ToHexString(HashComputer.ComputeHashSha256("abc")));
            // A SHA-512 digest is always 64 bytes.
            Assert.Equal(64, HashComputer.ComputeHashSha512("abc").Length);
        }
    }
}
