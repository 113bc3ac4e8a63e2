/*
 * Handler receiving a non-null ICamera sender and an Exception that may be null.
 */
using System;
using JetBrains.Annotations;

namespace Mars.Common.Interfaces
{
	public delegate void PlayingFinishedEventHandler<TCameraInfo, TImageInfo>([NotNull] ICamera<TCameraInfo, TImageInfo> sender, [CanBeNull] Exception error) where TCameraInfo : ICameraInfo;
}
