// Stand-in for Syncfusion DocIO (Syncfusion.DocIO.DLS): an inline picture. It keeps the image
// file's bytes (a System.Drawing image is stored as PNG) and its size in points.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Syncfusion.DocIO.DLS
{
    public interface IWPicture
    {
        /// <summary>Points; setting it scales the height alike.</summary>
        float Width { get; set; }
    }

    public sealed class WPicture : Entity, IWPicture
    {
        private const float DefaultDpi = 96;

        private Image image;
        private float width;

        internal byte[] Bytes;
        internal bool IsJpeg;
        internal float Height;

        /// <summary>An empty picture (0 x 0) until LoadImage.</summary>
        public WPicture(IWordDocument document)
        {
        }

        /// <summary>
        /// The image given to LoadImage or AppendPicture, the same instance; for one made from
        /// bytes, those bytes read as an image (which needs Windows).
        /// </summary>
        public Image Image
        {
            get
            {
                if (image == null && Bytes != null)
                {
                    image = Image.FromStream(new MemoryStream(Bytes));
                }
                return image;
            }
        }

        public float Width
        {
            get
            {
                return width;
            }
            set
            {
                if (width > 0)
                {
                    Height = Height * value / width;
                }
                width = value;
            }
        }

        /// <summary>
        /// Takes the image, stored at once as PNG (so the image or its stream may be disposed
        /// afterwards), at its size in points: pixels x 72 / its resolution in dpi.
        /// </summary>
        public void LoadImage(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException(nameof(image));
            }
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                Bytes = stream.ToArray();
            }
            IsJpeg = false;
            this.image = image;
            width = Points(image.Width, image.HorizontalResolution);
            Height = Points(image.Height, image.VerticalResolution);
        }

        /// <summary>
        /// Takes a PNG or JPEG file's bytes as they are; the size comes from the file's header
        /// (96 dpi where the file gives no resolution).
        /// </summary>
        internal void LoadImage(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }
            int pixelWidth, pixelHeight;
            float dpiX, dpiY;
            if (ReadPngHeader(bytes, out pixelWidth, out pixelHeight, out dpiX, out dpiY))
            {
                IsJpeg = false;
            }
            else if (ReadJpegHeader(bytes, out pixelWidth, out pixelHeight, out dpiX, out dpiY))
            {
                IsJpeg = true;
            }
            else
            {
                throw new ArgumentException("The bytes are not a PNG or JPEG image.", nameof(bytes));
            }
            Bytes = bytes;
            image = null;
            width = Points(pixelWidth, dpiX);
            Height = Points(pixelHeight, dpiY);
        }

        private static float Points(int pixels, float dpi)
        {
            return pixels * 72f / (dpi > 0 ? dpi : DefaultDpi);
        }

        private static int BigEndian(byte[] b, int at, int length)
        {
            int value = 0;
            for (int i = 0; i < length; i++)
            {
                value = (value << 8) | b[at + i];
            }
            return value;
        }

        /// <summary>Size from the IHDR chunk, resolution from pHYs (pixels per metre).</summary>
        private static bool ReadPngHeader(byte[] b, out int pixelWidth, out int pixelHeight, out float dpiX, out float dpiY)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            pixelWidth = pixelHeight = 0;
            dpiX = dpiY = 0;
            if (b.Length < 24 || !b.AsSpan(0, 8).SequenceEqual(signature))
            {
                return false;
            }
            int at = 8;
            while (at + 8 <= b.Length)
            {
                int length = BigEndian(b, at, 4);
                string type = System.Text.Encoding.ASCII.GetString(b, at + 4, 4);
                int data = at + 8;
                if (length < 0 || data + length > b.Length || type == "IDAT")
                {
                    break;
                }
                if (type == "IHDR" && length >= 8)
                {
                    pixelWidth = BigEndian(b, data, 4);
                    pixelHeight = BigEndian(b, data + 4, 4);
                }
                else if (type == "pHYs" && length >= 9 && b[data + 8] == 1)
                {
                    dpiX = BigEndian(b, data, 4) * 0.0254f;
                    dpiY = BigEndian(b, data + 4, 4) * 0.0254f;
                }
                at = data + length + 4;
            }
            return pixelWidth > 0 && pixelHeight > 0;
        }

        /// <summary>Size from the first SOFn segment, resolution from the JFIF APP0 segment.</summary>
        private static bool ReadJpegHeader(byte[] b, out int pixelWidth, out int pixelHeight, out float dpiX, out float dpiY)
        {
            pixelWidth = pixelHeight = 0;
            dpiX = dpiY = 0;
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8)
            {
                return false;
            }
            int at = 2;
            while (at + 4 <= b.Length)
            {
                if (b[at] != 0xFF)
                {
                    return false;
                }
                byte marker = b[at + 1];
                if (marker == 0xFF)
                {
                    at++;
                    continue;
                }
                if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    at += 2;
                    continue;
                }
                int length = BigEndian(b, at + 2, 2);
                int data = at + 4;
                if (length < 2 || at + 2 + length > b.Length)
                {
                    return false;
                }
                if (marker == 0xE0 && length >= 14 && System.Text.Encoding.ASCII.GetString(b, data, 4) == "JFIF")
                {
                    int units = b[data + 7];
                    float factor = units == 1 ? 1 : units == 2 ? 2.54f : 0;
                    dpiX = BigEndian(b, data + 8, 2) * factor;
                    dpiY = BigEndian(b, data + 10, 2) * factor;
                }
                else if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC && length >= 7)
                {
                    pixelHeight = BigEndian(b, data + 1, 2);
                    pixelWidth = BigEndian(b, data + 3, 2);
                    return pixelWidth > 0 && pixelHeight > 0;
                }
                at += 2 + length;
            }
            return false;
        }
    }
}
