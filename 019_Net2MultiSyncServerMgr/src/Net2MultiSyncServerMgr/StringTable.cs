/*
 * Holds 111 strings in one UTF-8 byte array that the static constructor unmasks in place, then
 * hands them out lazily through numbered accessors. The type initializer runs before any accessor
 * can touch the fields, so by the time a GetStringN method runs, EncodedBytes already holds plain
 * UTF-8. Each accessor fixes a cache slot, a byte offset and a byte length. On its first call the
 * slot is null, so Decode turns that range into a string and stores it, and later calls return the
 * stored object. The ranges sit back to back from byte 0 up to byte 1704.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace App.Resources
{
    /// <summary>
    /// All state lives in the two static arrays below, which every accessor shares; the class
    /// declares no instance members.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    class StringTable
    {
        /// <summary>
        /// Starts as masked bytes. Once the static constructor's loop has run, it holds the plain
        /// UTF-8 text of all 111 strings joined with no separators or terminators, so string
        /// boundaries exist only as the offset and length pairs in the accessors. The array is
        /// decoded in place, so no masked copy remains, and Decode reads whatever the array holds
        /// at call time.
        /// </summary>
        internal static byte[] EncodedBytes;
        /// <summary>
        /// Has one slot per accessor, indexed 0 to 110 to match the method number; a null slot
        /// means the string is not yet decoded. The length set in the static constructor, 111, must
        /// grow if an accessor with a higher index is added, or that accessor throws
        /// IndexOutOfRangeException on its first cache check.
        /// </summary>
        internal static string[] StringCache;
        /// <summary>
        /// Turns a byte range of EncodedBytes into a string, memoizes it in StringCache at the
        /// given index and returns the same instance it stored. It does not check the cache itself;
        /// the accessors use ?? so Decode runs only while the slot is null. Nothing ties the index
        /// to the range, so a mismatched pair stores that range's text under that slot for the rest
        /// of the process.
        /// </summary>
        static string Decode(int index, int offset, int length)
        {
            // Length counts bytes, not characters: a range holding multibyte UTF-8 sequences
            // yields a string shorter than the length argument, for example three bytes encoding
            // one character give a string of length 1. Invalid sequences do not throw, because
            // Encoding.UTF8 substitutes U+FFFD. If offset plus length passes the end of the array,
            // this call throws ArgumentOutOfRangeException, nothing is cached, and the next call
            // tries again.
            string value = Encoding.UTF8.GetString(EncodedBytes, offset, length);
            // Storing before returning is what makes later calls cheap: the accessor's ?? then
            // sees a non-null slot and skips decoding. Without a lock, two threads that miss at
            // once both decode and both store, and the last write wins, so callers may briefly
            // hold different string instances with equal text.
            StringCache[index] = value;
            return value;
        }

        /// <summary>
        /// Slot 0 covers the first 25 bytes, offsets 0 through 24. Every accessor follows this
        /// pattern: return the cached string if present, otherwise decode and cache it. The method
        /// number, slot index and range are hard-coded together and must be edited as a set.
        /// </summary>
        public static string GetString0()
        {
            return StringCache[0] ?? Decode(0, 0, 25);
        }

        /// <summary>
        /// Begins at 25, where GetString0's range ends (0 + 25), and reads 7 bytes, offsets 25
        /// through 31, so the next accessor starts at 32. Changing one length without shifting
        /// every later offset would make neighbouring strings overlap or leave gaps between them.
        /// </summary>
        public static string GetString1()
        {
            return StringCache[1] ?? Decode(1, 25, 7);
        }

        public static string GetString2()
        {
            return StringCache[2] ?? Decode(2, 32, 7);
        }

        public static string GetString3()
        {
            return StringCache[3] ?? Decode(3, 39, 6);
        }

        /// <summary>
        /// A 3-byte range, 45 through 47: at most three characters, and fewer if any are multibyte.
        /// </summary>
        public static string GetString4()
        {
            return StringCache[4] ?? Decode(4, 45, 3);
        }

        public static string GetString5()
        {
            return StringCache[5] ?? Decode(5, 48, 18);
        }

        /// <summary>
        /// 41 bytes from offset 66 through 106; 66 + 41 = 107 is where GetString7 starts.
        /// </summary>
        public static string GetString6()
        {
            return StringCache[6] ?? Decode(6, 66, 41);
        }

        public static string GetString7()
        {
            return StringCache[7] ?? Decode(7, 107, 9);
        }

        public static string GetString8()
        {
            return StringCache[8] ?? Decode(8, 116, 16);
        }

        /// <summary>
        /// The longest range in the table, 61 bytes from 132 through 192.
        /// </summary>
        public static string GetString9()
        {
            return StringCache[9] ?? Decode(9, 132, 61);
        }

        public static string GetString10()
        {
            return StringCache[10] ?? Decode(10, 193, 8);
        }

        public static string GetString11()
        {
            return StringCache[11] ?? Decode(11, 201, 22);
        }

        public static string GetString12()
        {
            return StringCache[12] ?? Decode(12, 223, 25);
        }

        /// <summary>
        /// Two bytes, 248 and 249: either two single-byte characters or one two-byte character.
        /// </summary>
        public static string GetString13()
        {
            return StringCache[13] ?? Decode(13, 248, 2);
        }

        public static string GetString14()
        {
            return StringCache[14] ?? Decode(14, 250, 19);
        }

        public static string GetString15()
        {
            return StringCache[15] ?? Decode(15, 269, 22);
        }

        public static string GetString16()
        {
            return StringCache[16] ?? Decode(16, 291, 8);
        }

        /// <summary>
        /// Two 2-byte ranges run back to back: 299–300 here and 301–302 in GetString18.
        /// </summary>
        public static string GetString17()
        {
            return StringCache[17] ?? Decode(17, 299, 2);
        }

        public static string GetString18()
        {
            return StringCache[18] ?? Decode(18, 301, 2);
        }

        public static string GetString19()
        {
            return StringCache[19] ?? Decode(19, 303, 7);
        }

        public static string GetString20()
        {
            return StringCache[20] ?? Decode(20, 310, 5);
        }

        public static string GetString21()
        {
            return StringCache[21] ?? Decode(21, 315, 24);
        }

        public static string GetString22()
        {
            return StringCache[22] ?? Decode(22, 339, 31);
        }

        public static string GetString23()
        {
            return StringCache[23] ?? Decode(23, 370, 13);
        }

        public static string GetString24()
        {
            return StringCache[24] ?? Decode(24, 383, 6);
        }

        public static string GetString25()
        {
            return StringCache[25] ?? Decode(25, 389, 7);
        }

        public static string GetString26()
        {
            return StringCache[26] ?? Decode(26, 396, 16);
        }

        public static string GetString27()
        {
            return StringCache[27] ?? Decode(27, 412, 18);
        }

        public static string GetString28()
        {
            return StringCache[28] ?? Decode(28, 430, 9);
        }

        public static string GetString29()
        {
            return StringCache[29] ?? Decode(29, 439, 4);
        }

        public static string GetString30()
        {
            return StringCache[30] ?? Decode(30, 443, 7);
        }

        public static string GetString31()
        {
            return StringCache[31] ?? Decode(31, 450, 4);
        }

        public static string GetString32()
        {
            return StringCache[32] ?? Decode(32, 454, 22);
        }

        public static string GetString33()
        {
            return StringCache[33] ?? Decode(33, 476, 6);
        }

        public static string GetString34()
        {
            return StringCache[34] ?? Decode(34, 482, 9);
        }

        public static string GetString35()
        {
            return StringCache[35] ?? Decode(35, 491, 6);
        }

        public static string GetString36()
        {
            return StringCache[36] ?? Decode(36, 497, 6);
        }

        public static string GetString37()
        {
            return StringCache[37] ?? Decode(37, 503, 6);
        }

        public static string GetString38()
        {
            return StringCache[38] ?? Decode(38, 509, 10);
        }

        public static string GetString39()
        {
            return StringCache[39] ?? Decode(39, 519, 17);
        }

        public static string GetString40()
        {
            return StringCache[40] ?? Decode(40, 536, 30);
        }

        /// <summary>
        /// 55 bytes from 566 through 620, the second-longest range after GetString9's.
        /// </summary>
        public static string GetString41()
        {
            return StringCache[41] ?? Decode(41, 566, 55);
        }

        public static string GetString42()
        {
            return StringCache[42] ?? Decode(42, 621, 14);
        }

        public static string GetString43()
        {
            return StringCache[43] ?? Decode(43, 635, 6);
        }

        public static string GetString44()
        {
            return StringCache[44] ?? Decode(44, 641, 12);
        }

        public static string GetString45()
        {
            return StringCache[45] ?? Decode(45, 653, 13);
        }

        public static string GetString46()
        {
            return StringCache[46] ?? Decode(46, 666, 18);
        }

        public static string GetString47()
        {
            return StringCache[47] ?? Decode(47, 684, 12);
        }

        public static string GetString48()
        {
            return StringCache[48] ?? Decode(48, 696, 7);
        }

        public static string GetString49()
        {
            return StringCache[49] ?? Decode(49, 703, 6);
        }

        public static string GetString50()
        {
            return StringCache[50] ?? Decode(50, 709, 9);
        }

        public static string GetString51()
        {
            return StringCache[51] ?? Decode(51, 718, 8);
        }

        public static string GetString52()
        {
            return StringCache[52] ?? Decode(52, 726, 23);
        }

        /// <summary>
        /// Zero length at offset 749: Decode yields an empty string, which is non-null, so it is
        /// stored and this accessor decodes only once, like the others. It consumes no bytes, which
        /// is why GetString54 starts at the same offset.
        /// </summary>
        public static string GetString53()
        {
            return StringCache[53] ?? Decode(53, 749, 0);
        }

        /// <summary>
        /// Shares offset 749 with GetString53; because that range is empty, this 10-byte range, 749
        /// through 758, does not overlap it.
        /// </summary>
        public static string GetString54()
        {
            return StringCache[54] ?? Decode(54, 749, 10);
        }

        public static string GetString55()
        {
            return StringCache[55] ?? Decode(55, 759, 11);
        }

        public static string GetString56()
        {
            return StringCache[56] ?? Decode(56, 770, 9);
        }

        public static string GetString57()
        {
            return StringCache[57] ?? Decode(57, 779, 15);
        }

        public static string GetString58()
        {
            return StringCache[58] ?? Decode(58, 794, 4);
        }

        public static string GetString59()
        {
            return StringCache[59] ?? Decode(59, 798, 11);
        }

        public static string GetString60()
        {
            return StringCache[60] ?? Decode(60, 809, 15);
        }

        public static string GetString61()
        {
            return StringCache[61] ?? Decode(61, 824, 14);
        }

        public static string GetString62()
        {
            return StringCache[62] ?? Decode(62, 838, 10);
        }

        public static string GetString63()
        {
            return StringCache[63] ?? Decode(63, 848, 7);
        }

        public static string GetString64()
        {
            return StringCache[64] ?? Decode(64, 855, 15);
        }

        public static string GetString65()
        {
            return StringCache[65] ?? Decode(65, 870, 12);
        }

        public static string GetString66()
        {
            return StringCache[66] ?? Decode(66, 882, 24);
        }

        public static string GetString67()
        {
            return StringCache[67] ?? Decode(67, 906, 18);
        }

        public static string GetString68()
        {
            return StringCache[68] ?? Decode(68, 924, 19);
        }

        public static string GetString69()
        {
            return StringCache[69] ?? Decode(69, 943, 28);
        }

        public static string GetString70()
        {
            return StringCache[70] ?? Decode(70, 971, 13);
        }

        public static string GetString71()
        {
            return StringCache[71] ?? Decode(71, 984, 7);
        }

        public static string GetString72()
        {
            return StringCache[72] ?? Decode(72, 991, 15);
        }

        public static string GetString73()
        {
            return StringCache[73] ?? Decode(73, 1006, 13);
        }

        public static string GetString74()
        {
            return StringCache[74] ?? Decode(74, 1019, 21);
        }

        /// <summary>
        /// 29 bytes, 1040 through 1068; the next range starts at 1040 + 29 = 1069.
        /// </summary>
        public static string GetString75()
        {
            return StringCache[75] ?? Decode(75, 1040, 29);
        }

        public static string GetString76()
        {
            return StringCache[76] ?? Decode(76, 1069, 23);
        }

        public static string GetString77()
        {
            return StringCache[77] ?? Decode(77, 1092, 6);
        }

        public static string GetString78()
        {
            return StringCache[78] ?? Decode(78, 1098, 15);
        }

        public static string GetString79()
        {
            return StringCache[79] ?? Decode(79, 1113, 24);
        }

        public static string GetString80()
        {
            return StringCache[80] ?? Decode(80, 1137, 28);
        }

        /// <summary>
        /// Reads 28 bytes at 1137, the same length GetString81 reads at 1165, and 1137 + 28 = 1165.
        /// </summary>
        public static string GetString81()
        {
            return StringCache[81] ?? Decode(81, 1165, 28);
        }

        public static string GetString82()
        {
            return StringCache[82] ?? Decode(82, 1193, 29);
        }

        public static string GetString83()
        {
            return StringCache[83] ?? Decode(83, 1222, 24);
        }

        public static string GetString84()
        {
            return StringCache[84] ?? Decode(84, 1246, 27);
        }

        public static string GetString85()
        {
            return StringCache[85] ?? Decode(85, 1273, 24);
        }

        public static string GetString86()
        {
            return StringCache[86] ?? Decode(86, 1297, 18);
        }

        public static string GetString87()
        {
            return StringCache[87] ?? Decode(87, 1315, 10);
        }

        public static string GetString88()
        {
            return StringCache[88] ?? Decode(88, 1325, 10);
        }

        /// <summary>
        /// 8 bytes from 1335 through 1342, followed directly by GetString90's 8 bytes at 1343.
        /// </summary>
        public static string GetString89()
        {
            return StringCache[89] ?? Decode(89, 1335, 8);
        }

        public static string GetString90()
        {
            return StringCache[90] ?? Decode(90, 1343, 8);
        }

        public static string GetString91()
        {
            return StringCache[91] ?? Decode(91, 1351, 6);
        }

        public static string GetString92()
        {
            return StringCache[92] ?? Decode(92, 1357, 10);
        }

        public static string GetString93()
        {
            return StringCache[93] ?? Decode(93, 1367, 8);
        }

        public static string GetString94()
        {
            return StringCache[94] ?? Decode(94, 1375, 17);
        }

        public static string GetString95()
        {
            return StringCache[95] ?? Decode(95, 1392, 25);
        }

        public static string GetString96()
        {
            return StringCache[96] ?? Decode(96, 1417, 19);
        }

        public static string GetString97()
        {
            return StringCache[97] ?? Decode(97, 1436, 19);
        }

        public static string GetString98()
        {
            return StringCache[98] ?? Decode(98, 1455, 26);
        }

        public static string GetString99()
        {
            return StringCache[99] ?? Decode(99, 1481, 13);
        }

        public static string GetString100()
        {
            return StringCache[100] ?? Decode(100, 1494, 9);
        }

        public static string GetString101()
        {
            return StringCache[101] ?? Decode(101, 1503, 13);
        }

        public static string GetString102()
        {
            return StringCache[102] ?? Decode(102, 1516, 34);
        }

        public static string GetString103()
        {
            return StringCache[103] ?? Decode(103, 1550, 9);
        }

        public static string GetString104()
        {
            return StringCache[104] ?? Decode(104, 1559, 34);
        }

        /// <summary>
        /// GetString105, 106 and 107 each read 22 bytes, at 1593, 1615 and 1637, each offset 22
        /// past the one before.
        /// </summary>
        public static string GetString105()
        {
            return StringCache[105] ?? Decode(105, 1593, 22);
        }

        public static string GetString106()
        {
            return StringCache[106] ?? Decode(106, 1615, 22);
        }

        public static string GetString107()
        {
            return StringCache[107] ?? Decode(107, 1637, 22);
        }

        public static string GetString108()
        {
            return StringCache[108] ?? Decode(108, 1659, 15);
        }

        public static string GetString109()
        {
            return StringCache[109] ?? Decode(109, 1674, 13);
        }

        /// <summary>
        /// This is the last slot, index 110, the highest index the 111-entry cache allows. Its
        /// range, 1687 + 17, ends at byte 1704, the furthest point any accessor reads, so
        /// EncodedBytes must hold at least 1704 bytes.
        /// </summary>
        public static string GetString110()
        {
            return StringCache[110] ?? Decode(110, 1687, 17);
        }

        /// <summary>
        /// Runs once, before the first access to any static member, so no accessor can see the
        /// masked bytes or a null cache array. If this constructor threw, every later use of the
        /// type would throw TypeInitializationException.
        /// </summary>
        static StringTable()
        {
            // All 111 slots start null, which the accessors read as not yet decoded.
            StringCache = new string[111];
            // Masked form of the joined strings. Its layout matches the offset and length pairs in
            // the accessors, and its values are meaningful only after the loop below.
            EncodedBytes = new byte[]{233, 196, 198, 221, 220, 192, 192, 141, 193, 194, 206, 129, 200, 200, 208, 133, 216, 
            222, 152, 223, 209, 202, 210, 217, 156, 240, 209, 221, 223, 213, 198, 220, 250, 229, 228, 199, 235, 
            251, 190, 239, 246, 237, 206, 228, 241, 201, 225, 242, 253, 249, 219, 241, 247, 243, 248, 222, 253, 
            253, 254, 244, 245, 227, 253, 250, 132, 152, 187, 144, 128, 140, 132, 159, 141, 141, 137, 146, 131, 
            199, 144, 138, 218, 143, 144, 156, 222, 153, 147, 145, 158, 156, 135, 152, 152, 144, 212, 187, 175, 
            191, 250, 233, 189, 170, 190, 187, 167, 177, 179, 177, 168, 171, 151, 166, 168, 180, 180, 181, 178, 
            189, 176, 147, 189, 144, 191, 191, 184, 178, 183, 161, 67, 68, 70, 90, 96, 64, 12, 78, 74, 74, 76, 
            69, 69, 72, 74, 75, 95, 88, 76, 80, 81, 81, 79, 19, 28, 29, 16, 97, 68, 82, 71, 70, 42, 44, 70, 
            108, 121, 40, 44, 121, 109, 35, 97, 101, 98, 39, 101, 37, 121, 115, 113, 117, 122, 63, 127, 114, 
            124, 125, 117, 114, 98, 126, 123, 123, 68, 7, 10, 5, 58, 6, 24, 1, 7, 45, 5, 21, 84, 71, 39, 13, 
            19, 23, 28, 89, 61, 16, 18, 19, 23, 16, 4, 24, 25, 25, 7, 59, 47, 63, 122, 10, 38, 38, 32, 41, 49, 
            0, 47, 47, 40, 34, 39, 49, 51, 52, 54, 9, 63, 49, 57, 49, 104, 115, 30, 52, 34, 101, 25, 32, 198, 
            223, 193, 250, 215, 193, 207, 254, 199, 209, 214, 196, 212, 233, 193, 209, 136, 246, 205, 213, 202, 
            214, 239, 196, 220, 208, 227, 212, 196, 193, 209, 199, 199, 236, 250, 166, 239, 255, 229, 162, 244, 
            178, 175, 172, 229, 168, 231, 254, 170, 230, 162, 226, 175, 226, 222, 252, 225, 250, 243, 249, 226, 
            227, 228, 230, 208, 196, 199, 133, 129, 140, 141, 129, 138, 140, 147, 149, 220, 156, 212, 152, 129, 
            202, 133, 170, 155, 141, 138, 148, 145, 150, 208, 176, 166, 190, 212, 150, 166, 162, 173, 167, 186, 
            239, 165, 163, 177, 183, 161, 175, 178, 174, 165, 177, 191, 191, 138, 172, 176, 145, 179, 170, 242, 
            176, 177, 189, 186, 178, 176, 167, 95, 69, 70, 70, 89, 93, 89, 67, 2, 77, 79, 86, 116, 82, 74, 107, 
            85, 76, 24, 74, 75, 92, 95, 88, 87, 87, 85, 85, 100, 66, 90, 123, 101, 124, 40, 111, 111, 102, 96, 
            104, 102, 57, 32, 122, 54, 122, 69, 85, 83, 88, 116, 112, 123, 113, 104, 94, 60, 80, 115, 117, 127, 
            100, 117, 119, 6, 14, 13, 13, 7, 27, 34, 8, 22, 81, 45, 20, 10, 19, 13, 54, 3, 21, 27, 42, 27, 13, 
            10, 24, 0, 44, 18, 6, 4, 18, 25, 26, 60, 46, 42, 61, 32, 12, 45, 35, 33, 38, 44, 2, 39, 41, 39, 32, 
            54, 57, 44, 55, 31, 59, 56, 28, 54, 55, 127, 30, 29, 115, 32, 61, 195, 216, 134, 224, 205, 192, 194, 
            238, 205, 205, 206, 196, 197, 211, 240, 202, 244, 222, 204, 139, 248, 208, 206, 208, 241, 220, 222, 
            223, 211, 212, 192, 149, 254, 228, 168, 234, 230, 230, 224, 233, 162, 205, 229, 245, 180, 167, 224, 
            228, 238, 250, 250, 248, 237, 250, 201, 243, 251, 226, 229, 244, 182, 254, 240, 240, 132, 159, 129, 
            143, 135, 138, 158, 205, 139, 144, 192, 140, 143, 148, 151, 140, 148, 156, 216, 159, 145, 141, 220, 
            137, 154, 154, 131, 209, 149, 159, 157, 153, 174, 235, 171, 166, 160, 161, 169, 174, 182, 170, 175, 
            175, 232, 171, 166, 169, 148, 180, 172, 188, 173, 151, 185, 188, 182, 182, 162, 159, 185, 163, 177, 
            166, 16, 71, 74, 69, 103, 127, 109, 73, 70, 81, 69, 82, 85, 30, 29, 28, 20, 2, 1, 0, 16, 6, 18, 4, 
            11, 10, 92, 83, 90, 126, 100, 116, 110, 111, 122, 108, 125, 124, 68, 104, 99, 103, 101, 115, 46, 78, 
            84, 44, 91, 127, 124, 107, 123, 108, 111, 39, 102, 113, 94, 126, 98, 114, 103, 101, 8, 46, 12, 0, 
            26, 31, 14, 41, 11, 16, 1, 3, 10, 2, 20, 7, 40, 30, 21, 22, 8, 26, 50, 24, 6, 65, 51, 25, 31, 27, 
            16, 54, 37, 37, 38, 44, 45, 59, 37, 34, 44, 10, 46, 39, 41, 8, 1, 8, 122, 24, 52, 48, 59, 49, 40, 
            49, 48, 63, 0, 48, 37, 36, 35, 58, 216, 207, 248, 200, 221, 220, 219, 194, 208, 199, 154, 213, 196, 
            223, 234, 192, 206, 137, 232, 216, 205, 204, 203, 210, 192, 215, 222, 212, 194, 133, 192, 215, 242, 
            197, 237, 253, 188, 199, 227, 254, 246, 239, 226, 237, 201, 247, 225, 247, 251, 239, 247, 235, 208, 
            254, 241, 248, 221, 227, 245, 227, 247, 227, 251, 231, 202, 133, 137, 132, 139, 213, 142, 153, 140, 
            160, 143, 143, 136, 130, 135, 145, 185, 148, 150, 151, 155, 156, 136, 159, 134, 157, 177, 132, 130, 
            159, 145, 155, 190, 162, 171, 168, 186, 170, 141, 184, 182, 171, 165, 175, 178, 174, 167, 164, 174, 
            190, 168, 187, 166, 156, 179, 179, 188, 182, 179, 165, 191, 184, 186, 134, 94, 74, 92, 76, 0, 102, 
            65, 76, 69, 70, 80, 67, 94, 100, 75, 75, 84, 94, 91, 77, 87, 80, 82, 110, 70, 82, 68, 84, 81, 85, 
            76, 118, 101, 101, 102, 108, 109, 123, 101, 98, 108, 83, 97, 115, 103, 106, 119, 37, 84, 126, 108, 
            43, 62, 92, 115, 115, 124, 118, 115, 101, 127, 120, 122, 53, 58, 10, 26, 8, 3, 10, 24, 8, 16, 16, 
            64, 17, 4, 31, 51, 4, 8, 21, 86, 48, 19, 30, 27, 24, 2, 17, 8, 38, 23, 5, 26, 1, 40, 51, 7, 57, 43, 
            61, 45, 57, 45, 49, 14, 32, 43, 34, 7, 36, 54, 50, 58, 43, 55, 127, 16, 52, 53, 59, 36, 50, 52, 22, 
            56, 57, 197, 220, 251, 204, 194, 201, 255, 196, 197, 205, 197, 197, 229, 194, 214, 209, 251, 215, 
            212, 214, 201, 159, 207, 216, 222, 213, 144, 194, 223, 208, 218, 208, 238, 171, 235, 236, 252, 251, 
            229, 235, 235, 224, 225, 245, 227, 201, 225, 241, 168, 216, 247, 247, 240, 250, 255, 233, 251, 252, 
            254, 210, 249, 250, 228, 250, 132, 142, 134, 157, 158, 142, 130, 136, 142, 210, 135, 131, 158, 180, 
            157, 139, 153, 168, 157, 141, 138, 150, 146, 154, 129, 160, 137, 159, 149, 159, 134, 154, 164, 162, 
            178, 168, 186, 166, 163, 163, 226, 176, 165, 181, 178, 174, 170, 162, 169, 184, 176, 178, 157, 173, 
            185, 188, 166, 182, 157, 184, 165, 164, 189, 187, 77, 106, 75, 74, 75, 92, 95, 97, 71, 85, 69, 77, 
            85, 75, 70, 73, 121, 73, 93, 88, 74, 90, 113, 84, 65, 64, 89, 95, 81, 118, 87, 86, 111, 120, 123, 
            69, 107, 121, 105, 97, 113, 64, 114, 100, 103, 115, 97, 37, 119, 114, 107, 106, 119, 113, 123, 61, 
            115, 112, 115, 116, 101, 100, 52, 121, 15, 29, 13, 5, 29, 85, 0, 15, 14, 47, 15, 2, 13, 3, 11, 18, 
            20, 40, 29, 13, 10, 22, 18, 26, 1, 48, 24, 20, 21, 28, 48, 26, 106, 39, 39, 42, 37, 43, 35, 58, 44, 
            99, 51, 36, 50, 51, 45, 43, 61, 40, 120, 58, 54, 58, 63, 54, 104, 48, 50, 41, 26, 56, 55, 62, 238, 
            196, 223, 199, 253, 202, 216, 217, 203, 205, 199, 210, 229, 207, 193, 198, 209, 215, 218, 213, 251, 
            209, 221, 223, 222, 214, 212, 245, 223, 196, 213, 215, 230, 238, 236, 161, 234, 230, 255, 236, 224, 
            239, 229, 229, 175, 235, 230, 233, 215, 242, 246, 236, 234, 250, 239, 240, 251, 253, 229, 229, 243, 
            228, 174, 249, 136, 135, 160, 134, 155, 157, 159, 133, 141, 150, 146, 146, 220, 137, 145, 129, 183, 
            146, 150, 140, 138, 154, 143, 147, 135, 151, 184, 158, 131, 133, 135, 153, 168, 167, 138, 165, 175, 
            172, 167, 161, 171, 176, 180, 147, 163, 180, 161, 177, 152, 183, 185, 186, 181, 179, 181, 174, 166, 
            243, 162, 180, 165, 178, 160, 245, 67, 69, 92, 76, 92, 89, 77, 65, 24, 64, 72, 74, 117, 94, 74, 70, 
            123, 88, 91, 92, 77, 76, 112, 88, 68, 86, 92, 66, 90, 85, 88, 102, 115, 101, 107, 72, 109, 108, 
            105, 126, 113, 79, 101, 119, 99, 107, 119, 86, 99, 117, 123, 113, 108, 112, 114, 116, 104, 118, 48, 
            112, 117, 116, 113, 102, 25, 75, 4, 12, 24, 10, 0, 30, 88, 0, 2, 25, 53, 30, 10, 6, 55, 26, 10, 18, 
            27, 13, 31, 31, 10, 38, 3, 20, 4, 62, 16, 25, 40, 39, 27, 48, 32, 44, 1, 44, 48, 40, 37, 51, 8, 34, 
            48, 119, 122, 61, 49, 60, 50, 59, 124, 41, 61, 115, 35, 37, 57, 37, 49, 117, 141, 248, 209, 199, 
            205, 143, 193, 204, 208, 200, 197, 211, 129, 157, 200, 199, 214, 238, 203, 220, 204, 246, 216, 243, 
            215, 199, 130, 145, 208, 222, 209, 217, 238, 171, 253, 250, 235, 235, 172, 249, 237, 163, 243, 245, 
            233, 245, 225, 165, 239, 232, 253, 235, 190, 246, 248, 167, 178, 253, 229, 245, 213, 248, 250, 246, 
            159, 153, 154, 140, 128, 155, 184, 140, 145, 136, 163, 142, 147, 137, 144, 137, 152, 151, 187, 150, 
            144, 156, 137, 143, 128, 150, 158, 133, 162, 150, 135, 158, 137, 164, 189, 167, 186, 140, 163, 163, 
            161, 182, 178, 179, 163, 169, 176, 229, 174, 186, 171, 178, 254, 188, 179, 168, 188, 167, 234, 189, 
            180, 187, 135, 172, 68, 72, 123, 76, 90, 91, 69, 67, 69, 80, 115, 88, 72, 68, 4, 86, 95, 79, 76, 
            80, 80, 88, 79, 110, 75, 93, 83, 98, 83, 67, 64, 92, 100, 108, 123, 89, 111, 97, 105, 97};
            // Unmasks in place by position: each byte is XORed with its own index and the constant
            // 170. Applying the same XOR again would restore the masked value, since XOR undoes
            // itself.
            for (int index = 0; index < EncodedBytes.Length; index++)
            {
                // The expression is computed as an int and cast back to byte, which keeps only the
                // low 8 bits. The effective mask at position i is therefore (i mod 256) XOR 170,
                // so positions 0 and 256 share the mask 170, and positions 1 and 257 share 171.
                EncodedBytes[index] = (byte)(EncodedBytes[index] ^ index ^ 170);
            }
        }
    }
}
