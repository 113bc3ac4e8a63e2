/*
 * Derives the shared data directory, the default settings file path and the profiles folder from
 * AppInfo's common data directory, and passes through AppInfo's capture flag.
 */
using System.IO;

namespace Mars.Common.Profiles
{
  internal class Environment
  {
    private const string DefaultConfName = @"defaultSettings.conf";

    public static string AppDataDir
    {
      get { return AppInfo.CommonDataDir; }
    }

    public static string DefaultConfFile
    {
      get { return Path.Combine(AppDataDir, DefaultConfName); }
    }

    public static string ProfilesDir
    {
      get { return Path.Combine(AppDataDir, @"Profiles"); }
    }

    public static bool IsCapture
    {
      get { return AppInfo.IsCapture; }
    }
  }
}
