/*
 * Checks the imaging helpers: the JPEG compression strategies, the bitmap and geometry extensions,
 * bitmap copies, fitting one size into another, alpha scaling and screen capture. SavedLength is
 * the yardstick for the compression tests: it saves an image through a strategy's Encoder and
 * EncoderParams and counts the bytes, so strategies are compared by the files they would write.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using Mars.Common.Exceptions;
using Mars.Common.Tools;
using Xunit;

namespace Mars.Common.Tests
{
    public class ImagingTests
    {
        /// <summary>
        /// Fills a square from a Random seeded with 1, so every call gives the same picture; noise
        /// compresses poorly, so JPEG quality shows plainly in the file size.
        /// </summary>
        private static Bitmap Noise(int size)
        {
            var random = new Random(1);
            var bitmap = new Bitmap(size, size, PixelFormat.Format24bppRgb);
            for (var x = 0; x < size; x++)
                for (var y = 0; y < size; y++)
                    bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
            return bitmap;
        }

        private static long SavedLength(Image image, IImageCompressionStrategy strategy)
        {
            using (var stream = new MemoryStream())
            {
                // Writing to a memory stream measures the encoded size without touching the disk.
                image.Save(stream, strategy.Encoder, strategy.EncoderParams);
                return stream.Length;
            }
        }

        [Fact]
        public void ConstCompressionSavesAJpegOfTheQualityAsked()
        {
            using (var image = Noise(64))
            {
                // The higher quality must give the larger file; 80 and 10 are far enough apart for
                // the seeded noise to show it.
                Assert.True(SavedLength(image, new ConstImageCompressionStrategy(80)) < SavedLength(image, new ConstImageCompressionStrategy(10)));
                Assert.Equal(ImageFormat.Jpeg.Guid, new ConstImageCompressionStrategy(10).Encoder.FormatID);
            }
            // Quality runs up to 100, so 101 is refused by the constructor.
            Assert.Throws<ArgumentOutOfRangeException>(() => new ConstImageCompressionStrategy(101));
        }

        [Fact]
        public void AdaptiveCompressionKeepsTheJpegUnderTheSizeOrFails()
        {
            using (var image = Noise(128))
            {
                // The limit is set halfway between the sizes at quality 20 and quality 80, so
                // quality 20 fits under it and quality 80 does not.
                var limit = (SavedLength(image, new ConstImageCompressionStrategy(20)) + SavedLength(image, new ConstImageCompressionStrategy(80))) / 2;
                var strategy = new AdaptiveImageCompressionStrategy(95, 0, (int)limit);
                strategy.Execute(image);
                var length = SavedLength(image, strategy);
                // After Execute, the strategy's own encoder settings must write a file under the
                // limit.
                Assert.True(length < limit);
                Assert.True(length > SavedLength(image, new ConstImageCompressionStrategy(95)));

                // A 100-byte limit is not met by the 128-pixel noise, and the strategy reports
                // this by throwing.
                Assert.Throws<ArgumentOutOfRangeException>(() => new AdaptiveImageCompressionStrategy(90, 0, 100).Execute(image));

                // One instance kept for picture after picture gives each the level a new one picks.
                using (var easy = Noise(64))
                    foreach (var order in new[] { new[] { image, easy }, new[] { easy, image } })
                    {
                        // The shared instance lives through both pictures of one order, while a
                        // fresh one is made for each picture as the reference.
                        var shared = new AdaptiveImageCompressionStrategy(95, 0, (int)limit);
                        foreach (var picture in order)
                        {
                            var fresh = new AdaptiveImageCompressionStrategy(95, 0, (int)limit);
                            fresh.Execute(picture);
                            // Running on a task with a 30-second bound makes a hang in the shared
                            // instance fail the test instead of stalling it.
                            Assert.True(Task.Run(() => shared.Execute(picture)).Wait(TimeSpan.FromSeconds(30)));
                            // Equal lengths show that the shared instance settled on the same
                            // level as the fresh one, whichever picture it handled before.
                            Assert.Equal(SavedLength(picture, fresh), SavedLength(picture, shared));
                        }
                    }
            }
        }

        [Fact]
        public void DrawingUtilsGrayscaleDemoTextAndGeometry()
        {
            using (var red = new Bitmap(4, 4, PixelFormat.Format32bppArgb))
            {
                // Only pixel (1, 1) is red; the rest of the new bitmap stays transparent black.
                red.SetPixel(1, 1, Color.Red);
                using (var gray = red.ConvertToGrayscale())
                {
                    var pixel = gray.GetPixel(1, 1);
                    // Pure red is expected to come out near 76, with the range allowing for
                    // rounding, and with all three channels equal.
                    Assert.InRange(pixel.R, 75, 77);
                    Assert.Equal(pixel.R, pixel.G);
                    Assert.Equal(pixel.R, pixel.B);
                }
            }
            using (var indexed = new Bitmap(4, 4, PixelFormat.Format8bppIndexed))
            using (var gray = indexed.ConvertToGrayscale())
                Assert.Equal(indexed.Palette.Entries[0].ToArgb(), gray.GetPixel(1, 1).ToArgb());

            using (var image = new Bitmap(300, 200))
            {
                using (var g = Graphics.FromImage(image))
                    g.Clear(Color.Gray);
                image.DrawDemoText("DEMO");
                var changed = false;
                // The loops stop at the first pixel that differs from the gray fill; one changed
                // pixel is enough to show that the text was drawn.
                for (var x = 0; x < 300 && !changed; x++)
                    for (var y = 0; y < 200 && !changed; y++)
                        changed = image.GetPixel(x, y).ToArgb() != Color.Gray.ToArgb();
                Assert.True(changed);
            }
            using (var tiny = new Bitmap(1, 1))
                tiny.DrawDemoText("a text far too long for an image of one pixel");

            // Scale multiplies every field: 10×1.5 = 15, and 5×1.5 = 7.5 comes out as 8.
            Assert.Equal(new Rectangle(15, 15, 8, 8), new Rectangle(10, 10, 5, 5).Scale(1.5));
            // Zoom grows the rectangle about its center (5, 5): the size doubles to 20 and the
            // corner moves back by 5.
            Assert.Equal(new RectangleF(-5, -5, 20, 20), new RectangleF(0, 0, 10, 10).Zoom(2));
            // The center uses whole-number halves, so a width of 11 gives x = 5.
            Assert.Equal(new Point(5, 10), new Rectangle(0, 0, 11, 20).Center());
            // The area is width times height, 10×20, whatever the position.
            Assert.Equal(200, new Rectangle(3, 3, 10, 20).Area());
        }

        [Fact]
        public void BitmapCopiesKeepThePixels()
        {
            using (var source = new Bitmap(3, 2, PixelFormat.Format32bppArgb))
            {
                source.SetPixel(2, 1, Color.FromArgb(255, 10, 20, 30));
                using (var copy = source.Copy())
                using (var bits = source.CopyBits())
                {
                    // Copy and CopyBits both keep the pixel, and CopyBits also keeps the 32-bit
                    // ARGB format.
                    Assert.Equal(source.GetPixel(2, 1), copy.GetPixel(2, 1));
                    Assert.Equal(source.GetPixel(2, 1), bits.GetPixel(2, 1));
                    Assert.Equal(source.PixelFormat, bits.PixelFormat);
                }
            }
        }

        [Fact]
        public void ResizingFitsTheSourceIntoTheTargetKeepingItsRatio()
        {
            // For 400×100 into 200×200, the scale is the smaller of 200/400 and 200/100, which is
            // 0.5; that gives 200×50, centered at y = (200−50)/2 = 75.
            Assert.Equal(new Rectangle(0, 75, 200, 50), new Size(400, 100).StretchTo(new Size(200, 200)));
            Assert.Equal(new Rectangle(75, 0, 50, 200), new Size(100, 400).StretchTo(new Size(200, 200)));
            // A zero width yields Rectangle.Empty.
            Assert.Equal(Rectangle.Empty, new Size(0, 10).StretchTo(new Size(200, 200)));
            Assert.Equal(0.5, new Size(400, 100).CalcScale(new Size(200, 200)));
            Assert.Equal(0.5, new Size(100, 400).CalcScale(new Size(200, 200)));
            // FillsIn holds when both sides fit within the target; one extra pixel of width is
            // enough to fail it.
            Assert.True(new Size(100, 100).FillsIn(new Size(100, 200)));
            Assert.False(new Size(101, 100).FillsIn(new Size(100, 200)));
        }

        [Fact]
        public void SetAlphaScalesTheAlpha()
        {
            // The alpha is multiplied by the factor, 200×0.5 = 100, and the color channels are
            // kept.
            Assert.Equal(Color.FromArgb(100, 1, 2, 3), Color.FromArgb(200, 1, 2, 3).SetAlpha(0.5));
        }

        [Fact]
        public void ScreenshotIsSavedAsAJpegOfTheScreen()
        {
            var file = Path.Combine(TestHelpers.NewFolder(), "screen.jpg");
            Screenshot.CaptureTo(file);
            using (var image = Image.FromFile(file))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                // The capture covers the full bounds of the primary screen.
                Assert.Equal(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size, image.Size);
            }
        }
    }
}
