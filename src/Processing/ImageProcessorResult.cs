using System;
using System.Collections.Generic;
using System.Drawing;
using ExifUtils.Exif;

namespace Mars.Common.Processing
{
    /// <summary>
    /// Result of ImageProcessor.Process method.
    /// Used for UI show error and notification.
    /// </summary>
    public class ImageProcessorResult : IDisposable
    {
        /// <summary>
        /// Outcome is fixed at construction; only image, tags and DPI can change later.
        /// </summary>
        public ImageProcessorResult(ImageProcessingOutcome outcome)
        {
            Outcome = outcome;
        }

        public ImageProcessingOutcome Outcome { get; }
        /// <summary>
        /// Starts as an empty list, never null, unless a caller assigns null.
        /// </summary>
        public ICollection<ExifProperty> Tags { get; set; } = new List<ExifProperty>();
        public Bitmap Image { get; set; }

        public int? Dpi { get; set; }

        public Bitmap ExtraImage { get; set; }

        /// <summary>
        /// Disposes both bitmaps, so a caller that keeps Image must not dispose this result.
        /// </summary>
        public void Dispose()
        {
            Image?.Dispose();
            ExtraImage?.Dispose();
        }

        /// <summary>
        /// Used for processing cancelation
        /// </summary>
        public static readonly ImageProcessorResult Cancel = new ImageProcessorResult(ImageProcessingOutcome.Cancel);

        /// <summary>
        /// Used for checking condition in ImageProcessor.Process
        /// </summary>
        public static readonly ImageProcessorResult Skip = new ImageProcessorResult(ImageProcessingOutcome.Skip);


        /// <summary>
        /// The shared static results carry no bitmaps, so disposing them frees nothing, but they
        /// must not be given images.
        /// </summary>
        public static readonly ImageProcessorResult FaceNotFound = new ImageProcessorResult(ImageProcessingOutcome.FaceNotFound);
        
    }
}
