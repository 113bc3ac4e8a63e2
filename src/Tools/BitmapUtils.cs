/*
 * Converts bitmaps to and from encoded byte arrays, and copies a bitmap either by re-encoding it
 * through bytes or by copying its raw pixel memory.
 */
using System.Drawing;
using System.IO;

namespace Mars.Common.Tools
{
    public static class BitmapUtils
    {
        /// <summary>
        /// The stream is left open, as GDI+ needs its source stream for the image's lifetime.
        /// </summary>
        public static Bitmap FromBytes(byte[] bytes)
        {
            MemoryStream bitmapStream = new MemoryStream(bytes);
            return (Bitmap)Image.FromStream(bitmapStream);
        }

        public static byte[] GetBitmapBytes(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Saving with RawFormat keeps the image's own encoding rather than converting it.
                bitmap.Save(stream, bitmap.RawFormat);
                return stream.ToArray();
            }
        }

        public static Bitmap Copy(this Bitmap source)
        {
            // This copy goes through an encode and decode cycle, so the result has its own backing
            // stream from FromBytes.
            byte[] bytes = GetBitmapBytes(source);
            return FromBytes(bytes);
        }

        public static Bitmap CopyBits(this Bitmap source)
        {
            // The copy has the same size and pixel format as the source, so both locked buffers
            // share one row layout and byte count.
            Bitmap copy = new Bitmap(source.Width, source.Height, source.PixelFormat);
            Rectangle rect = new Rectangle(new Point(), source.Size);
            System.Drawing.Imaging.BitmapData sourceData = source.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, source.PixelFormat);
            System.Drawing.Imaging.BitmapData copyData = copy.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, source.PixelFormat);

            // Stride is the padded row length in bytes; e.g. a 10-pixel-wide 24bpp row needs 30
            // bytes, is padded to a stride of 32, and a 10×5 image copies 160 bytes.
            byte[] buffer = new byte[sourceData.Stride * sourceData.Height];
            // The pixels are staged through a managed array because Marshal.Copy copies only
            // between unmanaged memory and managed arrays.
            System.Runtime.InteropServices.Marshal.Copy(sourceData.Scan0, buffer, 0, buffer.Length);
            System.Runtime.InteropServices.Marshal.Copy(buffer, 0, copyData.Scan0, buffer.Length);

            // Unlocking commits the written pixels to the copy and releases the source.
            copy.UnlockBits(copyData);
            source.UnlockBits(sourceData);

            return copy;
        }
    }
}
