using System.Collections.Generic;
using JetBrains.Annotations;

namespace Mars.Common.Interfaces
{
	/// <summary>
	/// Обобщенный интерфейс контроллера камер.
	/// Содержит список доступных камер.
	/// </summary>
	public interface ICameraController<TInfo>
		where TInfo : ICameraInfo
	{
		/// <summary>
		/// Never null; an empty list means no cameras are available.
		/// </summary>
		[NotNull]
		List<TInfo> CameraList { get; }
	}
}
