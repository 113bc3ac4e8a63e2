/*
 * A message server's contract: handlers are registered per message type, with or without a reply.
 */
using System;

namespace Mars.Common.Messaging
{
    public interface IMessageListener
    {
        bool IsRunning { get; }
        void Start();
        void Stop();
        void RegisterMessageHandler<TMessage>(Action<TMessage> handler);
        void RegisterMessageHandler<TMessage, TResponse>(Func<TMessage, TResponse> handler);
    }
}
