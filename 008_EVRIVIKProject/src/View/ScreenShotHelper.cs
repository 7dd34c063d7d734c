/*
 * Renders a WPF control into a JPEG file. SaveImageOfControl creates the file and calls
 * getImageFromControl. That method lays the control out at its natural size and paints a white
 * rectangle on a bitmap taller than the control. It then paints the control on top through a
 * VisualBrush and wraps the bitmap in a JPEG encoder. The Refresh extension flushes pending render
 * work before and after the capture. Any exception is written to the console and reported as
 * false.
 */
namespace EVRIVIK.Project.View
{
    using System;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Windows.Media;
    using System.IO;


    public static class ExtensionMethods
    {
        private static Action EmptyDelegate = delegate { };

        public static void Refresh(this UIElement uiElement)
        {
            // Calling Invoke synchronously with an empty delegate at Render priority makes the
            // dispatcher first run queued work of that priority or higher, such as layout and
            // render passes.
            uiElement.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
        }
    }
    public static class SaveControlImae
    {
        private const double WidthperClass = 213;
        private const double WidthperClass_Stripped = 67;

        private static Action EmptyDelegate = delegate { };

        private static JpegBitmapEncoder getImageFromControl(Control uiElement, int widthToBeReduced)
        {
            uiElement.Refresh();

            // Measuring with infinite space gives the control's unconstrained desired size.
            // Arranging at that size makes ActualWidth and ActualHeight match it.
            uiElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            uiElement.Arrange(new Rect(uiElement.DesiredSize));

            Size classSize = new Size(uiElement.ActualWidth, uiElement.ActualHeight);
            Rect rect = new Rect(classSize);
            RenderTargetBitmap rtb;

            double widthDoubleBitLoss = 0;
            // A fractional width above .4 adds one pixel. For example, 120.6 becomes (int)121.6 =
            // 121 instead of 120.
            if ((rect.Width - Math.Truncate(rect.Width))>0.4){
                widthDoubleBitLoss = 1;
            }
            // Tall controls are padded by half their shortfall from 213. For example, a height of
            // 150 gives 31.5, so the bitmap is (int)181.5 = 181 high. Heights of 213 or more get
            // no padding.
            double heightBuffer = Math.Max(0, (WidthperClass - rect.Height) / 2);

            // Controls 100 high or less get a fixed 67 of padding and no extra width pixel. For
            // example, a height of 80 gives 147.
            if(rect.Height <= 100)
            {
                heightBuffer = WidthperClass_Stripped;
                rtb = new RenderTargetBitmap((int)rect.Width, (int)(rect.Height + WidthperClass_Stripped), 96, 96, PixelFormats.Pbgra32);
            }
            else
            {
                rtb = new RenderTargetBitmap((int)(rect.Width + widthDoubleBitLoss), (int)(rect.Height + heightBuffer), 96, 96, PixelFormats.Pbgra32);
            }

            // The white rectangle covers the padding too, so the area below the control is white.
            classSize.Height = classSize.Height + heightBuffer;

            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                VisualBrush vb = new VisualBrush(uiElement);
                vb.Stretch = Stretch.None;
                vb.TileMode = TileMode.None;
                vb.AlignmentY = AlignmentY.Top;
                vb.AlignmentX = AlignmentX.Left;
                drawingContext.DrawRectangle(
                    Brushes.White,
                    null,
                    new Rect(new Point(0, 0), classSize));
                
                drawingContext.DrawRectangle(vb, null, new Rect(new Point(0, 0), rect.Size));
            }

            rtb.Render(drawingVisual);

            JpegBitmapEncoder encoder = new JpegBitmapEncoder();

            encoder.Frames.Add(BitmapFrame.Create(rtb));
            uiElement.Refresh();

            return encoder;
        }

        public static Boolean SaveImageOfControl(Control controlToConvert, string fileName, int widthToBeReduced = 0)
        {
            try
            {
                // FileMode.Create overwrites an existing file of that name.
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    var finalImage = getImageFromControl(controlToConvert, widthToBeReduced);
                    finalImage.Save(stream);
                }
            }
            catch (System.Exception exp)
            {
                System.Console.WriteLine("Exception caught saving stream: {0}", exp.Message);
                return false;
            }
            return true;
        }


    }
}
