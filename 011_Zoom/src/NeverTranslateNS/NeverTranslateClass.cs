/*
 * Identity helper that returns the given string unchanged, null included.
 */
namespace NeverTranslateNS {
	static class NeverTranslateClass {
		public static string NeverTranslate(string s) {
			return s;
		}
	}
}
