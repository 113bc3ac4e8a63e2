/*
 * Envelope on the wire: Type names the payload class, and Data holds its JSON.
 */
namespace Mars.Common.Messaging
{
    public class Message
    {
        public string Type { get; set; }
        public string Data { get; set; }
    }
}
