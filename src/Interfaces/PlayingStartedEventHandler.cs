/*
 * Handler receiving only the sending ICamera; TCameraInfo must implement ICameraInfo.
 */
namespace Mars.Common.Interfaces
{
	public delegate void PlayingStartedEventHandler<TCameraInfo, TImageInfo>(ICamera<TCameraInfo, TImageInfo> sender) where TCameraInfo : ICameraInfo;
}
