/*
 * The client side: one-way send, request-reply send, and a server-running probe.
 */
using Mars.Common.Tools;

namespace Mars.Common.Messaging
{
    public interface IMessageSender
    {
        void Send<TMessage>(TMessage message);
        TResponse SendAndReceive<TMessage, TResponse>(TMessage message);
        Maybe<bool> IsServerRunning();
    }
}
