/*
 * Holds a process-wide key-to-text table for translation. LoadTranslations builds a fresh
 * dictionary from the given entries, keeping the first value for a repeated key, then adds pooled
 * defaults for nine keys the entries did not supply. It publishes the finished table with a
 * volatile write, so readers see either the previous table or the complete new one. Translate
 * throws until a load has happened and returns a pooled fallback for unknown keys.
 */
using System;
using System.Collections.Generic;
using App.Admin;
using Strings;

namespace Net2Sync {
public class Translator {
  private static Dictionary<string, string> translations;
  public static void LoadTranslations(List<TextItem> entries) {
    // This local shadows the static field, so the table is filled privately and the shared one is
    // never changed in place.
    Dictionary<string, string> translations = new Dictionary<string, string>();
    foreach (TextItem current in entries) {
      if (!translations.ContainsKey(current.Key)) {
        translations.Add(current.Key, current.Value);
      }
    }
    // Defaults are added only when absent, so values from the entries override them.
    if (!translations.ContainsKey(StringPool.GetString42())) {
      translations.Add(StringPool.GetString42(), StringPool.GetString43());
    }
    if (!translations.ContainsKey(StringPool.GetString44())) {
      translations.Add(StringPool.GetString44(), StringPool.GetString45());
    }
    if (!translations.ContainsKey(StringPool.GetString46())) {
      translations.Add(StringPool.GetString46(), StringPool.GetString47());
    }
    if (!translations.ContainsKey(StringPool.GetString48())) {
      translations.Add(StringPool.GetString48(), StringPool.GetString49());
    }
    if (!translations.ContainsKey(StringPool.GetString50())) {
      translations.Add(StringPool.GetString50(), StringPool.GetString51());
    }
    if (!translations.ContainsKey(StringPool.GetString52())) {
      translations.Add(StringPool.GetString52(), StringPool.GetString52());
    }
    if (!translations.ContainsKey(StringPool.GetString53())) {
      translations.Add(StringPool.GetString53(), StringPool.GetString54());
    }
    if (!translations.ContainsKey(StringPool.GetString55())) {
      translations.Add(StringPool.GetString55(), StringPool.GetString55());
    }
    if (!translations.ContainsKey(StringPool.GetString56())) {
      translations.Add(StringPool.GetString56(), StringPool.GetString57());
    }
    // Volatile.Write publishes the table only after it is fully built.
    System.Threading.Volatile.Write(ref Translator.translations, translations);
  }

  internal static string Translate(string key) {
    if (translations == null) {
      throw new Exception(StringPool.GetString58());
    }
    // Unknown keys fall through to a fixed pooled text instead of throwing.
    if (translations.ContainsKey(key)) {
      return translations[key];
    }
    return StringPool.GetString59();
  }
}
}
