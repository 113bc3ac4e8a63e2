using System;
using System.Runtime.InteropServices;

namespace Mars.Common.Tools
{
    public static class UnmanagedUtilities
    {

        //подъем окна вверх (делает процесс активным для пользователя)
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        // проверка состояния процесса - задачи (свернут - нет)
        [DllImport("User32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        // востановить запущенное свернутое приложение
        [DllImport("User32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		// http://www.pinvoke.net/default.aspx/Constants/SW.html
		private const int SW_RESTORE = 9;

        /// <summary>
        /// Выводит окно приложения на передний план. Если окно приложения свернуто - переводит его в состояние SW_RESTORE
        /// </summary>
        /// <param name="hWnd">Ручка на запущенный процесс</param>
        public static void BringAppToFront(IntPtr hWnd)
        {
            // A minimized window is only restored, without being brought to the foreground.
            if (IsIconic(hWnd))
                ShowWindow(hWnd, SW_RESTORE);
            else
                SetForegroundWindow(hWnd);
        }    
    }
}
