namespace Mars.Common.Processing
{
    /// <summary>
    /// Extension for translate exif tag number into xpath query (XPath Query: https://www.w3schools.com/xml/xpath_syntax.asp)
    /// </summary>
    public static class ExifToXmpExtensions
    {
        /// <summary>
        /// Builds a WIC metadata query for an EXIF tag; 36867 gives
        /// "/app1/ifd/exif:{ushort=36867}".
        /// </summary>
        public static string ExifTagToXmpQuery(this int tag) => $"/app1/ifd/exif:{{ushort={tag}}}";
    }
}
