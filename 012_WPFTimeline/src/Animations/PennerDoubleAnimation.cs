using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace WPFTimeline.Animations
{
	/// <summary>
	/// Animates a double from one value to another along one of Robert Penner's easing equations.
	/// </summary>
	public class PennerDoubleAnimation : DoubleAnimationBase
	{
		[System.ComponentModel.TypeConverter(typeof(PennerDoubleAnimationTypeConverter))]
		public enum Equations
		{
			ExpoEaseOut
		}

		private readonly Equations _equation;
		private readonly double _from;
		private readonly double _to;

		public PennerDoubleAnimation(Equations equation, double from, double to, Duration duration)
		{
			_equation = equation;
			_from = from;
			_to = to;
			Duration = duration;
		}

		protected override double GetCurrentValueCore(double defaultOriginValue, double defaultDestinationValue, AnimationClock animationClock)
		{
			double progress = animationClock.CurrentProgress ?? 1.0;
			return Ease(_equation, progress, _from, _to - _from);
		}

		/// <summary>
		/// The eased value at progress t (0 to 1) of a change c that starts at b.
		/// </summary>
		private static double Ease(Equations equation, double t, double b, double c)
		{
			switch (equation)
			{
				case Equations.ExpoEaseOut:
				default:
					return t >= 1.0 ? b + c : c * (-Math.Pow(2, -10 * t) + 1) + b;
			}
		}

		protected override Freezable CreateInstanceCore()
		{
			return new PennerDoubleAnimation(_equation, _from, _to, Duration);
		}
	}
}
