/*
 * Resolves program texts from muitine_resources in the Culture set here and falls back to the key,
 * so a missing text shows its key instead of failing. The first MissingManifestResourceException
 * raises a shared flag, after which every lookup falls back. Each typed property asks for the text
 * keyed by its own name, so renaming a property changes its key.
 */
using System;
using System.Globalization;
using System.Resources;
using Fendezo.Muitine.Resources;

namespace Fendezo.Klevas
{
    /// <summary>
    /// Program texts by key. A key with no text held shows the key itself.
    /// </summary>
    public static class Lang
    {
        /// <summary>
        /// Once set it is never cleared, so later calls skip the resource lookup for the rest of
        /// the process.
        /// </summary>
        static bool resourcesMissing = false;

        public static CultureInfo Culture
        {
            get { return muitine_resources.Culture; }
            set { muitine_resources.Culture = value; }
        }

        public static string GetString(string key)
        {
            if (String.IsNullOrEmpty(key)) return key;
            return GetResourceString(key) ?? key;
        }

        public static string GetString(string key, params object[] args)
        {
            var text = GetString(key);
            if (args == null || args.Length == 0) return text;
            // A fallback key is formatted too, and String.Format throws a FormatException when the
            // text holds a placeholder index past the end of args.
            return String.Format(text, args);
        }

        /// <summary>
        /// The text held for the key, or null when there is none.
        /// </summary>
        public static string GetResourceString(string key)
        {
            if (resourcesMissing || String.IsNullOrEmpty(key)) return null;
            try
            {
                return muitine_resources.ResourceManager.GetString(key, muitine_resources.Culture);
            }
            catch (MissingManifestResourceException)
            {
                resourcesMissing = true;
                return null;
            }
        }

        public static string siustiNutaukti => GetString(nameof(siustiNutaukti));

        public static string SiustiIFendezo => GetString(nameof(SiustiIFendezo));

        public static string SENDOMESSAGE => GetString(nameof(SENDOMESSAGE));

        public static string EmVartaiBukle => GetString(nameof(EmVartaiBukle));

        public static string AtvykimoPranesimas => GetString(nameof(AtvykimoPranesimas));
    }
}
