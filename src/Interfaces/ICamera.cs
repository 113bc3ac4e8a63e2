using System;

namespace Mars.Common.Interfaces
{
	/// <summary>
	/// Обобщенный интерфейс камеры.
	/// Содержит минимум полей, которым должны отвечать параметры камеры.
	/// </summary>
	public interface ICamera<TCameraInfo, TImageInfo> : IDisposable
		where TCameraInfo : ICameraInfo
	{
		/// <summary>
		/// Id камеры.
		/// </summary>
		string ID { get; }

		/// <summary>
		/// Полное имя камеры.
		/// </summary>
		string DisplayName { get; }
		
		/// <summary>
		/// Играется ли камера в данный момент.
		/// </summary>
		bool IsRunning { get; }

		/// <summary>
		/// Новый кадр.
		/// </summary>
		event EventHandler<NewFrameEventArgs<TCameraInfo, TImageInfo>> NewFrame;

		/// <summary>
		/// Запуск началось.
		/// </summary>
		event EventHandler<PlayingStartedEventArgs<TCameraInfo, TImageInfo>> PlayingStarted;

		/// <summary>
		/// Запуск остановился.
		/// </summary>
		event EventHandler<PlayingFinishedEventArgs<TCameraInfo, TImageInfo>> PlayingFinished;

		/// <summary>
		/// Инициализация камеры по информации.
		/// </summary>
		void Init(TCameraInfo info);

		/// <summary>
		/// Запуск камеры.
		/// </summary>
		void Start();

		/// <summary>
		/// Остановка камеры.
		/// </summary>
		void Stop();
	}
}
