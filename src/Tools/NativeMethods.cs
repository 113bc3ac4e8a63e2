/*
 * Wraps the shell's SHFileOperation for move, copy, delete and rename. GetShellOperationInfo fills
 * a SHFILEOPSTRUCT from an operation type, flags, source paths and an optional target.
 * SHFileOperation sends it through the declaration matching the process bitness, and
 * ThrowWinIOError turns an error code into a .NET exception. The two struct types share fields and
 * differ only in packing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Mars.Common.Tools
{
    public static class NativeMethods
    {
        /// <summary>
        /// This import takes the byte-packed struct and the one below takes the default-aligned
        /// struct; both bind the same shell32 entry point.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHFileOperation", CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
        [SecurityCritical]
        internal static extern int SHFileOperation32(ref SHFILEOPSTRUCT lpFileOp);

        [DllImport("shell32.dll", EntryPoint = "SHFileOperation", CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
        [SecurityCritical]
        internal static extern int SHFileOperation64(ref SHFILEOPSTRUCT64 lpFileOp);

        internal static int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp)
        {
            // IntPtr.Size is 4 in a 32-bit process, so the packed layout is passed unchanged.
            if (IntPtr.Size == 4)
            {
                return SHFileOperation32(ref lpFileOp);
            }

            // In a 64-bit process the fields are copied into the default-aligned struct. After the
            // call, only the aborted flag is copied back into the caller's struct.
            var op = new SHFILEOPSTRUCT64
            {
                hwnd = lpFileOp.hwnd,
                wFunc = lpFileOp.wFunc,
                pFrom = lpFileOp.pFrom,
                pTo = lpFileOp.pTo,
                fFlags = lpFileOp.fFlags,
                fAnyOperationsAborted = lpFileOp.fAnyOperationsAborted,
                hNameMappings = lpFileOp.hNameMappings,
                lpszProgressTitle = lpFileOp.lpszProgressTitle,
            };

            var result = SHFileOperation64(ref op);
            lpFileOp.fAnyOperationsAborted = op.fAnyOperationsAborted;

            return result;
        }

        /// <summary>
        /// Single-bit values, so they combine with |; GetShellOperationInfo stores the result in
        /// the 16-bit fFlags field.
        /// </summary>
        [Flags]
        internal enum ShFileOperationFlags : ushort
        {
            FOF_MULTIDESTFILES = 1,
            FOF_CONFIRMMOUSE = 2,
            FOF_SILENT = 4,
            FOF_RENAMEONCOLLISION = 8,
            FOF_NOCONFIRMATION = 16,
            FOF_WANTMAPPINGHANDLE = 32,
            FOF_ALLOWUNDO = 64,
            FOF_FILESONLY = 128,
            FOF_SIMPLEPROGRESS = 256,
            FOF_NOCONFIRMMKDIR = 512,
            FOF_NOERRORUI = 1024,
            FOF_NOCOPYSECURITYATTRIBS = 2048,
            FOF_NORECURSION = 4096,
            FOF_NO_CONNECTED_ELEMENTS = 8192,
            FOF_WANTNUKEWARNING = 16384,
            FOF_NORECURSEREPARSE = 32768,
        }

        /// <summary>
        /// Values stored in wFunc to choose the shell operation.
        /// </summary>
        internal enum SHFileOperationType : uint
        {
            FO_MOVE = 1u,
            FO_COPY = 2u,
            FO_DELETE = 3u,
            FO_RENAME = 4u,
        }

        /// <summary>
        /// Pack = 1 removes the padding between fields that SHFILEOPSTRUCT64 keeps.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1)]
        internal struct SHFILEOPSTRUCT
        {
            internal IntPtr hwnd;

            internal uint wFunc;

            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pFrom;

            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pTo;

            internal ushort fFlags;

            /// <summary>
            /// A bool field marshals as a 4-byte Win32 BOOL by default.
            /// </summary>
            internal bool fAnyOperationsAborted;

            internal IntPtr hNameMappings;

            [MarshalAs(UnmanagedType.LPTStr)]
            internal string lpszProgressTitle;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct SHFILEOPSTRUCT64
        {
            internal IntPtr hwnd;

            internal uint wFunc;

            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pFrom;

            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pTo;

            internal ushort fFlags;

            internal bool fAnyOperationsAborted;

            internal IntPtr hNameMappings;

            [MarshalAs(UnmanagedType.LPTStr)]
            internal string lpszProgressTitle;
        }

        [SecurityCritical]
        internal static SHFILEOPSTRUCT GetShellOperationInfo(SHFileOperationType operationType, ShFileOperationFlags operationFlags, string[] sourcePaths, string targetPath = null)
        {
            var info = default(SHFILEOPSTRUCT);
            info.wFunc = (uint)operationType;
            info.fFlags = (ushort)operationFlags;
            // Each path is followed by a null character, e.g. {"a.txt", "b.txt"} becomes
            // "a.txt\0b.txt\0". The marshaler appends one more terminator, ending the list with
            // two nulls; without a target, pTo stays null.
            info.pFrom = GetShellPath(sourcePaths);
            info.pTo = targetPath != null ? GetShellPath(new string[] { targetPath }) : null;
            info.hNameMappings = new IntPtr();
            try
            {
                // When reading the main window handle raises a security, invalid-operation or
                // not-supported exception, the handle is left zero. Any other exception
                // propagates.
                info.hwnd = Process.GetCurrentProcess().MainWindowHandle;
            }
            catch (Exception ex)
            {
                if (!(ex is SecurityException || ex is InvalidOperationException) && !(ex is NotSupportedException))
                {
                    throw;
                }

                info.hwnd = IntPtr.Zero;
            }

            info.lpszProgressTitle = string.Empty;
            return info;
        }

        private static string GetShellPath(string[] fullPaths)
        {
            var builder = new StringBuilder();
            foreach (var path in fullPaths)
            {
                builder.Append(path + "\0");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Never returns normally. Known codes map to specific exceptions, with 995 and 1223 both
        /// treated as cancellation. Any other code becomes an IOException carrying the system
        /// message for errorCode.
        /// </summary>
        internal static void ThrowWinIOError(int errorCode)
        {
            switch (errorCode)
            {
                case 2:
                    throw new FileNotFoundException();
                case 3:
                    throw new DirectoryNotFoundException();
                case 5:
                    throw new UnauthorizedAccessException();
                case 15:
                    throw new DriveNotFoundException();
                case 206:
                    throw new PathTooLongException();
                case 995:
                case 1223:
                    throw new OperationCanceledException();
            }

            // The HResult is taken from the thread's last Win32 error, not from errorCode; the two
            // match only when errorCode was read from that last error.
            throw new IOException(new Win32Exception(errorCode).Message, Marshal.GetHRForLastWin32Error());
        }
    }
}
