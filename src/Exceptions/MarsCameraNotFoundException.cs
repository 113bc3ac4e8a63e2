using System;
using System.Runtime.Serialization;

namespace Mars.Common.Exceptions
{
	/// <summary>
	/// Ошибка: не удалось установить связь с камерой для работы
	/// </summary>
	[Serializable]
	public class MarsCameraNotFoundException : MarsException
	{
		/// <summary>
		/// Ошибка: не удалось установить связь с камерой для работы
		/// </summary>
		public MarsCameraNotFoundException()
		{}
		/// <summary>
		/// Ошибка: не удалось установить связь с камерой для работы
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		public MarsCameraNotFoundException(string message) : base(message)
		{}
		/// <summary>
		/// Ошибка: не удалось установить связь с камерой для работы
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		/// <param name="innerException">Внутренняя ошибка под-сборки</param>
		public MarsCameraNotFoundException(string message, Exception innerException) : base(message, innerException)
		{}
		/// <summary>
		/// Ошибка: не удалось установить связь с камерой для работы
		/// </summary>
		/// <param name="info">Данные сериализации</param>
        /// <param name="context">Контекст сериализации</param>
        protected MarsCameraNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {}
	}
}
