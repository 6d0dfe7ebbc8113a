/*
 * Represents one timing preference as a duration in display units and converts it to and from the
 * integer kept in the native configuration. LoadDuration and LoadDefaultDuration divide the stored
 * integer by the conversion factor, and StoreDuration multiplies it back and truncates. The
 * duration is rounded to a fixed number of fractional digits every time it is set.
 */
namespace WPFCamtasia.Preferences
{
	using System;
	using static System.Math;
	using InteropDependencies;
	using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
	using NeverTranslateNS;
	using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
	using WPFCommonViewModel.ViewModel;

	public class PreferencesTimingItemViewModel : ViewModelBase
	{
		private readonly IEditorInterop _editorInterop;
		/// <summary>
		/// Stored units per displayed unit: 1000 turns seconds into stored milliseconds, and 1
		/// stores seconds unchanged.
		/// </summary>
		private readonly int _durationConversion;
		private readonly int _numberOfFractionalDigits;
		private double _duration;
		
		public PreferencesTimingItemViewModel(IEditorInterop editorInterop, string name, NativeConfigType nativeConfigType, double minimumDuration, double maximumDuration, int durationConversion, int numberOfFractionalDigits)
		{
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
			_durationConversion = durationConversion;
			_numberOfFractionalDigits = numberOfFractionalDigits;
			
			if(String.IsNullOrEmpty(name))
			{
				throw new ArgumentException("name should not be null or empty".NeverTranslate());
			}
			Name = name;
			NativeConfigType = nativeConfigType;
			MinimumDuration = minimumDuration;
			MaximumDuration = maximumDuration;
		}

		public string Name { get; }

		public NativeConfigType NativeConfigType { get; }
		
		public double Duration
		{
			get => _duration;
			set
			{
				// The comparison uses the unrounded value, so setting 1.23 when 1.2 is held still
				// rounds back to 1.2 and raises a change notification.
				if(_duration == value)
				{
					return;
				}
				// Math.Round rounds midpoints to even, so 1.25 with one digit becomes 1.2, while
				// 2.37 becomes 2.4. MinimumDuration and MaximumDuration are not applied in this
				// setter.
				_duration = Round(value, _numberOfFractionalDigits);
				OnPropertyChanged();
			}
		}

		public double MinimumDuration { get; }
		
		public double MaximumDuration { get; }

		public void StoreDuration()
		{
			// The cast truncates toward zero; for example, 0.5 seconds with a factor of 1000
			// stores 500.
			_editorInterop.SetNativeConfigIntValue(NativeConfigType, (int) (Duration * _durationConversion));
		}

		public void LoadDuration()
		{
			// This is floating-point division: a stored 1500 with a factor of 1000 loads as 1.5,
			// and the setter then rounds it.
			Duration = (double)_editorInterop.GetNativeConfigIntValue(NativeConfigType) / _durationConversion;
		}

		public void LoadDefaultDuration()
		{
			Duration = (double)_editorInterop.GetNativeConfigDefaultIntValue(NativeConfigType) / _durationConversion;
		}
	}
}
