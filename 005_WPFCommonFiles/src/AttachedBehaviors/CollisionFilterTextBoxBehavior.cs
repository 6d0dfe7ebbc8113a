/*
 * Validates a TextBox against a list of names attached to it through
 * CollisionNameProperty.CollisionNames. The base behavior gets its rule from CreateValidationRule,
 * which builds a CollisionValidationRule from the current list and ErrorMessage. A
 * PropertyChangeNotifier watches the attached property and copies a newly assigned list into the
 * rule that already exists. Dispose unsubscribes from the notifier and releases it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonControls.ValidationRules;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class CollisionFilterTextBoxBehavior : BaseValidationRuleTextBoxBehavior, IDisposable
	{
		private PropertyChangeNotifier _notifier;

		public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register("ErrorMessage", typeof(string),
			typeof(CollisionFilterTextBoxBehavior), new PropertyMetadata(string.Empty));

		public string ErrorMessage
		{
			get
			{
				return (string)GetValue(ErrorMessageProperty);
			}
			set
			{
				SetValue(ErrorMessageProperty, value);
			}
		}

		/// <summary>
		/// ErrorMessage is copied only when the rule is built; this class keeps only CollisionNames
		/// in step afterwards.
		/// </summary>
		protected override ValidationRule CreateValidationRule()
		{
			return new CollisionValidationRule
			{
				CollisionNames = CollisionNameProperty.GetCollisionNames(AssociatedObject),
				ErrorMessage = ErrorMessage
			};
		}

		protected override void OnAttached()
		{
			_notifier = new PropertyChangeNotifier(AssociatedObject, CollisionNameProperty.CollisionNamesProperty);
			_notifier.ValueChanged += OnValueChanged;
			base.OnAttached();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose(false) does nothing. Dispose(true) assumes OnAttached has run, since _notifier
		/// is null until then.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_notifier.ValueChanged -= OnValueChanged;
				_notifier.Dispose();
			}
		}

		/// <summary>
		/// Before the base class has built a rule, _validationRule is null and the change is
		/// skipped; CreateValidationRule reads the current list when it does run.
		/// </summary>
		private void OnValueChanged(object sender, EventArgs e)
		{
			if (_validationRule != null)
			{
				(_validationRule as CollisionValidationRule).CollisionNames = CollisionNameProperty.GetCollisionNames(AssociatedObject);
			}
		}
	}

	/// <summary>
	/// The default value is null, so a TextBox without the attached list hands the rule a null
	/// CollisionNames.
	/// </summary>
	public static class CollisionNameProperty
	{
		public static readonly DependencyProperty CollisionNamesProperty =
			DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("CollisionNames"), typeof(List<string>), typeof(CollisionNameProperty), new PropertyMetadata(null));

		public static void SetCollisionNames(UIElement element, List<string> value)
		{
			element.SetValue(CollisionNamesProperty, value);
		}

		public static List<string> GetCollisionNames(UIElement element)
		{
			return (List<string>)element.GetValue(CollisionNamesProperty);
		}
	}
}
