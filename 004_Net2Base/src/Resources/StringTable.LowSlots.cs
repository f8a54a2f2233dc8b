namespace App.Strings
{
    internal partial class StringTable
    {
        static StringTable()
        {
            Utf8Data = System.Text.Encoding.UTF8.GetBytes(string.Concat(SlotsLow) + string.Concat(SlotsHigh));
            Cache = new string[SlotsLow.Length + SlotsHigh.Length];
        }
        public static string GetString393() { return Cache[393] ?? DecodeAndCache(393, 7491, 8); }
        public static string GetString394() { return Cache[394] ?? DecodeAndCache(394, 7499, 14); }
        public static string GetString395() { return Cache[395] ?? DecodeAndCache(395, 7513, 7); }
        public static string GetString396() { return Cache[396] ?? DecodeAndCache(396, 7520, 9); }
        public static string GetString397() { return Cache[397] ?? DecodeAndCache(397, 7529, 2); }
        public static string dq() { return Cache[397] ?? DecodeAndCache(397, 7529, 2); }
        public static string GetString398() { return Cache[398] ?? DecodeAndCache(398, 7531, 12); }
        public static string GetString399() { return Cache[399] ?? DecodeAndCache(399, 7543, 45); }
        public static string GetString400() { return Cache[400] ?? DecodeAndCache(400, 7588, 15); }
        public static string GetString401() { return Cache[401] ?? DecodeAndCache(401, 7603, 22); }
        public static string GetString402() { return Cache[402] ?? DecodeAndCache(402, 7625, 6); }
        public static string GetString403() { return Cache[403] ?? DecodeAndCache(403, 7631, 9); }
        public static string GetString404() { return Cache[404] ?? DecodeAndCache(404, 7640, 27); }
        public static string GetString405() { return Cache[405] ?? DecodeAndCache(405, 7667, 7); }
        public static string GetString406() { return Cache[406] ?? DecodeAndCache(406, 7674, 7); }
        public static string GetString407() { return Cache[407] ?? DecodeAndCache(407, 7681, 5); }
        public static string GetString408() { return Cache[408] ?? DecodeAndCache(408, 7686, 7); }
        public static string GetString409() { return Cache[409] ?? DecodeAndCache(409, 7693, 14); }
        public static string GetString410() { return Cache[410] ?? DecodeAndCache(410, 7707, 4); }
        public static string GetString411() { return Cache[411] ?? DecodeAndCache(411, 7711, 27); }
        public static string GetString412() { return Cache[412] ?? DecodeAndCache(412, 7738, 33); }
        public static string GetString413() { return Cache[413] ?? DecodeAndCache(413, 7771, 24); }
        public static string GetString414() { return Cache[414] ?? DecodeAndCache(414, 7795, 8); }
        public static string GetString415() { return Cache[415] ?? DecodeAndCache(415, 7803, 32); }
        public static string GetString416() { return Cache[416] ?? DecodeAndCache(416, 7835, 45); }
        public static string GetString417() { return Cache[417] ?? DecodeAndCache(417, 7880, 9); }
        public static string GetString418() { return Cache[418] ?? DecodeAndCache(418, 7889, 31); }
        public static string GetString419() { return Cache[419] ?? DecodeAndCache(419, 7920, 21); }
        public static string GetString420() { return Cache[420] ?? DecodeAndCache(420, 7941, 32); }
        public static string GetString421() { return Cache[421] ?? DecodeAndCache(421, 7973, 27); }
        public static string GetString422() { return Cache[422] ?? DecodeAndCache(422, 8000, 17); }
        public static string GetString423() { return Cache[423] ?? DecodeAndCache(423, 8017, 29); }
        public static string GetString424() { return Cache[424] ?? DecodeAndCache(424, 8046, 5); }
        public static string GetString425() { return Cache[425] ?? DecodeAndCache(425, 8051, 25); }
        public static string GetString426() { return Cache[426] ?? DecodeAndCache(426, 8076, 47); }
        public static string GetString427() { return Cache[427] ?? DecodeAndCache(427, 8123, 33); }
        public static string GetString428() { return Cache[428] ?? DecodeAndCache(428, 8156, 33); }
        public static string GetString429() { return Cache[429] ?? DecodeAndCache(429, 8189, 33); }
        public static string GetString430() { return Cache[430] ?? DecodeAndCache(430, 8222, 19); }
        public static string GetString431() { return Cache[431] ?? DecodeAndCache(431, 8241, 40); }
        public static string GetString432() { return Cache[432] ?? DecodeAndCache(432, 8281, 19); }
        public static string GetString433() { return Cache[433] ?? DecodeAndCache(433, 8300, 2); }
        public static string GetString434() { return Cache[434] ?? DecodeAndCache(434, 8302, 1); }
        public static string GetString435() { return Cache[435] ?? DecodeAndCache(435, 8303, 12); }
        public static string GetString436() { return Cache[436] ?? DecodeAndCache(436, 8315, 37); }
        public static string GetString437() { return Cache[437] ?? DecodeAndCache(437, 8352, 9); }
        public static string GetString438() { return Cache[438] ?? DecodeAndCache(438, 8361, 5); }
        public static string GetString439() { return Cache[439] ?? DecodeAndCache(439, 8366, 8); }
        public static string GetString440() { return Cache[440] ?? DecodeAndCache(440, 8374, 8); }
        public static string GetString441() { return Cache[441] ?? DecodeAndCache(441, 8382, 12); }
        public static string EN() { return Cache[442] ?? DecodeAndCache(442, 8394, 3); }
        public static string En() { return Cache[443] ?? DecodeAndCache(443, 8397, 3); }
        public static string EO() { return Cache[444] ?? DecodeAndCache(444, 8400, 2); }
        public static string Eo() { return Cache[445] ?? DecodeAndCache(445, 8402, 3); }
        public static string EP() { return Cache[446] ?? DecodeAndCache(446, 8405, 2); }
        public static string Ep() { return Cache[447] ?? DecodeAndCache(447, 8407, 3); }
        public static string EQ() { return Cache[448] ?? DecodeAndCache(448, 8410, 3); }
        public static string Eq() { return Cache[449] ?? DecodeAndCache(449, 8413, 3); }
        public static string ER() { return Cache[450] ?? DecodeAndCache(450, 8416, 3); }
        public static string Er() { return Cache[451] ?? DecodeAndCache(451, 8419, 2); }
        public static string ES() { return Cache[452] ?? DecodeAndCache(452, 8421, 3); }
        public static string Es() { return Cache[453] ?? DecodeAndCache(453, 8424, 3); }
        public static string ET() { return Cache[454] ?? DecodeAndCache(454, 8427, 3); }
        public static string Et() { return Cache[455] ?? DecodeAndCache(455, 8430, 3); }
        public static string EU() { return Cache[456] ?? DecodeAndCache(456, 8433, 3); }
        public static string Eu() { return Cache[457] ?? DecodeAndCache(457, 8436, 4); }
        public static string EV() { return Cache[458] ?? DecodeAndCache(458, 8440, 3); }
        public static string Ev() { return Cache[459] ?? DecodeAndCache(459, 8443, 4); }
        public static string EW() { return Cache[460] ?? DecodeAndCache(460, 8447, 3); }
        public static string Ew() { return Cache[461] ?? DecodeAndCache(461, 8450, 3); }
        public static string EX() { return Cache[462] ?? DecodeAndCache(462, 8453, 3); }
        public static string Ex() { return Cache[463] ?? DecodeAndCache(463, 8456, 4); }
        public static string EY() { return Cache[464] ?? DecodeAndCache(464, 8460, 3); }
        public static string Ey() { return Cache[465] ?? DecodeAndCache(465, 8463, 3); }
        public static string EZ() { return Cache[466] ?? DecodeAndCache(466, 8466, 3); }
        public static string Ez() { return Cache[467] ?? DecodeAndCache(467, 8469, 3); }
        public static string eA() { return Cache[468] ?? DecodeAndCache(468, 8472, 3); }
        public static string ea() { return Cache[469] ?? DecodeAndCache(469, 8475, 4); }
        public static string eB() { return Cache[470] ?? DecodeAndCache(470, 8479, 3); }
        public static string eb() { return Cache[471] ?? DecodeAndCache(471, 8482, 2); }
        public static string eC() { return Cache[472] ?? DecodeAndCache(472, 8484, 4); }
        public static string ec() { return Cache[473] ?? DecodeAndCache(473, 8488, 3); }
        public static string eD() { return Cache[474] ?? DecodeAndCache(474, 8491, 3); }
        public static string ed() { return Cache[475] ?? DecodeAndCache(475, 8494, 4); }
        public static string eE() { return Cache[476] ?? DecodeAndCache(476, 8498, 3); }
        public static string ee() { return Cache[477] ?? DecodeAndCache(477, 8501, 4); }
        public static string eF() { return Cache[478] ?? DecodeAndCache(478, 8505, 2); }
        public static string ef() { return Cache[479] ?? DecodeAndCache(479, 8507, 4); }
        public static string eG() { return Cache[480] ?? DecodeAndCache(480, 8511, 3); }
        public static string eg() { return Cache[481] ?? DecodeAndCache(481, 8514, 3); }
        public static string eH() { return Cache[482] ?? DecodeAndCache(482, 8517, 3); }
        public static string eh() { return Cache[483] ?? DecodeAndCache(483, 8520, 4); }
        public static string eI() { return Cache[484] ?? DecodeAndCache(484, 8524, 3); }
        public static string ei() { return Cache[485] ?? DecodeAndCache(485, 8527, 3); }
        public static string eJ() { return Cache[486] ?? DecodeAndCache(486, 8530, 3); }
        public static string ej() { return Cache[487] ?? DecodeAndCache(487, 8533, 3); }
        public static string eK() { return Cache[488] ?? DecodeAndCache(488, 8536, 3); }
        public static string ek() { return Cache[489] ?? DecodeAndCache(489, 8539, 3); }
        public static string eL() { return Cache[490] ?? DecodeAndCache(490, 8542, 3); }
        public static string el() { return Cache[491] ?? DecodeAndCache(491, 8545, 3); }
        public static string eM() { return Cache[492] ?? DecodeAndCache(492, 8548, 4); }
        public static string em() { return Cache[493] ?? DecodeAndCache(493, 8552, 3); }
        public static string eN() { return Cache[494] ?? DecodeAndCache(494, 8555, 3); }
        public static string en() { return Cache[495] ?? DecodeAndCache(495, 8558, 2); }
        public static string eO() { return Cache[496] ?? DecodeAndCache(496, 8560, 3); }
        public static string eo() { return Cache[497] ?? DecodeAndCache(497, 8563, 3); }
        public static string eP() { return Cache[498] ?? DecodeAndCache(498, 8566, 3); }
        public static string ep() { return Cache[499] ?? DecodeAndCache(499, 8569, 7); }
        public static string eQ() { return Cache[500] ?? DecodeAndCache(500, 8576, 3); }
        public static string eq() { return Cache[501] ?? DecodeAndCache(501, 8579, 4); }
        public static string eR() { return Cache[502] ?? DecodeAndCache(502, 8583, 2); }
        public static string er() { return Cache[503] ?? DecodeAndCache(503, 8585, 3); }
        public static string eS() { return Cache[504] ?? DecodeAndCache(504, 8588, 3); }
        public static string es() { return Cache[505] ?? DecodeAndCache(505, 8591, 5); }
        public static string eT() { return Cache[506] ?? DecodeAndCache(506, 8596, 3); }
        public static string et() { return Cache[507] ?? DecodeAndCache(507, 8599, 3); }
        public static string eU() { return Cache[508] ?? DecodeAndCache(508, 8602, 3); }
        public static string eu() { return Cache[509] ?? DecodeAndCache(509, 8605, 4); }
        public static string eV() { return Cache[510] ?? DecodeAndCache(510, 8609, 4); }
        public static string ev() { return Cache[511] ?? DecodeAndCache(511, 8613, 4); }
        public static string eW() { return Cache[512] ?? DecodeAndCache(512, 8617, 4); }
        public static string ew() { return Cache[513] ?? DecodeAndCache(513, 8621, 5); }
        public static string eX() { return Cache[514] ?? DecodeAndCache(514, 8626, 5); }
        public static string ex() { return Cache[515] ?? DecodeAndCache(515, 8631, 3); }
        public static string eY() { return Cache[516] ?? DecodeAndCache(516, 8634, 4); }
        public static string ey() { return Cache[517] ?? DecodeAndCache(517, 8638, 3); }
        public static string eZ() { return Cache[518] ?? DecodeAndCache(518, 8641, 3); }
        public static string ez() { return Cache[519] ?? DecodeAndCache(519, 8644, 3); }
        public static string FA() { return Cache[520] ?? DecodeAndCache(520, 8647, 3); }
        public static string Fa() { return Cache[521] ?? DecodeAndCache(521, 8650, 3); }
        public static string FB() { return Cache[522] ?? DecodeAndCache(522, 8653, 2); }
        public static string Fb() { return Cache[523] ?? DecodeAndCache(523, 8655, 9); }
        public static string FC() { return Cache[524] ?? DecodeAndCache(524, 8664, 21); }
        public static string Fc() { return Cache[525] ?? DecodeAndCache(525, 8685, 22); }
        public static string FD() { return Cache[526] ?? DecodeAndCache(526, 8707, 24); }
        public static string Fd() { return Cache[527] ?? DecodeAndCache(527, 8731, 15); }
        public static string FE() { return Cache[528] ?? DecodeAndCache(528, 8746, 28); }
        public static string Fe() { return Cache[529] ?? DecodeAndCache(529, 8774, 18); }
        public static string FF() { return Cache[530] ?? DecodeAndCache(530, 8792, 19); }
        public static string Ff() { return Cache[531] ?? DecodeAndCache(531, 8811, 17); }
        public static string FG() { return Cache[532] ?? DecodeAndCache(532, 8828, 8); }
        public static string Fg() { return Cache[533] ?? DecodeAndCache(533, 8836, 8); }
        public static string FH() { return Cache[534] ?? DecodeAndCache(534, 8844, 18); }
        public static string Fh() { return Cache[535] ?? DecodeAndCache(535, 8862, 71); }
        public static string FI() { return Cache[536] ?? DecodeAndCache(536, 8933, 29); }
        public static string Fi() { return Cache[537] ?? DecodeAndCache(537, 8962, 20); }
        public static string FJ() { return Cache[538] ?? DecodeAndCache(538, 8982, 11); }
        public static string Fj() { return Cache[539] ?? DecodeAndCache(539, 8993, 9); }
        public static string FK() { return Cache[540] ?? DecodeAndCache(540, 9002, 9); }
        public static string Fk() { return Cache[541] ?? DecodeAndCache(541, 9011, 24); }
        public static string FL() { return Cache[542] ?? DecodeAndCache(542, 9035, 13); }
        public static string Fl() { return Cache[543] ?? DecodeAndCache(543, 9048, 24); }
        public static string FM() { return Cache[544] ?? DecodeAndCache(544, 9072, 10); }
        public static string Fm() { return Cache[545] ?? DecodeAndCache(545, 9082, 15); }
        public static string FN() { return Cache[546] ?? DecodeAndCache(546, 9097, 16); }
        public static string Fn() { return Cache[547] ?? DecodeAndCache(547, 9113, 10); }
        public static string FO() { return Cache[548] ?? DecodeAndCache(548, 9123, 10); }
        public static string Fo() { return Cache[549] ?? DecodeAndCache(549, 9133, 13); }
        public static string FP() { return Cache[550] ?? DecodeAndCache(550, 9146, 35); }
        public static string Fp() { return Cache[551] ?? DecodeAndCache(551, 9181, 47); }
        public static string FQ() { return Cache[552] ?? DecodeAndCache(552, 9228, 46); }
        public static string Fq() { return Cache[553] ?? DecodeAndCache(553, 9274, 39); }
        public static string FR() { return Cache[554] ?? DecodeAndCache(554, 9313, 9); }
        public static string Fr() { return Cache[555] ?? DecodeAndCache(555, 9322, 9); }
        public static string FS() { return Cache[556] ?? DecodeAndCache(556, 9331, 15); }
        public static string Fs() { return Cache[557] ?? DecodeAndCache(557, 9346, 8); }
        public static string FT() { return Cache[558] ?? DecodeAndCache(558, 9354, 9); }
        public static string Ft() { return Cache[559] ?? DecodeAndCache(559, 9363, 17); }
        public static string FU() { return Cache[560] ?? DecodeAndCache(560, 9380, 15); }
        public static string Fu() { return Cache[561] ?? DecodeAndCache(561, 9395, 29); }
        public static string FV() { return Cache[562] ?? DecodeAndCache(562, 9424, 73); }
        public static string Fv() { return Cache[563] ?? DecodeAndCache(563, 9497, 19); }
        public static string FW() { return Cache[564] ?? DecodeAndCache(564, 9516, 15); }
        public static string Fw() { return Cache[565] ?? DecodeAndCache(565, 9531, 16); }
        public static string FX() { return Cache[566] ?? DecodeAndCache(566, 9547, 13); }
        public static string Fx() { return Cache[567] ?? DecodeAndCache(567, 9560, 29); }
        public static string FY() { return Cache[568] ?? DecodeAndCache(568, 9589, 17); }
        public static string Fy() { return Cache[569] ?? DecodeAndCache(569, 9606, 24); }
        public static string FZ() { return Cache[570] ?? DecodeAndCache(570, 9630, 10); }
        public static string Fz() { return Cache[571] ?? DecodeAndCache(571, 9640, 10); }
        public static string fA() { return Cache[572] ?? DecodeAndCache(572, 9650, 8); }
        public static string fa() { return Cache[573] ?? DecodeAndCache(573, 9658, 21); }
        public static string fB() { return Cache[574] ?? DecodeAndCache(574, 9679, 10); }
        public static string fb() { return Cache[575] ?? DecodeAndCache(575, 9689, 14); }
        public static string fC() { return Cache[576] ?? DecodeAndCache(576, 9703, 9); }
        public static string fc() { return Cache[577] ?? DecodeAndCache(577, 9712, 10); }
        public static string fD() { return Cache[578] ?? DecodeAndCache(578, 9722, 10); }
        public static string fd() { return Cache[579] ?? DecodeAndCache(579, 9732, 10); }
        public static string fE() { return Cache[580] ?? DecodeAndCache(580, 9742, 9); }
        public static string fe() { return Cache[581] ?? DecodeAndCache(581, 9751, 10); }
        public static string fF() { return Cache[582] ?? DecodeAndCache(582, 9761, 21); }
        public static string ff() { return Cache[583] ?? DecodeAndCache(583, 9782, 24); }
        public static string fG() { return Cache[584] ?? DecodeAndCache(584, 9806, 65); }
        public static string fg() { return Cache[585] ?? DecodeAndCache(585, 9871, 15); }
        public static string fH() { return Cache[586] ?? DecodeAndCache(586, 9886, 31); }
        public static string fh() { return Cache[587] ?? DecodeAndCache(587, 9917, 15); }
        public static string fI() { return Cache[588] ?? DecodeAndCache(588, 9932, 10); }
        public static string fi() { return Cache[589] ?? DecodeAndCache(589, 9942, 11); }
        public static string fJ() { return Cache[590] ?? DecodeAndCache(590, 9953, 27); }
        public static string fj() { return Cache[591] ?? DecodeAndCache(591, 9980, 24); }
        public static string GetString592() { return Cache[592] ?? DecodeAndCache(592, 10004, 8); }
        public static string GetString593() { return Cache[593] ?? DecodeAndCache(593, 10012, 19); }
        public static string GetString594() { return Cache[594] ?? DecodeAndCache(594, 10031, 13); }
        public static string GetString595() { return Cache[595] ?? DecodeAndCache(595, 10044, 28); }
        public static string GetString596() { return Cache[596] ?? DecodeAndCache(596, 10072, 10); }
        public static string GetString597() { return Cache[597] ?? DecodeAndCache(597, 10082, 2); }
        public static string fm() { return Cache[597] ?? DecodeAndCache(597, 10082, 2); }
        public static string GetString598() { return Cache[598] ?? DecodeAndCache(598, 10084, 2); }
        public static string GetString599() { return Cache[599] ?? DecodeAndCache(599, 10086, 2); }
        public static string fn() { return Cache[599] ?? DecodeAndCache(599, 10086, 2); }
        public static string GetString600() { return Cache[600] ?? DecodeAndCache(600, 10088, 2); }
        public static string GetString601() { return Cache[601] ?? DecodeAndCache(601, 10090, 2); }
        public static string GetString602() { return Cache[602] ?? DecodeAndCache(602, 10092, 2); }
        public static string fP() { return Cache[602] ?? DecodeAndCache(602, 10092, 2); }
        public static string GetString603() { return Cache[603] ?? DecodeAndCache(603, 10094, 2); }
        public static string GetString604() { return Cache[604] ?? DecodeAndCache(604, 10096, 2); }
        public static string fQ() { return Cache[604] ?? DecodeAndCache(604, 10096, 2); }
        public static string GetString605() { return Cache[605] ?? DecodeAndCache(605, 10098, 2); }
        public static string GetString606() { return Cache[606] ?? DecodeAndCache(606, 10100, 2); }
        public static string GetString607() { return Cache[607] ?? DecodeAndCache(607, 10102, 2); }
        public static string GetString608() { return Cache[608] ?? DecodeAndCache(608, 10104, 2); }
        public static string GetString609() { return Cache[609] ?? DecodeAndCache(609, 10106, 2); }
        public static string GetString610() { return Cache[610] ?? DecodeAndCache(610, 10108, 2); }
        public static string GetString611() { return Cache[611] ?? DecodeAndCache(611, 10110, 2); }
        public static string GetString612() { return Cache[612] ?? DecodeAndCache(612, 10112, 2); }
        public static string GetString613() { return Cache[613] ?? DecodeAndCache(613, 10114, 2); }
        public static string GetString614() { return Cache[614] ?? DecodeAndCache(614, 10116, 2); }
        public static string GetString615() { return Cache[615] ?? DecodeAndCache(615, 10118, 2); }
        public static string GetString616() { return Cache[616] ?? DecodeAndCache(616, 10120, 2); }
        public static string GetString617() { return Cache[617] ?? DecodeAndCache(617, 10122, 2); }
        public static string GetString618() { return Cache[618] ?? DecodeAndCache(618, 10124, 2); }
        public static string GetString619() { return Cache[619] ?? DecodeAndCache(619, 10126, 2); }
        public static string GetString620() { return Cache[620] ?? DecodeAndCache(620, 10128, 2); }
        public static string GetString621() { return Cache[621] ?? DecodeAndCache(621, 10130, 5); }
        public static string fy() { return Cache[621] ?? DecodeAndCache(621, 10130, 5); }
        public static string GetString622() { return Cache[622] ?? DecodeAndCache(622, 10135, 5); }
        public static string GetString623() { return Cache[623] ?? DecodeAndCache(623, 10140, 5); }
        public static string fz() { return Cache[623] ?? DecodeAndCache(623, 10140, 5); }
        public static string GetString624() { return Cache[624] ?? DecodeAndCache(624, 10145, 5); }
        public static string GA() { return Cache[624] ?? DecodeAndCache(624, 10145, 5); }
        public static string GetString625() { return Cache[625] ?? DecodeAndCache(625, 10150, 5); }
        public static string GetString626() { return Cache[626] ?? DecodeAndCache(626, 10155, 5); }
        public static string GetString627() { return Cache[627] ?? DecodeAndCache(627, 10160, 5); }
        public static string GetString628() { return Cache[628] ?? DecodeAndCache(628, 10165, 5); }
        public static string GetString629() { return Cache[629] ?? DecodeAndCache(629, 10170, 5); }
        public static string GetString630() { return Cache[630] ?? DecodeAndCache(630, 10175, 5); }
        public static string GetString631() { return Cache[631] ?? DecodeAndCache(631, 10180, 5); }
        public static string GetString632() { return Cache[632] ?? DecodeAndCache(632, 10185, 5); }
        public static string GetString633() { return Cache[633] ?? DecodeAndCache(633, 10190, 5); }
        public static string GetString634() { return Cache[634] ?? DecodeAndCache(634, 10195, 5); }
        public static string GetString635() { return Cache[635] ?? DecodeAndCache(635, 10200, 5); }
        public static string GetString636() { return Cache[636] ?? DecodeAndCache(636, 10205, 5); }
        public static string GetString637() { return Cache[637] ?? DecodeAndCache(637, 10210, 5); }
        public static string GetString638() { return Cache[638] ?? DecodeAndCache(638, 10215, 5); }
        public static string GetString639() { return Cache[639] ?? DecodeAndCache(639, 10220, 5); }
        public static string GetString640() { return Cache[640] ?? DecodeAndCache(640, 10225, 5); }
        public static string GetString641() { return Cache[641] ?? DecodeAndCache(641, 10230, 5); }
        public static string GetString642() { return Cache[642] ?? DecodeAndCache(642, 10235, 5); }
        public static string GetString643() { return Cache[643] ?? DecodeAndCache(643, 10240, 5); }
        public static string GetString644() { return Cache[644] ?? DecodeAndCache(644, 10245, 5); }
        public static string GetString645() { return Cache[645] ?? DecodeAndCache(645, 10250, 47); }
        public static string GetString646() { return Cache[646] ?? DecodeAndCache(646, 10297, 9); }
        public static string GetString647() { return Cache[647] ?? DecodeAndCache(647, 10306, 32); }
        public static string GetString648() { return Cache[648] ?? DecodeAndCache(648, 10338, 62); }
        public static string GetString649() { return Cache[649] ?? DecodeAndCache(649, 10400, 2); }
        public static string GetString650() { return Cache[650] ?? DecodeAndCache(650, 10402, 2); }
        public static string GetString651() { return Cache[651] ?? DecodeAndCache(651, 10404, 3); }
        public static string GetString652() { return Cache[652] ?? DecodeAndCache(652, 10407, 20); }
        public static string GetString653() { return Cache[653] ?? DecodeAndCache(653, 10427, 32); }
        public static string GetString654() { return Cache[654] ?? DecodeAndCache(654, 10459, 30); }
        public static string GetString655() { return Cache[655] ?? DecodeAndCache(655, 10489, 38); }
        public static string GetString656() { return Cache[656] ?? DecodeAndCache(656, 10527, 36); }
        public static string GetString657() { return Cache[657] ?? DecodeAndCache(657, 10563, 15); }
        public static string GR() { return Cache[658] ?? DecodeAndCache(658, 10578, 19); }
        public static string Gr() { return Cache[659] ?? DecodeAndCache(659, 10597, 16); }
        public static string GS() { return Cache[660] ?? DecodeAndCache(660, 10613, 10); }
        public static string Gs() { return Cache[661] ?? DecodeAndCache(661, 10623, 23); }
        public static string GT() { return Cache[662] ?? DecodeAndCache(662, 10646, 10); }
        public static string Gt() { return Cache[663] ?? DecodeAndCache(663, 10656, 19); }
        public static string GU() { return Cache[664] ?? DecodeAndCache(664, 10675, 6); }
        public static string Gu() { return Cache[665] ?? DecodeAndCache(665, 10681, 3); }
        public static string GV() { return Cache[666] ?? DecodeAndCache(666, 10684, 6); }
        public static string Gv() { return Cache[667] ?? DecodeAndCache(667, 10690, 3); }
        public static string GW() { return Cache[668] ?? DecodeAndCache(668, 10693, 7); }
        public static string Gw() { return Cache[669] ?? DecodeAndCache(669, 10700, 3); }
        public static string GX() { return Cache[670] ?? DecodeAndCache(670, 10703, 9); }
        public static string Gx() { return Cache[671] ?? DecodeAndCache(671, 10712, 3); }
        public static string GY() { return Cache[672] ?? DecodeAndCache(672, 10715, 8); }
        public static string Gy() { return Cache[673] ?? DecodeAndCache(673, 10723, 3); }
        public static string GZ() { return Cache[674] ?? DecodeAndCache(674, 10726, 6); }
        public static string Gz() { return Cache[675] ?? DecodeAndCache(675, 10732, 3); }
        public static string gA() { return Cache[676] ?? DecodeAndCache(676, 10735, 8); }
        public static string ga() { return Cache[677] ?? DecodeAndCache(677, 10743, 3); }
        public static string gB() { return Cache[678] ?? DecodeAndCache(678, 10746, 7); }
        public static string gb() { return Cache[679] ?? DecodeAndCache(679, 10753, 7); }
        public static string gC() { return Cache[680] ?? DecodeAndCache(680, 10760, 3); }
        public static string gc() { return Cache[681] ?? DecodeAndCache(681, 10763, 8); }
        public static string gD() { return Cache[682] ?? DecodeAndCache(682, 10771, 3); }
        public static string gd() { return Cache[683] ?? DecodeAndCache(683, 10774, 5); }
        public static string gE() { return Cache[684] ?? DecodeAndCache(684, 10779, 3); }
        public static string ge() { return Cache[685] ?? DecodeAndCache(685, 10782, 5); }
        public static string gF() { return Cache[686] ?? DecodeAndCache(686, 10787, 3); }
        public static string gf() { return Cache[687] ?? DecodeAndCache(687, 10790, 3); }
        public static string gG() { return Cache[688] ?? DecodeAndCache(688, 10793, 3); }
        public static string gg() { return Cache[689] ?? DecodeAndCache(689, 10796, 4); }
        public static string gH() { return Cache[690] ?? DecodeAndCache(690, 10800, 3); }
        public static string gh() { return Cache[691] ?? DecodeAndCache(691, 10803, 4); }
        public static string gI() { return Cache[692] ?? DecodeAndCache(692, 10807, 3); }
        public static string gi() { return Cache[693] ?? DecodeAndCache(693, 10810, 6); }
        public static string gJ() { return Cache[694] ?? DecodeAndCache(694, 10816, 3); }
        public static string gj() { return Cache[695] ?? DecodeAndCache(695, 10819, 9); }
        public static string gK() { return Cache[696] ?? DecodeAndCache(696, 10828, 3); }
        public static string gk() { return Cache[697] ?? DecodeAndCache(697, 10831, 7); }
        public static string gL() { return Cache[698] ?? DecodeAndCache(698, 10838, 3); }
        public static string gl() { return Cache[699] ?? DecodeAndCache(699, 10841, 8); }
        public static string gM() { return Cache[700] ?? DecodeAndCache(700, 10849, 3); }
        public static string gm() { return Cache[701] ?? DecodeAndCache(701, 10852, 8); }
        public static string gN() { return Cache[702] ?? DecodeAndCache(702, 10860, 3); }
        public static string gn() { return Cache[703] ?? DecodeAndCache(703, 10863, 7); }
        public static string gO() { return Cache[704] ?? DecodeAndCache(704, 10870, 11); }
        public static string go() { return Cache[705] ?? DecodeAndCache(705, 10881, 19); }
        public static string gP() { return Cache[706] ?? DecodeAndCache(706, 10900, 7); }
        public static string gp() { return Cache[707] ?? DecodeAndCache(707, 10907, 1); }
        public static string gQ() { return Cache[708] ?? DecodeAndCache(708, 10908, 8); }
        public static string gq() { return Cache[709] ?? DecodeAndCache(709, 10916, 10); }
        public static string gR() { return Cache[710] ?? DecodeAndCache(710, 10926, 10); }
        public static string gr() { return Cache[711] ?? DecodeAndCache(711, 10936, 25); }
        public static string gS() { return Cache[712] ?? DecodeAndCache(712, 10961, 19); }
        public static string gs() { return Cache[713] ?? DecodeAndCache(713, 10980, 19); }
        public static string gv() { return Cache[719] ?? DecodeAndCache(719, 10999, 12); }
        public static string gZ() { return Cache[726] ?? DecodeAndCache(726, 11011, 8); }
        private static readonly string[] SlotsLow =
        {
            /*0*/ new string(' ', 20),
            /*1*/ new string(' ', 57),
            /*2*/ new string(' ', 59),
            /*3*/ new string(' ', 34),
            /*4*/ new string(' ', 21),
            /*5*/ new string(' ', 23),
            /*6*/ new string(' ', 62),
            /*7*/ new string(' ', 32),
            /*8*/ new string(' ', 25),
            /*9*/ new string(' ', 34),
            /*10*/ new string(' ', 20),
            /*11*/ new string(' ', 4),
            /*12*/ new string(' ', 62),
            /*13*/ new string(' ', 20),
            /*14*/ new string(' ', 19),
            /*15*/ new string(' ', 74),
            /*16*/ new string(' ', 9),
            /*17*/ new string(' ', 89),
            /*18*/ new string(' ', 69),
            /*19*/ new string(' ', 80),
            /*20*/ new string(' ', 75),
            /*21*/ new string(' ', 71),
            /*22*/ new string(' ', 82),
            /*23*/ new string(' ', 34),
            /*24*/ new string(' ', 29),
            /*25*/ new string(' ', 21),
            /*26*/ new string(' ', 18),
            /*27*/ new string(' ', 5),
            /*28*/ "0.0.0.0",
            /*29*/ "SYSTEM\\CurrentControlSet\\Services",
            /*30*/ "DependOnService",
            /*31*/ "DelayedAutostart",
            /*32*/ "Service {0}: local address {1}, delayed start {2}.",
            /*33*/ "The service has no dependency.",
            /*34*/ "Current service dependencies",
            /*35*/ "  Dependency {0}",
            /*36*/ "Net2Nginx",
            /*37*/ "Adding dependency on {0}.",
            /*38*/ "Removing dependency on {0}.",
            /*39*/ "Set delayed start: {0}",
            /*40*/ "disabled",
            /*41*/ "enabled",
            /*42*/ "Service dependencies and delayed autostart flag were changed",
            /*43*/ "No dependencies",
            /*44*/ "Needs: {0}",
            /*45*/ "Delayed autostart: {0}",
            /*46*/ "No",
            /*47*/ "Yes",
            /*48*/ "Failed to change service dependencies and delayed autostart flag: {0}.",
            /*49*/ "Win32_Service",
            /*50*/ "Name",
            /*51*/ "PathName",
            /*52*/ "Service",
            /*53*/ new string(' ', 2),
            /*54*/ new string(' ', 1),
            /*55*/ new string(' ', 24),
            /*56*/ "",
            /*57*/ new string(' ', 7),
            /*58*/ new string(' ', 34),
            /*59*/ new string(' ', 57),
            /*60*/ new string(' ', 22),
            /*61*/ new string(' ', 7),
            /*62*/ "\\",
            /*63*/ new string(' ', 23),
            /*64*/ new string(' ', 36),
            /*65*/ new string(' ', 42),
            /*66*/ new string(' ', 41),
            /*67*/ "netsh.exe",
            /*68*/ "http add urlacl url={0} user={1}",
            /*69*/ "netsh",
            /*70*/ "runas",
            /*71*/ "http delete urlacl url=",
            /*72*/ "https:",
            /*73*/ "http:",
            /*74*/ "Everyone",
            /*75*/ "nl-",
            /*76*/ "Iedereen",
            /*77*/ "de-",
            /*78*/ "Jeder",
            /*79*/ "fr-",
            /*80*/ "\"Tout le monde\"",
            /*81*/ "es-",
            /*82*/ "Todos",
            /*83*/ "Tool not found: {0}.",
            /*84*/ "where",
            /*85*/ "\r\n",
            /*86*/ new string(' ', 46),
            /*87*/ new string(' ', 8),
            /*88*/ new string(' ', 10),
            /*89*/ new string(' ', 10),
            /*90*/ new string(' ', 8),
            /*91*/ new string(' ', 10),
            /*92*/ new string(' ', 10),
            /*93*/ new string(' ', 8),
            /*94*/ new string(' ', 10),
            /*95*/ new string(' ', 10),
            /*96*/ new string(' ', 8),
            /*97*/ new string(' ', 22),
            /*98*/ new string(' ', 51),
            /*99*/ new string(' ', 7),
            /*100*/ "Process '{0} {1}' did not exit within the timeout; it is being left running",
            /*101*/ "PR",
            /*102*/ "Unknown",
            /*103*/ "95",
            /*104*/ "2222A",
            /*105*/ "98SE",
            /*106*/ "98",
            /*107*/ "Me",
            /*108*/ "NT 3.51",
            /*109*/ "NT 4.0",
            /*110*/ "2000",
            /*111*/ "XP",
            /*112*/ "2003/2003R2/XP64",
            /*113*/ "Vista/2008",
            /*114*/ "7/2008R2",
            /*115*/ "8/2012",
            /*116*/ "8.1/2012R2",
            /*117*/ "Windows 10",
            /*118*/ "PROCESSOR_ARCHITECTURE",
            /*119*/ "x86",
            /*120*/ "Windows",
            /*121*/ " ",
            /*122*/ "-bit",
            /*123*/ "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion",
            /*124*/ "ProductName",
            /*125*/ "Unknown Windows",
            /*126*/ "ReleaseId",
            /*127*/ "not detected",
            /*128*/ "CurrentBuildNumber",
            /*129*/ " Release: ",
            /*130*/ " Build: ",
            /*131*/ "Unknown Windows",
            /*132*/ "SELECT * FROM Win32_Printer",
            /*133*/ "DeviceID",
            /*134*/ "Temp cleaner started",
            /*135*/ "Temp cleaner timer not created",
            /*136*/ "Temp cleaner stopped",
            /*137*/ "Still running",
            /*138*/ "Deleted temporary file {1}, {0:F0} seconds old.",
            /*139*/ "Temp file clean-up failed: {0}",
            /*140*/ "Temp path: {0}",
            /*141*/ "Temp files older than {0} seconds are removed.",
            /*142*/ "^tmp([A-Fa-f0-9])+[.]tmp$",
            /*143*/ "Temp",
            /*144*/ "X",
            /*145*/ "0xFFFF",
            /*146*/ "0xFFFFFFFF",
            /*147*/ "X8",
            /*148*/ "X14",
            /*149*/ "0",
            /*150*/ "Hex code is null.",
            /*151*/ "Invalid hex code value {0}",
            /*152*/ "Decimal code is null.",
            /*153*/ "Invalid decimal code value {0}",
            /*154*/ new string(' ', 66),
            /*155*/ "\n",
            /*156*/ new string(' ', 39),
            /*157*/ new string(' ', 40),
            /*158*/ new string(' ', 36),
            /*159*/ new string(' ', 37),
            /*160*/ new string(' ', 7),
            /*161*/ new string(' ', 75),
            /*162*/ "Report row with id {0}, title '{1}', which is enabled: {2}, at indent level {3}",
            /*163*/ new string(' ', 24),
            /*164*/ new string(' ', 71),
            /*165*/ new string(' ', 2),
            /*166*/ new string(' ', 15),
            /*167*/ new string(' ', 21),
            /*168*/ new string(' ', 38),
            /*169*/ new string(' ', 62),
            /*170*/ new string(' ', 4),
            /*171*/ new string(' ', 7),
            /*172*/ new string(' ', 5),
            /*173*/ ",",
            /*174*/ "yyyy-MM-dd HH:mm:ss",
            /*175*/ "'{0}'",
            /*176*/ "'",
            /*177*/ "''",
            /*178*/ " WHERE ",
            /*179*/ " AND ",
            /*180*/ " ORDER BY ",
            /*181*/ "DateWindow {0} [StartDate={1}, EndDate={2}]",
            /*182*/ new string(' ', 35),
            /*183*/ new string(' ', 7),
            /*184*/ new string(' ', 36),
            /*185*/ ".",
            /*186*/ new string(' ', 41),
            /*187*/ new string(' ', 49),
            /*188*/ new string(' ', 7),
            /*189*/ new string(' ', 15),
            /*190*/ new string(' ', 31),
            /*191*/ new string(' ', 10),
            /*192*/ new string(' ', 56),
            /*193*/ "Server={0};Database={1};User={2};",
            /*194*/ "Server={0};Database={2};User={3};Password='{1}'",
            /*195*/ "SELECT VERSION()",
            /*196*/ "TABLES",
            /*197*/ "DATABASES",
            /*198*/ "SHOW ",
            /*199*/ "y",
            /*200*/ "t",
            /*201*/ "1",
            /*202*/ "j",
            /*203*/ "Cannot connect to server - contact administrator.",
            /*204*/ "Unable to connect to any of the hosts.",
            /*205*/ "Invalid username/password, please try again.",
            /*206*/ "Unknown database",
            /*207*/ "No database selected.",
            /*208*/ "Column cannot be null.",
            /*209*/ "Unknown column in the statement",
            /*210*/ "Duplicate entry for a unique key.",
            /*211*/ "You have an error in your SQL syntax",
            /*212*/ "Table does not exist",
            /*213*/ "MySQL error: ",
            /*214*/ new string(' ', 1),
            /*215*/ "<br>",
            /*216*/ new string(' ', 6),
            /*217*/ new string(' ', 4),
            /*218*/ new string(' ', 4),
            /*219*/ new string(' ', 5),
            /*220*/ new string(' ', 5),
            /*221*/ new string(' ', 11),
            /*222*/ new string(' ', 4),
            /*223*/ new string(' ', 5),
            /*224*/ new string(' ', 8),
            /*225*/ new string(' ', 3),
            /*226*/ new string(' ', 4),
            /*227*/ new string(' ', 9),
            /*228*/ "The message was not sent.",
            /*229*/ "{0}{1}",
            /*230*/ " --> ",
            /*231*/ "E-mail is not enabled: the message with subject '{0}' is only written to the log and was not sent.",
            /*232*/ "Failed to send an e-mail with subject '{0}' to {1}: {2}{3}",
            /*233*/ "Azure",
            /*234*/ "smtp.office365.com",
            /*235*/ "Sending e-mail from {0} to {1} with subject '{2}' via SMTP server {3} on port {4} using {5}; signing in as user {6} with password {7} (the password is never logged).",
            /*236*/ "TLS 1.2",
            /*237*/ "E-mail has no valid recipients",
            /*238*/ "Mail was sent.",
            /*239*/ ".vshost",
            /*240*/ "-",
            /*241*/ "This e-mail has no content",
            /*242*/ "data:",
            /*243*/ "base64,",
            /*244*/ "Attachment {0} is neither data nor a file",
            /*245*/ "Attachment {0} could not be added: {1}.",
            /*246*/ "Attachment {0}: data URI lacks content type/data.",
            /*247*/ "Attachment {0}: '{1}' is not a valid MIME media type.",
            /*248*/ "Attachment {0}: data URI is not base64 encoded.",
            /*249*/ "attachment",
            /*250*/ "name",
            /*251*/ "#INLINE_ATTACHED_{0}#",
            /*252*/ "<img src=\"cid:{0}\" />",
            /*253*/ "https://login.microsoftonline.com/",
            /*254*/ "/oauth2/v2.0/token",
            /*255*/ "grant_type=client_credentials&client_id=",
            /*256*/ "&client_secret=",
            /*257*/ "&scope=https://outlook.office365.com/.default",
            /*258*/ "application/x-www-form-urlencoded",
            /*259*/ "Access token error: {0}.",
            /*260*/ "No access token in the response",
            /*261*/ "Mailing",
            /*262*/ "Empty message (no body).",
            /*263*/ "mgr",
            /*264*/ "logfile.dat",
            /*265*/ "IntoAccess",
            /*266*/ "{0:0.00}",
            /*267*/ "Memory: ",
            /*268*/ " MB managed heap, working set memory: ",
            /*269*/ " MB, private paged memory: ",
            /*270*/ " MB.",
            /*271*/ " MB managed heap (desc: ",
            /*272*/ "), working set size: ",
            /*273*/ "MemoryDiagnostics",
            /*274*/ "Maximum entries reached, clearing history",
            /*275*/ "Log history reset, repeated messages are logged again.",
            /*276*/ "LD",
            /*277*/ "Certificate '",
            /*278*/ "' already exists in the local computer store.",
            /*279*/ "CN=",
            /*280*/ "SHA256WithRSA",
            /*281*/ "' was added to the LocalMachine store.",
            /*282*/ "Certificate '",
            /*283*/ "' was not found.",
            /*284*/ "No usable RSA private key in certificate (CN=",
            /*285*/ ").",
            /*286*/ "YOUR_APP_ID",
            /*287*/ "No product id is set for the license.",
            /*288*/ "License file could not be read",
            /*289*/ "Invalid license file content: ",
            /*290*/ "Standard Edition",
            /*291*/ "Basic Edition",
            /*292*/ "Professional Edition",
            /*293*/ "Advanced Edition",
            /*294*/ "Not Registered",
            /*295*/ "No Valid License Key Entered",
            /*296*/ "License Void",
            /*297*/ "Trial License",
            /*298*/ "Unknown license state",
            /*299*/ "CL",
            /*300*/ "^[0-9A-V]{4}-[0-9A-V]{4}-[0-9A-V]{4}-[0-9A-V]{4}-[0-9A-V]{4}-[0-9A-V]{4}-[0-9A-V]{2}(?<suf>ZZ|WZ|XZ|YZ)$",
            /*301*/ "WZ",
            /*302*/ "XZ",
            /*303*/ "YZ",
            /*304*/ "Trial License",
            /*305*/ "\\\\.\\root\\cimv2",
            /*306*/ "SELECT UUID FROM Win32_ComputerSystemProduct",
            /*307*/ "UUID",
            /*308*/ " is not a valid license key char.",
            /*309*/ " too big",
            /*310*/ "Unknown level: ",
            /*311*/ "No machine id was found on this system.",
            /*312*/ "Z",
            /*313*/ "Basic",
            /*314*/ "Prof",
            /*315*/ "Advanced",
            /*316*/ "{0:yyyyMMdd}",
            /*317*/ "-----BEGIN PUBLIC KEY-----\r\nMCowBQYDK2VwAyEACsSGSiF3Wo6weUOxcmwgQ0h14hYjuF1pH2CiOjhDa0w=\r\n-----END PUBLIC KEY-----",
            /*318*/ "LicenseDecryption",
            /*319*/ "\"",
            /*320*/ "\":\"",
            /*321*/ new string(' ', 3),
            /*322*/ new string(' ', 2),
            /*323*/ new string(' ', 4),
            /*324*/ new string(' ', 3),
            /*325*/ "HMAC check failed - the license data has been modified.",
            /*326*/ "Decrypt failed: ",
            /*327*/ "ex",
            /*328*/ "License lacks an expiry date.",
            /*329*/ "License expiry date invalid.",
            /*330*/ "License has expired.",
            /*331*/ "type",
            /*332*/ "License has no license type set",
            /*333*/ "License has no machine id field",
            /*334*/ "License was made for a different machine.",
            /*335*/ "pid",
            /*336*/ "License has no product id set.",
            /*337*/ "License is for a different product.",
            /*338*/ "Failed to read license key: ",
            /*339*/ "LicMg",
            /*340*/ ".exe",
            /*341*/ ".EXE",
            /*342*/ "\\ProgramData\\",
            /*343*/ "\\license.json",
            /*344*/ "License file was not found.",
            /*345*/ "sign",
            /*346*/ "\\license_pub.pem",
            /*347*/ "SHA256WITHRSA/PSS",
            /*348*/ "\":",
            /*349*/ "\":\\s*\"[^\"]*\"\\s*,?\\s*",
            /*350*/ ",}",
            /*351*/ "}",
            /*352*/ "License",
            /*353*/ "Keys",
            /*354*/ new string(' ', 3),
            /*355*/ new string(' ', 2),
            /*356*/ new string(' ', 4),
            /*357*/ new string(' ', 2),
            /*358*/ new string(' ', 3),
            /*359*/ new string(' ', 4),
            /*360*/ new string(' ', 3),
            /*361*/ new string(' ', 3),
            /*362*/ new string(' ', 6),
            /*363*/ new string(' ', 24),
            /*364*/ new string(' ', 5),
            /*365*/ new string(' ', 7),
            /*366*/ new string(' ', 48),
            /*367*/ new string(' ', 2),
            /*368*/ new string(' ', 3),
            /*369*/ new string(' ', 20),
            /*370*/ new string(' ', 1),
            /*371*/ new string(' ', 2),
            /*372*/ new string(' ', 1),
            /*373*/ new string(' ', 9),
            /*374*/ "",
            /*375*/ "",
            /*376*/ "",
            /*377*/ "",
            /*378*/ "",
            /*379*/ "",
            /*380*/ "",
            /*381*/ "",
            /*382*/ "",
            /*383*/ "",
            /*384*/ "",
            /*385*/ "",
            /*386*/ "",
            /*387*/ "",
            /*388*/ "",
            /*389*/ "",
            /*390*/ "",
            /*391*/ "",
            /*392*/ "",
            /*393*/ "DateTime",
            /*394*/ "(null DataSet)",
            /*395*/ "Table: ",
            /*396*/ "Columns: ",
            /*397*/ ", ",
            /*398*/ "Row {0}: {1}",
            /*399*/ "Invalid digest time; log digests are stopped.",
            /*400*/ "<p>Errors:</p>\n",
            /*401*/ "\n<p>End of errors.</p>",
            /*402*/ "Errors",
            /*403*/ "Warning: ",
            /*404*/ "{0:yyyy-MM-dd HH:mm:ss} {1}",
            /*405*/ "Warning",
            /*406*/ "Debug: ",
            /*407*/ "Debug",
            /*408*/ "Error: ",
            /*409*/ "Sending mail: ",
            /*410*/ " - '",
            /*411*/ "{0} warnings in the digest.",
            /*412*/ "<p>Warnings of the last day:</p>\n",
            /*413*/ "\n<p>End of warnings.</p>",
            /*414*/ "Warnings",
            /*415*/ "{0} debug entries in the digest.",
            /*416*/ "No debug entries were logged in the last day.",
            /*417*/ "Debug log",
            /*418*/ "Debug entries of the last day:\n",
            /*419*/ "{0:yyyyMMdd-HHmm}.log",
            /*420*/ "Failed to append to the log file",
            /*421*/ "Failed to read the log file",
            /*422*/ "Deleted log file ",
            /*423*/ "Failed to delete the log file",
            /*424*/ "*.log",
            /*425*/ "Keeping current log file ",
            /*426*/ "Sending leftover log file {0} with {1} entries.",
            /*427*/ "Deleting empty leftover log file ",
            /*428*/ "Failed to send leftover log file ",
            /*429*/ "Failed to send leftover log files",
            /*430*/ "Log digest failed (",
            /*431*/ "Next log digest at {0:yyyy-MM-dd HH:mm}.",
            /*432*/ "Leftover log file '",
            /*433*/ "':",
            /*434*/ "\n",
            /*435*/ "Leftover log",
            /*436*/ "Failed to stop the log digest timer (",
            /*437*/ "LogWriter",
            /*438*/ "Debug",
            /*439*/ "Warnings",
            /*440*/ "\r\n----\r\n",
            /*441*/ "Net2 service",
            /*442*/ "aac",
            /*443*/ "abw",
            /*444*/ "ai",
            /*445*/ "eps",
            /*446*/ "ps",
            /*447*/ "arc",
            /*448*/ "avi",
            /*449*/ "azw",
            /*450*/ "bin",
            /*451*/ "bz",
            /*452*/ "bz2",
            /*453*/ "csh",
            /*454*/ "css",
            /*455*/ "csv",
            /*456*/ "doc",
            /*457*/ "docx",
            /*458*/ "eot",
            /*459*/ "epub",
            /*460*/ "flv",
            /*461*/ "gif",
            /*462*/ "htm",
            /*463*/ "html",
            /*464*/ "ico",
            /*465*/ "ics",
            /*466*/ "ear",
            /*467*/ "war",
            /*468*/ "jar",
            /*469*/ "jpeg",
            /*470*/ "jpg",
            /*471*/ "js",
            /*472*/ "json",
            /*473*/ "kar",
            /*474*/ "mid",
            /*475*/ "midi",
            /*476*/ "mp3",
            /*477*/ "mpeg",
            /*478*/ "md",
            /*479*/ "mpkg",
            /*480*/ "odp",
            /*481*/ "ods",
            /*482*/ "odt",
            /*483*/ "opus",
            /*484*/ "oga",
            /*485*/ "ogv",
            /*486*/ "ogx",
            /*487*/ "otf",
            /*488*/ "png",
            /*489*/ "rpm",
            /*490*/ "pdf",
            /*491*/ "ppt",
            /*492*/ "pptx",
            /*493*/ "rar",
            /*494*/ "rtf",
            /*495*/ "sh",
            /*496*/ "svg",
            /*497*/ "swf",
            /*498*/ "tar",
            /*499*/ "torrent",
            /*500*/ "tif",
            /*501*/ "tiff",
            /*502*/ "ts",
            /*503*/ "ttf",
            /*504*/ "vsd",
            /*505*/ "vcard",
            /*506*/ "vcf",
            /*507*/ "wmv",
            /*508*/ "wav",
            /*509*/ "weba",
            /*510*/ "webm",
            /*511*/ "webp",
            /*512*/ "woff",
            /*513*/ "woff2",
            /*514*/ "xhtml",
            /*515*/ "xls",
            /*516*/ "xlsx",
            /*517*/ "xml",
            /*518*/ "xul",
            /*519*/ "zip",
            /*520*/ "3gp",
            /*521*/ "3g2",
            /*522*/ "7z",
            /*523*/ "audio/aac",
            /*524*/ "application/x-abiword",
            /*525*/ "application/postscript",
            /*526*/ "application/octet-stream",
            /*527*/ "video/x-msvideo",
            /*528*/ "application/vnd.amazon.ebook",
            /*529*/ "application/x-bzip",
            /*530*/ "application/x-bzip2",
            /*531*/ "application/x-csh",
            /*532*/ "text/css",
            /*533*/ "text/csv",
            /*534*/ "application/msword",
            /*535*/ "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            /*536*/ "application/vnd.ms-fontobject",
            /*537*/ "application/epub+zip",
            /*538*/ "video/x-flv",
            /*539*/ "image/gif",
            /*540*/ "text/html",
            /*541*/ "image/vnd.microsoft.icon",
            /*542*/ "text/calendar",
            /*543*/ "application/java-archive",
            /*544*/ "image/jpeg",
            /*545*/ "text/javascript",
            /*546*/ "application/json",
            /*547*/ "audio/midi",
            /*548*/ "audio/mpeg",
            /*549*/ "text/markdown",
            /*550*/ "application/vnd.apple.installer+xml",
            /*551*/ "application/vnd.oasis.opendocument.presentation",
            /*552*/ "application/vnd.oasis.opendocument.spreadsheet",
            /*553*/ "application/vnd.oasis.opendocument.text",
            /*554*/ "audio/ogg",
            /*555*/ "video/ogg",
            /*556*/ "application/ogg",
            /*557*/ "font/otf",
            /*558*/ "image/png",
            /*559*/ "application/x-rpm",
            /*560*/ "application/pdf",
            /*561*/ "application/vnd.ms-powerpoint",
            /*562*/ "application/vnd.openxmlformats-officedocument.presentationml.presentation",
            /*563*/ "application/vnd.rar",
            /*564*/ "application/rtf",
            /*565*/ "application/x-sh",
            /*566*/ "image/svg+xml",
            /*567*/ "application/x-shockwave-flash",
            /*568*/ "application/x-tar",
            /*569*/ "application/x-bittorrent",
            /*570*/ "image/tiff",
            /*571*/ "video/mp2t",
            /*572*/ "font/ttf",
            /*573*/ "application/vnd.visio",
            /*574*/ "text/vcard",
            /*575*/ "video/x-ms-wmv",
            /*576*/ "audio/wav",
            /*577*/ "audio/webm",
            /*578*/ "video/webm",
            /*579*/ "image/webp",
            /*580*/ "font/woff",
            /*581*/ "font/woff2",
            /*582*/ "application/xhtml+xml",
            /*583*/ "application/vnd.ms-excel",
            /*584*/ "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            /*585*/ "application/xml",
            /*586*/ "application/vnd.mozilla.xul+xml",
            /*587*/ "application/zip",
            /*588*/ "video/3gpp",
            /*589*/ "video/3gpp2",
            /*590*/ "application/x-7z-compressed",
            /*591*/ "application/octet-stream",
            /*592*/ ";base64,",
            /*593*/ "File not found: {0}",
            /*594*/ "Read file {0}",
            /*595*/ "Failed to read file {0}: {1}",
            /*596*/ "FileReader",
            /*597*/ "nl",
            /*598*/ "zh",
            /*599*/ "en",
            /*600*/ "sv",
            /*601*/ "sk",
            /*602*/ "fr",
            /*603*/ "ja",
            /*604*/ "de",
            /*605*/ "ar",
            /*606*/ "es",
            /*607*/ "it",
            /*608*/ "da",
            /*609*/ "nb",
            /*610*/ "ro",
            /*611*/ "fi",
            /*612*/ "pl",
            /*613*/ "cs",
            /*614*/ "pt",
            /*615*/ "ru",
            /*616*/ "tr",
            /*617*/ "hu",
            /*618*/ "he",
            /*619*/ "el",
            /*620*/ "ko",
            /*621*/ "nl-NL",
            /*622*/ "en-GB",
            /*623*/ "fr-FR",
            /*624*/ "de-DE",
            /*625*/ "es-ES",
            /*626*/ "it-IT",
            /*627*/ "sv-SE",
            /*628*/ "da-DK",
            /*629*/ "nb-NO",
            /*630*/ "fi-FI",
            /*631*/ "pl-PL",
            /*632*/ "cs-CZ",
            /*633*/ "pt-PT",
            /*634*/ "ru-RU",
            /*635*/ "tr-TR",
            /*636*/ "hu-HU",
            /*637*/ "el-GR",
            /*638*/ "zh-CN",
            /*639*/ "ja-JP",
            /*640*/ "ko-KR",
            /*641*/ "ar-SA",
            /*642*/ "he-IL",
            /*643*/ "sk-SK",
            /*644*/ "ro-RO",
            /*645*/ "At least one of http and https must be allowed.",
            /*646*/ "localhost",
            /*647*/ "The length must not be negative.",
            /*648*/ "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789",
            /*649*/ "x2",
            /*650*/ "Ag",
            /*651*/ "...",
            /*652*/ "... ({0} characters)",
            /*653*/ "No timezones found for area {0}.",
            /*654*/ "Next time slot in {0} seconds.",
            /*655*/ "Failed to work out the next time slot.",
            /*656*/ "Skipping an incomplete timezone row.",
            /*657*/ "ScheduleChecker",
            /*658*/ "yyyy-MM-dd HH:mm:ss",
            /*659*/ "yyyy-MM-dd HH:mm",
            /*660*/ "yyyy-MM-dd",
            /*661*/ "{0:yyyy-MM-dd HH:mm:ss}",
            /*662*/ "yyyy-MM-dd",
            /*663*/ "Invalid date: '{0}'",
            /*664*/ "Sunday",
            /*665*/ "Sun",
            /*666*/ "Monday",
            /*667*/ "Mon",
            /*668*/ "Tuesday",
            /*669*/ "Tue",
            /*670*/ "Wednesday",
            /*671*/ "Wed",
            /*672*/ "Thursday",
            /*673*/ "Thu",
            /*674*/ "Friday",
            /*675*/ "Fri",
            /*676*/ "Saturday",
            /*677*/ "Sat",
            /*678*/ "Unknown",
            /*679*/ "January",
            /*680*/ "Jan",
            /*681*/ "February",
            /*682*/ "Feb",
            /*683*/ "March",
            /*684*/ "Mar",
            /*685*/ "April",
            /*686*/ "Apr",
            /*687*/ "May",
            /*688*/ "May",
            /*689*/ "June",
            /*690*/ "Jun",
            /*691*/ "July",
            /*692*/ "Jul",
            /*693*/ "August",
            /*694*/ "Aug",
            /*695*/ "September",
            /*696*/ "Sep",
            /*697*/ "October",
            /*698*/ "Oct",
            /*699*/ "November",
            /*700*/ "Nov",
            /*701*/ "December",
            /*702*/ "Dec",
            /*703*/ "Unknown",
            /*704*/ "1900-01-01 ",
            /*705*/ "Invalid time: '{0}'",
            /*706*/ "{0} day",
            /*707*/ "s",
            /*708*/ "{0} hour",
            /*709*/ "{0} minute",
            /*710*/ "{0} second",
            /*711*/ "No scheduled times given.",
            /*712*/ "yyyy-MM-dd HH:mm:ss",
            /*713*/ "dd/MM/yyyy HH:mm:ss",
            /*714*/ "",
            /*715*/ "",
            /*716*/ "",
            /*717*/ "",
            /*718*/ "",
            /*719*/ "Département",
            /*720*/ "",
            /*721*/ "",
            /*722*/ "",
            /*723*/ "",
            /*724*/ "",
            /*725*/ "",
            /*726*/ "Language",
            /*727*/ "",
            /*728*/ "",
            /*729*/ "",
            /*730*/ "",
            /*731*/ "",
            /*732*/ "",
            /*733*/ "",
            /*734*/ "",
            /*735*/ "",
            /*736*/ "",
            /*737*/ "",
            /*738*/ "",
            /*739*/ "",
            /*740*/ "",
            /*741*/ "",
            /*742*/ "",
            /*743*/ "",
            /*744*/ "",
            /*745*/ "",
            /*746*/ "",
            /*747*/ new string(' ', 1602)
        };
    }
}
