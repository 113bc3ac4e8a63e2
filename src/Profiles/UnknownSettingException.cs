/*
 * Internal MarsException whose message adds the given setting name after a fixed prefix.
 */
using Mars.Common.Exceptions;

namespace Mars.Common.Profiles
{
  internal class UnknownSettingException : MarsException
  {
    public UnknownSettingException(string name)
        : base("Unknown setting name: " + name)
    {
    }
  }
}
