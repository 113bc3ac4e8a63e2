/*
 * Turns an exception into a multi-line text report: any inner exceptions come first, then the
 * source, type, message, target site and error code of the outer exception, then its stack trace.
 * Format recurses down the InnerException chain and calls GetStackTrace. GetStackTrace builds
 * frames with file information and renders each one through GetStackFrame. All members are static
 * and share no state, so calls can be made in any order.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Text;

namespace Mars.Common.Exceptions
{
    public class ExceptionFormatter
    {
        public static string Format(Exception ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            if (ex.InnerException != null)
            {
                sb.AppendLine("(Inner Exception)");
                // The recursion prints the innermost exception first, and each outer level follows
                // it under its own "(Outer Exception)" marker.
                sb.AppendLine(Format(ex.InnerException));
                sb.AppendLine("(Outer Exception)");
            }

            sb.Append("Exception Source:         ");

            if (ex.Source != null)
            {
                sb.AppendLine(ex.Source);
            }
            sb.AppendFormat("Exception Type:           {0}", ex.GetType().FullName).AppendLine();
            sb.AppendFormat("Exception Message:        {0}", ex.Message).AppendLine();
            if (ex.TargetSite != null)
            {
                sb.AppendFormat("Exception Target Site:    {0}", ex.TargetSite.Name).AppendLine();
            }
            // COMException derives from ExternalException, so COM failures also get their HRESULT
            // printed here.
            if (ex is System.Runtime.InteropServices.ExternalException)
            {
                sb.Append("Exception ErrorCode:      ");
                sb.Append(((System.Runtime.InteropServices.ExternalException)ex).ErrorCode).AppendLine();
            }

            sb.Append(ExceptionFormatter.GetStackTrace(ex));
            return sb.ToString();
        }

        private static string GetStackTrace(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            sb.Append("---- Stack Trace ----");
            sb.AppendLine();
            // Frames come from the exception's own trace, with file and line where debug symbols
            // exist; GetFrames can return null, and then the header alone is written.
            StackFrame[] frameArray = new StackTrace(ex, true).GetFrames();
            if (frameArray != null)
            {
                foreach (StackFrame frame in frameArray)
                {
                    sb.Append(GetStackFrame(frame));
                }
            }

            return sb.ToString();
        }

        private static string GetStackFrame(StackFrame frame)
        {
            StringBuilder sb = new StringBuilder();
            MemberInfo member = frame.GetMethod();
            // Mono gives frames with no method, such as wrappers; they are left out.
            if (member?.DeclaringType == null)
                return string.Empty;
            // Gives a header such as "   My.Ns.Camera.Start".
            sb.AppendFormat("   {0}.{1}.{2}", member.DeclaringType.Namespace, member.DeclaringType.Name, member.Name);
            ParameterInfo[] pars = frame.GetMethod().GetParameters();
            sb.Append("(");
            int i = 0;
            // The counter i puts ", " before every parameter but the first, so two parameters
            // render as "(id As Int32, name As String)".
            foreach (ParameterInfo par in pars)
            {
                i++;
                if (i > 1)
                {
                    sb.Append(", ");
                }
                sb.AppendFormat("{0} As {1}", par.Name, par.ParameterType.Name);
            }
            sb.AppendLine(")");
            sb.Append("       ");

            if (string.IsNullOrEmpty(frame.GetFileName()))
            {
                // When there are no debug symbols, the assembly's file name is taken from its
                // CodeBase URI and shown with the native offset. "#00000" pads that offset to at
                // least five digits, so 42 becomes "00042".
                sb.Append(Path.GetFileName(ExceptionFormatter.GetParentAssembly().CodeBase)).AppendFormat(": N {0:#00000}", frame.GetNativeOffset());
                // -1 is StackFrame.OFFSET_UNKNOWN, so the IL part is left out when the runtime has
                // no IL offset.
                if (frame.GetILOffset() != -1)
                {
                    sb.AppendFormat(", IL {0:#0000}", frame.GetILOffset());
                }
            }
            else
            {
                sb.Append(Path.GetFileName(frame.GetFileName()));
                sb.AppendFormat(": line {0:#0000}", frame.GetFileLineNumber());
                sb.AppendFormat(", col {0:#00}", frame.GetFileColumnNumber());
            }

            sb.AppendLine();
            return sb.ToString();
        }

        private static Assembly GetParentAssembly()
        {
            // GetEntryAssembly is null when the process was started by unmanaged code. The
            // fallback then returns the assembly of the method that called this one, which is this
            // library.
            if (Assembly.GetEntryAssembly() == null)
                return Assembly.GetCallingAssembly();

            return Assembly.GetEntryAssembly();
        }

    }
}
