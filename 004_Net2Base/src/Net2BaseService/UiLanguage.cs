/*
 * Maps the language the operating system was installed with to one of the application's language
 * codes, and picks that code when it is supported. CurrentLanguageCode lowercases the two-letter
 * ISO name of InstalledUICulture and walks a fixed chain of comparisons, each pairing one table
 * string with another. PickLanguage then checks the result against the caller's list and otherwise
 * returns the fallback.
 */
namespace AcuClient
{
    using App.Strings;
    using System.Collections.Generic;
    using System.Globalization;

    public static class UiLanguage
    {
        public static string CurrentLanguageCode()
        {
            // InstalledUICulture gives the language the system was installed with, not the current
            // thread's UI culture, so changing CultureInfo.CurrentUICulture has no effect here.
            CultureInfo culture = System.Globalization.CultureInfo.InstalledUICulture;
            string code = culture == null ? StringTable.GetString56() : culture.TwoLetterISOLanguageName.ToLower();

            // The comparisons run in order, and the first equal table string decides the result. A
            // code that matches none of them falls through to null.
            if (code == StringTable.GetString597())
                return StringTable.GetString621();
            if (code == StringTable.GetString599())
                return StringTable.GetString622();
            if (code == StringTable.GetString602())
                return StringTable.GetString623();
            if (code == StringTable.GetString604())
                return StringTable.GetString624();
            if (code == StringTable.GetString606())
                return StringTable.GetString625();
            if (code == StringTable.GetString607())
                return StringTable.GetString626();
            if (code == StringTable.GetString600())
                return StringTable.GetString627();
            if (code == StringTable.GetString608())
                return StringTable.GetString628();
            if (code == StringTable.GetString609())
                return StringTable.GetString629();
            if (code == StringTable.GetString611())
                return StringTable.GetString630();
            if (code == StringTable.GetString612())
                return StringTable.GetString631();
            if (code == StringTable.GetString613())
                return StringTable.GetString632();
            if (code == StringTable.GetString614())
                return StringTable.GetString633();
            if (code == StringTable.GetString615())
                return StringTable.GetString634();
            if (code == StringTable.GetString616())
                return StringTable.GetString635();
            if (code == StringTable.GetString617())
                return StringTable.GetString636();
            if (code == StringTable.GetString619())
                return StringTable.GetString637();
            if (code == StringTable.GetString598())
                return StringTable.GetString638();
            if (code == StringTable.GetString603())
                return StringTable.GetString639();
            if (code == StringTable.GetString620())
                return StringTable.GetString640();
            if (code == StringTable.GetString605())
                return StringTable.GetString641();
            if (code == StringTable.GetString618())
                return StringTable.GetString642();
            if (code == StringTable.GetString601())
                return StringTable.GetString643();
            if (code == StringTable.GetString610())
                return StringTable.GetString644();
            return null;
        }

        /// <summary>
        /// A null result from CurrentLanguageCode matches only if the list contains null, and
        /// otherwise fallback is returned. available must not be null, since Contains is called on
        /// it.
        /// </summary>
        public static string PickLanguage(List<string> available, string fallback)
        {
            string current = CurrentLanguageCode();
            if (available.Contains(current))
                return current;
            return fallback;
        }
    }
}
