/*
 * Adds length-prefixed string reads and writes to pipe streams by way of StreamString; a write
 * returns only after the other end has read every byte.
 */
using System.IO.Pipes;

namespace Mars.Common.Messaging
{
    public static class PipeStreamExtensions
    {
        public static int WriteString(this PipeStream stream, string text)
        {
            var streamString = new StreamString(stream);
            // The length returned is the full encoded size plus the two header bytes.
            int length = streamString.WriteString(text);
            stream.WaitForPipeDrain();
            
            return length;
        }
        
        public static string ReadString(this PipeStream stream)
        {
            var streamString = new StreamString(stream);
            return streamString.ReadString();
        }
    }
}
