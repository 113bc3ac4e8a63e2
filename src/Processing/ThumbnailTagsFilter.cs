using System.Drawing.Imaging;

namespace Mars.Common.Processing
{
    /// <summary>
    /// Filter image in .jpg format for remove thumbnail tags.
    /// </summary>
    public static class ThumbnailTagsFilter
    {
        /// <summary>
        /// Tags for thumbnail image
        /// </summary>
        public static readonly int[] ThumbnailTags = new[]
        {
            20513,
            20512,
            20514,
            20515,
            20516,
            20517,
            20518,
            20519,
            20520,
            20521,
            20522,
            20523,
            20524,
            20525,
            20526,
            20527,
            20528,
            20529,
            20530,
            20531,
            20532,
            20533,
            20534,
            20535,
            20536,
            20537,
            20538,
            20539,
            20501,
            20505,
            20507,
            20498,
            20500,
            20502,
            20503,
            20504,
            20499
        };
        
        /// <summary>
        /// Check tag is thumbnail or not
        /// </summary>
        /// <param name="tagId">Tag number (https://exiv2.org/doc/exif_8h-source.html)</param>
        /// <returns>true, if tag is thumbnail; false, otherwise</returns>
        public static bool IsThumbnailTagId(int tagId) => System.Array.IndexOf(ThumbnailTags, tagId) >= 0;

        /// <summary>
        /// Check Property item is thumbnail
        /// </summary>
        /// <param name="item">Property item with Id</param>
        /// <returns>true, if property item is thumbnail; false, otherwise</returns>
        public static bool IsThumbnailTag(PropertyItem item) => IsThumbnailTagId(item.Id);
    }
}
