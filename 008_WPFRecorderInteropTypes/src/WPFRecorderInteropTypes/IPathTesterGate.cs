/*
 * Declares one yes-or-no check that implementations run against a path string.
 */
namespace WPFRecorderInteropTypes;

public interface IPathTesterGate
{
    bool IsOneDrivePath(string path);
}
