using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mars.Common.Logging;
using Mars.Common.Tools;
using System.Threading;

namespace Mars.Common.Exceptions
{
	/// <summary>
	/// Implicit values are Continue 0, Restart 1 and Close 2.
	/// </summary>
	public enum TerminationCode { Continue, Restart, Close }
	
    /// <summary>
    /// Обработчик ошибок
    /// </summary>
	public static class UnhandledExceptionsHandler
	{
		private static readonly List<string> additionalFiles = new List<string>();
		private static readonly List<string> registryKeys = new List<string>();

		/// <summary>
		/// Включает обработку ошибок
		/// </summary>
		public static void Start()
		{
			// Включает обработку исключений в Windows.Forms.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			// Removing before adding keeps a single subscription when Start is called more than
			// once.
			AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			Application.ThreadException -= Application_ThreadException;
			Application.ThreadException += Application_ThreadException;
		}

		/// <summary>
		/// Включает обработку ошибок и списка конфигурационных файлов,
		/// которые будут загружены в отчет
		/// </summary>
		/// <param name="configFiles">Имена файлов (их полные пути) для передачи
		/// в отчет об ошибке</param>
		public static void Start(IEnumerable<string> configFiles)
		{
			Start();
			configFiles.ForEach(AddReportFile);
		}

		/// <summary>
		/// Добавляет файлы журнала в отчет
		/// </summary>
		public static void Stop()
		{
			// HandleException calls this on each error, so only the log files not yet listed are
			// added.
			foreach (string logfile in Log.GetFileNames())
			    if (!additionalFiles.Contains(logfile))
			        AddReportFile(logfile);
		}

		/// <summary>
		/// Добавляет еще один файл, который будет отослан в отчете
		/// </summary>
		/// <param name="fileName">Полное имя файла</param>
        public static void AddReportFile(string fileName)
        {
            additionalFiles.Add(fileName);
        }

		/// <summary>
		/// Добавляет ключ реестра, содержимое которого будет загружено в отчет
		/// </summary>
		/// <param name="key">Имя ключа реестра</param>
		public static void AddRegistryKey(string key)
		{
			registryKeys.Add(key);
		}
		
		#region Handling

		private static void HandleException(Exception ex, bool terminating)
		{
			// Добавляет файлы журнала в отчет
			Stop();
			// The wait cursor covers report building, and finally restores it even if ErrorReport
			// throws.
			var cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			ErrorReport report;
			try
			{
				report = new ErrorReport(AppInfo.ProductName, AppInfo.SerialNumber, ex, additionalFiles, registryKeys, terminating);
				report.Generate();
			}
			finally
			{
				Cursor.Current = cursor;
			}
			// Modal. Close and Restart end the process from inside the dialog, so control returns
			// here only after Continue.
			using (var dialog = new ExceptionDialog(report))
			    dialog.ShowDialog();
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			var ex = (Exception)e.ExceptionObject;
			if (ex != null)
				HandleException(ex, e.IsTerminating);
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			if (e.Exception != null)
				HandleException(e.Exception, false);
		}

		#endregion
	}
	
}
