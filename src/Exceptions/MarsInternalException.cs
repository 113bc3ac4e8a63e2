/*
 * Derives from MarsException and adds no members, so it can be caught as MarsException. Each
 * constructor forwards its arguments unchanged to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Mars.Common.Exceptions
{
    [Serializable]
    public class MarsInternalException : MarsException
    {
        public MarsInternalException()
            : base()
        {
            
        }

        public MarsInternalException(String message)
            : base(message)
        {
            
        }

        public MarsInternalException(String message, Exception innerException)
            : base(message, innerException)
        {
            
        }

        /// <summary>
        /// Needed so that deserialization of this [Serializable] exception can restore the base
        /// exception state.
        /// </summary>
        protected MarsInternalException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }
    }
}
