/*
 * Camera event data for finished playback, plus a settable Error exception.
 */
using System;

namespace Mars.Common.Interfaces
{
	public class PlayingFinishedEventArgs<TCameraInfo, TImageInfo> : CameraEventArgs<TCameraInfo, TImageInfo>
		where TCameraInfo : ICameraInfo
	{
		public Exception Error { get; set; }
	}
}
