/*
 * Writes an amount in Lithuanian words as euros and cents. Generate drops the sign, rounds to
 * cents, and splits off the whole part. WholeToText spells that part in groups of three digits
 * from billions down, with TripleToText handling each group. FormIndex picks each noun's form from
 * the last digits.
 */
using System;
using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Utilities
{
    /// <summary>
    /// Lithuanian numbers in words; money as "... eurų 05 ct".
    /// </summary>
    public class NumberToTextLt : NumberToText
    {
        private static readonly string[] units = { "", "vienas", "du", "trys", "keturi", "penki", "šeši", "septyni", "aštuoni", "devyni" };
        private static readonly string[] teens = { "dešimt", "vienuolika", "dvylika", "trylika", "keturiolika", "penkiolika", "šešiolika", "septyniolika", "aštuoniolika", "devyniolika" };
        private static readonly string[] tens = { "", "", "dvidešimt", "trisdešimt", "keturiasdešimt", "penkiasdešimt", "šešiasdešimt", "septyniasdešimt", "aštuoniasdešimt", "devyniasdešimt" };

        // Singular, plural (2-9), genitive plural (0, 10-19, tens) forms.
        private static readonly string[][] groups =
        {
            new[] { "", "", "" },
            new[] { "tūkstantis", "tūkstančiai", "tūkstančių" },
            new[] { "milijonas", "milijonai", "milijonų" },
            new[] { "milijardas", "milijardai", "milijardų" }
        };
        private static readonly string[] euro = { "euras", "eurai", "eurų" };

        public override string Generate(decimal value, NumberToTextMode mode, bool upperCaseFirst)
        {
            // The absolute value is rounded half away from zero to whole cents, so -12.345 becomes
            // 12.35.
            value = Math.Round(Math.Abs(value), 2, MidpointRounding.AwayFromZero);
            long whole = (long)Math.Truncate(value);
            // The two decimals become an integer: 12.35 gives whole 12 and cents 35.
            int cents = (int)((value - whole) * 100);

            // The euro noun agrees with the whole number: 1 euras, 2 eurai, 10 eurų, 21 euras.
            // Cents always have two digits, so 1.05 gives "vienas euras 05 ct".
            string text = WholeToText(whole) + " " + euro[FormIndex(whole)] + " " + cents.ToString("00") + " ct";
            // Only the first letter is raised; the text is never empty, because WholeToText
            // returns at least "nulis".
            if (upperCaseFirst) text = Char.ToUpper(text[0]) + text.Substring(1);
            return text;
        }

        private static string WholeToText(long number)
        {
            // Zero is spelled only here: 0.40 gives "nulis eurų 40 ct".
            if (number == 0) return "nulis";

            var parts = new List<string>();
            // Runs from group 3 (billions) down to group 0 (units), four groups of three digits.
            for (int group = groups.Length - 1; group >= 0; group--)
            {
                // 1000 to a power of at most 3 is exact in a double, so the cast gives the exact
                // divisor.
                long divisor = (long)Math.Pow(1000, group);
                int triple = (int)(number / divisor % 1000);
                // An empty triple is skipped along with its group word: 1 000 005 gives "vienas
                // milijonas penki".
                if (triple == 0) continue;

                parts.Add(TripleToText(triple));
                // The group word agrees with the triple's own last digits: 2 000 is "du
                // tūkstančiai", while 11 000 is "vienuolika tūkstančių".
                if (group > 0) parts.Add(groups[group][FormIndex(triple)]);
            }
            return String.Join(" ", parts);
        }

        private static string TripleToText(int number)
        {
            var parts = new List<string>();
            // For 345, hundreds 3 gives "trys šimtai" and rest 45 gives "keturiasdešimt penki".
            int hundreds = number / 100;
            int rest = number % 100;

            if (hundreds == 1) parts.Add("šimtas");
            else if (hundreds > 1) parts.Add(units[hundreds] + " šimtai");

            // Numbers 10 to 19 are single words, so no unit word is added after them.
            if (rest >= 10 && rest < 20) parts.Add(teens[rest - 10]);
            else
            {
                if (rest >= 20) parts.Add(tens[rest / 10]);
                if (rest % 10 > 0) parts.Add(units[rest % 10]);
            }
            return String.Join(" ", parts);
        }

        /// <summary>
        /// 0 for numbers ending in 1 (not 11), 1 for those ending in 2-9 (not 12-19), 2 otherwise.
        /// </summary>
        private static int FormIndex(long number)
        {
            // Examples: 111 has lastTwo 11 and gives 2; 21 ends in 1 and gives 0; 30 ends in 0 and
            // gives 2; 25 gives 1.
            long lastTwo = number % 100;
            long last = number % 10;
            if (lastTwo >= 10 && lastTwo < 20) return 2;
            if (last == 1) return 0;
            if (last == 0) return 2;
            return 1;
        }
    }
}
