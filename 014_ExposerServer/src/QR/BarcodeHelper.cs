using System.Drawing;
using CoreFiles;
using ZXing;
using ZXing.Common;

namespace CoreFiles
{
    public enum BarcodeSymbology
    {
        CodeQr,
        Code128
    }
}

namespace QR.Helper
{
    /// <summary>
    /// Draws QR codes and Code 128 bar codes (encoded by ZXing.Net) as black on white images.
    /// </summary>
    public static class BarcodeHelper
    {
        public static BarcodeDraw GetFactory(BarcodeSymbology symbology)
        {
            return new BarcodeDraw(symbology == BarcodeSymbology.CodeQr ? BarcodeFormat.QR_CODE : BarcodeFormat.CODE_128);
        }

        public class BarcodeDraw
        {
            private readonly BarcodeFormat m_format;

            internal BarcodeDraw(BarcodeFormat format)
            {
                m_format = format;
            }

            public Image Draw(string text, int maxHeight)
            {
                return Draw(text, maxHeight, 1);
            }

            // scale: pixels per module; maxHeight: bar height of a linear code (0: 50 pixels)
            public Image Draw(string text, int maxHeight, int scale)
            {
                BitMatrix matrix = new MultiFormatWriter().encode(text, m_format, 0, 0);
                bool linear = m_format != BarcodeFormat.QR_CODE;
                int height = linear ? (maxHeight > 0 ? maxHeight : 50) : matrix.Height * scale;
                Bitmap image = new Bitmap(matrix.Width * scale, height);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    for (int x = 0; x < matrix.Width; x++)
                    {
                        for (int y = 0; y < (linear ? 1 : matrix.Height); y++)
                        {
                            if (matrix[x, y])
                            {
                                g.FillRectangle(Brushes.Black, x * scale, y * scale, scale, linear ? height : scale);
                            }
                        }
                    }
                }
                return image;
            }
        }
    }
}
