/*
 * Splash window that, when constructed, lays out its LayoutRoot element, renders it into a bitmap
 * at its natural size and writes the PNG-encoded image to UI\splash.bmp under the parent of the
 * current working directory.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EVRIVIK.Project
{
    public partial class FSDTSplash : Window
    {
        public FSDTSplash()
        {
            this.InitializeComponent();
            // The capture runs on every construction, before the window is shown, and any file
            // error thrown by it escapes the constructor.
            this.RenderTargetBitmapExample();
        }

        #region Capture Splash
        public void RenderTargetBitmapExample()
        {
            // fake rendering to the visual (necessary)
            LayoutRoot.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Measure with unbounded space gives the natural DesiredSize; Arrange at that size
            // completes the layout the window has not yet had, so the bitmap below gets real
            // dimensions.
            LayoutRoot.Arrange(new Rect(LayoutRoot.DesiredSize));

            // get original size of the Canvas
            Size size = new Size(LayoutRoot.DesiredSize.Width, LayoutRoot.DesiredSize.Height);
           
            // The int casts truncate fractions, e.g. a width of 300.7 gives 300 pixels; at 96 dpi
            // one pixel is one device-independent unit.
            RenderTargetBitmap bmp = new RenderTargetBitmap(
            (int)LayoutRoot.DesiredSize.Width
            , (int)LayoutRoot.DesiredSize.Height,
            96d,
            96d,
            PixelFormats.Pbgra32);

            DrawingVisual dv = new DrawingVisual();

            using (DrawingContext ctx = dv.RenderOpen())
            {
                VisualBrush vb = new VisualBrush(LayoutRoot);
                ctx.DrawRectangle(vb, null, new Rect(new Point(), size));
            }

            // render to image
            bmp.Render(LayoutRoot);

            // create an encoder
            PngBitmapEncoder encoder = new PngBitmapEncoder();

            // encode image
            encoder.Frames.Add(BitmapFrame.Create(bmp));

            // save image
            using (Stream stm = File.Create(System.IO.Directory.GetParent(Directory.GetCurrentDirectory()).FullName + "\\UI\\splash.bmp"))
            {
                encoder.Save(stm);
                stm.Flush();
                stm.Close();
            }
        }
        #endregion Capture Splash

    }
}
