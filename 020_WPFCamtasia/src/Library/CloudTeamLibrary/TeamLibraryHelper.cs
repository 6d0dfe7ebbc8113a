/*
 * Converts team-library media details from the presentation API into LibraryAssetBasicProperty
 * records, and builds a text key for a team asset. Content type, upload time, duration and
 * thumbnail URL are each normalized by a private helper, which maps failures to fallback values
 * instead of throwing. Other fields are copied directly. Both the created and last-used dates take
 * the upload time.
 */
using System;
using System.Globalization;
using ObsaDex.Api.PresentationApi;
using InteropDependencies.AssetLibrary;
using NeverTranslateNS;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library.CloudTeamLibrary
{
    public static class TeamLibraryHelper
    {
       private static AssetType ToAssetType(MediaContentType contentType)
       {
          // Only image, audio and video map to a known type; every other content type becomes
          // Unknown.
          switch (contentType)
          {
             case MediaContentType.IMAGE:
                return AssetType.Image;
             case MediaContentType.AUDIO:
                return AssetType.Audio;
             case MediaContentType.VIDEO:
                return AssetType.Video;
          }
          return AssetType.Unknown;
       }

        private static DateTime ToDateTime(string value)
        {
            // Parses with the invariant culture; null, empty or unparseable text yields
            // DateTime.MinValue.
            if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime))
            {
                return DateTime.MinValue;
            }

            return dateTime;
        }

      public static LibraryAssetBasicProperty CreateLibraryAssetBasicPropertyFromMediaDetails(MediaDetails mediaDetails,
         double defaultImageDurationInMilliseconds)
      {
         var assetType = ToAssetType(mediaDetails.ContentType);
         double milliseconds = defaultImageDurationInMilliseconds;
         // Images always take the default duration. Other types with a Duration string parse it as
         // a TimeSpan, so 00:01:30 gives 90000 ms. An unparseable string gives 0, and a missing
         // one keeps the default.
         if (assetType != AssetType.Image && !string.IsNullOrEmpty(mediaDetails.Duration))
         {
            TimeSpan timeSpan;
            milliseconds = TimeSpan.TryParse(mediaDetails.Duration, CultureInfo.InvariantCulture, out timeSpan) ? timeSpan.TotalMilliseconds : 0;
         }

         // Duration is stored in editRate units per second: 1500 ms becomes 1500 × 705600000 /
         // 1000 = 1,058,400,000, truncated to long.
         double editRate = 705600000L;
         return new LibraryAssetBasicProperty
         {
            Category = LibraryDefines.TeamLibrariesCategory,
            DisplayName = mediaDetails.Title,
            IsFolder = false,
            Width = mediaDetails.Width,
            Height = mediaDetails.Height,
            ItemType = assetType,
            Creator = mediaDetails.Author,
            ParentFolder = mediaDetails.TeamId,
            CreatedDate = ToDateTime(mediaDetails.UploadDateTime),
                LastUsedDate = ToDateTime(mediaDetails.UploadDateTime),
                ThumbnailUri = ToUri(mediaDetails.ThumbnailUrl),
            EditRate = editRate,
            Duration = (long) (milliseconds * editRate / 1000),
            AssetHash = mediaDetails.Hash,
            Size = (ulong) mediaDetails.SizeInBytes,
            VersionId = mediaDetails.ActiveVersion?.VersionId
         };
      }

        /// <summary>
        /// Only absolute http or https URLs are kept; blank, relative or other-scheme values give
        /// null.
        /// </summary>
        private static Uri ToUri(string thumbnailUrl)
        {
            if (string.IsNullOrWhiteSpace(thumbnailUrl))
            {
                return null;
            }

            if (!Uri.TryCreate(thumbnailUrl, UriKind.Absolute, out var uri))
            {
                return null;
            }

            if (uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeHttp)
            {
                return null;
            }

            return uri;
        }

      public static string AssetIdentifier(AssetViewModel asset)
      {
         // Formats as hash, space, dash, space, version; a null VersionId formats as empty text,
         // which leaves a trailing separator.
         return string.Format(CultureInfo.InvariantCulture, NeverTranslateClass.NeverTranslate("{0} - {1}"), asset.AssetHash, asset.VersionId);
      }
   }
}
