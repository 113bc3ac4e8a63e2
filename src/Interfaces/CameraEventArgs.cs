/*
 * Base event data for camera events, holding a settable camera reference.
 */
using System;

namespace Mars.Common.Interfaces
{
	public class CameraEventArgs<TCameraInfo, TImageInfo> : EventArgs
		where TCameraInfo : ICameraInfo
	{
		public ICamera<TCameraInfo, TImageInfo> Camera { get; set; }
	}
}
