/*
 * Saves a picture of the primary screen to the given file. If capturing or saving throws, it
 * writes a text error report to that same path instead, so a failed capture still leaves something
 * at that path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Mars.Common.Tools;
using System.IO;
using System.Text;

namespace Mars.Common.Exceptions
{
    public class Screenshot
    {
        public static void CaptureTo(string fileName)
        {
            try
            {
                // The bitmap matches the primary screen's bounds, so other monitors are not
                // captured.
                using (var screenshot = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, PixelFormat.Format32bppArgb))
                {
                    using (Graphics screengraph = Graphics.FromImage(screenshot))
                    {
                        // Lets pending window messages, such as repaints, be processed before the
                        // screen is copied.
                        Application.DoEvents();
                        screengraph.CopyFromScreen(Screen.PrimaryScreen.Bounds.Location, Point.Empty, Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);

                        // The encoder and its parameters both come from this strategy object.
                        ConstImageCompressionStrategy cs = new ConstImageCompressionStrategy(40);
                        screenshot.Save(fileName, cs.Encoder, cs.EncoderParams);
                    }
                }
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("ERROR is occured while making screenshot:");
                sb.AppendLine(string.Format("PrimaryScreen: {0}, BPP={1}", Screen.PrimaryScreen.ToString(),
                    Screen.PrimaryScreen.BitsPerPixel));
                sb.AppendLine();
                sb.AppendLine("=== Exception ===");
                sb.AppendLine(ex.Message);
                sb.AppendLine(ex.StackTrace);
                sb.AppendLine();
                sb.AppendLine("=== Exception details ===");
                sb.AppendLine(ExceptionFormatter.Format(ex));
                // The report keeps the image's file name even though it is text, and WriteAllText
                // replaces anything a partial save left behind.
                File.WriteAllText(fileName, sb.ToString());
            }
        }
    }
}
