/*
 * Holds the state and rectangles from face detection, with IsFaceDetected derived from State
 * alone. Clone returns an independent copy, since Rectangle is a value type, which matters because
 * NotSupported is one shared instance whose properties can be set.
 */
using System.Drawing;

namespace Mars.Common.Processing
{
    public class FaceDetectionResult
    {
        public FaceDetectionState State { get; set; }
        public bool IsFaceDetected => State == FaceDetectionState.FaceFound;
        public Rectangle Crop { get; set; }
        public Rectangle Face { get; set; }
        public bool NotFit { get; set; }

        public FaceDetectionResult Clone()
        {
            return new FaceDetectionResult
            {
                State = State,
                Crop = Crop,
                Face = Face,
                NotFit = NotFit
            };
        }

        /// <summary>
        /// FaceDetectionState.NotSupported
        /// </summary>
        public static readonly FaceDetectionResult NotSupported = new FaceDetectionResult
        {
            State = FaceDetectionState.NotSupported
        };
    }
}
