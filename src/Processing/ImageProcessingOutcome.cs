namespace Mars.Common.Processing
{
    /// <summary>
    /// How ImageProcessor.Process ended; Fine and FrameNotFit keep the image.
    /// </summary>
    public enum ImageProcessingOutcome
    {
        Fine,
        FrameNotFit,
        FaceNotFound,
        Skip,
        Cancel
    }
}
