/*
 * Each product takes its own bit of a long, from bit 0 (MuitineWin = 1) up to bit 22 (Cle =
 * 4194304). Combinations are built with OR and tested with HasFlag or a bitwise AND. For example,
 * MuitineWin | Mdas = 1 + 512 = 513.
 */
using System;

namespace muitine.server.Shared.Enums.CloudHasp
{
    /// <summary>
    /// Licensed products, one flag each; a licence or a user holds several of them OR-ed together.
    /// </summary>
    [Flags]
    public enum Signatures : long
    {
        /// <summary>
        /// None is zero, so HasFlag(None) is true for every value and cannot show that a product is
        /// missing.
        /// </summary>
        None = 0,
        MuitineWin = 1L << 0,
        MuitineDos = 1L << 1,
        SandelisAll = 1L << 2,
        Sandelis = 1L << 3,
        SandelioApjungimas = 1L << 4,
        LaisvaiCirkuliuojanciosPrekes = 1L << 5,
        Terminalas = 1L << 6,
        LaisvojoSandelioPrekes = 1L << 7,
        PareigunoDarboVieta = 1L << 8,
        Mdas = 1L << 9,
        NctsEsKonverteris = 1L << 10,
        Ntks = 1L << 11,
        NctsKonverterisIkiEs = 1L << 12,
        Reeksportas = 1L << 13,
        Reimportas = 1L << 14,
        PolisasVienkartineGarantija = 1L << 15,
        Faktura = 1L << 16,
        IgaliotoSiuntejoRegistras = 1L << 17,
        Dtar = 1L << 18,
        Cloud = 1L << 19,
        IMdas = 1L << 20,
        SVS = 1L << 21,
        Cle = 1L << 22
    }
}
