/*
 * Two JPEG strategies expose the JPEG codec and a quality parameter for saving images. One uses a
 * fixed compression. The other searches for a compression whose encoded size falls under a limit.
 * Compression is the inverse of quality, so quality is 100 minus compression. The adaptive Execute
 * encodes the image repeatedly into a memory buffer and leaves the chosen level in its compression
 * field, which EncoderParams then reflects, so Execute must run before EncoderParams is read. The
 * constant strategy's Execute does nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Mars.Common.Tools
{
    public class ConstImageCompressionStrategy : IImageCompressionStrategy
    {
        private readonly int compression;

        public ConstImageCompressionStrategy(int compression)
        {
            // A value of 100 itself is accepted and gives quality 0.
            if (compression > 100)
                throw new ArgumentOutOfRangeException("compression", "Compression must be less than 100");
            this.compression = compression;
        }

        public ImageCodecInfo Encoder
        {
            get { return GetEncoder(ImageFormat.Jpeg); }
        }

        public EncoderParameters EncoderParams
        {
            get { return GetEncoderParams(); }
        }

        private EncoderParameters GetEncoderParams()
        {
            EncoderParameters encoderParams = new EncoderParameters(1);
            // For example, compression 25 gives JPEG quality 75.
            encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100 - compression);
            return encoderParams;
        }

        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // Returns the codec whose FormatID equals the format's GUID, or null when none
            // matches.
            return ImageCodecInfo.GetImageDecoders().FirstOrDefault(codec => codec.FormatID == format.Guid);
        }

        public void Execute(Image image)
        {
        }
    }

    public class AdaptiveImageCompressionStrategy : IImageCompressionStrategy
    {
        private readonly int maxCompression;
        private readonly int minCompression;

        private readonly int maxSize;

        /// <summary>
        /// The level being tried, which GetEncoderParams reads; after Execute it holds the last
        /// level encoded.
        /// </summary>
        private int compression;
        private readonly int compressionLimit;
        /// <summary>
        /// One parameter object is reused, and each read of EncoderParams replaces its single
        /// entry.
        /// </summary>
        private readonly EncoderParameters encoderParams = new EncoderParameters(1);

        public AdaptiveImageCompressionStrategy(int maxCompression, int minCompression, int maxSize)
        {
            // The maximum itself is the last level tried before giving up.
            compressionLimit = maxCompression;
            this.maxCompression = maxCompression;
            this.minCompression = minCompression;
            this.maxSize = maxSize;
        }

        public ImageCodecInfo Encoder
        {
            get { return GetEncoder(ImageFormat.Jpeg); }
        }

        public EncoderParameters EncoderParams
        {
            get { return GetEncoderParams(); }
        }

        private EncoderParameters GetEncoderParams()
        {
            encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (100 - compression));
            return encoderParams;
        }

        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            return ImageCodecInfo.GetImageDecoders().FirstOrDefault(codec => codec.FormatID == format.Guid);
        }

        /// <summary>
        /// Each call searches from the bounds the constructor was given, so one instance serves
        /// image after image.
        /// </summary>
        public void Execute(Image image)
        {
            int maxCompression = this.maxCompression, minCompression = this.minCompression;
            // The search starts at the lightest compression, so an image that already fits is
            // encoded only once.
            int imageCompression = minCompression;

            using (MemoryStream stream = new MemoryStream())
            {
                int step = 0;
                bool decrease;
                do
                {
                    compression = imageCompression;
                    // Emptying the buffer makes Length measure only this attempt.
                    stream.SetLength(0);
                    image.Save(stream, Encoder, EncoderParams);

                    // A result under the limit makes this level the new upper bound and steps
                    // toward lighter compression; a result that is too large makes it the new
                    // lower bound and steps toward heavier compression.
                    decrease = stream.Length < maxSize;
                    if (decrease)
                    {
                        maxCompression = compression;
                        step = (maxCompression - minCompression) / 2;
                        imageCompression -= step;
                    }
                    else
                    {
                        // A result that is still too large at the maximum level means no allowed
                        // level fits, so the call throws.
                        if (compression >= compressionLimit)
                            throw new ArgumentOutOfRangeException();

                        minCompression = compression;
                        step = (maxCompression - minCompression) / 2;
                        // Forcing a step of 1 keeps the search moving when the bounds are
                        // adjacent; e.g. with min 36 and max 37, level 37 is still tried.
                        if (step == 0)
                            step = 1;
                        imageCompression += step;
                    }

                    // The search stops once a level fits and the next step would be one level or
                    // less. For example, with bounds 10–90, where 50, 40 and 37 fit, the tries are
                    // 10, 50, 30, 40, 35, 37, and 37 is kept.
                    if (decrease && step <= 1)
                        break;
                } while (compression < compressionLimit);
            }
        }
    }
}
