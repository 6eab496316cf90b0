using System;

namespace Fendezo.Klevas.Core.Utilities
{
    /// <summary>
    /// Writes numbers out in words in a language.
    /// </summary>
    public abstract class NumberToText
    {
        /// <summary>
        /// The writer for the language ("LT").
        /// </summary>
        public static NumberToText Factory(string language)
        {
            switch ((language ?? "").ToUpperInvariant())
            {
                case "LT":
                    return new NumberToTextLt();
                default:
                    throw new ArgumentException("No number-to-text writer for language " + language, nameof(language));
            }
        }

        /// <param name="upperCaseFirst">The text starts with a capital letter.</param>
        public abstract string Generate(decimal value, NumberToTextMode mode, bool upperCaseFirst);
    }
}
