/*
 * Identity functions that hand back their string or formattable string argument unchanged.
 */
namespace NeverTranslateNS {
  using System;

  internal static class NeverTranslateClass {
    public static string NeverTranslate ( string s ) { return s; }

    public static FormattableString NeverTranslateFmt ( FormattableString s ) { return s; }
  }
}
