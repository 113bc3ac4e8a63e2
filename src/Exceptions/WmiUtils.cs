/*
 * Helpers that append WMI data to a fault report held in a StringBuilder. SafeGetFirstFromWMIQuery
 * writes any query failure into that same builder and returns null, so callers must test for null
 * before passing the result to PrintItem. PrintItem writes the object and then each of its
 * properties as a tab-indented "name = value" line.
 */
using Mars.Common.Tools;
using System;
using System.Linq;
using System.Management;
using System.Text;
using Microsoft.Win32;

namespace Mars.Common.Exceptions
{
    internal class WmiUtils
    {
        public static ManagementObject SafeGetFirstFromWMIQuery(string query, StringBuilder sb)
        {
            try
            {
                return WMI.GetFirstFromWMIQuery(query);
            }
            catch (Exception ex)
            {
                sb.AppendLine(String.Format("Error while getting fault report ({0}).", query));
                sb.Append(ExceptionFormatter.Format(ex));
                sb.AppendLine("");
            }
            return null;
        }

        public static void PrintItem(ManagementBaseObject item, StringBuilder sb)
        {
            sb.AppendLine(item.ToString());
            foreach (PropertyData prop in item.Properties)
            {
                var value = prop.Value;
                if (value is Array)
                {
                    // An array value such as {1, 2} is written as "1, 2" rather than as its type
                    // name.
                    value = String.Join(", ", ((Array)value).Cast<object>());
                }
                sb.AppendFormat("\t{0} = {1}", prop.Name, value).AppendLine();

                if (prop.Name == "ClassGuid")
                {
                    // Passing null as the value name reads the default value of the device-class
                    // key. GetValue returns null when the key is missing, and null is formatted as
                    // an empty name.
                    object name =
                                    Registry.GetValue(
                                        "HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Control\\Class\\" +
                                        prop.Value?.ToString(), null, null);

                    sb.AppendFormat(
                        "\tClassGuidName = {0}", name).AppendLine();
                }
            }
            sb.AppendLine();
        }
    }
}
