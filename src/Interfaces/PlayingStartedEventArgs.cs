/*
 * Camera event data for started playback; adds nothing beyond the camera.
 */
namespace Mars.Common.Interfaces
{
	public class PlayingStartedEventArgs<TCameraInfo, TImageInfo> : CameraEventArgs<TCameraInfo, TImageInfo>
		where TCameraInfo : ICameraInfo
	{
	}
}
