/*
 * Holds start and end numbers and an IProgress<double> target, and reports steps through Report
 * and SetIncrement.
 */
using System;

namespace SharedManagedTypes.Zip {
	public interface IPartialProgressReporter {
		int StartNum {
			get;
		}

		int EndNum {
			get;
		}

		IProgress<double> Progress {
			get;
		}

		void Report(int multiplier);
		void SetIncrement(int numberOfSteps);
	}
}
