// Stand-in for the ExifUtils library, which no package registry serves: Mars.Common names
// ExifUtils.Exif.ExifProperty as the type of ImageProcessorResult.Tags and uses nothing of it.
namespace ExifUtils.Exif
{
	public class ExifProperty
	{
	}
}
