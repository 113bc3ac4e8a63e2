using System.Configuration;

namespace Mars.Common.Tools
{
	public static class SettingsExtensions
	{
		/// <summary>
		/// Создает копию настроек. Копия действует вне singleton [Settings].[Settings]
		/// и может использоваться для сохранения выбранных невалидных настроек.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		/// <returns></returns>
		public static T Copy<T>(this T source) where T: ApplicationSettingsBase, new()
		{
			// The new instance is not wrapped in Synchronized, unlike Settings.Default.
			var result = new T();
			// Копирование событий в рамках settings не требуется, так как нам это не нужно. Смысл копирования в данном случае - сохранить невалидные настройки, а потом передать их клиенту
			// Потом clone можно посчитать невалидным, выкинуть и создать новый в случае необходимости
			foreach (SettingsProperty property in source.Properties)
				result[property.Name] = source[property.Name];
			return result;
		}
	}
}
