/*
 * Scores how alike two surnames sound on a 0 to 5 scale returned as a Phase value, and extracts
 * initials. MatchNames splits both names at spaces. Lists of equal length are scored word by word
 * through MatchEqualLengthLists; otherwise MatchDifferentLengthLists first trims the longer list.
 * ScoreSoundex compares single words by exact match and then by their Soundex codes from
 * ComputeSoundex, where EncodeLetter maps letters to group codes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ADSync.Config
{
    public static class NameMatcher
    {
        // Code application for sounds-like algorithm
        public static Phase MatchNames(string NewLastName, string OldLastName)
        {
            // If exactly one name is empty the result is Phase.Initial straight away. Two empty
            // names fall through, each splits into one empty word, and they score 0.
            if ((String.IsNullOrEmpty(NewLastName) && !String.IsNullOrEmpty(OldLastName)) || (!String.IsNullOrEmpty(NewLastName) && String.IsNullOrEmpty(OldLastName)))
            {
                return Phase.Initial;
            }
            List<string> lstNew = new List<string>((NewLastName ?? "").Split(new char[] { ' ' }));
            List<string> lstOld = new List<string>((OldLastName ?? "").Split(new char[] { ' ' }));

            if (lstNew.Count == lstOld.Count)
                return MatchEqualLengthLists(lstNew, lstOld);

            return MatchDifferentLengthLists(lstNew, lstOld);
        }

        // Initials of the name, or null when the name does not consist of initials only
        public static string GetValidInitials(string surname)
        {
            // "J.K." and "J K" both give "JK", but "John" gives null because 'o' follows a letter
            // with no separator. A one-character name is returned as is, even when it is not a
            // letter, and an empty name gives an empty string.
            if (surname != null)
            {
                if (surname.Length == 1)
                {
                    return surname;
                }

                StringBuilder coded = new StringBuilder();
                bool takeNext = true;
                bool eligibleInitials = true;

                foreach (char ch in surname)
                {
                    if ((ch == '.') || (ch == ' '))
                    {
                        takeNext = true;
                    }
                    else if (takeNext && Char.IsLetter(ch))
                    {
                        coded.Append(ch);
                        takeNext = false;
                    }
                    else
                    {
                        eligibleInitials = false;
                        break;
                    }
                }

                if (eligibleInitials)
                {
                    return coded.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetValidInitials it skips any character it cannot use, so "John Smith" gives
        /// "JS". surname must not be null.
        /// </summary>
        public static string GetInitials(string surname)
        {
            StringBuilder coded = new StringBuilder();
            bool takeNext = true;

            foreach (char ch in surname)
            {
                if ((ch == '.') || (ch == ' '))
                {
                    takeNext = true;
                }
                else if (takeNext && Char.IsLetter(ch))
                {
                    coded.Append(ch);
                    takeNext = false;
                }
            }

            return coded.ToString();
        }

        // Code application for arbitrary list length
        private static Phase MatchDifferentLengthLists(List<string> NewLastName, List<string> OldLastName)
        {
            List<string> longList;
            int differentLength = 0;
            if (NewLastName.Count > OldLastName.Count)
            {
                longList = NewLastName;
                differentLength = NewLastName.Count - OldLastName.Count;
            }
            else
            {
                longList = OldLastName;
                differentLength = OldLastName.Count - NewLastName.Count;
            }

            // Drops the shortest word of the longer list, the first one on ties, until both lists
            // have the same count. This changes the list that was passed in.
            while (differentLength > 0)
            {
                // Remove the shortest name from the list
                int shortIdx = -1;
                int shortLgth = 999999999;
                for (int i = 0; i < longList.Count; i++)
                {
                    if (longList[i].Length < shortLgth)
                    {
                        shortLgth = longList[i].Length;
                        shortIdx = i;
                    }
                }
                longList.RemoveAt(shortIdx);

                differentLength--;
            }

            // Determine if lists are similar
            Phase result = MatchEqualLengthLists(NewLastName, OldLastName);
            // Names with differing word counts never reach Phase.Sixth; that result is lowered to
            // Phase.Fifth.
            if (result == Phase.Sixth)
            {
                return Phase.Fifth;
            }
            return result;
        }

        // Code application for list with same length   
        private static Phase MatchEqualLengthLists(List<string> NewBank, List<string> OldBank)
        {
            // Takes the integer average of the per-word scores as the Phase with that number. For
            // example, "Anne Smith" against "Ann Smith" scores 4 for Anne/Ann (same Soundex code)
            // and 5 for Smith, giving 9 / 2 = 4.
            int sumAgreement = 0;

            for (int Idx = 0; Idx < NewBank.Count; Idx++)
            {
                sumAgreement += ScoreSoundex(NewBank[Idx], OldBank[Idx]);
            }

            return (Phase)(sumAgreement / NewBank.Count);
        }

        /// <summary>
        /// Null or empty input, or input made only of digits, yields "0000".
        /// </summary>
        public static string ComputeSoundex(string surname)
        {
            StringBuilder coded = new StringBuilder();
            int firstLetterIdx = 0;

            if ((surname != null) && (surname.Length > 0))
            {
                // Determine the first actual letter
                for (int ch = 0; ch < surname.Length; ch++)
                {
                    // Skips leading digits only; the first non-digit character becomes the kept
                    // first letter.
                    if (!Char.IsNumber(surname[firstLetterIdx]))
                    {
                        break;
                    }
                    firstLetterIdx++;
                }

                if (firstLetterIdx != 0)
                {
                    surname = surname.Substring(firstLetterIdx);
                }

                if (surname.Length > 0)
                {
                    // The first character is kept as an uppercase letter and is not encoded.
                    coded.Append(Char.ToUpper(surname[0]));

                    string prevChValue = "";
                    for (int Idx = 1; Idx < surname.Length; Idx++)
                    {
                        string ch = EncodeLetter(surname[Idx]);
                        // Repeated codes collapse. Characters that EncodeLetter leaves uncoded add
                        // nothing and do not reset prevChValue, so equal codes separated by a
                        // vowel also collapse.
                        if (ch != prevChValue)
                        {
                            coded.Append(ch);
                        }
                        // Stops once four characters are built, and shorter results get '0'
                        // padding below. For example, "Smith" gives S, the m/n code, the d/t code,
                        // then padding.
                        if (coded.Length == 4)
                        {
                            break;
                        }
                        if (!ch.Equals(""))
                        {
                            prevChValue = ch;
                        }
                    }
                }

            }

            // Append missing 0's
            for (int Idx = coded.Length; Idx < 4; Idx++)
            {
                coded.Append('0');
            }
            return coded.ToString();
        }

        // Base letter coding for Soundex
        private static string EncodeLetter(char letter)
        {
            // Characters outside the six groups, such as a, e, i, o, u, h and w, and any
            // non-letter, map to an empty string.
            switch (Char.ToLower(letter))
            {
                case 'b':
                case 'f':
                case 'p':
                case 'v':
                    return StringTables.StringPool.GetString609();
                case 'c':
                case 'g':
                case 'j':
                case 'k':
                case 'q':
                case 's':
                case 'x':
                case 'y':
                case 'z':
                    return StringTables.StringPool.GetString610();
                case 'd':
                case 't':
                    return StringTables.StringPool.GetString611();
                case 'l':
                    return StringTables.StringPool.GetString612();
                case 'm':
                case 'n':
                    return StringTables.StringPool.GetString613();
                case 'r':
                    return StringTables.StringPool.GetString614();
            }
            return "";
        }

        public static int ScoreSoundex(string NewLastName, string OldLastName)
        {
            int result = 0;

            // Either word empty scores 0. A case-insensitive exact match scores 5, and an
            // identical Soundex code scores 4.
            if (NewLastName.Equals("") || OldLastName.Equals(""))
            {
                return 0;
            }

            if (NewLastName.Equals(OldLastName, StringComparison.InvariantCultureIgnoreCase))
            {
                return 5;
            }

            string firstRCS = ComputeSoundex(NewLastName);
            string secondRCS = ComputeSoundex(OldLastName);

            if (firstRCS.Equals(secondRCS))
            {
                result = 4;
            }
            else
            {
                // From here the score is at most 4. One point is given for the same first letter,
                // plus the first of these found in the other code: zero-based characters 1 to 3 (3
                // points), 2 to 3 (2), 1 to 2 (2). For example, codes S a b c and T b c 0 differ
                // in the first letter and lack "abc" but contain "bc", giving 2.
                if (firstRCS[0] == secondRCS[0])
                {
                    result = 1;
                }

                string first3 = firstRCS.Substring(1, 3);
                if (secondRCS.IndexOf(first3) > -1)
                {
                    result += 3;
                    return result;
                }

                string middle2 = firstRCS.Substring(2, 2);
                if (secondRCS.IndexOf(middle2) > -1)
                {
                    result += 2;
                    return result;
                }

                string first2 = firstRCS.Substring(1, 2);
                if (secondRCS.IndexOf(first2) > -1)
                {
                    result += 2;
                    return result;
                }

                // Fallback: one point for each of characters 1, 2 and 3 found anywhere in the
                // other code. Padding '0' characters count too, so two codes that both contain '0'
                // gain a point.
                char second = firstRCS[1];
                if (secondRCS.IndexOf(second) > -1)
                    result++;

                char third = firstRCS[2];
                if (secondRCS.IndexOf(third) > -1)
                    result++;

                char fourth = firstRCS[3];
                if (secondRCS.IndexOf(fourth) > -1)
                    result++;
            }
            return result;
        }
    }
}
