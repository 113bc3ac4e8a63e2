using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace Mars.Common.Tools
{
	/// <summary>
	///     This class checks to make sure that only one instance of
	///     this application is running at a time.
	/// </summary>
	public class SingleInstance : IDisposable
	{
		private readonly bool ownMutex;

		private readonly bool isFirstInstance;


		private readonly Mutex mutex;

		/// <summary>
		///     Constructor
		/// </summary>
		/// <param name="appName">Уникальное имя мьютекса, соответствующего процессу</param>
		/// <param name="ownMutex">False - мьютекс помогает определить, запущен ли экзепляр приложения, True - подождать освобождения мьютекса</param>
		/// <param name="isGlobal">
		/// Глобальный/Локальный. Проблема локального (и правильного локального, с дополнительными правами
		/// доступа)
		/// http://stackoverflow.com/questions/475274/system-probably-blocking-the-unblocking-of-the-mutex
		/// </param>
		public SingleInstance(string appName, bool ownMutex = false, bool isGlobal = true)
		{
			var globalPrefix = isGlobal ? @"Global\" : "";
			// A backslash is not allowed in a mutex name apart from the namespace prefix.
			var correctName = appName.Replace('\\', '_');
			correctName = $"{globalPrefix}{correctName}-mutex";

			// http://stackoverflow.com/questions/475274/system-probably-blocking-the-unblocking-of-the-mutex
			var allowEveryoneRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
				MutexRights.FullControl, AccessControlType.Allow);
			var securitySettings = new MutexSecurity();
			securitySettings.AddAccessRule(allowEveryoneRule);

			this.ownMutex = ownMutex;

		    // isFirstInstance is true only if this call created the mutex. With ownMutex true,
		    // ownership is requested only at creation and no wait is made.
		    this.mutex = new Mutex(ownMutex, correctName, out this.isFirstInstance, securitySettings);
		}

		public bool IsFirstInstance => isFirstInstance;

	    #region IDisposable Members

		/// <summary>
		///     Dispose SingleInstance instance.
		/// </summary>
		public void Dispose()
		{
			// Release mutex object in this if it's the first attempt to execute new application instance 
			if (ownMutex && IsFirstInstance)
				mutex.ReleaseMutex();

			// Release mutex object
			mutex.Dispose();
	    }

		#endregion
	}
}
