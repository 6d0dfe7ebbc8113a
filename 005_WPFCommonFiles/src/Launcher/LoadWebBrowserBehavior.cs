/*
 * Attaches to a WebView2 and sets it up with a user data folder under local application data. It
 * turns off context menus, script dialogs and dev tools, then navigates to Url. Each completed
 * navigation sets LoadCompleted, and switching InternetConnectionAvailable to true navigates to
 * Url again.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using NeverTranslateNS;

namespace WPFCommonFiles.Launcher
{
	public class LoadWebBrowserBehavior : Behavior<WebView2>
	{
		public static readonly DependencyProperty UrlProperty =
			DependencyProperty.Register("Url", typeof(string), typeof(LoadWebBrowserBehavior), new PropertyMetadata(string.Empty));

		public static readonly DependencyProperty InternetConnectionAvailableProperty =
			DependencyProperty.Register("InternetConnectionAvailable", typeof(bool),
				typeof(LoadWebBrowserBehavior), new PropertyMetadata(false, OnInternetConnectionAvailableChanged));

		public static readonly DependencyProperty LoadCompletedProperty =
			DependencyProperty.Register("LoadCompleted", typeof(bool),
				typeof(LoadWebBrowserBehavior), new PropertyMetadata(false));

		/// <summary>
		/// Because this is async void, it returns to WPF at the first await; the settings and
		/// Source are applied only after initialization completes.
		/// </summary>
		protected override async void OnAttached()
		{
			AssociatedObject.NavigationCompleted += AssociatedObject_NavigationCompleted;
			// A null browser folder selects the installed WebView2 runtime, and every attached
			// instance uses this same path as its user data folder.
			var path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				"WebView2Cache".NeverTranslate());
				CoreWebView2Environment environment = await CoreWebView2Environment.CreateAsync(null, path);
			await AssociatedObject.EnsureCoreWebView2Async(environment);

			// Turn off undesired browser handlers.
			AssociatedObject.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
			AssociatedObject.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = false;
			AssociatedObject.CoreWebView2.Settings.AreDevToolsEnabled = false;
			AssociatedObject.Source = new Uri(Url);
		}

		private void AssociatedObject_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
		{
			// Set whether or not the navigation succeeded, since e.IsSuccess is not checked.
			LoadCompleted = true;
		}

		public string Url
		{
			get => (string)GetValue(UrlProperty);
			set => SetValue(UrlProperty, value);
		}

		public bool InternetConnectionAvailable
		{
			get => (bool)GetValue(InternetConnectionAvailableProperty);
			set => SetValue(InternetConnectionAvailableProperty, value);
		}

		public bool LoadCompleted
		{
			get => (bool)GetValue(LoadCompletedProperty);
			set => SetValue(LoadCompletedProperty, value);
		}

		static void OnInternetConnectionAvailableChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((LoadWebBrowserBehavior)sender).OnInternetConnectionAvailableChanged();
		}

		void OnInternetConnectionAvailableChanged()
		{
			if (InternetConnectionAvailable)
			{
				// The null-conditional calls make this a no-op before CoreWebView2 exists, for
				// example when the flag changes before OnAttached finishes.
				AssociatedObject?.CoreWebView2?.Navigate(Url);
			}
		}
	}
}
