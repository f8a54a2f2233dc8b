/*
 * Converts images to and from text. An image becomes a StringTable prefix followed by base64 of
 * its PNG bytes, and text is read back by decoding the base64 that follows a StringTable marker.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using App.Strings;

namespace AcuClient
{
	public class ImageTextCodec
	{
		public static Image ImageFromText(string text)
		{
			Image result = null;
			if (text == null)
			{
				return result;
			}
			text = text.Trim();
			int markerIndex = text.IndexOf(StringTable.GetImageDataMarker());
			// The marker must come after the first character, so text that starts with it or lacks
			// it returns null.
			if (markerIndex > 0)
			{
				try
				{
					byte[] data = Base64Codec.Decode(text.Substring(markerIndex + StringTable.GetImageDataMarker().Length));
					result = (Image)new ImageConverter().ConvertFrom(data);
					return result;
				}
				catch
				{
					// Invalid base64, or bytes that do not form an image, give null instead of an
					// exception.
					return null;
				}
			}
			return result;
		}

		public static string ImageToText(Image image)
		{
			string result;
			if (image == null)
			{
				result = StringTable.GetString56();
			}
			else
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					image.Save(memoryStream, ImageFormat.Png);
					result = StringTable.GetImageDataPrefix() + Base64Codec.Encode(memoryStream.ToArray());
				}
			}
			return result;
		}

		public static string GetEmptyMarker()
		{
			return StringTable.GetEmptyImageMarker();
		}
	}
}
