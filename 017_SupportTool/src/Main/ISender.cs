/*
 * Delivers files and reports its progress as header and message text.
 */
namespace SupportTool.Main
{
    interface ISender
    {
        string StatusHeader { get; }
        string StatusMessage { get; }
        SendResult SendFiles(params string[] files);
    }
}
