using System;
using VelneRo;

namespace WPFRecorderInterop;

/// <summary>
/// The gate's hold on the native path tester: created with the gate, asked for each path and
/// released once.
/// </summary>
public partial class PathTesterGate
{
	public unsafe PathTesterGate()
	{
		_pathTester = IPathTester.Create();
	}

	~PathTesterGate()
	{
		Dispose(disposing: false);
	}

	public unsafe bool IsOneDrivePath(string path)
	{
		return _pathTester->IsOneDrivePath(path);
	}

	private unsafe void ReleaseTester()
	{
		if (_pathTester != null)
		{
			IPathTester.Release(_pathTester);
			_pathTester = null;
		}
	}
}
