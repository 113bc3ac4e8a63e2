using System.Drawing;
using System.Drawing.Imaging;

namespace Mars.Common.Tools
{
    /// <summary>
    /// The JPEG encoder and its parameters to save an image with; Execute prepares them for the
    /// given image.
    /// </summary>
    public interface IImageCompressionStrategy
    {
        ImageCodecInfo Encoder { get; }
        EncoderParameters EncoderParams { get; }
        void Execute(Image image);
    }
}
