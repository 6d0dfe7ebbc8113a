/*
 * Result of a send; SendWithRetry keeps trying while it is Fail.
 */
namespace SupportTool.Main
{
    public enum SendResult
    {
        Success,
        Fail
    }
}
