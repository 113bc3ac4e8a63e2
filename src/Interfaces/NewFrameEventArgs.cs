/*
 * Adds a frame bitmap and image info of generic type to camera event data.
 */
using System.Drawing;

namespace Mars.Common.Interfaces
{
	public class NewFrameEventArgs<TCameraInfo, TImageInfo> : CameraEventArgs<TCameraInfo, TImageInfo>
		where TCameraInfo : ICameraInfo
	{
		public Bitmap Frame { get; set; }
		public TImageInfo ImageInfo { get; set; }
	}
}
