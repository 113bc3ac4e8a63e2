using System;
using System.Windows.Forms;

namespace Mars.Common.Interfaces
{
	/// <summary>
	/// Процессор интерактивов
	/// </summary>
	public interface IInteractiveProcessor
	{
		/// <summary>
		/// Обработка мыши в момент нажатия кнопки
		/// </summary>
		void OnMouseDown(MouseEventArgs e);

		/// <summary>
		/// Обработка мыши в момент движения
		/// </summary>
		void OnMouseMove(MouseEventArgs e);

		/// <summary>
		/// Обработка мыши в момент отжатия кнопки
		/// </summary>
		void OnMouseUp(MouseEventArgs e);

		/// <summary>
		/// Запрос на смену курсора
		/// </summary>
		event Action<Cursor> SetCursor;
	}
}
