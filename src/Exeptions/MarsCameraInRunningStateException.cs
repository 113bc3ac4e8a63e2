using System;
using System.Runtime.Serialization;
using Mars.Common.Exceptions;

namespace Mars.Common.Exeptions
{
	/// <summary>
	/// Ошибка: работа с камерой невозможна, т.к. камера сейчас используется
	/// </summary>
	[Serializable]
	public class MarsCameraInRunningStateException : MarsInternalException
	{
		/// <summary>
		/// Ошибка работы с камерой
		/// </summary>
		public MarsCameraInRunningStateException()
		{}
		/// <summary>
		/// Ошибка работы с камерой
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		public MarsCameraInRunningStateException(string message) : base(message)
		{}
		/// <summary>
		/// Ошибка работы с камерой
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		/// <param name="innerException">Внутренняя ошибка под-сборки</param>
		public MarsCameraInRunningStateException(string message, Exception innerException) : base(message, innerException)
		{}
		/// <summary>
		/// Ошибка работы с камерой
		/// </summary>
		/// <param name="info">Данные сериализации</param>
        /// <param name="context">Контекст сериализации</param>
        protected MarsCameraInRunningStateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {}
	}
}
