/*
 * Exception type with a fixed invalid-profile-name message, derived from MarsException.
 */
using Mars.Common.Exceptions;

namespace Mars.Common.Profiles
{
  public class InvalidProfileNameException : MarsException
  {
    public InvalidProfileNameException()
        : base("Invalid profile name")
    {
    }
  }
}
