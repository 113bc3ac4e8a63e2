/*
 * Exposes six SettingsType values as AllowedTypes, a single public shared List that any caller can
 * change.
 */
using System.Collections.Generic;

namespace Mars.Common.Profiles
{
    public static class UserProfileSettings
    {
        public static readonly List<SettingsType> AllowedTypes = new List<SettingsType>
        {
            SettingsType.Camera,
            SettingsType.CropFrame,
            SettingsType.ImageResizing,
            SettingsType.ImageCorrection,
            SettingsType.Application,
            SettingsType.Measurements
        };
    }
}
