using System;
using System.Runtime.Serialization;

namespace Mars.Common.Exceptions
{
	/// <summary>
	/// Общая ошибка, обо всех остальных по сборке наследуется от нее
	/// </summary>
	[Serializable]
	public class MarsException : Exception
	{
		#region .ctors
		/// <summary>
		/// Создает с заданным сообщением.
		/// </summary>
		public MarsException() {}

		/// <summary>
		/// Создает с заданным сообщением.
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		public MarsException(string message) : base(message) {}
		/// <summary>
		/// Создает с заданным сообщением.
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		/// <param name="innerException">Внутренняя ошибка под-сборки</param>
		public MarsException(string message, Exception innerException) : base(message, innerException) {}
		/// <summary>
		/// Создает с заданным сообщением.
		/// </summary>
		/// <param name="info">Сереализаця</param>
        /// <param name="context">Контекст</param>
        protected MarsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
		#endregion
	}
}
