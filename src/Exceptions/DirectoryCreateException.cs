/*
 * Wraps a failure to create a directory, building the message from a resource format string with
 * the path and keeping the original exception as the inner one; instances come only from Create.
 */
using System;
using Mars.Common.Properties;

namespace Mars.Common.Exceptions
{
    public class DirectoryCreateException : MarsException
    {
        private DirectoryCreateException(string message, Exception inner) : 
            base(message, inner)
        { }

        public static DirectoryCreateException Create(string path, Exception inner)
        {
            return new DirectoryCreateException(
                String.Format(Resources.SaveFileError, path), 
                inner);
        }
    }
}
