/*
 * Orders strings with the Windows shell function StrCmpLogicalW, which compares runs of digits as
 * numbers, so "file2" sorts before "file10".
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WPFCamtasia.Sorting
{
	public class NaturalStringComparer : IComparer<string>
	{
		public int Compare(string x, string y)
		{
			return NativeMethods.StrCmpLogicalW(x, y);
		}

		internal static class NativeMethods
		{
			[DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
			public static extern int StrCmpLogicalW(string x, string y);
		}
	}
}
