/*
 * Face detection either is not supported or has found a face.
 */
namespace Mars.Common.Processing
{
    public enum FaceDetectionState
    {
        NotSupported,
        FaceFound
    }
}
