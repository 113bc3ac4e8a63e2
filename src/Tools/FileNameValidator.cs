/*
 * Checks file names against the platform's invalid file-name characters and exposes a printable
 * list of them for messages.
 */
using System.IO;
using System.Linq;

namespace Mars.Common.Tools
{
  public class FileNameValidator
  {
    private readonly char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
    private readonly char[] invalidPathChars = Path.GetInvalidPathChars();

    private readonly string invalidFileNameCharsStr;
    private readonly string invalidPathCharsStr;

    public FileNameValidator()
    {
      // Codes below '!' (space and control characters) are left out of this display text, which is
      // joined by single spaces; ValidateFileName still checks the full array.
      var invalidFileNameChars = this.invalidFileNameChars.Where(chr => chr >= '!');
      invalidFileNameCharsStr = string.Join(" ", invalidFileNameChars);

      var invalidPathChars = this.invalidPathChars.Where(chr => chr >= '!');
      invalidPathCharsStr = string.Join(" ", invalidPathChars);
    }

    public string InvalidFileNameChars
    {
      get { return invalidFileNameCharsStr; }
    }

    public bool ValidateFileName(string fileName)
    {
      return fileName.IndexOfAny(invalidFileNameChars) < 0;
    }
  }
}
