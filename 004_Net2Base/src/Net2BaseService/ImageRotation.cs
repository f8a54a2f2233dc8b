/*
 * Turns an image upright in place according to its EXIF orientation tag, and makes independent
 * bitmap copies. ApplyExifRotation reads the tag, maps it to one RotateFlipType and applies it
 * only when that type is not the identity.
 */
namespace AcuClient
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;

    public static class ImageRotation
    {
        // Property ID for orientation
        private const int OrientationPropertyId = 0x0112;

        public static void ApplyExifRotation(Image image)
        {
            // Check if the image has EXIF data with orientation
            if (image == null || !image.PropertyIdList.Contains(OrientationPropertyId))
                return;

            // The property value is read as an unsigned 16-bit number from its first two bytes.
            // Values 1 to 8 are the EXIF orientations, and any other value leaves the rotation at
            // none, so the image is not touched.
            int orientation = (int)System.BitConverter.ToUInt16(image.GetPropertyItem(OrientationPropertyId).Value, 0);

            RotateFlipType rotation = RotateFlipType.RotateNoneFlipNone;

            // Determine the correct rotation based on the EXIF orientation
            if (orientation == 3 || orientation == 4)
                rotation = RotateFlipType.Rotate180FlipNone;
            else if (orientation == 5 || orientation == 6)
                rotation = RotateFlipType.Rotate90FlipNone;
            else if (orientation == 7 || orientation == 8)
                rotation = RotateFlipType.Rotate270FlipNone;

            // Check for mirrored orientations and apply flip
            switch (orientation)
            {
                case 2:
                case 4:
                case 5:
                case 7:
                    // RotateFlipType values combine by OR, so adding FlipX to the chosen rotation
                    // gives its mirrored form. For example, orientation 5 becomes Rotate90FlipNone
                    // | RotateNoneFlipX, which is Rotate90FlipX.
                    rotation |= RotateFlipType.RotateNoneFlipX;
                    break;
                default:
                    break;
            }
            if (rotation != RotateFlipType.RotateNoneFlipNone)
                image.RotateFlip(rotation);
        }

        public static Image CloneImage(Image image)
        {
            // new Bitmap(image) draws the pixels into a fresh bitmap, so the copy can be rotated
            // or disposed without affecting the source.
            return image == null ? null : new Bitmap(image);
        }
    }
}
