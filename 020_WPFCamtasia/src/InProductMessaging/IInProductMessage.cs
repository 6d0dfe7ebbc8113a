/*
 * Contract for a message that exposes read-only text contents.
 */
namespace WPFCamtasia.InProductMessaging
{
	public interface IInProductMessage
	{
		string Contents { get; }
	}
}
