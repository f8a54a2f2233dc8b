namespace Caching
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal class StringTable
    {
        internal static byte[] EncodedData;

        internal static string[] CachedStrings;

        private static string Decode(int index, int offset, int length)
        {
            string value = System.Text.Encoding.UTF8.GetString(StringTable.EncodedData, offset, length);
            StringTable.CachedStrings[index] = value;
            return value;
        }

        public static string Text000()
        {
            return StringTable.CachedStrings[0] ?? StringTable.Decode(0, 0, 124);
        }

        public static string Text001()
        {
            return StringTable.CachedStrings[1] ?? StringTable.Decode(1, 124, 14);
        }

        public static string Text002()
        {
            return StringTable.CachedStrings[2] ?? StringTable.Decode(2, 138, 14);
        }

        public static string Text003()
        {
            return StringTable.CachedStrings[3] ?? StringTable.Decode(3, 152, 6);
        }

        public static string Text004()
        {
            return StringTable.CachedStrings[4] ?? StringTable.Decode(4, 158, 1);
        }

        public static string Text005()
        {
            return StringTable.CachedStrings[5] ?? StringTable.Decode(5, 159, 6);
        }

        public static string Text006()
        {
            return StringTable.CachedStrings[6] ?? StringTable.Decode(6, 165, 5);
        }

        public static string Text007()
        {
            return StringTable.CachedStrings[7] ?? StringTable.Decode(7, 170, 9);
        }

        public static string Text008()
        {
            return StringTable.CachedStrings[8] ?? StringTable.Decode(8, 179, 6);
        }

        public static string Text009()
        {
            return StringTable.CachedStrings[9] ?? StringTable.Decode(9, 185, 9);
        }

        public static string Text010()
        {
            return StringTable.CachedStrings[10] ?? StringTable.Decode(10, 194, 0);
        }

        public static string Text011()
        {
            return StringTable.CachedStrings[11] ?? StringTable.Decode(11, 194, 2);
        }

        public static string Text012()
        {
            return StringTable.CachedStrings[12] ?? StringTable.Decode(12, 196, 47);
        }

        public static string Text013()
        {
            return StringTable.CachedStrings[13] ?? StringTable.Decode(13, 243, 4);
        }

        public static string Text014()
        {
            return StringTable.CachedStrings[14] ?? StringTable.Decode(14, 247, 28);
        }

        public static string Text015()
        {
            return StringTable.CachedStrings[15] ?? StringTable.Decode(15, 275, 47);
        }

        public static string Text016()
        {
            return StringTable.CachedStrings[16] ?? StringTable.Decode(16, 322, 38);
        }

        public static string Text017()
        {
            return StringTable.CachedStrings[17] ?? StringTable.Decode(17, 360, 125);
        }

        public static string Text018()
        {
            return StringTable.CachedStrings[18] ?? StringTable.Decode(18, 485, 7);
        }

        public static string Text019()
        {
            return StringTable.CachedStrings[19] ?? StringTable.Decode(19, 492, 10);
        }

        public static string Text020()
        {
            return StringTable.CachedStrings[20] ?? StringTable.Decode(20, 502, 274);
        }

        public static string Text021()
        {
            return StringTable.CachedStrings[21] ?? StringTable.Decode(21, 776, 18);
        }

        public static string Text022()
        {
            return StringTable.CachedStrings[22] ?? StringTable.Decode(22, 794, 76);
        }

        public static string Text023()
        {
            return StringTable.CachedStrings[23] ?? StringTable.Decode(23, 870, 31);
        }

        public static string Text024()
        {
            return StringTable.CachedStrings[24] ?? StringTable.Decode(24, 901, 33);
        }

        public static string Text025()
        {
            return StringTable.CachedStrings[25] ?? StringTable.Decode(25, 934, 34);
        }

        public static string Text026()
        {
            return StringTable.CachedStrings[26] ?? StringTable.Decode(26, 968, 4);
        }

        public static string Text027()
        {
            return StringTable.CachedStrings[27] ?? StringTable.Decode(27, 972, 2);
        }

        public static string Text028()
        {
            return StringTable.CachedStrings[28] ?? StringTable.Decode(28, 974, 68);
        }

        public static string Text029()
        {
            return StringTable.CachedStrings[29] ?? StringTable.Decode(29, 1042, 69);
        }

        public static string Text030()
        {
            return StringTable.CachedStrings[30] ?? StringTable.Decode(30, 1111, 15);
        }

        public static string Text031()
        {
            return StringTable.CachedStrings[31] ?? StringTable.Decode(31, 1126, 12);
        }

        public static string Text032()
        {
            return StringTable.CachedStrings[32] ?? StringTable.Decode(32, 1138, 10);
        }

        public static string Text033()
        {
            return StringTable.CachedStrings[33] ?? StringTable.Decode(33, 1148, 13);
        }

        public static string Text034()
        {
            return StringTable.CachedStrings[34] ?? StringTable.Decode(34, 1161, 19);
        }

        public static string Text035()
        {
            return StringTable.CachedStrings[35] ?? StringTable.Decode(35, 1180, 14);
        }

        public static string Text036()
        {
            return StringTable.CachedStrings[36] ?? StringTable.Decode(36, 1194, 13);
        }

        public static string Text037()
        {
            return StringTable.CachedStrings[37] ?? StringTable.Decode(37, 1207, 2);
        }

        public static string Text038()
        {
            return StringTable.CachedStrings[38] ?? StringTable.Decode(38, 1209, 18);
        }

        public static string Text039()
        {
            return StringTable.CachedStrings[39] ?? StringTable.Decode(39, 1227, 163);
        }

        public static string Text040()
        {
            return StringTable.CachedStrings[40] ?? StringTable.Decode(40, 1390, 34);
        }

        public static string Text041()
        {
            return StringTable.CachedStrings[41] ?? StringTable.Decode(41, 1424, 87);
        }

        public static string Text042()
        {
            return StringTable.CachedStrings[42] ?? StringTable.Decode(42, 1511, 37);
        }

        public static string Text043()
        {
            return StringTable.CachedStrings[43] ?? StringTable.Decode(43, 1548, 20);
        }

        public static string Text044()
        {
            return StringTable.CachedStrings[44] ?? StringTable.Decode(44, 1568, 80);
        }

        public static string Text045()
        {
            return StringTable.CachedStrings[45] ?? StringTable.Decode(45, 1648, 33);
        }

        public static string Text046()
        {
            return StringTable.CachedStrings[46] ?? StringTable.Decode(46, 1681, 13);
        }

        public static string Text047()
        {
            return StringTable.CachedStrings[47] ?? StringTable.Decode(47, 1694, 11);
        }

        public static string Text048()
        {
            return StringTable.CachedStrings[48] ?? StringTable.Decode(48, 1705, 25);
        }

        public static string Text049()
        {
            return StringTable.CachedStrings[49] ?? StringTable.Decode(49, 1730, 9);
        }

        public static string Text050()
        {
            return StringTable.CachedStrings[50] ?? StringTable.Decode(50, 1739, 17);
        }

        public static string Text051()
        {
            return StringTable.CachedStrings[51] ?? StringTable.Decode(51, 1756, 34);
        }

        public static string Text052()
        {
            return StringTable.CachedStrings[52] ?? StringTable.Decode(52, 1790, 23);
        }

        public static string Text053()
        {
            return StringTable.CachedStrings[53] ?? StringTable.Decode(53, 1813, 13);
        }

        public static string Text054()
        {
            return StringTable.CachedStrings[54] ?? StringTable.Decode(54, 1826, 15);
        }

        public static string Text055()
        {
            return StringTable.CachedStrings[55] ?? StringTable.Decode(55, 1841, 20);
        }

        public static string Text056()
        {
            return StringTable.CachedStrings[56] ?? StringTable.Decode(56, 1861, 39);
        }

        public static string Text057()
        {
            return StringTable.CachedStrings[57] ?? StringTable.Decode(57, 1900, 26);
        }

        public static string Text058()
        {
            return StringTable.CachedStrings[58] ?? StringTable.Decode(58, 1926, 23);
        }

        public static string Text059()
        {
            return StringTable.CachedStrings[59] ?? StringTable.Decode(59, 1949, 28);
        }

        public static string Text060()
        {
            return StringTable.CachedStrings[60] ?? StringTable.Decode(60, 1977, 5);
        }

        public static string Text061()
        {
            return StringTable.CachedStrings[61] ?? StringTable.Decode(61, 1982, 28);
        }

        public static string Text062()
        {
            return StringTable.CachedStrings[62] ?? StringTable.Decode(62, 2010, 27);
        }

        public static string Text063()
        {
            return StringTable.CachedStrings[63] ?? StringTable.Decode(63, 2037, 16);
        }

        public static string Text064()
        {
            return StringTable.CachedStrings[64] ?? StringTable.Decode(64, 2053, 12);
        }

        public static string Text065()
        {
            return StringTable.CachedStrings[65] ?? StringTable.Decode(65, 2065, 10);
        }

        public static string Text066()
        {
            return StringTable.CachedStrings[66] ?? StringTable.Decode(66, 2075, 17);
        }

        public static string Text067()
        {
            return StringTable.CachedStrings[67] ?? StringTable.Decode(67, 2092, 11);
        }

        public static string Text068()
        {
            return StringTable.CachedStrings[68] ?? StringTable.Decode(68, 2103, 11);
        }

        public static string Text069()
        {
            return StringTable.CachedStrings[69] ?? StringTable.Decode(69, 2114, 12);
        }

        public static string Text070()
        {
            return StringTable.CachedStrings[70] ?? StringTable.Decode(70, 2126, 17);
        }

        public static string Text071()
        {
            return StringTable.CachedStrings[71] ?? StringTable.Decode(71, 2143, 18);
        }

        public static string Text072()
        {
            return StringTable.CachedStrings[72] ?? StringTable.Decode(72, 2161, 16);
        }

        public static string Text073()
        {
            return StringTable.CachedStrings[73] ?? StringTable.Decode(73, 2177, 19);
        }

        public static string Text074()
        {
            return StringTable.CachedStrings[74] ?? StringTable.Decode(74, 2196, 20);
        }

        public static string Text075()
        {
            return StringTable.CachedStrings[75] ?? StringTable.Decode(75, 2216, 22);
        }

        public static string Text076()
        {
            return StringTable.CachedStrings[76] ?? StringTable.Decode(76, 2238, 11);
        }

        public static string Text077()
        {
            return StringTable.CachedStrings[77] ?? StringTable.Decode(77, 2249, 13);
        }

        public static string Text078()
        {
            return StringTable.CachedStrings[78] ?? StringTable.Decode(78, 2262, 18);
        }

        public static string Text079()
        {
            return StringTable.CachedStrings[79] ?? StringTable.Decode(79, 2280, 23);
        }

        public static string Text080()
        {
            return StringTable.CachedStrings[80] ?? StringTable.Decode(80, 2303, 13);
        }

        public static string Text081()
        {
            return StringTable.CachedStrings[81] ?? StringTable.Decode(81, 2316, 15);
        }

        public static string Text082()
        {
            return StringTable.CachedStrings[82] ?? StringTable.Decode(82, 2331, 27);
        }

        public static string Text083()
        {
            return StringTable.CachedStrings[83] ?? StringTable.Decode(83, 2358, 17);
        }

        public static string Text084()
        {
            return StringTable.CachedStrings[84] ?? StringTable.Decode(84, 2375, 19);
        }

        public static string Text085()
        {
            return StringTable.CachedStrings[85] ?? StringTable.Decode(85, 2394, 22);
        }

        public static string Text086()
        {
            return StringTable.CachedStrings[86] ?? StringTable.Decode(86, 2416, 43);
        }

        public static string Text087()
        {
            return StringTable.CachedStrings[87] ?? StringTable.Decode(87, 2459, 14);
        }

        public static string Text088()
        {
            return StringTable.CachedStrings[88] ?? StringTable.Decode(88, 2473, 19);
        }

        public static string Text089()
        {
            return StringTable.CachedStrings[89] ?? StringTable.Decode(89, 2492, 19);
        }

        public static string Text090()
        {
            return StringTable.CachedStrings[90] ?? StringTable.Decode(90, 2511, 18);
        }

        public static string Text091()
        {
            return StringTable.CachedStrings[91] ?? StringTable.Decode(91, 2529, 18);
        }

        public static string Text092()
        {
            return StringTable.CachedStrings[92] ?? StringTable.Decode(92, 2547, 60);
        }

        public static string Text093()
        {
            return StringTable.CachedStrings[93] ?? StringTable.Decode(93, 2607, 80);
        }

        public static string Text094()
        {
            return StringTable.CachedStrings[94] ?? StringTable.Decode(94, 2687, 26);
        }

        public static string Text095()
        {
            return StringTable.CachedStrings[95] ?? StringTable.Decode(95, 2713, 30);
        }

        public static string Text096()
        {
            return StringTable.CachedStrings[96] ?? StringTable.Decode(96, 2743, 50);
        }

        public static string Text097()
        {
            return StringTable.CachedStrings[97] ?? StringTable.Decode(97, 2793, 42);
        }

        public static string Text098()
        {
            return StringTable.CachedStrings[98] ?? StringTable.Decode(98, 2835, 23);
        }

        public static string Text099()
        {
            return StringTable.CachedStrings[99] ?? StringTable.Decode(99, 2858, 26);
        }

        public static string Text100()
        {
            return StringTable.CachedStrings[100] ?? StringTable.Decode(100, 2884, 60);
        }

        public static string Text101()
        {
            return StringTable.CachedStrings[101] ?? StringTable.Decode(101, 2944, 16);
        }

        public static string Text102()
        {
            return StringTable.CachedStrings[102] ?? StringTable.Decode(102, 2960, 17);
        }

        public static string Text103()
        {
            return StringTable.CachedStrings[103] ?? StringTable.Decode(103, 2977, 22);
        }

        public static string Text104()
        {
            return StringTable.CachedStrings[104] ?? StringTable.Decode(104, 2999, 15);
        }

        public static string Text105()
        {
            return StringTable.CachedStrings[105] ?? StringTable.Decode(105, 3014, 23);
        }

        public static string Text106()
        {
            return StringTable.CachedStrings[106] ?? StringTable.Decode(106, 3037, 28);
        }

        public static string Text107()
        {
            return StringTable.CachedStrings[107] ?? StringTable.Decode(107, 3065, 53);
        }

        public static string Text108()
        {
            return StringTable.CachedStrings[108] ?? StringTable.Decode(108, 3118, 21);
        }

        public static string Text109()
        {
            return StringTable.CachedStrings[109] ?? StringTable.Decode(109, 3139, 51);
        }

        public static string Text110()
        {
            return StringTable.CachedStrings[110] ?? StringTable.Decode(110, 3190, 34);
        }

        public static string Text111()
        {
            return StringTable.CachedStrings[111] ?? StringTable.Decode(111, 3224, 31);
        }

        public static string Text112()
        {
            return StringTable.CachedStrings[112] ?? StringTable.Decode(112, 3255, 9);
        }

        public static string Text113()
        {
            return StringTable.CachedStrings[113] ?? StringTable.Decode(113, 3264, 43);
        }

        public static string Text114()
        {
            return StringTable.CachedStrings[114] ?? StringTable.Decode(114, 3307, 48);
        }

        public static string Text115()
        {
            return StringTable.CachedStrings[115] ?? StringTable.Decode(115, 3355, 47);
        }

        public static string Text116()
        {
            return StringTable.CachedStrings[116] ?? StringTable.Decode(116, 3402, 4);
        }

        public static string Text117()
        {
            return StringTable.CachedStrings[117] ?? StringTable.Decode(117, 3406, 3);
        }

        public static string Text118()
        {
            return StringTable.CachedStrings[118] ?? StringTable.Decode(118, 3409, 5);
        }

        public static string Text119()
        {
            return StringTable.CachedStrings[119] ?? StringTable.Decode(119, 3414, 37);
        }

        public static string Text120()
        {
            return StringTable.CachedStrings[120] ?? StringTable.Decode(120, 3451, 44);
        }

        public static string Text121()
        {
            return StringTable.CachedStrings[121] ?? StringTable.Decode(121, 3495, 43);
        }

        public static string Text122()
        {
            return StringTable.CachedStrings[122] ?? StringTable.Decode(122, 3538, 5);
        }

        public static string Text123()
        {
            return StringTable.CachedStrings[123] ?? StringTable.Decode(123, 3543, 37);
        }

        public static string Text124()
        {
            return StringTable.CachedStrings[124] ?? StringTable.Decode(124, 3580, 28);
        }

        public static string Text125()
        {
            return StringTable.CachedStrings[125] ?? StringTable.Decode(125, 3608, 28);
        }

        public static string Text126()
        {
            return StringTable.CachedStrings[126] ?? StringTable.Decode(126, 3636, 37);
        }

        public static string Text127()
        {
            return StringTable.CachedStrings[127] ?? StringTable.Decode(127, 3673, 22);
        }

        public static string Text128()
        {
            return StringTable.CachedStrings[128] ?? StringTable.Decode(128, 3695, 24);
        }

        public static string Text129()
        {
            return StringTable.CachedStrings[129] ?? StringTable.Decode(129, 3719, 17);
        }

        public static string Text130()
        {
            return StringTable.CachedStrings[130] ?? StringTable.Decode(130, 3736, 35);
        }

        public static string Text131()
        {
            return StringTable.CachedStrings[131] ?? StringTable.Decode(131, 3771, 28);
        }

        public static string Text132()
        {
            return StringTable.CachedStrings[132] ?? StringTable.Decode(132, 3799, 22);
        }

        public static string Text133()
        {
            return StringTable.CachedStrings[133] ?? StringTable.Decode(133, 3821, 17);
        }

        public static string Text134()
        {
            return StringTable.CachedStrings[134] ?? StringTable.Decode(134, 3838, 25);
        }

        public static string Text135()
        {
            return StringTable.CachedStrings[135] ?? StringTable.Decode(135, 3863, 24);
        }

        public static string Text136()
        {
            return StringTable.CachedStrings[136] ?? StringTable.Decode(136, 3887, 40);
        }

        public static string Text137()
        {
            return StringTable.CachedStrings[137] ?? StringTable.Decode(137, 3927, 33);
        }

        public static string Text138()
        {
            return StringTable.CachedStrings[138] ?? StringTable.Decode(138, 3960, 25);
        }

        public static string Text139()
        {
            return StringTable.CachedStrings[139] ?? StringTable.Decode(139, 3985, 14);
        }

        public static string Text140()
        {
            return StringTable.CachedStrings[140] ?? StringTable.Decode(140, 3999, 51);
        }

        public static string Text141()
        {
            return StringTable.CachedStrings[141] ?? StringTable.Decode(141, 4050, 62);
        }

        public static string Text142()
        {
            return StringTable.CachedStrings[142] ?? StringTable.Decode(142, 4112, 96);
        }

        public static string Text143()
        {
            return StringTable.CachedStrings[143] ?? StringTable.Decode(143, 4208, 41);
        }

        public static string Text144()
        {
            return StringTable.CachedStrings[144] ?? StringTable.Decode(144, 4249, 32);
        }

        public static string Text145()
        {
            return StringTable.CachedStrings[145] ?? StringTable.Decode(145, 4281, 42);
        }

        public static string Text146()
        {
            return StringTable.CachedStrings[146] ?? StringTable.Decode(146, 4323, 35);
        }

        public static string Text147()
        {
            return StringTable.CachedStrings[147] ?? StringTable.Decode(147, 4358, 67);
        }

        public static string Text148()
        {
            return StringTable.CachedStrings[148] ?? StringTable.Decode(148, 4425, 20);
        }

        public static string Text149()
        {
            return StringTable.CachedStrings[149] ?? StringTable.Decode(149, 4445, 8);
        }

        public static string Text150()
        {
            return StringTable.CachedStrings[150] ?? StringTable.Decode(150, 4453, 34);
        }

        public static string Text151()
        {
            return StringTable.CachedStrings[151] ?? StringTable.Decode(151, 4487, 19);
        }

        public static string Text152()
        {
            return StringTable.CachedStrings[152] ?? StringTable.Decode(152, 4506, 22);
        }

        public static string Text153()
        {
            return StringTable.CachedStrings[153] ?? StringTable.Decode(153, 4528, 11);
        }

        public static string Text154()
        {
            return StringTable.CachedStrings[154] ?? StringTable.Decode(154, 4539, 78);
        }

        public static string Text155()
        {
            return StringTable.CachedStrings[155] ?? StringTable.Decode(155, 4617, 79);
        }

        public static string Text156()
        {
            return StringTable.CachedStrings[156] ?? StringTable.Decode(156, 4696, 9);
        }

        public static string Text157()
        {
            return StringTable.CachedStrings[157] ?? StringTable.Decode(157, 4705, 14);
        }

        public static string Text158()
        {
            return StringTable.CachedStrings[158] ?? StringTable.Decode(158, 4719, 47);
        }

        public static string Text159()
        {
            return StringTable.CachedStrings[159] ?? StringTable.Decode(159, 4766, 7);
        }

        public static string Text160()
        {
            return StringTable.CachedStrings[160] ?? StringTable.Decode(160, 4773, 8);
        }

        public static string Text161()
        {
            return StringTable.CachedStrings[161] ?? StringTable.Decode(161, 4781, 10);
        }

        public static string Text162()
        {
            return StringTable.CachedStrings[162] ?? StringTable.Decode(162, 4791, 1);
        }

        public static string Text163()
        {
            return StringTable.CachedStrings[163] ?? StringTable.Decode(163, 4792, 23);
        }

        public static string Text164()
        {
            return StringTable.CachedStrings[164] ?? StringTable.Decode(164, 4815, 2);
        }

        public static string Text165()
        {
            return StringTable.CachedStrings[165] ?? StringTable.Decode(165, 4817, 1);
        }

        public static string Text166()
        {
            return StringTable.CachedStrings[166] ?? StringTable.Decode(166, 4818, 25);
        }

        public static string Text167()
        {
            return StringTable.CachedStrings[167] ?? StringTable.Decode(167, 4843, 14);
        }

        public static string Text168()
        {
            return StringTable.CachedStrings[168] ?? StringTable.Decode(168, 4857, 3);
        }

        public static string Text169()
        {
            return StringTable.CachedStrings[169] ?? StringTable.Decode(169, 4860, 26);
        }

        public static string Text170()
        {
            return StringTable.CachedStrings[170] ?? StringTable.Decode(170, 4886, 26);
        }

        public static string Text171()
        {
            return StringTable.CachedStrings[171] ?? StringTable.Decode(171, 4912, 9);
        }

        public static string Text172()
        {
            return StringTable.CachedStrings[172] ?? StringTable.Decode(172, 4921, 6);
        }

        public static string Text173()
        {
            return StringTable.CachedStrings[173] ?? StringTable.Decode(173, 4927, 10);
        }

        public static string Text174()
        {
            return StringTable.CachedStrings[174] ?? StringTable.Decode(174, 4937, 6);
        }

        public static string Text175()
        {
            return StringTable.CachedStrings[175] ?? StringTable.Decode(175, 4943, 11);
        }

        public static string Text176()
        {
            return StringTable.CachedStrings[176] ?? StringTable.Decode(176, 4954, 6);
        }

        public static string Text177()
        {
            return StringTable.CachedStrings[177] ?? StringTable.Decode(177, 4960, 20);
        }

        public static string Text178()
        {
            return StringTable.CachedStrings[178] ?? StringTable.Decode(178, 4980, 39);
        }

        public static string Text179()
        {
            return StringTable.CachedStrings[179] ?? StringTable.Decode(179, 5019, 2);
        }

        public static string Text180()
        {
            return StringTable.CachedStrings[180] ?? StringTable.Decode(180, 5021, 12);
        }

        public static string Text181()
        {
            return StringTable.CachedStrings[181] ?? StringTable.Decode(181, 5033, 17);
        }

        public static string Text182()
        {
            return StringTable.CachedStrings[182] ?? StringTable.Decode(182, 5050, 8);
        }

        public static string Text183()
        {
            return StringTable.CachedStrings[183] ?? StringTable.Decode(183, 5058, 20);
        }

        public static string Text184()
        {
            return StringTable.CachedStrings[184] ?? StringTable.Decode(184, 5078, 21);
        }

        public static string Text185()
        {
            return StringTable.CachedStrings[185] ?? StringTable.Decode(185, 5099, 1);
        }

        public static string Text186()
        {
            return StringTable.CachedStrings[186] ?? StringTable.Decode(186, 5100, 15);
        }

        public static string Text187()
        {
            return StringTable.CachedStrings[187] ?? StringTable.Decode(187, 5115, 10);
        }

        public static string Text188()
        {
            return StringTable.CachedStrings[188] ?? StringTable.Decode(188, 5125, 16);
        }

        public static string Text189()
        {
            return StringTable.CachedStrings[189] ?? StringTable.Decode(189, 5141, 14);
        }

        public static string Text190()
        {
            return StringTable.CachedStrings[190] ?? StringTable.Decode(190, 5155, 12);
        }

        public static string Text191()
        {
            return StringTable.CachedStrings[191] ?? StringTable.Decode(191, 5167, 10);
        }

        public static string Text192()
        {
            return StringTable.CachedStrings[192] ?? StringTable.Decode(192, 5177, 12);
        }

        public static string Text193()
        {
            return StringTable.CachedStrings[193] ?? StringTable.Decode(193, 5189, 36);
        }

        public static string Text194()
        {
            return StringTable.CachedStrings[194] ?? StringTable.Decode(194, 5225, 15);
        }

        public static string Text195()
        {
            return StringTable.CachedStrings[195] ?? StringTable.Decode(195, 5240, 11);
        }

        public static string Text196()
        {
            return StringTable.CachedStrings[196] ?? StringTable.Decode(196, 5251, 21);
        }

        public static string Text197()
        {
            return StringTable.CachedStrings[197] ?? StringTable.Decode(197, 5272, 16);
        }

        public static string Text198()
        {
            return StringTable.CachedStrings[198] ?? StringTable.Decode(198, 5288, 22);
        }

        public static string Text199()
        {
            return StringTable.CachedStrings[199] ?? StringTable.Decode(199, 5310, 17);
        }

        public static string Text200()
        {
            return StringTable.CachedStrings[200] ?? StringTable.Decode(200, 5327, 18);
        }

        public static string Text201()
        {
            return StringTable.CachedStrings[201] ?? StringTable.Decode(201, 5345, 16);
        }

        public static string Text202()
        {
            return StringTable.CachedStrings[202] ?? StringTable.Decode(202, 5361, 19);
        }

        public static string Text203()
        {
            return StringTable.CachedStrings[203] ?? StringTable.Decode(203, 5380, 20);
        }

        public static string Text204()
        {
            return StringTable.CachedStrings[204] ?? StringTable.Decode(204, 5400, 22);
        }

        public static string Text205()
        {
            return StringTable.CachedStrings[205] ?? StringTable.Decode(205, 5422, 11);
        }

        public static string Text206()
        {
            return StringTable.CachedStrings[206] ?? StringTable.Decode(206, 5433, 13);
        }

        public static string Text207()
        {
            return StringTable.CachedStrings[207] ?? StringTable.Decode(207, 5446, 11);
        }

        public static string Text208()
        {
            return StringTable.CachedStrings[208] ?? StringTable.Decode(208, 5457, 64);
        }

        public static string Text209()
        {
            return StringTable.CachedStrings[209] ?? StringTable.Decode(209, 5521, 16);
        }

        public static string Text210()
        {
            return StringTable.CachedStrings[210] ?? StringTable.Decode(210, 5537, 15);
        }

        public static string Text211()
        {
            return StringTable.CachedStrings[211] ?? StringTable.Decode(211, 5552, 19);
        }

        public static string Text212()
        {
            return StringTable.CachedStrings[212] ?? StringTable.Decode(212, 5571, 17);
        }

        public static string Text213()
        {
            return StringTable.CachedStrings[213] ?? StringTable.Decode(213, 5588, 15);
        }

        public static string Text214()
        {
            return StringTable.CachedStrings[214] ?? StringTable.Decode(214, 5603, 15);
        }

        public static string Text215()
        {
            return StringTable.CachedStrings[215] ?? StringTable.Decode(215, 5618, 20);
        }

        public static string Text216()
        {
            return StringTable.CachedStrings[216] ?? StringTable.Decode(216, 5638, 23);
        }

        public static string Text217()
        {
            return StringTable.CachedStrings[217] ?? StringTable.Decode(217, 5661, 15);
        }

        public static string Text218()
        {
            return StringTable.CachedStrings[218] ?? StringTable.Decode(218, 5676, 22);
        }

        public static string Text219()
        {
            return StringTable.CachedStrings[219] ?? StringTable.Decode(219, 5698, 20);
        }

        public static string Text220()
        {
            return StringTable.CachedStrings[220] ?? StringTable.Decode(220, 5718, 18);
        }

        public static string Text221()
        {
            return StringTable.CachedStrings[221] ?? StringTable.Decode(221, 5736, 20);
        }

        public static string Text222()
        {
            return StringTable.CachedStrings[222] ?? StringTable.Decode(222, 5756, 19);
        }

        public static string Text223()
        {
            return StringTable.CachedStrings[223] ?? StringTable.Decode(223, 5775, 16);
        }

        public static string Text224()
        {
            return StringTable.CachedStrings[224] ?? StringTable.Decode(224, 5791, 21);
        }

        public static string Text225()
        {
            return StringTable.CachedStrings[225] ?? StringTable.Decode(225, 5812, 24);
        }

        public static string Text226()
        {
            return StringTable.CachedStrings[226] ?? StringTable.Decode(226, 5836, 13);
        }

        public static string Text227()
        {
            return StringTable.CachedStrings[227] ?? StringTable.Decode(227, 5849, 16);
        }

        public static string Text228()
        {
            return StringTable.CachedStrings[228] ?? StringTable.Decode(228, 5865, 21);
        }

        public static string Text229()
        {
            return StringTable.CachedStrings[229] ?? StringTable.Decode(229, 5886, 24);
        }

        public static string Text230()
        {
            return StringTable.CachedStrings[230] ?? StringTable.Decode(230, 5910, 26);
        }

        public static string Text231()
        {
            return StringTable.CachedStrings[231] ?? StringTable.Decode(231, 5936, 10);
        }

        public static string Text232()
        {
            return StringTable.CachedStrings[232] ?? StringTable.Decode(232, 5946, 7);
        }

        public static string Text233()
        {
            return StringTable.CachedStrings[233] ?? StringTable.Decode(233, 5953, 14);
        }

        static StringTable()
        {
            StringTable.CachedStrings = new string[234];
            StringTable.EncodedData = new byte[]
            {
                160, 161, 149, 148, 147, 146, 145, 144, 159, 158, 157, 156, 155, 154, 153, 152, 135, 134, 133, 132,
                131, 130, 129, 128, 143, 142, 141, 140, 139, 138, 137, 136, 183, 182, 181, 180, 179, 178, 177, 176,
                191, 190, 170, 171, 172, 173, 164, 165, 186, 187, 184, 185, 190, 207, 238, 242, 245, 225, 241, 252,
                182, 228, 224, 244, 152, 159, 141, 141, 192, 207, 204, 205, 194, 195, 192, 193, 198, 199, 206, 207,
                208, 209, 197, 196, 195, 194, 193, 192, 207, 206, 205, 204, 203, 202, 201, 200, 247, 246, 245, 244,
                243, 242, 241, 240, 255, 254, 253, 252, 251, 250, 249, 248, 231, 230, 229, 228, 227, 226, 225, 224,
                239, 238, 218, 219, 152, 178, 160, 231, 111, 83, 88, 70, 125, 74, 94, 91, 71, 81, 126, 125, 125, 97,
                107, 107, 110, 1, 16, 23, 21, 22, 96, 96, 105, 112, 127, 117, 115, 106, 99, 110, 94, 66, 69, 76, 83,
                71, 68, 55, 111, 110, 91, 68, 72, 67, 80, 76, 87, 94, 69, 66, 90, 94, 72, 88, 79, 72, 85, 95, 82, 83,
                85, 65, 47, 54, 101, 99, 40, 14, 5, 1, 7, 7, 64, 21, 9, 71, 2, 12, 20, 31, 88, 31, 12, 26, 25, 93, 17,
                18, 2, 21, 86, 25, 6, 85, 61, 34, 60, 33, 39, 33, 108, 54, 114, 62, 96, 32, 50, 51, 33, 40, 42, 47,
                43, 29, 37, 111, 33, 27, 51, 58, 60, 52, 50, 119, 32, 58, 138, 205, 193, 199, 202, 143, 202, 223, 199,
                198, 128, 209, 207, 201, 132, 198, 213, 223, 221, 202, 219, 211, 217, 222, 198, 147, 129, 145, 215,
                196, 148, 246, 228, 255, 168, 239, 252, 224, 225, 173, 193, 226, 242, 229, 245, 167, 243, 237, 255,
                233, 253, 185, 221, 254, 238, 249, 220, 230, 253, 243, 243, 229, 169, 238, 218, 150, 174, 136, 135,
                131, 137, 137, 194, 151, 143, 193, 130, 130, 144, 128, 136, 150, 145, 151, 155, 223, 149, 155, 210,
                144, 145, 131, 146, 215, 143, 197, 183, 235, 161, 186, 238, 186, 191, 168, 177, 166, 172, 164, 165,
                179, 228, 144, 169, 190, 170, 144, 154, 255, 186, 175, 189, 190, 240, 132, 165, 178, 166, 166, 111,
                83, 8, 94, 70, 74, 94, 72, 2, 101, 73, 83, 85, 83, 106, 68, 87, 94, 5, 30, 69, 15, 65, 26, 18, 82, 94,
                85, 22, 122, 93, 81, 110, 103, 109, 71, 111, 98, 105, 48, 37, 120, 49, 124, 33, 39, 101, 107, 126, 59,
                89, 122, 106, 118, 106, 120, 47, 34, 48, 112, 120, 115, 52, 80, 18, 27, 1, 27, 23, 43, 13, 25, 7, 93,
                93, 70, 29, 85, 25, 66, 90, 26, 22, 29, 94, 58, 4, 13, 27, 1, 9, 53, 23, 3, 17, 73, 109, 48, 123, 52,
                105, 25, 37, 62, 43, 55, 47, 51, 63, 62, 61, 60, 119, 22, 21, 116, 58, 59, 47, 56, 62, 54, 51, 37,
                118, 34, 49, 123, 255, 216, 205, 219, 231, 235, 128, 141, 215, 198, 142, 242, 211, 213, 234, 196, 215,
                222, 148, 153, 203, 218, 146, 251, 211, 203, 156, 145, 195, 210, 154, 249, 235, 248, 252, 200, 237,
                236, 233, 254, 241, 215, 233, 236, 227, 167, 226, 247, 245, 246, 184, 204, 237, 250, 238, 238, 215,
                235, 176, 228, 243, 183, 254, 250, 131, 133, 200, 168, 141, 140, 137, 158, 145, 175, 133, 151, 131,
                139, 151, 197, 155, 151, 216, 150, 144, 223, 157, 145, 220, 178, 147, 146, 147, 132, 135, 185, 175,
                189, 173, 165, 128, 174, 161, 168, 255, 182, 165, 239, 135, 164, 167, 160, 169, 168, 148, 188, 168,
                186, 176, 147, 179, 190, 181, 241, 183, 185, 176, 245, 75, 71, 6, 104, 77, 76, 73, 94, 81, 111, 69,
                87, 67, 75, 109, 97, 6, 5, 8, 25, 73, 87, 89, 79, 87, 19, 69, 84, 24, 113, 93, 71, 121, 127, 70, 104,
                99, 106, 49, 42, 121, 51, 125, 38, 38, 102, 106, 97, 58, 110, 125, 55, 83, 118, 120, 121, 126, 118, 94,
                112, 123, 114, 41, 50, 17, 90, 21, 78, 78, 14, 2, 9, 66, 22, 5, 79, 39, 4, 16, 12, 12, 30, 69, 72, 94,
                30, 18, 25, 82, 6, 21, 95, 55, 20, 0, 28, 60, 42, 60, 44, 10, 46, 56, 40, 126, 126, 103, 58, 116, 58,
                99, 101, 59, 53, 60, 121, 43, 58, 114, 24, 42, 35, 57, 35, 47, 19, 53, 33, 207, 149, 149, 142, 213,
                157, 209, 138, 249, 218, 217, 216, 223, 138, 233, 232, 151, 223, 220, 153, 246, 247, 134, 208, 223,
                238, 249, 214, 216, 216, 198, 208, 170, 172, 201, 234, 250, 230, 250, 232, 165, 163, 245, 242, 227,
                245, 164, 166, 225, 171, 229, 181, 190, 232, 245, 233, 250, 179, 241, 177, 229, 226, 230, 251, 139,
                134, 141, 201, 152, 142, 128, 152, 135, 195, 148, 137, 135, 147, 196, 129, 149, 158, 139, 217, 144,
                144, 136, 221, 145, 156, 158, 151, 153, 133, 153, 207, 234, 236, 179, 248, 179, 232, 138, 172, 171,
                175, 165, 165, 230, 179, 171, 229, 168, 190, 185, 189, 254, 145, 185, 169, 224, 243, 180, 180, 166,
                182, 166, 161, 71, 78, 70, 93, 93, 105, 77, 68, 78, 70, 68, 1, 82, 72, 4, 87, 95, 90, 92, 92, 76, 31,
                114, 88, 70, 1, 16, 85, 83, 71, 85, 71, 103, 110, 102, 125, 52, 47, 74, 108, 107, 111, 101, 101, 38,
                97, 109, 107, 126, 59, 119, 107, 62, 124, 110, 120, 115, 103, 117, 49, 114, 114, 100, 116, 24, 31, 5,
                12, 0, 27, 86, 77, 44, 81, 37, 57, 34, 95, 42, 10, 14, 18, 30, 0, 94, 10, 15, 24, 0, 83, 87, 10, 70,
                10, 83, 85, 43, 41, 39, 60, 58, 111, 29, 31, 98, 32, 47, 37, 35, 103, 99, 62, 107, 38, 127, 121, 60,
                58, 40, 42, 55, 54, 62, 113, 45, 101, 41, 117, 203, 197, 204, 137, 199, 193, 207, 193, 215, 199, 201,
                207, 193, 135, 223, 150, 199, 149, 246, 214, 202, 214, 218, 196, 146, 198, 195, 212, 196, 151, 147,
                206, 186, 246, 175, 169, 239, 237, 227, 248, 246, 163, 208, 200, 200, 167, 231, 234, 254, 254, 184,
                190, 229, 174, 225, 186, 178, 241, 245, 229, 225, 242, 241, 251, 202, 144, 218, 148, 206, 142, 130,
                137, 194, 138, 142, 130, 138, 146, 128, 140, 148, 156, 216, 130, 205, 130, 210, 222, 183, 190, 177,
                184, 186, 168, 181, 177, 142, 153, 141, 154, 157, 236, 239, 158, 150, 130, 146, 149, 153, 131, 133,
                145, 159, 248, 251, 156, 144, 155, 131, 153, 147, 135, 149, 242, 245, 150, 151, 150, 111, 120, 123,
                118, 109, 96, 104, 104, 1, 0, 105, 111, 106, 110, 106, 96, 101, 122, 108, 109, 127, 124, 116, 120,
                118, 108, 0, 18, 103, 101, 107, 78, 58, 118, 87, 114, 63, 114, 34, 125, 108, 100, 123, 49, 123, 39,
                127, 52, 32, 83, 80, 35, 115, 114, 97, 94, 87, 80, 101, 98, 98, 120, 121, 53, 25, 31, 9, 27, 26, 79,
                14, 8, 5, 10, 14, 53, 14, 14, 23, 69, 27, 11, 8, 21, 23, 28, 29, 9, 27, 28, 30, 81, 31, 4, 84, 27,
                37, 63, 104, 48, 43, 59, 108, 46, 45, 45, 38, 40, 33, 50, 54, 32, 62, 122, 82, 9, 50, 58, 61, 46, 55,
                115, 37, 34, 51, 119, 32, 61, 207, 139, 229, 200, 192, 206, 203, 200, 208, 131, 193, 209, 214, 203,
                205, 198, 219, 207, 209, 214, 208, 159, 200, 210, 146, 208, 223, 223, 208, 222, 211, 192, 248, 238,
                168, 253, 230, 230, 255, 173, 227, 243, 240, 237, 239, 228, 229, 241, 243, 244, 246, 185, 248, 246,
                238, 238, 230, 189, 154, 197, 254, 242, 180, 244, 154, 155, 132, 128, 141, 142, 152, 132, 141, 141,
                192, 130, 137, 146, 136, 129, 148, 220, 140, 217, 141, 139, 157, 143, 134, 211, 148, 132, 147, 215,
                128, 154, 234, 191, 160, 160, 189, 239, 188, 191, 173, 161, 172, 164, 171, 233, 133, 181, 170, 183,
                177, 186, 191, 171, 181, 178, 188, 243, 185, 162, 246, 185, 187, 161, 10, 82, 77, 93, 14, 76, 67, 67,
                68, 74, 71, 84, 84, 66, 64, 4, 121, 84, 77, 85, 90, 31, 82, 82, 70, 19, 83, 94, 88, 89, 81, 86, 126,
                43, 124, 102, 46, 123, 100, 104, 34, 77, 101, 117, 52, 39, 119, 96, 104, 109, 125, 107, 63, 21, 72,
                117, 119, 51, 113, 97, 102, 123, 125, 118, 11, 31, 1, 6, 0, 79, 15, 2, 23, 15, 4, 15, 65, 19, 68, 22,
                14, 26, 10, 13, 94, 27, 9, 24, 82, 7, 31, 81, 2, 31, 29, 6, 106, 46, 58, 59, 33, 61, 98, 11, 35, 42,
                44, 36, 34, 103, 48, 42, 122, 56, 55, 55, 48, 58, 63, 41, 114, 39, 63, 113, 34, 63, 49, 117, 228, 206,
                220, 155, 142, 220, 201, 223, 212, 198, 210, 128, 245, 194, 208, 208, 202, 155, 246, 220, 202, 141,
                249, 197, 194, 220, 227, 212, 196, 193, 209, 199, 183, 182, 181, 180, 179, 178, 177, 176, 191, 190,
                189, 188, 187, 186, 185, 184, 167, 166, 165, 164, 163, 162, 161, 160, 175, 174, 173, 172, 171, 170,
                169, 168, 215, 214, 213, 201, 189, 138, 152, 153, 139, 141, 135, 146, 198, 218, 217, 216, 199, 198,
                197, 196, 195, 194, 193, 192, 207, 206, 205, 204, 203, 202, 201, 200, 247, 246, 245, 244, 243, 242,
                241, 240, 255, 254, 253, 252, 251, 250, 249, 248, 150, 178, 187, 188, 176, 188, 185, 253, 179, 160,
                240, 162, 162, 182, 160, 176, 78, 11, 74, 80, 14, 90, 95, 72, 80, 25, 0, 6, 93, 23, 89, 2, 20, 115,
                108, 109, 110, 108, 28, 94, 94, 90, 85, 95, 66, 13, 20, 21, 122, 100, 122, 125, 52, 47, 119, 61, 127,
                35, 32, 114, 99, 100, 118, 96, 110, 59, 48, 106, 125, 109, 125, 112, 112, 127, 117, 117, 63, 45, 52,
                110, 90, 22, 62, 0, 29, 6, 24, 2, 16, 16, 90, 65, 70, 3, 1, 21, 27, 9, 12, 20, 27, 17, 8, 71, 82, 8,
                64, 12, 86, 87, 21, 22, 41, 46, 59, 58, 2, 42, 58, 40, 46, 10, 36, 97, 110, 37, 37, 54, 51, 56, 113,
                99, 126, 36, 108, 32, 114, 123, 43, 96, 43, 126, 116, 117, 203, 200, 203, 204, 221, 220, 224, 200,
                212, 198, 204, 232, 194, 212, 132, 141, 202, 201, 215, 144, 132, 159, 156, 144, 146, 200, 128, 204,
                150, 159, 207, 132, 247, 162, 168, 169, 237, 238, 254, 233, 214, 250, 240, 228, 188, 167, 255, 181,
                231, 187, 184, 246, 240, 250, 200, 244, 255, 246, 209, 242, 245, 242, 231, 230, 208, 203, 147, 217,
                147, 207, 204, 155, 131, 143, 137, 133, 143, 147, 157, 161, 143, 137, 153, 141, 151, 144, 146, 221,
                218, 145, 145, 130, 159, 148, 221, 207, 234, 176, 248, 180, 238, 162, 165, 163, 183, 183, 165, 178,
                230, 231, 178, 164, 182, 178, 188, 176, 170, 166, 152, 168, 160, 178, 164, 184, 185, 185, 167, 245,
                2, 91, 90, 70, 7, 21, 12, 13, 15, 3, 7, 90, 22, 90, 3, 5, 18, 64, 9, 68, 30, 82, 85, 83, 71, 71, 85,
                66, 31, 23, 20, 67, 107, 103, 97, 109, 103, 123, 117, 73, 119, 113, 97, 117, 111, 104, 106, 63, 58,
                127, 113, 106, 127, 125, 112, 120, 118, 80, 127, 117, 115, 45, 52, 53, 31, 24, 1, 7, 9, 79, 60, 36,
                44, 67, 3, 14, 2, 2, 23, 69, 28, 20, 10, 89, 31, 28, 31, 24, 1, 0, 80, 81, 3, 4, 29, 27, 45, 107, 25,
                27, 110, 44, 35, 41, 39, 48, 96, 39, 41, 53, 100, 36, 57, 56, 61, 42, 45, 127, 124, 42, 59, 54, 55,
                48, 56, 51, 102, 99, 144, 139, 211, 153, 211, 143, 140, 207, 199, 196, 201, 207, 156, 135, 223, 149,
                199, 155, 152, 220, 208, 219, 134, 157, 201, 131, 205, 225, 196, 222, 218, 193, 227, 229, 239, 169,
                239, 227, 224, 226, 245, 230, 228, 187, 166, 167, 192, 204, 201, 218, 218, 213, 219, 219, 189, 189,
                178, 253, 241, 252, 243, 173, 180, 238, 218, 150, 200, 201, 158, 142, 156, 136, 144, 217, 192, 154,
                214, 154, 196, 197, 151, 154, 138, 158, 151, 145, 176, 152, 148, 135, 202, 209, 141, 199, 137, 213,
                234, 166, 169, 187, 169, 166, 162, 159, 171, 164, 168, 181, 252, 231, 191, 245, 167, 251, 248, 180,
                191, 173, 187, 180, 188, 135, 191, 161, 236, 247, 175, 229, 87, 11, 8, 68, 79, 93, 75, 68, 76, 97,
                79, 85, 82, 72, 73, 31, 26, 64, 8, 68, 30, 31, 80, 92, 92, 87, 67, 82, 87, 71, 81, 120, 101, 111,
                109, 51, 46, 116, 60, 112, 34, 35, 112, 100, 116, 110, 107, 97, 73, 126, 116, 124, 125, 107, 117, 114,
                124, 41, 48, 106, 38, 106, 52, 53, 12, 4, 6, 29, 84, 79, 23, 93, 31, 67, 64, 21, 3, 31, 16, 95, 90,
                92, 3, 73, 3, 88, 92, 93, 17, 28, 20, 20, 37, 20, 21, 25, 47, 113, 104, 110, 53, 127, 49, 106, 98, 99,
                109, 108, 107, 103, 13, 40, 42, 62, 42, 42, 49, 49, 61, 41, 59, 60, 62, 113, 123, 122, 121, 117, 138,
                222, 219, 204, 220, 149, 140, 138, 217, 147, 221, 134, 134, 135, 192, 202, 215, 218, 209, 215, 132,
                159, 155, 198, 130, 206, 151, 145, 150, 199, 213, 198, 249, 252, 231, 251, 234, 181, 172, 177, 236,
                236, 244, 161, 226, 238, 247, 230, 246, 244, 235, 252, 250, 161, 217, 240, 243, 250, 252, 248, 248,
                240, 180, 244, 134, 135, 135, 158, 139, 139, 214, 205, 194, 142, 129, 153, 162, 134, 157, 150, 187,
                147, 157, 152, 154, 197, 220, 134, 194, 142, 208, 209, 155, 150, 140, 177, 171, 178, 187, 141, 187,
                189, 173, 185, 171, 172, 174, 251, 230, 188, 244, 184, 250, 251, 171, 188, 176, 187, 185, 175, 242,
                251, 163, 176, 187, 178, 244, 180, 89, 11, 78, 70, 92, 15, 95, 84, 81, 87, 69, 76, 6, 74, 65, 86, 73,
                90, 95, 92, 77, 22, 6, 29, 73, 3, 77, 17, 22, 68, 65, 87, 96, 110, 107, 125, 52, 47, 119, 61, 127,
                35, 32, 117, 99, 127, 112, 81, 127, 118, 104, 117, 127, 107, 121, 39, 50, 104, 32, 108, 54, 55, 124,
                97, 7, 7, 60, 12, 3, 31, 0, 12, 22, 6, 90, 65, 29, 87, 25, 38, 22, 18, 8, 27, 17, 30, 14, 25, 82, 18,
                28, 29, 25, 0, 17, 17, 112, 15, 41, 61, 43, 111, 42, 34, 48, 46, 33, 53, 124, 103, 99, 62, 106, 38,
                127, 23, 59, 54, 40, 56, 32, 115, 32, 35, 63, 57, 32, 60, 196, 204, 132, 137, 203, 194, 205, 196, 206,
                202, 206, 198, 134, 200, 214, 133, 217, 215, 209, 201, 220, 208, 221, 207, 214, 147, 217, 194, 150,
                196, 209, 193, 170, 255, 231, 169, 236, 234, 172, 236, 238, 239, 239, 246, 227, 227, 165, 184, 167,
                166, 165, 164, 163, 162, 161, 160, 175, 174, 173, 172, 171, 170, 169, 168, 215, 214, 213, 212, 211,
                210, 209, 208, 223, 222, 221, 220, 219, 218, 217, 216, 199, 198, 197, 196, 195, 194, 193, 192, 207,
                206, 205, 204, 203, 202, 201, 200, 247, 246, 245, 244, 243, 242, 241, 240, 255, 254, 253, 252, 251,
                250, 249, 248, 231, 230, 229, 228, 227, 226, 225, 224, 239, 238, 237, 236, 235, 234, 233, 131, 67, 88,
                65, 93, 65, 93, 12, 73, 71, 83, 65, 83, 82, 74, 65, 75, 78, 27, 81, 93, 4, 31, 71, 13, 79, 101, 89,
                66, 95, 67, 91, 71, 42, 106, 107, 106, 107, 124, 127, 45, 110, 102, 118, 100, 106, 39, 106, 100, 119,
                126, 34, 57, 101, 47, 97, 78, 102, 114, 98, 101, 54, 114, 108, 101, 3, 25, 13, 13, 78, 25, 5, 30, 11,
                23, 15, 19, 70, 4, 8, 0, 27, 21, 13, 9, 94, 28, 20, 24, 17, 24, 80, 5, 31, 26, 17, 7, 106, 99, 51,
                121, 51, 111, 33, 62, 107, 16, 52, 32, 52, 51, 100, 41, 51, 54, 49, 45, 59, 59, 124, 60, 49, 48, 53,
                34, 37, 119, 55, 61, 207, 200, 195, 137, 218, 198, 193, 200, 208, 131, 136, 218, 150, 218, 132, 214,
                223, 216, 145, 234, 202, 222, 206, 201, 146, 209, 209, 210, 221, 208, 198, 218, 255, 229, 236, 169,
                250, 231, 254, 232, 227, 231, 206, 228, 242, 181, 193, 253, 234, 244, 203, 252, 236, 233, 249, 239,
                178, 213, 241, 229, 247, 251, 180, 240, 152, 153, 135, 155, 175, 207, 170, 172, 182, 162, 172, 193,
                131, 159, 135, 128, 138, 143, 145, 150, 144, 223, 147, 158, 145, 134, 130, 131, 147, 147, 212, 154,
                164, 235, 169, 185, 190, 163, 165, 174, 163, 183, 169, 174, 168, 231, 183, 177, 187, 169, 172, 172,
                174, 254, 214, 144, 183, 160, 163, 176, 177, 178, 238, 245, 105, 94, 91, 93, 65, 66, 12, 94, 86, 66,
                82, 85, 6, 66, 74, 65, 121, 78, 75, 77, 81, 82, 28, 78, 70, 92, 64, 17, 84, 82, 83, 92, 100, 78, 122,
                123, 97, 125, 44, 100, 108, 35, 99, 116, 117, 115, 107, 104, 58, 104, 108, 118, 110, 37, 60, 94, 103,
                96, 100, 126, 123, 55, 103, 97, 5, 27, 72, 12, 0, 11, 42, 2, 23, 13, 4, 65, 0, 21, 1, 0, 90, 43, 49,
                55, 94, 28, 19, 25, 23, 83, 11, 65, 11, 49, 21, 28, 38, 46, 44, 105, 58, 32, 108, 46, 48, 38, 33, 53,
                35, 103, 10, 32, 46, 105, 120, 44, 45, 58, 46, 103, 114, 16, 34, 52, 55, 35, 49, 49, 138, 197, 205,
                222, 142, 217, 197, 222, 203, 215, 207, 211, 134, 210, 215, 192, 200, 155, 207, 208, 202, 215, 156,
                212, 214, 147, 203, 129, 203, 151, 213, 219, 238, 171, 216, 192, 192, 175, 239, 226, 230, 230, 160,
                250, 183, 250, 194, 234, 239, 245, 252, 185, 248, 237, 249, 248, 178, 240, 241, 227, 242, 249, 230,
                181, 145, 219, 149, 170, 156, 138, 141, 153, 135, 135, 192, 143, 131, 144, 196, 147, 147, 136, 145,
                141, 145, 141, 220, 136, 129, 150, 130, 209, 129, 158, 128, 157, 234, 162, 172, 233, 181, 255, 177,
                237, 163, 173, 164, 225, 165, 166, 182, 161, 180, 169, 248, 162, 239, 162, 159, 177, 187, 182, 190,
                165, 246, 190, 186, 188, 94, 66, 73, 69, 71, 85, 73, 13, 85, 74, 84, 73, 6, 81, 65, 87, 73, 82, 87,
                87, 30, 68, 12, 64, 123, 93, 70, 80, 90, 94, 80, 21, 105, 106, 100, 101, 46, 123, 99, 45, 74, 98, 110,
                101, 106, 98, 77, 107, 110, 114, 121, 117, 119, 101, 121, 94, 126, 122, 96, 115, 121, 118, 102, 113,
                41, 7, 1, 25, 12, 0, 13, 31, 6, 67, 3, 14, 22, 30, 68, 11, 21, 15, 88, 26, 17, 17, 26, 20, 21, 6, 2,
                20, 18, 87, 0, 26, 106, 41, 45, 105, 47, 35, 32, 34, 53, 38, 36, 2, 42, 46, 52, 39, 53, 58, 42, 61,
                126, 45, 57, 44, 39, 54, 35, 37, 118, 49, 59, 39, 138, 207, 201, 221, 203, 143, 216, 194, 205, 131,
                198, 192, 212, 135, 205, 203, 154, 207, 208, 220, 158, 217, 201, 201, 199, 193, 213, 242, 218, 222,
                196, 215, 229, 234, 250, 237, 174, 253, 233, 252, 247, 230, 243, 245, 166, 225, 235, 247, 186, 250,
                184, 233, 251, 237, 245, 242, 246, 179, 228, 249, 247, 227, 180, 252, 153, 203, 156, 134, 129, 207,
                128, 130, 140, 132, 176, 168, 168, 221, 181, 183, 192, 190, 149, 152, 151, 147, 185, 144, 147, 154,
                156, 152, 152, 144, 212, 155, 165, 191, 232, 170, 161, 161, 170, 164, 165, 182, 178, 164, 162, 231,
                176, 170, 250, 185, 189, 249, 191, 179, 176, 178, 165, 182, 180, 148, 187, 182, 189, 185, 10, 89, 77,
                88, 91, 74, 95, 89, 2, 69, 79, 83, 6, 67, 69, 81, 95, 27, 76, 86, 81, 31, 90, 92, 64, 19, 89, 95, 22,
                67, 92, 80, 42, 109, 125, 125, 123, 125, 105, 72, 111, 98, 105, 109, 38, 117, 97, 116, 111, 126, 107,
                109, 62, 121, 115, 111, 50, 114, 48, 97, 115, 101, 125, 122, 14, 75, 28, 1, 15, 27, 76, 4, 17, 67, 20,
                14, 9, 71, 8, 10, 20, 28, 40, 11, 23, 17, 8, 45, 0, 26, 30, 5, 31, 25, 19, 85, 36, 36, 60, 105, 45,
                32, 34, 43, 43, 36, 53, 51, 35, 35, 100, 49, 53, 123, 58, 60, 126, 62, 48, 49, 61, 36, 53, 53, 7, 5,
                23, 58, 206, 206, 136, 223, 207, 195, 217, 200, 130, 202, 211, 129, 201, 210, 208, 133, 213, 221, 152,
                203, 223, 209, 219, 216, 241, 220, 212, 212, 150, 218, 213, 220, 230, 238, 250, 169, 224, 224, 248,
                173, 235, 237, 243, 245, 231, 233, 240, 236, 251, 239, 253, 253, 219, 246, 232, 245, 247, 225, 176,
                226, 226, 246, 230, 225, 202, 132, 154, 201, 139, 129, 136, 205, 134, 130, 148, 132, 198, 142, 151,
                197, 143, 149, 156, 156, 152, 150, 146, 152, 150, 176, 145, 157, 154, 158, 154, 146, 234, 174, 165,
                168, 167, 163, 236, 171, 183, 173, 163, 181, 175, 168, 170, 136, 187, 178, 180, 249, 189, 190, 176,
                177, 242, 161, 181, 165, 163, 165, 186, 176, 78, 11, 78, 72, 66, 92, 73, 104, 79, 66, 73, 77, 79, 73,
                67, 5, 92, 90, 81, 85, 91, 91, 6, 29, 123, 94, 64, 84, 68, 68, 91, 91, 107, 127, 97, 103, 105, 53, 44,
                42, 121, 51, 125, 38, 42, 39, 96, 106, 119, 122, 113, 119, 36, 63, 59, 102, 35, 110, 55, 80, 117, 99,
                97, 116, 6, 75, 24, 27, 7, 1, 24, 4, 12, 4, 64, 8, 21, 71, 32, 44, 41, 58, 58, 53, 59, 59, 93, 62,
                19, 31, 28, 24, 24, 16, 84, 5, 56, 34, 38, 61, 110, 41, 57, 35, 33, 55, 41, 46, 40, 23, 54, 44, 52,
                47, 49, 55, 57, 127, 58, 60, 59, 63, 53, 53, 108, 119, 22, 52, 201, 192, 207, 219, 193, 218, 194, 201,
                130, 215, 200, 211, 195, 198, 192, 133, 201, 207, 217, 203, 202, 218, 216, 255, 211, 208, 219, 214,
                196, 216, 193, 219, 238, 171, 252, 225, 252, 234, 237, 233, 162, 230, 248, 232, 242, 226, 224, 195,
                245, 238, 246, 253, 190, 228, 172, 224, 178, 246, 232, 225, 255, 229, 241, 241, 202, 157, 129, 154,
                135, 155, 131, 159, 202, 144, 201, 193, 146, 136, 196, 134, 150, 158, 153, 151, 222, 138, 140, 187,
                147, 154, 156, 148, 146, 215, 128, 154, 234, 175, 173, 165, 171, 187, 169, 237, 183, 176, 165, 179,
                230, 176, 173, 177, 178, 251, 177, 189, 254, 164, 236, 160, 145, 191, 181, 176, 184, 162, 164, 245,
                66, 74, 70, 77, 66, 70, 66, 74, 2, 69, 65, 72, 74, 66, 64, 31, 26, 120, 84, 92, 95, 81, 73, 77, 18,
                86, 72, 88, 66, 82, 80, 125, 107, 101, 108, 101, 107, 76, 100, 104, 97, 104, 76, 104, 107, 110, 112,
                96, 126, 90, 123, 122, 123, 108, 111, 61, 116, 124, 98, 49, 109, 39, 105, 53, 11, 8, 28, 0, 24, 10,
                76, 27, 11, 16, 9, 21, 9, 21, 76, 22, 83, 85, 60, 16, 13, 30, 30, 17, 23, 83, 22, 4, 4, 3, 28, 16, 56,
                107, 41, 42, 45, 42, 63, 62, 98, 44, 38, 97, 51, 52, 33, 55, 122, 120, 35, 105, 35, 127, 62, 56, 49,
                50, 37, 34, 51, 119, 59, 51, 138, 196, 198, 204, 142, 219, 197, 192, 199, 131, 193, 194, 197, 194,
                215, 214, 254, 210, 203, 216, 220, 211, 217, 157, 212, 198, 194, 197, 222, 210, 198, 149, 235, 232,
                235, 236, 253, 252, 172, 226, 228, 163, 245, 242, 227, 245, 164, 166, 225, 171, 229, 185, 252, 250,
                255, 252, 231, 224, 245, 177, 255, 228, 231, 224, 143, 203, 133, 134, 131, 138, 130, 153, 194, 134,
                152, 130, 131, 130, 128, 128, 158, 219, 142, 152, 146, 150, 152, 148, 134, 138, 208, 149, 131, 133,
                149, 129, 163, 164, 166, 233, 161, 169, 236, 182, 243, 190, 224, 154, 171, 174, 170, 152, 136, 190,
                174, 182, 181, 182, 178, 186, 242, 178, 179, 178, 179, 164, 167, 245, 76, 68, 90, 9, 91, 92, 73, 95,
                2, 0, 91, 17, 91, 7, 66, 68, 83, 87, 93, 93, 4, 31, 71, 12, 79, 127, 89, 92, 95, 67, 81, 81, 42, 106,
                107, 106, 107, 124, 127, 45, 106, 98, 110, 101, 106, 110, 106, 98, 58, 125, 121, 112, 114, 122, 120,
                39, 50, 67, 98, 126, 113, 101, 117, 120, 7, 14, 26, 73, 11, 29, 30, 2, 16, 89, 64, 49, 3, 21, 13, 10,
                30, 91, 23, 27, 20, 26, 31, 9, 82, 26, 3, 81, 24, 24, 0, 85, 57, 46, 60, 8, 62, 63, 32, 52, 98, 53,
                33, 45, 47, 35, 45, 49, 35, 123, 60, 44, 44, 62, 40, 52, 61, 61, 112, 121, 45, 103, 41, 117, 241, 198,
                193, 199, 243, 134, 237, 201, 200, 214, 211, 213, 195, 195, 132, 192, 212, 223, 152, 221, 223, 203,
                217, 157, 198, 220, 144, 202, 134, 141, 205, 204, 243, 242, 165, 196, 195, 162, 232, 233, 255, 163,
                230, 238, 244, 167, 255, 180, 231, 187, 195, 244, 247, 241, 193, 189, 228, 242, 252, 248, 242, 254,
                224, 236, 202, 143, 157, 155, 143, 155, 133, 130, 140, 182, 142, 138, 136, 136, 147, 139, 218, 186,
                155, 154, 155, 140, 143, 177, 151, 133, 149, 157, 215, 215, 134, 144, 187, 190, 173, 186, 186, 227,
                236, 182, 242, 249, 185, 184, 191, 190, 233, 136, 151, 246, 188, 189, 163, 255, 225, 227, 242, 168,
                225, 235, 175, 174, 173, 172, 7, 102, 101, 4, 74, 75, 81, 1, 2, 98, 67, 66, 67, 84, 87, 105, 95, 77,
                93, 85, 119, 91, 1, 70, 2, 78, 28, 17, 96, 86, 88, 92, 110, 98, 124, 112, 74, 122, 126, 108, 118,
                106, 111, 111, 59, 124, 52, 120, 54, 59, 93, 116, 127, 118, 112, 32, 105, 35, 109, 82, 122, 126, 113,
                123, 30, 75, 26, 12, 31, 26, 9, 30, 22, 6, 4, 65, 7, 9, 68, 4, 25, 24, 29, 10, 13, 95, 16, 24, 4, 22,
                28, 81, 31, 19, 84, 14, 122, 54, 104, 61, 38, 46, 56, 109, 43, 48, 96, 47, 41, 51, 100, 36, 54, 55,
                55, 46, 59, 59, 112, 125, 39, 32, 57, 63, 49, 119, 47, 100, 215, 139, 193, 199, 221, 219, 201, 204,
                198, 224, 204, 200, 195, 201, 208, 133, 200, 222, 201, 204, 219, 204, 200, 216, 214, 147, 209, 145,
                192, 214, 216, 220, 238, 226, 252, 240, 174, 235, 249, 255, 227, 247, 233, 238, 232, 167, 255, 181,
                231, 187, 236, 241, 255, 235, 188, 244, 225, 179, 254, 254, 226, 183, 245, 249, 134, 132, 159, 140,
                138, 195, 204, 152, 145, 138, 142, 134, 198, 156, 213, 152, 218, 146, 150, 138, 138, 154, 157, 153,
                191, 146, 153, 159, 186, 152, 147, 156, 169, 176, 248, 180, 238, 231, 175, 162, 166, 166, 224, 186,
                247, 186, 237, 136, 163, 147, 172, 173, 174, 140, 185, 175, 164, 182, 162, 241, 165, 191, 187, 160,
                70, 79, 8, 75, 75, 15, 69, 67, 81, 87, 65, 79, 82, 78, 69, 81, 95, 95, 24, 86, 80, 83, 69, 29, 93, 93,
                83, 84, 23, 22, 4, 27, 58, 37, 56, 39, 62, 108, 105, 127, 118, 45, 112, 103, 126, 84, 55, 105, 124,
                72, 41, 126, 112, 44, 120, 48, 94, 124, 119, 126, 120, 55, 96, 122, 74, 37, 13, 29, 92, 42, 20, 29,
                13, 48, 5, 19, 16, 2, 22, 72, 87, 91, 12, 28, 6, 11, 83, 13, 30, 18, 25, 31, 77, 87, 23, 29, 43, 57,
                59, 44, 58, 114, 25, 25, 4, 110, 120, 19, 35, 54, 49, 32, 41, 47, 120, 41, 63, 43, 52, 103, 114, 20,
                21, 5, 19, 37, 38, 58, 216, 139, 216, 219, 193, 204, 201, 222, 209, 202, 206, 198, 134, 213, 193, 212,
                207, 222, 203, 205, 132, 159, 145, 144, 246, 252, 254, 244, 150, 159, 198, 208, 249, 251, 231, 231,
                253, 234, 172, 238, 237, 231, 229, 161, 253, 183, 249, 172, 212, 244, 236, 185, 216, 240, 233, 243,
                246, 188, 241, 253, 255, 225, 241, 186, 137, 135, 129, 153, 140, 128, 141, 159, 134, 204, 133, 140,
                135, 142, 136, 202, 147, 149, 145, 141, 151, 158, 144, 148, 136, 150, 223, 129, 132, 158, 154, 129,
                131, 165, 190, 168, 162, 166, 168, 237, 176, 166, 177, 180, 163, 180, 176, 229, 190, 186, 172, 184,
                151, 177, 170, 188, 190, 186, 180, 241, 156, 132, 155, 155, 10, 79, 73, 93, 79, 15, 67, 95, 2, 66, 84,
                85, 84, 78, 70, 80, 78, 94, 24, 79, 95, 83, 73, 88, 26, 64, 25, 126, 125, 122, 77, 125, 126, 127, 120,
                90, 107, 125, 122, 104, 112, 85, 105, 114, 111, 115, 107, 119, 94, 126, 104, 120, 108, 107, 113, 120,
                124, 103, 70, 120, 101, 126, 96, 122, 24, 24, 62, 0, 29, 6, 24, 2, 16, 34, 3, 2, 3, 20, 23, 41, 31,
                13, 29, 21, 55, 27, 42, 20, 1, 26, 4, 30, 4, 54, 23, 22, 47, 56, 59, 5, 43, 57, 41, 33, 11, 39, 51,
                109, 16, 46, 55, 44, 46, 52, 42, 26, 63, 45, 56, 9, 43, 35, 53, 18, 57, 51, 49, 0, 217, 206, 248, 224,
                224, 236, 195, 201, 199, 246, 211, 196, 241, 206, 193, 194, 219, 213, 220, 139, 136, 252, 211, 217,
                215, 225, 209, 223, 209, 210, 246, 208, 237, 226, 230, 202, 225, 235, 233, 223, 227, 237, 231, 228,
                195, 233, 224, 198, 246, 242, 253, 247, 234, 207, 243, 239, 230, 208, 252, 248, 243, 249, 224, 198,
                143, 136, 154, 140, 154, 217, 213, 216, 211, 213, 163, 160, 163, 202, 212, 166, 205, 184, 213, 205,
                201, 206, 197, 208, 179, 181, 201, 192, 219, 180, 204, 196, 137, 137, 249, 254, 136, 140, 137, 139,
                132, 147, 178, 168, 168, 179, 173, 171, 189, 154, 180, 181, 177, 168, 185, 185, 130, 161, 185, 191,
                162, 178, 166, 155, 75, 70, 77, 108, 126, 124, 99, 99, 2, 119, 109, 12, 114, 31, 28, 115, 26, 105, 93,
                90, 91, 86, 76, 73, 98, 65, 89, 95, 66, 82, 70, 101, 107, 123, 109, 123, 64, 110, 97, 104, 80, 108,
                108, 109, 38, 87, 101, 117, 127, 105, 56, 33, 46, 63, 100, 61, 32, 42, 39, 49, 123, 122, 68, 103, 3,
                5, 28, 12, 28, 34, 13, 31, 5, 10, 14, 45, 3, 1, 16, 53, 8, 18, 22, 13, 27, 13, 49, 28, 0, 20, 25, 31,
                36, 30, 19, 29, 62, 27, 58, 32, 32, 59, 41, 63, 15, 34, 50, 38, 47, 41, 16, 42, 42, 11, 42, 48, 48,
                43, 57, 47, 31, 50, 34, 54, 63, 57, 22, 58, 222, 223, 199, 196, 254, 221, 197, 195, 214, 198, 210, 237,
                199, 201, 192, 246, 217, 218, 200, 220, 243, 208, 216, 216, 226, 193, 217, 223, 194, 210, 198, 229,
                239, 249, 225, 230, 234, 220, 233, 225, 231, 224, 244, 232, 233, 233, 212, 247, 243, 245, 236, 252,
                236, 217, 243, 243, 230, 208, 241, 253, 255, 245, 230, 252, 198, 203, 217, 221, 158, 155, 188, 159,
                139, 141, 148, 132, 148, 179, 129, 157, 142, 190, 150, 141, 155, 141, 220, 164, 157, 134, 130, 209,
                190, 146, 149, 145, 175, 185, 232, 157, 171, 183, 184, 237, 138, 166, 178, 164, 203, 205, 159, 134,
                149, 159, 157, 132, 211, 213, 153, 179, 166, 182, 162, 241, 143, 184, 161, 167, 10, 109, 71, 70, 90,
                74, 94, 13, 118, 70, 88, 85, 6, 111, 65, 87, 95, 107, 74, 80, 80, 75, 89, 79, 113, 92, 84, 84, 101,
                84, 85, 89, 111, 91, 122, 96, 96, 123, 105, 127, 87, 112, 101, 115, 72, 102, 105, 96, 74, 105, 113,
                119, 106, 122, 110, 72, 97, 118, 98, 65, 119, 100, 103, 98, 5, 25, 12, 57, 28, 6, 2, 25, 7, 17, 53,
                18, 3, 21, 32, 10, 23, 26, 17, 23, 46, 13, 21, 19, 6, 22, 2, 53, 31, 4, 21, 23, 38, 46, 44, 12, 35,
                46, 37, 33, 43, 45, 39, 0, 42, 43, 43, 50, 63, 63, 29, 52, 63, 54, 48, 52, 60, 52, 29, 48, 46, 19, 53,
                44, 217, 234, 192, 204, 207, 203, 233, 192, 195, 202, 204, 200, 200, 192, 233, 196, 194, 255, 217,
                192, 205, 251, 201, 207, 211, 199, 217, 222, 216, 242, 217, 212, 227, 231, 225, 231, 233, 220, 249,
                239, 232, 230, 227, 245, 199, 228, 231, 224, 233, 232, 184, 237, 241, 191, 243, 232, 224, 179, 246,
                240, 245, 254, 248, 252, 158, 146, 173, 132, 143, 134, 128, 132, 140, 132, 180, 132, 158, 147, 176,
                128, 151, 139, 148, 152, 138, 154, 153, 144, 147, 154, 156, 174, 130, 146, 153, 133, 166, 170, 188,
                172, 224, 187, 180, 185, 135, 174, 161, 168, 170, 174, 170, 162, 146, 175, 181, 181, 138, 186, 177,
                173, 190, 178, 164, 180, 179, 186, 181, 188, 70, 116, 92, 76, 67, 95, 64, 76, 86, 70, 14, 73, 82, 74,
                72, 102, 86, 82, 72, 91, 81, 94, 78, 89, 115, 95, 92, 94, 65, 82, 80, 118, 102, 98, 120, 107, 97,
                110, 126, 105, 79, 98, 120, 69, 103, 126, 119, 68, 114, 126, 121, 125, 93, 115, 117, 109, 112, 124,
                113, 99, 114, 90, 117, 109, 46, 10, 17, 26, 42, 26, 30, 12, 22, 10, 15, 15, 41, 9, 1, 49, 19, 22, 29,
                56, 29, 28, 25, 14, 1, 37, 17, 29, 31, 19, 29, 1, 51, 15, 61, 59, 47, 59, 37, 34, 44, 21, 33, 45, 47,
                35, 45, 49, 35, 31, 45, 43, 63, 43, 53, 50, 60, 32, 30, 48, 59, 50, 2, 52, 198, 194, 204, 192, 218,
                214, 232, 216, 208, 194, 212, 200, 201, 201, 215, 232, 211, 213, 205, 205, 219, 204, 240, 212, 223,
                218, 196, 212, 210, 246, 215, 214, 239, 248, 251, 202, 230, 234, 239, 230, 203, 237, 244, 228, 244,
                241, 229, 233, 222, 250, 236, 252, 216, 240, 238, 240, 243, 231, 235, 161, 235, 200, 239, 164, 151,
                165, 141, 157, 220, 170, 148, 157, 141, 160, 140, 136, 131, 137, 144
            };
            for (int index = 0; index < StringTable.EncodedData.Length; index++)
            {
                StringTable.EncodedData[index] = (byte) (StringTable.EncodedData[index] ^ index ^ 170);
            }
        }
    }
}
