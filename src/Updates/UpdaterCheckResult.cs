/*
 * Outcome of an update check: none, can update, or one of three errors.
 */
namespace Mars.Common.Updates
{
    public enum UpdaterCheckResult
    {
        None,
        CanUpdate,
        LocalXmlFileNotFound,
        LocalXmlFileIncorrect,
        UpdateError
    }
}
