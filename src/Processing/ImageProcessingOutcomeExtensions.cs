namespace Mars.Common.Processing
{
    /// <summary>
    /// Extension for work with ImageProcessorResult
    /// </summary>
    public static class ImageProcessingOutcomeExtensions
    {
        /// <summary>
        /// Check: should we save an image or not
        /// </summary>
        /// <param name="result">Result of ImageProcessor.Process method</param>
        /// <returns>true, is sholud save; false, shouldn't save</returns>
        public static bool ShouldSave(this ImageProcessorResult result) => result.Outcome == ImageProcessingOutcome.Fine ||
                                                                           result.Outcome == ImageProcessingOutcome.FrameNotFit;
    }
}
