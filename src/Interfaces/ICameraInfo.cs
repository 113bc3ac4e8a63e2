namespace Mars.Common.Interfaces
{
	/// <summary>
	/// Обобщенный интерфейс camera параметров.
	/// Содержит минимум полей, которым должны отвечать параметры камеры.
	/// </summary>
	public interface ICameraInfo
	{
		/// <summary>
		/// Полное имя камеры.
		/// </summary>
		string DisplayName { get; }
		
		/// <summary>
		/// Внутреннее имя камеры.
		/// </summary>
		string InternalName { get; }
	}
}
