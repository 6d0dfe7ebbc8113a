/*
 * Hub that keeps the latest in-product message and broadcasts each new one to subscribers.
 * Consumers created later can catch up through GetLastMessage.
 */
using System;

namespace WPFCommonFiles.Notifications
{
    public class InProductMessagingHub : IInProductMessagingHub
    {
        private IInProductMessage _lastMessage;

        public void PushMessage(IInProductMessage message)
        {
            // Null is rejected before anything changes. The message is stored before the event
            // fires, so a handler that calls GetLastMessage already sees it.
            _lastMessage = message ?? throw new ArgumentNullException(nameof(message));
            OnInProductMessageReceived(this, new InProductMessageReceivedEventArgs(message));
        }

        public event EventHandler<InProductMessageReceivedEventArgs> InProductMessageReceived;
        protected virtual void OnInProductMessageReceived(object sender, InProductMessageReceivedEventArgs e)
        {
            InProductMessageReceived?.Invoke(sender, e);
        }

        public IInProductMessage GetLastMessage()
        {
            // This is null until the first message is pushed.
            return _lastMessage;
        }
    }
}
