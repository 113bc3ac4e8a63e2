/*
 * Sends messages to a server over a local named pipe and checks whether that server is up. Each
 * Send or SendAndReceive opens a fresh connection through DoWithServer, which keeps it in the
 * clientStream field only while the action runs and then disposes it, so SendMessage and
 * ReceiveResponse work only inside such an action. Messages go out as a JSON envelope whose Type
 * is the payload's runtime class name and whose Data is the payload's own JSON text.
 * IsServerRunning connects with a short timeout and reports running, not running, or unknown.
 */
using System;
using System.IO.Pipes;
using System.Security.Principal;
using System.Web.Script.Serialization;
using Mars.Common.Logging;
using Mars.Common.Tools;

namespace Mars.Common.Messaging
{
    public class Client : ClientBase
    {
        static readonly MarsLogger log = SlaveLog.Instance;

        /// <summary>
        /// "." names the local machine, so the pipe is looked up only on this computer.
        /// </summary>
        const string ServerName = ".";

        readonly string pipeName;

        NamedPipeClientStream clientStream;

        public Client(string pipeName)
        {
            this.pipeName = pipeName;
        }

        public override void Send<TMessage>(TMessage message)
        {
            DoWithServer(() => { SendMessage(message); });
        }

        public override TResponse SendAndReceive<TMessage, TResponse>(TMessage message)
        {
            // The response is filled in by the closure below; it stays default when the server's
            // reply cannot be read.
            var response = default(TResponse);
            DoWithServer(() =>
            {
                SendMessage(message);
                response = ReceiveResponse<TResponse>();
            });
            return response;
        }

        /// <summary>
        /// Connect has no timeout here, so this blocks until the server's pipe accepts a
        /// connection; the using block disposes the stream even if the action throws.
        /// </summary>
        protected void DoWithServer(Action action)
        {
            using (clientStream = CreateClientStream())
            {
                clientStream.Connect();
                action();
            }
            clientStream = null;
        }

        NamedPipeClientStream CreateClientStream(TokenImpersonationLevel impersonationLevel = TokenImpersonationLevel.None)
        {
            return new NamedPipeClientStream(
                serverName: ServerName,
                pipeName: pipeName,
                desiredAccessRights: PipeAccessRights.ReadWrite,
                options: PipeOptions.None,
                impersonationLevel: impersonationLevel,
                inheritability: System.IO.HandleInheritability.Inheritable
            );
        }

        /// <summary>
        /// Uses the short runtime class name, so an instance of a class Foo goes out with Type
        /// "Foo" whatever the generic type argument was.
        /// </summary>
        void SendMessage(object message)
        {
            var type = message.GetType().Name;
            SendMessage(type, message);
        }

        protected void SendMessage(string type, object data)
        {
            // The payload is serialized first and its JSON text stored as a plain string in Data,
            // so it is encoded twice: once alone, then escaped inside the envelope.
            var serializer = new JavaScriptSerializer();
            var messageText = serializer.Serialize(data);
            var envelope = new Message {Type = type, Data = messageText};
            string envelopeText = serializer.Serialize(envelope);
            clientStream.WriteString(envelopeText);
        }

        TResponse ReceiveResponse<TResponse>()
        {
            string responseText = clientStream.ReadString();
            // Null means the stream ended before a length header arrived; the caller then gets
            // default(TResponse).
            if (responseText == null)
                return default;

            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<TResponse>(responseText);
        }

        public override Maybe<bool> IsServerRunning()
        {
            log.InfoFormat("User: {0}/{1}", Environment.UserDomainName, Environment.UserName);
            log.InfoFormat("ProcessId: {0}", System.Diagnostics.Process.GetCurrentProcess().Id);

            // None is tried first; a definite true or false is returned at once.
            Maybe<bool> result = IsServerRunningInternal(TokenImpersonationLevel.None);
            if (!result.IsNothing)
                return result;            

            log.Info("Cann't determine master instance presence. Trying other impersonation levels...");
            // The four remaining levels are tried in turn so that each outcome is logged; the
            // value returned is still the one from the None attempt.
            foreach (TokenImpersonationLevel impersonationLevel in new [] {
                TokenImpersonationLevel.Anonymous,
                TokenImpersonationLevel.Identification,
                TokenImpersonationLevel.Impersonation,
                TokenImpersonationLevel.Delegation,
            })
            {
                IsServerRunningInternal(impersonationLevel);
            }
            return result;
        }

        Maybe<bool> IsServerRunningInternal(TokenImpersonationLevel impersonationLevel)
        {
            log.Info($"Trying to connect to master with impersonation level: {impersonationLevel}");

            try
            {
                using (NamedPipeClientStream stream = CreateClientStream(impersonationLevel))
                {
                    // A 300 ms limit; success means a server has the pipe open, and the using
                    // block closes the probe connection right away.
                    stream.Connect(timeout: 300);
                }
            }
            catch (TimeoutException)
            {
                // A timeout means no server opened the pipe, which counts as a definite no.
                log.Info("Connecting to server timed out - treating as no master instance.");
                return false;
            }
            catch (System.IO.IOException ioException)
            {
                // IO and access errors leave the answer unknown and come back as Nothing.
                log.WarnFormat("Connection to server IO exception: {0}", ioException);
                return Maybe<bool>.Nothing;
            }
            catch (UnauthorizedAccessException accessException)
            {
                log.WarnFormat("Connection to server unauthorized access exception: {0}", accessException);
                return Maybe<bool>.Nothing;
            }

            log.Info("Running master instance found.");
            return true;
        }
    }
}
