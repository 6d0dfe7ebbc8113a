/*
 * IOException that carries the display name of the asset it concerns and builds its message from
 * that name; ToString returns just the message followed by the stack trace, leaving out the type
 * name and any inner exception.
 */
using System;
using System.IO;

namespace WPFCommonFiles.Library.Exceptions
{
    public class AssetIOException : IOException
    {
        /// <summary>
        /// This constructor leaves AssetDisplayName null and uses the default IOException message.
        /// </summary>
        public AssetIOException()
        {
        }

        public AssetIOException(string assetDisplayName) : base(NeverTranslateNS.NeverTranslateClass.NeverTranslate("An AssetIOException was thrown for the asset named: " + assetDisplayName))
        {
            this.AssetDisplayName = assetDisplayName;
        }

        public AssetIOException(string assetDisplayName, Exception innerException) : base(NeverTranslateNS.NeverTranslateClass.NeverTranslate("An AssetIOException was thrown for the asset named: " + assetDisplayName), innerException)
        {
            this.AssetDisplayName = assetDisplayName;
        }

        public override string ToString()
        {
            return this.Message + this.StackTrace;
        }

        /// <summary>
        /// Set only by the constructors, so it cannot change after the exception is created.
        /// </summary>
        public string AssetDisplayName { get; private set; }
    }
}
