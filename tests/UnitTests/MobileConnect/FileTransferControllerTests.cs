/*
 * Posts files to the mobile upload controller as in-memory HTTP requests and checks what lands on
 * disk and which server events fire. Each request gets a DefaultHttpContext carrying a body, a
 * length and a Content-Disposition file name, and a new controller bound to one shared
 * HttpConnectServer. That server's TransferStarted handler supplies the target folder.
 * FileComplete and FileCanceled paths are collected for the assertions, and Dispose removes the
 * per-test folder if an upload created it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using ObsaDex.MobileConnect;
using ObsaDex.MobileConnect.HttpServer;
using ObsaDex.MobileConnect.HttpServer.Controllers;
using Xunit;

namespace UnitTests.MobileConnect
{
    public class FileTransferControllerTests : IDisposable
    {
        /// <summary>
        /// A new GUID-named folder per test instance, so name clashes come only from uploads within
        /// one test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "MobileConnect-" + Guid.NewGuid().ToString("N"));
        private readonly HttpConnectServer _server = new HttpConnectServer("app", "PC", "key", 0);
        private readonly List<string> _completed = new List<string>();
        private readonly List<string> _canceled = new List<string>();

        public FileTransferControllerTests()
        {
            // As the host does: the server is the controller's listener, and the host picks the folder.
            _server.TransferStarted += (sender, e) => e.FileDirectoryPath = _folder;
            _server.FileComplete += (sender, e) => _completed.Add(e.Path);
            _server.FileCanceled += (sender, e) => _canceled.Add(e.Path);
        }

        public void Dispose()
        {
            _server.Dispose();
            // A refused upload never creates the folder, so it may be missing.
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        private async Task<IActionResult> PostAsync(string fileName, Stream body, long length)
        {
            var context = new DefaultHttpContext();
            context.Request.Body = body;
            context.Request.ContentLength = length;
            // The name is sent percent-encoded, and the controller decodes it.
            context.Request.Headers.ContentDisposition = "attachment; filename=" + fileName;
            // A new controller per request, since it reads its request from ControllerContext.
            var controller = new FileTransferController(_server, new FileAllowList())
            {
                ControllerContext = new ControllerContext { HttpContext = context }
            };
            return await controller.PostAsync();
        }

        [Fact]
        public async Task UploadsAreSavedUnderTheirDecodedNamesWithoutOverwriting()
        {
            var progress = new List<float>();
            _server.Progress += (sender, e) => progress.Add(e.Progress);
            var first = Encoding.UTF8.GetBytes("first photo");
            var second = Encoding.UTF8.GetBytes("second");

            // The same name twice: %20 decodes to a space, and the second file gets (2) before its
            // extension instead of overwriting the first.
            Assert.IsType<OkResult>(await PostAsync("my%20photo.JPG", new MemoryStream(first), first.Length));
            Assert.IsType<OkResult>(await PostAsync("my%20photo.JPG", new MemoryStream(second), second.Length));

            Assert.Equal(new[] { Path.Combine(_folder, "my photo.JPG"), Path.Combine(_folder, "my photo (2).JPG") }, _completed);
            Assert.Equal(first, File.ReadAllBytes(_completed[0]));
            Assert.Equal(second, File.ReadAllBytes(_completed[1]));
            // Progress is a fraction, ending at 1 for a finished upload.
            Assert.Equal(1f, progress[progress.Count - 1]);
        }

        [Fact]
        public async Task AFileNotOnTheAllowListIsRefusedUnwritten()
        {
            // .exe is not on the allow list, so the controller answers 415.
            var result = await PostAsync("setup.exe", new MemoryStream(new byte[4]), 4);

            Assert.Equal(415, Assert.IsType<StatusCodeResult>(result).StatusCode);
            // The folder was never created, so nothing was written.
            Assert.False(Directory.Exists(_folder));
        }

        [Fact]
        public async Task ABrokenUploadIsCanceledAndItsPartialFileDeleted()
        {
            // The stated length of 1000 exceeds the 100 bytes the stream gives, so the controller
            // reads again and the stream throws.
            var result = await PostAsync("clip.mp4", new BreakingStream(), 1000);

            // A broken upload still answers OK; the failure shows only through FileCanceled.
            Assert.IsType<OkResult>(result);
            Assert.Empty(_completed);
            Assert.Equal(new[] { Path.Combine(_folder, "clip.mp4") }, _canceled);
            // The partial file reported as canceled has been deleted.
            Assert.False(File.Exists(_canceled[0]));
        }

        [Fact]
        public async Task AFolderNamedLikeTheUploadIsSkippedForTheNextFreeName()
        {
            // A directory with the upload's name counts as taken, so the free-name search checks
            // folders as well as files.
            Directory.CreateDirectory(Path.Combine(_folder, "clip.mp4"));

            Assert.IsType<OkResult>(await PostAsync("clip.mp4", new MemoryStream(new byte[4]), 4));

            Assert.Equal(new[] { Path.Combine(_folder, "clip (2).mp4") }, _completed);
        }

        /// <summary>
        /// A request body whose sender goes away after the first bytes.
        /// </summary>
        private sealed class BreakingStream : MemoryStream
        {
            private bool _sent;

            /// <summary>
            /// Holds 100 zero bytes, which the first read returns.
            /// </summary>
            public BreakingStream() : base(new byte[100])
            {
            }

            /// <summary>
            /// The first call reads normally; every later call throws IOException, as a dropped
            /// client would.
            /// </summary>
            public override ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
            {
                if (_sent)
                {
                    throw new IOException("The client disconnected.");
                }

                _sent = true;
                return base.ReadAsync(buffer, cancellationToken);
            }

            /// <summary>
            /// Routes the array overload through the Memory overload, so the break happens
            /// whichever one the controller calls.
            /// </summary>
            public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                return ReadAsync(buffer.AsMemory(offset, count), cancellationToken).AsTask();
            }
        }
    }
}
