/*
 * Holds foreground and background colours for three controls: account, banner and sign-in. Each
 * field is exposed through a plain get/set property. Values are only stored, with no checks or
 * change notification.
 */
using System.Windows.Media;

namespace Identity.Product.Services.Model
{
    public class ColorTheme
    {
        /// <summary>
        /// A field that is never set keeps default(Color), with alpha and all channels zero, so it
        /// is fully transparent black.
        /// </summary>
        private Color accountControlForeground;
        private Color accountControlBackground;
        private Color bannerControlForeground;
        private Color bannerControlBackground;
        private Color signInControlForeground;
        private Color signInControlBackground;

        /// <summary>
        /// Color is a struct, so the getter returns a copy, and changing that copy leaves the
        /// stored value as it was.
        /// </summary>
        public Color AccountControlForeground
        {
            get { return accountControlForeground; }
            set { accountControlForeground = value; }
        }

        public Color AccountControlBackground
        {
            get { return accountControlBackground; }
            set { accountControlBackground = value; }
        }

        public Color BannerControlForeground
        {
            get { return bannerControlForeground; }
            set { bannerControlForeground = value; }
        }

        public Color BannerControlBackground
        {
            get { return bannerControlBackground; }
            set { bannerControlBackground = value; }
        }

        public Color SignInControlForeground
        {
            get { return signInControlForeground; }
            set { signInControlForeground = value; }
        }

        public Color SignInControlBackground
        {
            get { return signInControlBackground; }
            set { signInControlBackground = value; }
        }
    }
}
