using System;
using System.Collections.Generic;
using Google.Apis.Drive.v2;
using Google.Apis.Drive.v2.Data;

namespace DrariZo
{
    public static class ValidTypeHelper
    {
        /// <summary>
        /// Say whether the given file is valid for download.
        /// </summary>
        public static bool IsValidItem(File file, ValidFileFlags flags)
        {
            // A null or empty extension is passed on as an empty string, so the camrec check can
            // call Contains without a null test.
            return IsValidMimeType(file.MimeType, (string.IsNullOrEmpty(file.FileExtension)) ? string.Empty : file.FileExtension, flags);
        }

        /// <summary>
        /// Say whether a mime type (and extension) is accepted by the given flags
        /// </summary>
        /// <param name="mimeType">a valid google drive mimetype</param>
        /// <param name="extension">extension to compare against</param>
        /// <param name="flags">valid file flags</param>
        /// <returns>true if the mime type is accepted</returns>
        public static bool IsValidMimeType(string mimeType, string extension, ValidFileFlags flags)
        {
            if (String.IsNullOrEmpty(mimeType)) return false;
            // Contains rather than equality, so a mime type carrying extra text still matches;
            // each flag is tested on its own, so several may be combined.
            if ((flags & ValidFileFlags.ACCEPTFOLDERS) == ValidFileFlags.ACCEPTFOLDERS && mimeType.Contains("application/vnd.google-apps.folder")) return true;
            if ((flags & ValidFileFlags.ACCEPTIMAGES) == ValidFileFlags.ACCEPTIMAGES && mimeType.Contains("image/")) return true;
            if ((flags & ValidFileFlags.ACCEPTVIDEOS) == ValidFileFlags.ACCEPTVIDEOS)
            {
                // A camrec recording shows up with a Word mime type, so it is only accepted as
                // video when the extension also contains camrec.
                if (mimeType.Contains("video/") || mimeType.Contains("application/x-shockwave-flash") || (mimeType.Contains("application/msword") && extension.Contains("camrec"))) return true;
            }
            if ((flags & ValidFileFlags.ACCEPTAUDIO) == ValidFileFlags.ACCEPTAUDIO && mimeType.Contains("audio/")) return true;
            return false;
        }

        /// <summary>
        /// Lookup a list of valid file types SOLVOFEN supports
        /// </summary>
        public static GoogleDriveExtensionMimeType[] ExtensionMimeTypeFields { get; } = new GoogleDriveExtensionMimeType[]
        {
            new GoogleDriveExtensionMimeType { strExtension = "png", strMimetype = "image/png" },
            new GoogleDriveExtensionMimeType { strExtension = "jpg", strMimetype = "image/jpeg" },
            new GoogleDriveExtensionMimeType { strExtension = "jpeg", strMimetype = "image/jpeg" },
            new GoogleDriveExtensionMimeType { strExtension = "bmp", strMimetype = "image/bmp" },
            new GoogleDriveExtensionMimeType { strExtension = "gif", strMimetype = "image/gif" },
            new GoogleDriveExtensionMimeType { strExtension = "avi", strMimetype = "video/x-msvideo" },
            new GoogleDriveExtensionMimeType { strExtension = "camrec", strMimetype = string.Empty },
            new GoogleDriveExtensionMimeType { strExtension = "mpg", strMimetype = "video/mpeg" },
            new GoogleDriveExtensionMimeType { strExtension = "mp4", strMimetype = "video/mp4" },
            new GoogleDriveExtensionMimeType { strExtension = "trec", strMimetype = "video/mp4" },
            new GoogleDriveExtensionMimeType { strExtension = "mov", strMimetype = "video/quicktime" },
            new GoogleDriveExtensionMimeType { strExtension = "mpeg", strMimetype = "video/mpeg" },
            new GoogleDriveExtensionMimeType { strExtension = "wmv", strMimetype = "video/x-ms-wmv" },
            new GoogleDriveExtensionMimeType { strExtension = "swf", strMimetype = "application/x-shockwave-flash" },
            new GoogleDriveExtensionMimeType { strExtension = "wav", strMimetype = "audio/x-wav" },
            new GoogleDriveExtensionMimeType { strExtension = "mp3", strMimetype = "audio/mpeg" },
            new GoogleDriveExtensionMimeType { strExtension = "wma", strMimetype = "audio/x-ms-wma" }
        };
        /// <summary>
        /// Pairs one lowercase extension with its mime type; an empty mime type means the extension
        /// is valid but has no lookup result.
        /// </summary>
        public struct GoogleDriveExtensionMimeType
        {
            public string strExtension;
            public string strMimetype;
        }

        /// <summary>
        /// Bit flags meant to be combined with OR; ACCEPTALL is 1+2+4+8 = 15, so a new flag must
        /// also be added into ACCEPTALL.
        /// </summary>
        public enum ValidFileFlags
        {
            None = 0,
            ACCEPTIMAGES = 1,
            ACCEPTVIDEOS = 2,
            ACCEPTAUDIO = 4,
            ACCEPTFOLDERS = 8,
            ACCEPTALL = 15
        }
    
        /// <summary>
        /// Say whether a given extension is valid for gdrive
        /// </summary>
        /// <param name="strExtension">extension (e.g. mp4)</param>
        /// <returns>true if valid</returns>
        public static bool IsValidExtension(string strExtension)
        {
            if (String.IsNullOrEmpty(strExtension)) return false;
            for (int i = 0; i < ExtensionMimeTypeFields.Length; i++)
            {
                // Case-insensitive exact match, so "MP4" is accepted but ".mp4" with its dot is
                // not.
                if (String.Compare(strExtension, ExtensionMimeTypeFields[i].strExtension, true) == 0) return true;
            }
            return false;
        }

        /// <summary>
        /// We don't show preview images of the original; we compute preview images ourselves. Therefore
        /// we need to ensure we have JPEG and PNG "export links" since those are the download URLs needed
        /// to read and cache the downsized previews before playback.
        /// </summary>
        /// <param name="exportLinksData">Export link data supplied by google drive.</param>
        /// <param name="exportLink">Place to store the export link url.</param>
        /// <param name="extension">Place to store the export link extension (jpg or png).</param>
        public static void GetValidExportInfo(IDictionary<string, string> exportLinksData, ref string exportLink, ref string extension)
        {
            if (exportLinksData == null) return;
            // Every entry is scanned with no break, so when both JPEG and PNG links exist,
            // whichever comes last in dictionary order wins.
            foreach (KeyValuePair<string, string> kvP in exportLinksData)
            {
                if (kvP.Key.Contains("image/jpeg"))
                {
                    exportLink = kvP.Value;
                    extension = "jpg";
                }
                if (kvP.Key.Contains("image/png"))
                {
                    exportLink = kvP.Value;
                    extension = "png";
                }
            }
        }

        /// <summary>
        /// Returns the mimetype for a given extension.
        /// </summary>
        /// <param name="strExtension">extension, e.g. mp4</param>
        /// <returns>mimetype or, if not listed, an empty string</returns>
        public static string GetValidMimeTypeForExtension(string strExtension)
        {
            for (int i = 0; i < ExtensionMimeTypeFields.Length; i++)
            {
                // EndsWith rather than equality, so "clip.mp4" or ".mp4" also match; table order
                // matters because "mpeg" also ends with "peg", so "jpeg" must stay listed before
                // "mpeg". Entries with an empty mime type are skipped. A null argument throws.
                if (!String.IsNullOrEmpty(ExtensionMimeTypeFields[i].strMimetype) &&
                    strExtension.ToLower().EndsWith(ExtensionMimeTypeFields[i].strExtension.ToLower())) return ExtensionMimeTypeFields[i].strMimetype;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the mimetype for a given filename
        /// </summary>
        /// <param name="strFullPath">full path or just filename, e.g. foo.mp4</param>
        /// <returns>mimetype or, if not listed, an empty string</returns>
        public static string GetValidMimeType(string strFullPath)
        {
            // With no dot, LastIndexOf gives -1 and the whole string is used as the extension,
            // e.g. "mp4" stays "mp4".
            return GetValidMimeTypeForExtension(strFullPath.Substring(strFullPath.LastIndexOf('.') + 1));
        }
    }
}
