using System.IO;
using System.Text;

namespace Mars.Common.Messaging
{
    public class StreamString
    {
        /// <summary>
        /// The two-byte length prefix holds at most 65535 bytes.
        /// </summary>
        const int MaxStringLength = 65535;

        readonly Stream stream;
        readonly UnicodeEncoding encoding;
 
        public StreamString(Stream stream) {
            this.stream = stream;
            encoding = new UnicodeEncoding();
        }
 
        public string ReadString()
        {            
            // A big-endian two-byte prefix; at end of stream ReadByte returns -1, giving a
            // negative length.
            int length = stream.ReadByte() * 256;
            length += stream.ReadByte();

            if (length < 0) {
                return null;
            }

            byte[] buffer = new byte[length];
            // One Read call may return fewer bytes than asked, so reading goes on until the whole
            // message is in; if the stream ends first, the rest of the buffer stays zero.
            int offset = 0;
            while (offset < length)
            {
                int count = stream.Read(buffer, offset, length - offset);
                if (count == 0)
                    break;
                offset += count;
            }

            return encoding.GetString(buffer);
        }
 
        public int WriteString(string text)
        {
            // UTF-16, two bytes per char, so at most 32767 chars fit whole.
            byte[] buffer = encoding.GetBytes(text);
            int length = buffer.Length;
            // Longer text is cut at 65535 bytes, which can split a character.
            if (length > MaxStringLength) {
                length = MaxStringLength;
            }
            stream.WriteByte((byte)(length / 256));
            stream.WriteByte((byte)(length & 255));

            stream.Write(buffer, 0, length);
            stream.Flush();

            // Returns the full encoded size plus the prefix, even when the text was cut.
            return buffer.Length + 2;
        }
    }
}
