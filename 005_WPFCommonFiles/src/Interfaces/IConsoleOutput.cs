/*
 * A single Write method that takes text, so output goes through an interface.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface IConsoleOutput
    {
        void Write(string text);
    }
}
