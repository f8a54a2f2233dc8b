using System;
using App.Strings;

namespace App.Admin
{
	/// <summary>
	/// Utilidades para la conversión de códigos hexadecimales y decimales
	/// a números.
	/// </summary>
	public static class CodeConverter
	{

		/// <summary>
		/// Convierte un código hexadecimal (como máximo sus 8 primeros dígitos)
		/// en un número de como máximo 8 dígitos decimales.
		/// </summary>
		public static int ParseHexCode(string code) {
			// Validation covers the whole code, so more than 16 hex digits fail even though only
			// the first 8 are used.
			ValidateHex(code);
			string digits = System.Convert.ToUInt64((code.Length > 8) ? code.Substring(0, 8) : code, 16).ToString();
			// 8 hex digits reach 4294967295, ten decimal digits; keeping the last 8 bounds the
			// result to 0..99999999. E.g. "1234567890" gives 0x12345678 = 305419896, then 5419896.
			if (digits.Length > 8) 
			{
				digits = digits.Substring(digits.Length - 8, 8);
			}

			return System.Convert.ToInt32(digits, 10);
		}
		/// <summary>
		/// Convierte un código decimal pasándolo antes a hexadecimal.
		/// </summary>
		public static int ParseDecimalCode(string code) {
			ValidateDecimal(code);
			// The reformatted value goes to ParseHexCode, which reads at most its first 8
			// characters.
			return ParseHexCode(System.Convert.ToUInt64(code, 10).ToString(StringTable.GetString144()));
		}

		/// <summary>
		/// Convierte un código hexadecimal con los bytes en orden inverso.
		/// </summary>
		public static int ParseHexCodeExtended(string code) 
		{
			ValidateHex(code);
			
			ulong value = System.Convert.ToUInt64(code, 16);

			// The thresholds parse as UInt16 and UInt32, so a value below one always fits the
			// matching narrower conversion. The 2-byte result bypasses ParseHexCode and stays
			// within 0..65535.
			if (value < System.Convert.ToUInt16(StringTable.GetString145(), 16)) 
			{
				return SwapBytes(System.Convert.ToUInt16(code, 16));
			}

			if (value < System.Convert.ToUInt32(StringTable.GetString146(), 16)) 
			{
				return ParseHexCode(SwapBytes(System.Convert.ToUInt32(code, 16)).ToString(StringTable.GetString147()));
			}
			
			// Only the low 7 bytes are reversed; the top byte is dropped.
			return ParseHexCode(SwapLowBytes(value).ToString(StringTable.GetString148()));
		}

		/// <summary>
		/// Convierte un código decimal con los bytes en orden inverso.
		/// </summary>
		public static int ParseDecimalCodeExtended(string code) 
		{
			ValidateDecimal(code);
			
			ulong value = System.Convert.ToUInt64(code, 10);
			
			if (value < System.Convert.ToUInt16(StringTable.GetString145(), 16)) 
			{
				return SwapBytes(System.Convert.ToUInt16(code, 10));
			}
			
			if (value < System.Convert.ToUInt32(StringTable.GetString146(), 16)) 
			{
				uint swapped = SwapBytes(System.Convert.ToUInt32(code, 10));
				return ParseHexCode(swapped.ToString(StringTable.GetString144()));
			}
			
			string hex = SwapLowBytes(value).ToString(StringTable.GetString144());
			
			// Left-pads to 14 characters so the 8 leading characters ParseHexCode reads start at a
			// fixed position.
			for (int i = hex.Length; i < 14; i++) 
			{
				hex = StringTable.GetString149() + hex;
			}
			
			return ParseHexCode(hex);
		}
		/// <summary>
		/// Comprueba si el valor con los bytes invertidos está en el rango [1,99999999].
		/// </summary>
		public static bool IsValidDecimalCode(string code)
		{
			ValidateDecimal(code);
			// ToUInt32 throws OverflowException, not FormatException, above 4294967295. E.g. "256"
			// is 0x00000100, reversed 0x00010000 = 65536, so it is valid.
			uint value = SwapBytes(System.Convert.ToUInt32(code, 10));

			return value <= 99999999 && value != 0;
		}


		public static bool IsValidHexCode(string code) 
		{
			ValidateHex(code);
			uint value = SwapBytes(System.Convert.ToUInt32(code, 16));

			return value <= 99999999 && value != 0;
		}
		public static bool IsValidHexCodeWide(string code) 
		{
			ValidateHex(code);
			// No byte reversal here, unlike IsValidHexCode.
			ulong value = System.Convert.ToUInt64(code, 16);
			return value <= 99999999 && value != 0;
		}

		public static bool IsValidDecimalCodeWide(string code) 
		{
			ValidateDecimal(code);
			ulong value = System.Convert.ToUInt64(code, 10);
			return value <= 99999999 && value != 0;
		}
		
		#region Interfaces Privados

		private static void ValidateHex(string code) 
		{
			if (code == null) 
			{
				throw new System.FormatException(StringTable.GetString150());
			}
			
			try 
			{
				// Every parse failure, overflow included, is rethrown as FormatException; the
				// parsed value is discarded.
				System.Convert.ToUInt64(code, 16);
			}
			catch 
			{
				throw new System.FormatException(string.Format(StringTable.GetString151(), code));
			}
		}

		private static void ValidateDecimal(string code) 
		{
			if (code == null) 
			{
				throw new System.FormatException(StringTable.GetString152());
			}
			
			try 
			{
				System.Convert.ToInt64(code, 10);
			}
			catch 
			{
				throw new System.FormatException(string.Format(StringTable.GetString153(), code));
			}
		}

		#endregion Interfaces Privados

		#region Propios de Van-extendido


		/// <summary>
		/// Invierte el orden de los 2 bytes.
		/// </summary>
		private static ushort SwapBytes(ushort value) 
		{
			// E.g. 0x1234 becomes 0x3412.
			return (ushort) (((value & 0xff) << 8) | ((value & 0xff00) >> 8));
		}

		/// <summary>
		/// Invierte el orden de los 4 bytes.
		/// </summary>
		private static uint SwapBytes(uint value) 
		{
			// E.g. 0x12345678 becomes 0x78563412.
			return ((value & 0x000000ff) << 24) |
				((value & 0x0000ff00) <<  8) |
				((value & 0x00ff0000) >>  8) |
				((value & 0xff000000) >> 24);
		}

		/// <summary>
		/// Invierte el orden de los 8 bytes.
		/// </summary>
		private static ulong SwapBytes(ulong value) 
		{
			return ((value & 0x00000000000000FF) << 56) |
				((value & 0x000000000000FF00) << 40) |
				((value & 0x0000000000FF0000) << 24) |
				((value & 0x00000000FF000000) <<  8) |
				((value & 0x000000FF00000000) >>  8) |
				((value & 0x0000FF0000000000) >> 24) |
				((value & 0x00FF000000000000) >> 40) |
				((value & 0xFF00000000000000) >> 56); 
		}

		/// <summary>
		/// Invierte el orden de los 7 bytes inferiores.
		/// </summary>
		private static ulong SwapLowBytes(ulong value) 
		{
			// E.g. 0x00112233445566 becomes 0x66554433221100; bits of the top byte never reach the
			// result.
			return ((value & 0x00000000000000FF) << 48) |
				((value & 0x000000000000FF00) << 32) |
				((value & 0x0000000000FF0000) << 16) |
					((value & 0x00000000FF000000)) |
				((value & 0x000000FF00000000) >> 16) |
				((value & 0x0000FF0000000000) >> 32) |
				((value & 0x00FF000000000000) >> 48);
		}
		#endregion
	}
}
