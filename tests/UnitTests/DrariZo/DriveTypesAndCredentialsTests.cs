/*
 * Tests how credentials are kept in a credential vault and how upload types are judged by MIME
 * type and extension. The credentials object writes and reads its tokens only through the IWinCred
 * it is given. Here that is a dictionary, so the tests can see exactly what reaches the vault.
 */
using System;
using System.Collections.Generic;
using DrariZo;
using Xunit;

namespace UnitTests.DrariZo
{
    public class DriveTypesAndCredentialsTests
    {
        /// <summary>
        /// The vault, kept in memory.
        /// </summary>
        private sealed class MemoryVault : IWinCred
        {
            /// <summary>
            /// Public so the tests can inspect what reached the vault.
            /// </summary>
            public readonly Dictionary<string, string> Entries = new Dictionary<string, string>();
            public bool CredDelete(string name) => Entries.Remove(name);
            /// <summary>
            /// A missing name reads back as an empty string, which Load treats as nothing saved.
            /// </summary>
            public string CredRead(string name) => Entries.TryGetValue(name, out var value) ? value : string.Empty;
            public bool CredWrite(string name, string value) { Entries[name] = value; return true; }
            /// <summary>
            /// Ignores company and product, so entry names differ only by feature and version.
            /// </summary>
            public string UserCredName(string company, string product, string feature, string version) => feature + version;
        }

        [Fact]
        public void ATokenSetIsKeptInTheVaultOnlyWhenComplete()
        {
            var vault = new MemoryVault();
            var issued = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);
            var saved = new GoogleCredentials(vault, new CredentialSerializer())
            {
                AccessToken = "access", RefreshToken = "refresh", Scope = "scope", AccessTokenIssueDateUtc = issued
            };
            // Saved only because all four values are set.
            Assert.True(saved.Persist());

            var loaded = new GoogleCredentials(vault, new CredentialSerializer());
            Assert.True(loaded.Load());
            Assert.Equal(("access", "refresh", "scope", issued), (loaded.AccessToken, loaded.RefreshToken, loaded.Scope, loaded.AccessTokenIssueDateUtc));

            // Clear on the second instance empties the vault that both instances share.
            loaded.Clear();
            Assert.Empty(vault.Entries);
            saved.RefreshToken = string.Empty;
            // An empty refresh token makes the set incomplete: Persist returns false and writes
            // nothing, and Load then fails on the empty vault.
            Assert.False(saved.Persist());
            Assert.Empty(vault.Entries);
            Assert.False(loaded.Load());
        }

        [Theory]
        [InlineData(@"C:\clips\Clip.MP4", "video/mp4")]
        [InlineData("notes.txt", "")]
        public void UploadsGetTheMimeTypeOfTheirExtension(string path, string mimeType)
        {
            // The extension is matched without regard to case and the folder part is ignored. An
            // unknown extension such as .txt gives an empty string.
            Assert.Equal(mimeType, ValidTypeHelper.GetValidMimeType(path));
        }

        [Fact]
        public void ARecordingStoredAsAWordDocumentCountsAsVideoOnlyByItsExtension()
        {
            // "camrec" counts as video despite its document MIME type. A real document is refused
            // even under ACCEPTALL, and a video is refused when only images are accepted.
            Assert.True(ValidTypeHelper.IsValidMimeType("application/msword", "camrec", ValidTypeHelper.ValidFileFlags.ACCEPTVIDEOS));
            Assert.False(ValidTypeHelper.IsValidMimeType("application/msword", "doc", ValidTypeHelper.ValidFileFlags.ACCEPTALL));
            Assert.False(ValidTypeHelper.IsValidMimeType("video/mp4", "mp4", ValidTypeHelper.ValidFileFlags.ACCEPTIMAGES));
        }
    }
}
