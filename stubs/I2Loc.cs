// Stand-in for I2 Localization's LocalizationManager: the five languages that LocalizeUtil names. The
// current one is the device's language where it is one of them, else the first, until it is set.
using System;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static readonly string[] languages = { "Japanese", "English", "Korean", "Chinese (Simplified)", "Chinese (Traditional)" };
        private static string current;

        public static string CurrentLanguage
        {
            get { return current ?? Array.Find(languages, l => l.Replace(" (", "").Replace(")", "") == Application.systemLanguage.ToString()) ?? languages[0]; }
            set { current = value; }
        }

        public static bool HasLanguage(string language)
        {
            return Array.IndexOf(languages, language) >= 0;
        }
    }
}
