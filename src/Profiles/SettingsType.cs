/*
 * Six kinds of settings, from Camera to Measurements.
 */
namespace Mars.Common.Profiles
{
    public enum SettingsType
    {
        Camera,
        CropFrame,
        ImageResizing,
        ImageCorrection,
        Application,
        Measurements
    }
}
