/*
 * Supplies fixed default content for a UI. The constructor fills a dictionary with one entry per
 * content type, and each entry pairs a headline and body text from resources with one shared
 * image. GetContent looks entries up in that dictionary. Each link method builds a new Uri from a
 * constant address passed through NeverTranslate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Identity.Product.UI.Interfaces;
using static NeverTranslateNS.NeverTranslateClass;

namespace Identity.Product.UI.Providers
{
	public class DefaultContentProvider : IContentProvider
	{
        /// <summary>
        /// Being static, this image is created once from a pack URI in the application's resources,
        /// and every instance and content entry shares that one object.
        /// </summary>
        private static readonly ImageSource DefaultContentImage = new BitmapImage(new Uri("pack://application:,,,/Identity-UI-Win;component/Images/obsadex.png"));
		/// <summary>
		/// The dictionary is filled only in the constructor. Dictionary.Add throws on a duplicate
		/// key, so each content type can be added just once.
		/// </summary>
		private readonly Dictionary<ContentType, DefaultContent> _contentMapping = new Dictionary<ContentType, DefaultContent>();

		public DefaultContentProvider()
		{
			// Welcome is the only entry with ImageAboveHeadline set to true. The other five
			// entries set it to false.
			_contentMapping.Add(
				ContentType.Welcome,
				new DefaultContent
					{
						Headline = CommonManagedRes.IdentityProductSDK.DefaultWelcomeContentHeadline,
						BodyText = CommonManagedRes.IdentityProductSDK.DefaultWelcomeContentDetail,
						Image = DefaultContentImage,
						ImageAboveHeadline = true
					});

			_contentMapping.Add(
				ContentType.EnterKey,
				new DefaultContent
				{
					Headline = CommonManagedRes.IdentityProductSDK.DefaultEnterKeyContentHeadline,
                    BodyText = CommonManagedRes.IdentityProductSDK.DefaultEnterKeyContentDetail,
					Image = DefaultContentImage,
					ImageAboveHeadline = false
				});

			_contentMapping.Add(
				ContentType.Registration,
				new DefaultContent
				{
					Headline = CommonManagedRes.IdentityProductSDK.DefaultRegistrationContentHeadline,
                    BodyText = CommonManagedRes.IdentityProductSDK.DefaultRegistrationContentDetail,
					Image = DefaultContentImage,
					ImageAboveHeadline = false
				});

			_contentMapping.Add(
				ContentType.ContinueTrial,
				new DefaultContent
				{
				    Headline = CommonManagedRes.IdentityProductSDK.DefaultContinueTrialContentHeadline,
				    BodyText = CommonManagedRes.IdentityProductSDK.DefaultContinueTrialContentDetail,
					Image = DefaultContentImage,
					ImageAboveHeadline = false
				});

			_contentMapping.Add(
				ContentType.Expired,
				new DefaultContent
				{
                    Headline = CommonManagedRes.IdentityProductSDK.DefaultExpiredContentHeadline,
                    BodyText = CommonManagedRes.IdentityProductSDK.DefaultExpiredContentDetail,
					Image = DefaultContentImage,
					ImageAboveHeadline = false
				});

			_contentMapping.Add(
				ContentType.TrialEnded,
				new DefaultContent
				{
                    Headline = CommonManagedRes.IdentityProductSDK.DefaultTrialEndedContentHeadline,
                    BodyText = CommonManagedRes.IdentityProductSDK.DefaultTrialEndedContentDetail,
					Image = DefaultContentImage,
					ImageAboveHeadline = false
				});
		}

		/// <summary>
		/// The indexer throws KeyNotFoundException for any ContentType without an entry, so only
		/// the six types added in the constructor resolve. Repeated calls for the same type return
		/// the same DefaultContent instance.
		/// </summary>
		public IContent GetContent(ContentType contentType)
		{
			return _contentMapping[contentType];
		}

        public Uri GetHelpLink(AssistanceType linkType)
        {
            return new Uri(NeverTranslate("http://www.obsadex.com"));
        }

        public Uri GetSignInLink(bool isTrial)
        {
            return new Uri(NeverTranslate("https://signin.obsadex.com"));
        }

        public Uri GetUpgradeCenterLink()
        {
            return new Uri(NeverTranslate("https://www.obsadex.com/"));
        }

        public Uri GetPreviousVersionDownloadLink()
        {
            return new Uri(NeverTranslate("https://www.obsadex.com/"));
        }

        /// <summary>
        /// This private holder implements IContent, and only this provider creates instances of it.
        /// </summary>
        private class DefaultContent : IContent
		{
			public string Headline { get; set; }

			public string BodyText { get; set; }

			public ImageSource Image { get; set; }

			public bool ImageAboveHeadline { get; set; }
		}
	}
}
