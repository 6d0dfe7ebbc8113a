/*
 * Checks how unique names are made: a free name comes back unchanged, a taken one gets the lowest
 * free counter in parentheses, and blank names or a missing availability check are refused.
 */
using System;
using System.Collections.Generic;
using SharedManagedTypes;
using SystemWrapper.IO;
using Xunit;

namespace UnitTests.SharedManagedTypes
{
    public class UniqueNameCreatorTests
    {
        private readonly UniqueNameCreator _creator = new UniqueNameCreator(new DirectoryWrap(), new FileWrap());

        [Fact]
        public void NumberGoesBeforeTheExtensionAndCountsUpUntilFree()
        {
            // Both the bare name and counter 1 are taken, so the search has to go on to 2.
            var taken = new HashSet<string> { "clip.mp4", "clip(1).mp4" };

            Assert.Equal("clip(2).mp4", _creator.GetUniqueNameByAppendingNumber("clip.mp4", taken.Contains));
            Assert.Equal("other.mp4", _creator.GetUniqueNameByAppendingNumber("other.mp4", taken.Contains));
            // With the last argument false the counter goes after the whole name, extension
            // included.
            Assert.Equal("clip.mp4(1)", _creator.GetUniqueNameByAppendingNumber("clip.mp4", taken.Contains, false));
        }

        [Fact]
        public void InvalidNamesAndAMissingCheckAreRejected()
        {
            Assert.Throws<ArgumentException>(() => _creator.GetUniqueFileName(" "));
            Assert.Throws<ArgumentException>(() => _creator.GetUniqueDirectory(null));
            Assert.Throws<ArgumentNullException>(() => _creator.GetUniqueNameByAppendingNumber("clip.mp4", null));
        }
    }
}
