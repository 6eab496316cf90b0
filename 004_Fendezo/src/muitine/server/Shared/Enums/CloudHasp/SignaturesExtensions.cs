/*
 * Maps Signatures flags to single letters and to check function names, and converts between a
 * combined flags value and a list of single flags. The letter map is the source; its inverse is
 * built from it on the first read of CharToEnumMap and cached. ListToFlags of FlagsToList gives
 * back any value made from declared flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace muitine.server.Shared.Enums.CloudHasp
{
    public static class SignaturesExtensions
    {
        public static Dictionary<char, Signatures> CharToEnumMap
        {
            get
            {
                // Built once from EnumToCharMap; entries added to that public map later are not
                // reflected here.
                if (charToEnumMap is null)
                {
                    charToEnumMap = new Dictionary<char, Signatures>();
                    foreach (var sign in EnumToCharMap)
                    {
                        // Add throws on a repeated letter, so every letter in EnumToCharMap must
                        // be unique; letters are case-sensitive, so M and m are distinct.
                        charToEnumMap.Add(sign.Value, sign.Key);
                    }
                }

                return charToEnumMap;
            }
        }

        public static Dictionary<Signatures, char> EnumToCharMap = new Dictionary<Signatures, char>
        {
            { Signatures.MuitineWin, 'W' },
            { Signatures.MuitineDos, 'M' },

            { Signatures.SandelisAll, 'Z' },
            { Signatures.Sandelis, 'S' },

            { Signatures.SandelioApjungimas, 'T' },
            { Signatures.LaisvaiCirkuliuojanciosPrekes, 'Q' },
            { Signatures.Terminalas, 'R' },
            { Signatures.LaisvojoSandelioPrekes, 'O' },

            { Signatures.PareigunoDarboVieta, 'V' },
            { Signatures.Mdas, 'm' },
            { Signatures.NctsEsKonverteris, 'c' },
            { Signatures.Ntks, 'n' },
            { Signatures.NctsKonverterisIkiEs, 'N' },
            { Signatures.Reeksportas, 'L' },
            { Signatures.Reimportas, 'I' },

            { Signatures.PolisasVienkartineGarantija, 'p' },
            { Signatures.Faktura, 'F' },
            { Signatures.IgaliotoSiuntejoRegistras, 'e' },
            { Signatures.Dtar, 'd' },

            { Signatures.Cloud, 'C' },
            { Signatures.IMdas, 'i' },
            { Signatures.SVS, 's' },
            { Signatures.Cle, 'l' },

        };
        /// <summary>
        /// Names a check function per signature; an empty string means none is listed, and
        /// NctsEsKonverteris and Ntks share the same name.
        /// </summary>
        public static Dictionary<Signatures, string> EnumToCheckFunctionMap = new Dictionary<Signatures, string>
        {
            { Signatures.MuitineWin, "" },
            { Signatures.MuitineDos, "" },

            { Signatures.SandelisAll, "CheckEnvHL20" },
            { Signatures.Sandelis, "CheckEnvHL6" },

            { Signatures.SandelioApjungimas, "CheckEnvHL8" },
            { Signatures.LaisvaiCirkuliuojanciosPrekes, "CheckEnvHL11" },
            { Signatures.Terminalas, "CheckEnvHL12" },
            { Signatures.LaisvojoSandelioPrekes, "CheckEnvHL19" },

            { Signatures.PareigunoDarboVieta, "CheckEnvHL16" },
            { Signatures.Mdas, "CheckEnvHL18" },
            { Signatures.NctsEsKonverteris, "CheckEnvHL9" },
            { Signatures.Ntks, "CheckEnvHL9" },
            { Signatures.NctsKonverterisIkiEs, "" },
            { Signatures.Reeksportas, "CheckEnvHL7" },
            { Signatures.Reimportas, "CheckEnvHL15" },

            { Signatures.PolisasVienkartineGarantija, "CheckEnvHL10" },
            { Signatures.Faktura, "" },
            { Signatures.IgaliotoSiuntejoRegistras, "CheckEnvHL21" },
            { Signatures.Dtar, "" },

            { Signatures.Cloud, "" },
            { Signatures.IMdas, "" },
            { Signatures.SVS, "" },
            { Signatures.Cle, "" },

        };

        private static Dictionary<char, Signatures> charToEnumMap = null;

        /// <summary>
        /// Recomputed on each read as the OR of ten flags.
        /// </summary>
        public static Signatures LicenceSignaturesForCustomers => Signatures.MuitineWin |
                                                               Signatures.Sandelis |
                                                               Signatures.Mdas |
                                                               Signatures.Ntks |
                                                               Signatures.IgaliotoSiuntejoRegistras |
                                                               Signatures.Dtar |
                                                               Signatures.Cloud |
                                                               Signatures.IMdas |
                                                               Signatures.SVS |
                                                               Signatures.Cle;

        public static IEnumerable<Signatures> FlagsToList(this Signatures source)
        {
            // Lists every declared value except None whose bits are all set in source, in
            // Enum.GetValues order, so a declared combined value is listed too when all its bits
            // are present.
            return Enum.GetValues(typeof(Signatures)).Cast<Signatures>().Where(item => item != Signatures.None && source.HasFlag(item));
        }

        public static Signatures ListToFlags(this IEnumerable<Signatures> source)
        {
            // An empty list gives None, and repeated flags change nothing since OR is idempotent.
            Signatures result = Signatures.None;
            foreach (Signatures var in source)
            {
                result |= var;
            }
            return result;
        }
    }
}
