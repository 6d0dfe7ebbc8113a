using System.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;

namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    /// <summary>
    /// Reference: https://github.com/aspnet/samples/tree/master/samples/aspnetcore/mvc/models/file-uploads
    /// </summary>
    [HttpAuthFilter]
    [ApiController]
    [Route("v1/files")]
    public class FileTransferController : ControllerBase
    {
        /// <summary>
        /// Uploads go to the system temp folder unless a handler changes the directory in the
        /// TransferStarted args.
        /// </summary>
        public string TemporaryFileTransferDirectory { get; set; } = Path.GetTempPath();

        private readonly IFileTransferListener _fileTransferListener;
        private readonly IFileAllowList _fileAllowList;

        public FileTransferController(IFileTransferListener fileTransferListener, IFileAllowList fileAllowList)
        {
            _fileTransferListener = fileTransferListener;
            _fileAllowList = fileAllowList;
        }

        [HttpPost]
        public async Task<IActionResult> PostAsync()
        {
            // Requires a Content-Length header; a chunked request with no length throws here.
            var length = Request.Headers.ContentLength!.Value;
            var fileName = ParseFileName();

            if (string.IsNullOrEmpty(fileName))
            {
                //https://httpstatuses.com/415 HTTP Status 415 - Unsupported Media Type
                return StatusCode(415);
            }
            
            // The name has already passed the allow list before it is decoded, so the decoded form
            // is never checked again.
            fileName = HttpUtility.UrlDecode(fileName);
            
            // Don't rely on or trust the FileName property without validation.
            
            var transferId = Guid.NewGuid().ToString();
            
            var filenameWithoutExtension = Path.GetFileNameWithoutExtension(fileName)!;
            var extension = Path.GetExtension(fileName);
            
            var transferStartedEventArgs =
                new TransferStartedEventArgs(transferId, TemporaryFileTransferDirectory, filenameWithoutExtension, extension);
            
            _fileTransferListener.TransferHasStarted(transferStartedEventArgs);
            
            FileStream? destinationFileStream = null;
            
            // The path is built from the event args after TransferHasStarted, so handlers can
            // change the folder, name or extension.
            var fullFilePath = Path.Combine(
                                transferStartedEventArgs.FileDirectoryPath,
                                transferStartedEventArgs.FileName) +
                               transferStartedEventArgs.FileExtension;
            try
            {
                Directory.CreateDirectory(transferStartedEventArgs.FileDirectoryPath);
                destinationFileStream = CreateUniqueFileStream(transferStartedEventArgs, ref fullFilePath);
            }
            catch (Exception e) when (e is ArgumentException or DirectoryNotFoundException or IOException)
            {
                _fileTransferListener.TransferWasFaulted(new TransferFaultedEventArgs(e, transferId, fullFilePath));
                
                // Cancel deletes the file only if it exists; the failed path is reported as
                // canceled.
                Cancel(fullFilePath, transferId);
                
                // Internal server error because if we couldn't create the directory,
                // the user should have permission to do so and thus give a 403 (or if the device
                // is actually full, a 500 is still the best status they could get so we go 500.
                return StatusCode(500);
            }

            var progressStream = new ProgressStream(destinationFileStream, fullFilePath, transferId)
                { TotalSize = length };
            
            // Progress is detached after closing so the stream drops its reference to this
            // controller.
            progressStream.Progress += Progress;

            try
            {
                await Request.Body.CopyToAsync(progressStream);
            }
            // If the socket is closed before CopyToAsync finishes (a user canceled the transfer),
            // we can't trust that our Outputstream is in a valid state. Any attempt to interact with
            // OutputStream after a DisconnectException will lead to the entire network stream being corrupted,
            // so we must immediately close OutputStream to avoid any use of OutputStream.
            catch
            {
                progressStream.Close();
                progressStream.Progress = null;
                
                // Any failed copy, including a client disconnect, deletes the partial file.
                Cancel(fullFilePath, transferId);
                
                // Status 200 is used because we aren't going to close the connection
                // (there is no response here that would be useful), so we want the
                // server to reset for the next request.
                return Ok();
            }
            
            // using keyword would require extra nesting, so close explicitly
            progressStream.Close();
            progressStream.Progress = null;

            // Completion is reported only after the stream is closed, so the file is complete on
            // disk when handlers read it.
            _fileTransferListener.FileWrittenTo(fullFilePath, transferId);

            return Ok();
        }

        private string? ParseFileName()
        {
            var result = ContentDispositionHeaderValue.TryParse(
                (Microsoft.Extensions.Primitives.StringSegment)Request.Headers.ContentDisposition.ToString(), out var headerValue);

            if (!result)
            {
                return null;
            }
            
            if (!headerValue.FileName.HasValue)
            {
                return null;
            }
            
            // GetFileName strips any directory parts, so "../x.jpg" becomes "x.jpg".
            var requestFilename = Path.GetFileName(headerValue.FileName.Value);
            
            if (string.IsNullOrEmpty(requestFilename))
            {
                return null;
            }

            if (!_fileAllowList.IsValid(requestFilename))
            {
                return null;
            }

            return requestFilename;
        }
        
        private void Cancel(string filePath, string transferId)
        {
            _fileTransferListener.Canceled(filePath, transferId);
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
        }

        /// <summary>
        /// Finds a free name by adding counters, for example "photo.jpg", then "photo (2).jpg",
        /// then "photo (3).jpg". CreateNew makes the existence check race-free.
        /// </summary>
        private static FileStream CreateUniqueFileStream(TransferStartedEventArgs transferStartedEventArgs, ref string fullFilePath)
        {
            var number = 1;
            var extension = transferStartedEventArgs.FileExtension;
            var basePath = Path.Combine(
                transferStartedEventArgs.FileDirectoryPath,
                transferStartedEventArgs.FileName);
            
            FileStream? destinationFileStream;

            do
            {
                try
                {
                    if (System.IO.File.Exists(fullFilePath))
                    {
                        number++;
                        destinationFileStream = null;
                        fullFilePath = $"{basePath} ({number}){extension}";
                    }
                    else
                    {
                        destinationFileStream =
                            new FileStream(fullFilePath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                    }
                }
                // FileStream would throw other exceptions if there are security issues or permissions errors.
                // This is not an exhaustive list.
                // https://learn.microsoft.com/en-us/dotnet/api/system.io.filestream.-ctor?view=net-8.0
                catch (IOException ex) when (ex is DirectoryNotFoundException or DriveNotFoundException or PathTooLongException)
                {
                    throw;
                }
                catch (IOException) when (System.IO.File.Exists(fullFilePath) || Directory.Exists(fullFilePath))
                {
                    number++;
                    destinationFileStream = null;
                    fullFilePath = $"{basePath} ({number}){extension}";
                }
            } while (destinationFileStream == null);

            return destinationFileStream;
        }

        private void Progress(string outputPath, float progress, string transferId)
        {
            _fileTransferListener.SetProgress(outputPath, progress, transferId);
        }
    }
}
