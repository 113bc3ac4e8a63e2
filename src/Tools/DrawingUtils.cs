using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Mars.Common.Logging;

namespace Mars.Common.Tools
{
  public static class DrawingUtils
  {
    /// <summary>
    /// Scales position as well as size, each rounded separately; 10,10,5,5 at 1.5 gives 15,15,8,8
    /// (7.5 rounds to even, 8).
    /// </summary>
    public static Rectangle Scale(this Rectangle rectangle, double scale)
    {
      var x = (int) Math.Round(rectangle.Left*scale);
      var y = (int) Math.Round(rectangle.Top*scale);
      var w = (int) Math.Round(rectangle.Width*scale);
      var h = (int) Math.Round(rectangle.Height*scale);
      return new Rectangle(x, y, w, h);
    }

    public static Size Scale(this Size size, double scale)
    {
      var w = (int) Math.Round(size.Width*scale);
      var h = (int) Math.Round(size.Height*scale);
      return new Size(w, h);
    }

    public static Point Center(this Rectangle rectangle)
    {
      // Integer division truncates, so an odd width puts the center half a pixel left.
      return new Point((rectangle.Left + rectangle.Right)/2, (rectangle.Top + rectangle.Bottom)/2);
    }

    public static PointF Center(this RectangleF rectangle)
    {
      return new PointF((rectangle.Left + rectangle.Right)/2, (rectangle.Top + rectangle.Bottom)/2);
    }

    /// <summary>
    /// Keeps the center fixed; zoom 2 on 0,0,10,10 gives -5,-5,20,20.
    /// </summary>
    public static RectangleF Zoom(this RectangleF rectangle, float zoom)
    {
      var center = rectangle.Center();
      var offset = new SizeF(rectangle.Width*zoom/2, rectangle.Height*zoom/2);
      var sizeF = new SizeF(rectangle.Width*zoom, rectangle.Height*zoom);
      return new RectangleF(PointF.Subtract(center, offset), sizeF);
    }

    public static int Area(this Rectangle rectangle)
    {
      return rectangle.Size.Area();
    }

    public static int Area(this Size size)
    {
      return size.Width*size.Height;
    }

    /// <summary>
    /// Draws a cross spanning the middle third of the bounds in each direction.
    /// </summary>
    public static void DrawSimpleCenter(Graphics graphics, Rectangle bounds, Pen pen)
    {
      var l = bounds.Left + (float) bounds.Width/3;
      var r = bounds.Right - (float) bounds.Width/3;
      var x = bounds.Left + (float) bounds.Width/2;
      var t = bounds.Top + (float) bounds.Height/3;
      var b = bounds.Bottom - (float) bounds.Height/3;
      var y = bounds.Top + (float) bounds.Height/2;

      graphics.DrawLine(pen, l, y, r, y);
      graphics.DrawLine(pen, x, t, x, b);
      
    }
    
    public static void DrawDemoText(this Image image, string text)
    {
      if (string.IsNullOrEmpty(text))
          return;
      
      // Only ArgumentException is logged and ignored, which GDI+ raises for example for a zero
      // font size on tiny images.
      try
      {
          DrawDemoTextAngled(image, text);
      }
      catch (ArgumentException ex)
      {
        Log.Warn("Exception while drawing demo text: " + ex.Message);
      }
    }

    static void DrawText(Image image, string text)
    {
      using (var g = Graphics.FromImage(image))
      {
        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        Size size;
        float emSize;
        using (var font = new Font("Arial", 10, GraphicsUnit.Pixel))
        {
          size = TextRenderer.MeasureText(text, font);
          // Ratio of image width to the text width at 10 px; the second font scales by it so the
          // text spans about the full width.
          emSize = (float)image.Width/size.Width; 
        }
        using (var font = new Font("Arial", emSize * 10, GraphicsUnit.Pixel))
        {
          size = TextRenderer.MeasureText(text, font);
          float x = (image.Width - size.Width)/2;
          // Integer division happens first: height 10 gives 10/4*3 = 6, not 7.5.
          float y = image.Height/4*3;
          
          using (var path = new GraphicsPath())
          {
            path.AddString(text, font.FontFamily, (int) font.Style, font.Size,
              new PointF(x, y), StringFormat.GenericDefault);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawPath(new Pen(Brushes.Black, emSize * 1.5f), path);
            g.FillPath(Brushes.White, path);
          }
        }
      }
    }
    
    static public void DrawDemoTextAngled(Image image, string text)
    {
      using (Graphics g = Graphics.FromImage(image))
      {
        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        
        // Calculate diagonal distance on which to scale the text
        double diag = Math.Sqrt(image.Width*image.Width + image.Height*image.Height);
        
        // Trial run to get aspect ratio
        Font font = new Font("Arial", 8, GraphicsUnit.Pixel);
        // Measured at 8 px only to obtain the text's width; the final size is proportional to it.
        Size size = TextRenderer.MeasureText(text, font);
        // Scale the text to get it as close to a given width as possible
        // Note the magic number 6.5. Lower that number if the text is too wide (or overlaps the bound)
        int fontsize = (int)((diag/size.Width)*6.5);

        font.Dispose();
        // A fontsize of zero from long text or a small image makes this constructor throw
        // ArgumentException.
        font = new Font("Arial", fontsize, GraphicsUnit.Pixel); 
        size = TextRenderer.MeasureText(text, font); // redo measuring

        // Offset between the shadow and the text
        int border = size.Height/10;
        
        // Initial rotation pivot: left edge, one text height above the bottom
        int x = 0;
        int y = image.Height - size.Height;
        
        // Calculate the rotation angle (in degrees)
        double ang = Math.Atan((double)image.Height/image.Width);
        // Converts radians to degrees; a square image gives 45.
        ang = 360*ang/(2*Math.PI);
        // ...and offset it by an amount that depends on the image ratio
        float ratio = (float)image.Width/image.Height;
        // Landscape images tilt less and portrait ones more, by the width/height ratio in degrees.
        if (image.Width > image.Height) ratio = -ratio;
        ang += ratio;
        
        // Move rotation pivot
        g.TranslateTransform(x, y);
        // Negative rotation turns the baseline upward toward the top-right along the diagonal.
        g.RotateTransform(-(float)ang);
        // and point of beginning of the text
        x = (int)((diag - size.Width)/2);
        y = 0;

        using (font)
        using (GraphicsPath path = new GraphicsPath())
        using (GraphicsPath path1 = new GraphicsPath())
        {
          // The text itself ...
          path.AddString(text, font.FontFamily, (int)font.Style, fontsize, new Point(x, y), StringFormat.GenericTypographic);
          // ...and a copy of the same text offset by the border as a shadow.
          path1.AddString(text, font.FontFamily, (int)font.Style, fontsize, new Point(x+border, y+border), StringFormat.GenericTypographic);
          // Smooth edges
          g.SmoothingMode = SmoothingMode.AntiAlias;

          // Use an alpha value to make the text a little more subtle.
          int alpha = (int)Math.Round(255d*0.2);
          // Draw the shadow
          using (var shadow = new SolidBrush(Color.FromArgb(alpha, Color.Black)))
            g.FillPath(shadow, path1);
          // Draw the interior
          using (var interior = new SolidBrush(Color.FromArgb(alpha, Color.White)))
            g.FillPath(interior, path);
          // Finally draw a single-pixel black line around the text for larger fonts
          if (font.Size > 12)
            using (var outline = new Pen(Color.FromArgb(alpha, Color.Black), 1))
              g.DrawPath(outline, path);
          path.Dispose();
        }
      }
    }
    
    /// <summary>
    /// Converts the given color image to grayscale 
    /// </summary>
    /// <param name="original">Image to convert</param>
    /// <returns>Grayscale image</returns>
    public static Bitmap ConvertToGrayscale(this Bitmap original)
    {
      // The copy keeps the source pixel format, but an indexed one, which Graphics.FromImage can't
      // draw on, becomes 32-bit ARGB.
      Bitmap newBitmap = new Bitmap(original.Width, original.Height,
        (original.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : original.PixelFormat);

      using (var g = Graphics.FromImage(newBitmap))
      {
        using (var attributes = new ImageAttributes())
        {
          // Each output channel becomes 0.3 R + 0.59 G + 0.11 B; alpha passes through unchanged.
          ColorMatrix colorMatrix = new ColorMatrix(
            new float[][]
            {
              new float[] {0.3f, 0.3f, 0.3f, 0, 0},
              new float[] {0.59f, 0.59f, 0.59f, 0, 0},
              new float[] {0.11f, 0.11f, 0.11f, 0, 0},
              new float[] {0, 0, 0, 1, 0},
              new float[] {0, 0, 0, 0, 1}
            }
          );

          attributes.SetColorMatrix(colorMatrix);

          g.DrawImage(
            original,
            new Rectangle(0, 0, original.Width, original.Height),
            0,
            0,
            original.Width,
            original.Height,
            GraphicsUnit.Pixel,
            attributes
          );
        }
      }

      return newBitmap;
    }
  }
}
