/*
 * Plain in-product message whose contents are the given text, stored unchanged.
 */
namespace WPFCommonFiles.Notifications
{
    public class InProductTextMessage : IInProductMessage
    {
        public InProductTextMessage(string text)
        {
            Contents = text;
        }

        public string Contents { get; }
    }
}
