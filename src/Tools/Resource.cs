/*
 * Opens an embedded resource named after the given type's namespace plus name, from that type's
 * assembly; returns null when none matches.
 */
using System;
using System.IO;

namespace Mars.Common.Tools
{
    public static class Resource
    {
        public static Stream GetStream(Type baseType, string name)
        {
            var fullname = string.Format("{0}.{1}", baseType.Namespace, name);

            var assembly = baseType.Assembly;
            return assembly.GetManifestResourceStream(fullname);
        }
    }
}
