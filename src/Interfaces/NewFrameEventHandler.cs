/*
 * Handler receives the sending ICamera, a non-null Bitmap frame and possibly null image info.
 */
using System.Drawing;
using JetBrains.Annotations;

namespace Mars.Common.Interfaces
{
	public delegate void NewFrameEventHandler<TCameraInfo, TImageInfo>(ICamera<TCameraInfo, TImageInfo> sender, [NotNull] Bitmap frame, [CanBeNull] TImageInfo imageInfo) where TCameraInfo : ICameraInfo;
}
