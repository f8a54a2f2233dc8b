/*
 * Converts GDI+ images to and from encoded byte arrays and makes resized copies. Resize draws the
 * source into a new bitmap of exactly the requested size, so the aspect ratio is not kept, and the
 * caller owns and must dispose the returned Bitmap.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace AcuClient
{
    using System.Drawing;

    public class ImageHelper
    {
        /// <summary> Resize with high Quality </summary>
        public static Bitmap Resize(Image image, int width, int height)
        {
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap destImage = new Bitmap(width, height);
            // Carries the source DPI over, so the new bitmap reports the same resolution instead
            // of the default.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(destImage))
            {
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                using (ImageAttributes wrapMode = new ImageAttributes())

                {
                    // Mirroring the source past its edges gives bicubic sampling real neighbour
                    // pixels at the border, so the rim of the result is not blended with empty
                    // pixels.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }
            return destImage;
        }

        public static byte[] ToBytes(Image image, ImageFormat format)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                image.Save(stream, format);
                return stream.ToArray();
            }
        }

        public static Image FromBytes(byte[] data)
        {
            // The stream is not disposed because GDI+ may read from it for as long as the returned
            // Image lives, and disposing it here would break later use of the image.
            System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
            return Image.FromStream(stream);
        }
    }
}
