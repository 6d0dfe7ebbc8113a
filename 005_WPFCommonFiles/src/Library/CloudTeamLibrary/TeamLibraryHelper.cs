/*
 * Converts cloud media details into the library's asset properties and supplies the shared naming
 * rules for team assets. Content types map to asset types, dates parse with the invariant culture
 * and fall back to DateTime.MinValue, thumbnails keep only absolute http or https URIs, and
 * durations turn from milliseconds into storage units at a fixed edit rate. AssetIdentifier builds
 * the hash-and-version key that the drag behavior and the manager both use to find a placeholder
 * on the timeline.
 */
using System;
using System.Globalization;
using System.IO;
using InteropDependencies;
using InteropDependencies.AssetLibrary;
using ObsaDex.Api.PresentationApi;

namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    public static class TeamLibraryHelper
    {
        /// <summary>
        /// Only Image, Audio and Video have their own asset type; any other content type becomes
        /// Unknown.
        /// </summary>
        private static AssetType ToAssetType(MediaContentType contentType)
        {
            switch (contentType)
            {
                case MediaContentType.Image:
                    return AssetType.Image;
                case MediaContentType.Audio:
                    return AssetType.Audio;
                case MediaContentType.Video:
                    return AssetType.Video;
                default:
                    return AssetType.Unknown;
            }
        }

        private static DateTime ToDateTime(string value)
        {
            // An unparsable or null value yields DateTime.MinValue instead of throwing.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result) ? result : DateTime.MinValue;
        }

        public static string AssetFileName(string title, string fileExtension)
        {
            // The ordinal comparison is case sensitive: title clip.mp4 with extension .mp4 stays
            // clip.mp4, but clip.MP4 becomes clip.MP4.mp4.
            return (String.CompareOrdinal(Path.GetExtension(title), fileExtension) == 0)
                ? title
                : title + fileExtension;
        }

        public static LibraryAssetBasicProperty CreateLibraryAssetBasicPropertyFromMediaDetails(
            MediaDetails mediaDetails, double defaultImageDurationInMilliseconds)
        {
            AssetType assetType = ToAssetType(mediaDetails.ContentType);

            // Duration is in milliseconds
            double duration = defaultImageDurationInMilliseconds;
            // Images always keep the default duration; any other type with a duration string is
            // parsed as a TimeSpan, and a string that fails to parse gives 0 rather than the
            // default.
            if (assetType != AssetType.Image && !String.IsNullOrEmpty(mediaDetails.Duration))
            {
                duration = TimeSpan.TryParse(mediaDetails.Duration, CultureInfo.InvariantCulture, out TimeSpan timeSpan)
                    ? timeSpan.TotalMilliseconds
                    : 0;
            }

            // EditRate is in ticks per second. 705600000 = Mac ticks per second.
            long editRate = 705600000;

            // Duration here is milliseconds × editRate / 1000, so 2000 ms gives 1,411,200,000; the
            // checked casts throw OverflowException when that value does not fit in a long or when
            // SizeInBytes is negative. CreatedDate and LastUsedDate both take the upload time.
            return new LibraryAssetBasicProperty
            {
                Category = LibraryDefines.TeamLibrariesCategory,
                DisplayName = AssetFileName(mediaDetails.Title, mediaDetails.FileExtension),
                IsFolder = false,
                Width = mediaDetails.Width,
                Height = mediaDetails.Height,
                ItemType = assetType,
                Creator = mediaDetails.Author,
                ParentFolder = mediaDetails.TeamId,
                CreatedDate = ToDateTime(mediaDetails.UploadDateTime),
                LastUsedDate = ToDateTime(mediaDetails.UploadDateTime),
                ThumbnailUri = ToUri(mediaDetails.ThumbnailUrl),
                EditRate = editRate,  // Storage units, not ticks. ITimelineGate.AddLibraryAssetToTimeline converts.
                Duration = checked((long)(duration * editRate / 1000.0)),  // Storage units, not ticks. ITimelineGate.AddLibraryAssetToTimeline converts.
                AssetHash = mediaDetails.Hash,
                Size = checked((ulong)mediaDetails.SizeInBytes),
                VersionId = mediaDetails.ActiveVersion?.VersionId,
            };
        }

        private static Uri ToUri(string thumbnailUrl)
        {
            // Blank, relative or non-web URLs such as file: return null, so the thumbnail is left
            // empty instead of the build failing.
            if (String.IsNullOrWhiteSpace(thumbnailUrl) ||
                !Uri.TryCreate(thumbnailUrl, UriKind.Absolute, out Uri result) ||
                (result.Scheme != Uri.UriSchemeHttps && result.Scheme != Uri.UriSchemeHttp))
            {
                return null;
            }

            return result;
        }

        public static string AssetIdentifier(AssetViewModel asset)
        {
            // Hash abc and version v2 give "abc - v2"; a null version id gives "abc - ", so
            // versionless assets that share a hash share an identifier.
            return $"{asset.AssetHash} - {asset.VersionId}";
        }
    }
}
