/*
 * Holds an unmanaged path tester pointer and releases it through ReleaseTester, both from
 * DestroyGate and from either branch of Dispose(bool).
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VelneRo;
using WPFRecorderInteropTypes;

namespace WPFRecorderInterop;

public partial class PathTesterGate : IPathTesterGate, IDisposable
{
	private unsafe IPathTester* _pathTester;

	private void DestroyGate()
	{
		ReleaseTester();
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both branches call ReleaseTester, so the pointer is released whatever value the
		// disposing flag has.
		if (disposing)
		{
			ReleaseTester();
		}
		else
		{
			ReleaseTester();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
