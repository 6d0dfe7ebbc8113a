// Stands in for the native path tester (VelneRo::IPathTester) of the recorder's native library.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace VelneRo
{
    /// <summary>
    /// The native tester that the path tester gate holds a pointer to. A folder lies in OneDrive's
    /// synced storage when it is under one of the OneDrive folders that the environment names.
    /// </summary>
    public unsafe struct IPathTester
    {
        private static readonly string[] OneDriveVariables = { "OneDrive", "OneDriveConsumer", "OneDriveCommercial" };

        public static IPathTester* Create()
        {
            return (IPathTester*)NativeMemory.AllocZeroed((nuint)sizeof(IPathTester));
        }

        public static void Release(IPathTester* tester)
        {
            NativeMemory.Free(tester);
        }

        public bool IsOneDrivePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            var folder = WithSeparator(Path.GetFullPath(path));
            foreach (var variable in OneDriveVariables)
            {
                var root = Environment.GetEnvironmentVariable(variable);
                if (!string.IsNullOrEmpty(root) && folder.StartsWith(WithSeparator(Path.GetFullPath(root)), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private static string WithSeparator(string folder)
        {
            return folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }
    }
}
