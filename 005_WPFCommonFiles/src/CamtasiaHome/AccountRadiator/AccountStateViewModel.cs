/*
 * Abstract bindable base for account display states. It keeps the identity and bitmap services for
 * subclasses and rejects nulls for either. Its virtual display properties default to empty strings
 * and a null profile image, so a subclass overrides only what its state shows.
 */
using Prism.Mvvm;
using System;
using System.Windows.Media;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Services;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
	public abstract class AccountStateViewModel : BindableBase
	{
		protected IIdentityService IdentityService { get; }
		protected IBitmapService BitmapService { get; }

		protected AccountStateViewModel(IIdentityService identityService, IBitmapService bitmapService)
		{
			IdentityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
			BitmapService = bitmapService ?? throw new ArgumentNullException(nameof(bitmapService));
		}

		public virtual string IdentityPrimaryText => string.Empty;

		public virtual string IdentitySecondaryText => string.Empty;

		public virtual string EmailAccountName => string.Empty;

		public virtual string EmailDomain => string.Empty;

		public virtual ImageSource ProfileImage => null;
	}
}
