/*
 * A MarsInternalException subtype that adds no state, so a handler for MarsInternalException also
 * catches it. Each constructor passes its arguments straight to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Mars.Common.Exceptions
{
    [Serializable]
    public class MarsCameraInRunningStateException : MarsInternalException
    {
        public MarsCameraInRunningStateException()
            : base()
        {

        }

        public MarsCameraInRunningStateException(String message)
            : base(message)
        {

        }

        public MarsCameraInRunningStateException(String message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// This constructor lets the [Serializable] type be rebuilt when it is deserialized.
        /// </summary>
        protected MarsCameraInRunningStateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
