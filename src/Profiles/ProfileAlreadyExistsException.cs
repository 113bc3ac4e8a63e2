/*
 * Internal MarsException subclass whose constructor supplies a fixed profile-already-exists
 * message.
 */
using Mars.Common.Exceptions;

namespace Mars.Common.Profiles
{
  internal class ProfileAlreadyExistsException : MarsException
  {
    public ProfileAlreadyExistsException()
        : base("Profile already exists")
    {
    }
  }
}
