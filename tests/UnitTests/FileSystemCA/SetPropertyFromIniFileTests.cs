/*
 * Runs the installer custom action that copies one INI key into a session property. The
 * constructor fills the session properties the action reads: the property to set, its prior value
 * and the section. Each test then names the file and the key. A folder under the temp path, made
 * for each instance, holds the INI files and is deleted in Dispose.
 */
using System;
using System.IO;
using FileSystemCA;
using Microsoft.Deployment.WindowsInstaller;
using Xunit;

namespace UnitTests.FileSystemCA
{
    public sealed class SetPropertyFromIniFileTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ca-" + Guid.NewGuid().ToString("N"));
        private readonly Session _session = new Session();

        public SetPropertyFromIniFileTests()
        {
            Directory.CreateDirectory(_folder);
            // The action writes the value to the property named here, not to a fixed one.
            _session["SOLVOFEN_INIFILESEARCH_PROPERTYTOSET"] = "INSTALLFOLDER";
            _session["INSTALLFOLDER"] = "previous";
            _session["SOLVOFEN_INIFILESEARCH_SECTIONNAME"] = "Paths";
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [WindowsFact]
        public void PropertyTakesTheValueOfTheKeyHoweverLong()
        {
            // 300 characters, so the action must return the whole value and not a shortened one.
            string longValue = new string('x', 300);
            string ini = Path.Combine(_folder, "setup.ini");
            // Written with CRLF line ends, in the usual INI layout.
            File.WriteAllText(ini, "[Paths]\r\nInstall=C:\\Tools\r\nLong=" + longValue + "\r\n");
            _session["SOLVOFEN_INIFILESEARCH_FILENAME"] = ini;

            _session["SOLVOFEN_INIFILESEARCH_KEYNAME"] = "Install";
            Assert.Equal(ActionResult.Success, CustomActions.SOLVOFEN_SetPropertyFromIniFile(_session));
            Assert.Equal(@"C:\Tools", _session["INSTALLFOLDER"]);

            _session["SOLVOFEN_INIFILESEARCH_KEYNAME"] = "Long";
            Assert.Equal(ActionResult.Success, CustomActions.SOLVOFEN_SetPropertyFromIniFile(_session));
            Assert.Equal(longValue, _session["INSTALLFOLDER"]);
        }

        [Fact]
        public void AnUnreadableFileFailsTheActionAndKeepsThePropertyAsItWas()
        {
            _session["SOLVOFEN_INIFILESEARCH_FILENAME"] = Path.Combine(_folder, "missing.ini");
            _session["SOLVOFEN_INIFILESEARCH_KEYNAME"] = "Install";

            // A missing file fails the action, and the property keeps its prior value.
            Assert.Equal(ActionResult.Failure, CustomActions.SOLVOFEN_SetPropertyFromIniFile(_session));
            Assert.Equal("previous", _session["INSTALLFOLDER"]);
            Assert.Contains(_session.LogLines, line => line.StartsWith("Exception: ", StringComparison.Ordinal));
            // The closing log line is written even when the action fails; [^1] is the last line.
            Assert.Equal("End SOLVOFEN_SetPropertyFromIniFile", _session.LogLines[^1]);
        }
    }
}
