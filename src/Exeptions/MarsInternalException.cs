using System;
using System.Runtime.Serialization;
using Mars.Common.Exceptions;

namespace Mars.Common.Exeptions
{
	/// <summary>
	/// Ошибка в библиотеках
	/// </summary>
	[Serializable]
	public class MarsInternalException : MarsException
	{
		/// <summary>
		/// Ошибка в библиотеках
		/// </summary>
		public MarsInternalException()
		{}
		/// <summary>
		/// Ошибка в библиотеках
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		public MarsInternalException(string message) : base(message)
		{}
		/// <summary>
		/// Ошибка в библиотеках
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		/// <param name="innerException">Внутренняя ошибка под-сборки</param>
		public MarsInternalException(string message, Exception innerException) : base(message, innerException)
		{}
		/// <summary>
		/// Ошибка в библиотеках
		/// </summary>
		/// <param name="info">Данные сериализации</param>
        /// <param name="context">Контекст сериализации</param>
        protected MarsInternalException(SerializationInfo info, StreamingContext context) : base(info, context)
        {}
	}
}
