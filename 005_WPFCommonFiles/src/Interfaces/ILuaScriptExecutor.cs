/*
 * Runs Lua script text and returns a string result, and can close the Lua environment.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface ILuaScriptExecutor
    {
        string ExecuteLuaScript(string scriptText);
        void CloseLuaEnvironment();
    }
}
