/*
 * Builds its MarsException message by formatting the ProfileNotFound resource string with the
 * given profile name.
 */
using Mars.Common.Exceptions;
using Mars.Common.Properties;

namespace Mars.Common.Profiles
{
  public class ProfileNotFoundException : MarsException
  {
    public ProfileNotFoundException(string name)
        : base(string.Format(Resources.ProfileNotFound, name))
    {
    }
  }
}
