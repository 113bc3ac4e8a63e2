/*
 * Checks over TCP whether a server on this machine answers a PING on loopback port 55555 with
 * PONG.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Mars.Common.Logging;
using Mars.Common.Tools;

namespace Mars.Common.Messaging
{
    public class ClientHttp : ClientBase
    {
        static readonly MarsLogger log = SlaveLog.Instance;

        const int Port = 55555;

        public override void Send<TMessage>(TMessage message) { }

        public override TResponse SendAndReceive<TMessage, TResponse>(TMessage message)
        {
            return default(TResponse);
        }

        public override Maybe<bool> IsServerRunning()
        {
            try
            {
                using (var client = new TcpClient())
                {
                    // 5 seconds becomes 5000 ms, used for both send and receive; the Connect call
                    // itself is not bounded by these.
                    int timeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds;
                    client.SendTimeout = timeout;
                    client.ReceiveTimeout = timeout;
                    client.Connect(IPAddress.Loopback, Port);

                    using (NetworkStream stream = client.GetStream())
                    {
                        var streamString = new StreamString(stream);
                        streamString.WriteString("PING");
                        // Only the exact reply "PONG" counts as running; any other text, or null
                        // when the stream ends early, gives false.
                        return streamString.ReadString() == "PONG";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a refused connection or a timeout, is logged and reported
                // as false, never as Nothing.
                log.Info($"TCP error: {ex}");
            }

            return false;
        }
    }
}
