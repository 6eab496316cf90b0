/*
 * Builds the header of the air document; the constructor creates every item and child group once,
 * with this header as parent, so all properties are set before use. Charges come in two parallel
 * sets, the prepaid Pre_ items and the collect Col_ items, each made of one text weight charge and
 * five decimal parts. SumAllPreCol and SumAllCol add each set into Tot_Prec and Tot_Col. Text that
 * the culture-aware parser cannot read counts as zero instead of failing.
 */
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Document;
using System.Globalization;
using Fendezo.Muitine.Customs.BD.Header;
using System;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirHeader : DocumentGroup
    {
        public AirHeader() : this(null)
        {
        }

        public AirHeader(IDocument parent) : base(parent)
        {
            // ValKod is built with the valiuta type and the name kodas, while ChgsKod passes null
            // for both; nothing else differs in how the two are created.
            ValKod = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(ValKod));
            ChgsKod = new DocumentReferenceItem<string>(null, null, this, nameof(ChgsKod));
            Air_Nr1 = new DocumentItem<string>(this, nameof(Air_Nr1));
            Air_Nr2 = new DocumentItem<string>(this, nameof(Air_Nr2));
            Air_Nr3 = new DocumentItem<string>(this, nameof(Air_Nr3));
            Air_id = new DocumentItem<int>(this, nameof(Air_id));
            // AwiPav, GavPav and SntPav reuse the shared CompanyData group, while VezPav has its
            // own VezPavGroup.
            AwiPav = new CompanyData(this);
            Carr_Val = new DocumentItem<string>(this, nameof(Carr_Val));
            Ccc_Dcur = new DocumentItem<decimal>(this, nameof(Ccc_Dcur));
            Ccon_Rat = new DocumentItem<decimal>(this, nameof(Ccon_Rat));
            Cha_Dest = new DocumentItem<decimal>(this, nameof(Cha_Dest));
            Col = new DocumentItem<decimal>(this, nameof(Col));
            Col_Tage = new DocumentItem<decimal>(this, nameof(Col_Tage));
            Col_Tax = new DocumentItem<decimal>(this, nameof(Col_Tax));
            Col_Tcar = new DocumentItem<decimal>(this, nameof(Col_Tcar));
            Col_Val = new DocumentItem<decimal>(this, nameof(Col_Val));
            // Col_Wei is text, unlike the other collect charges, which is why SumAllCol has to
            // parse it through ToNumber.
            Col_Wei = new DocumentItem<string>(this, nameof(Col_Wei));
            Cust_Val = new DocumentItem<string>(this, nameof(Cust_Val));
            Draudim = new DocumentItem<string>(this, nameof(Draudim));
            // The only date item, and nullable; Fl_Dt1 and Fl_Dt2 are plain text.
            Dt_Carr = new DocumentItem<DateTime?>(this, nameof(Dt_Carr));
            Fl_Dt1 = new DocumentItem<string>(this, nameof(Fl_Dt1));
            Fl_Dt2 = new DocumentItem<string>(this, nameof(Fl_Dt2));
            GavPav = new CompanyData(this);
            Gav_Snum = new DocumentItem<string>(this, nameof(Gav_Snum));
            Hnd_Sci = new DocumentItem<string>(this, nameof(Hnd_Sci));
            Isv_By2 = new DocumentItem<string>(this, nameof(Isv_By2));
            Isv_By3 = new DocumentItem<string>(this, nameof(Isv_By3));
            Isv_To1 = new DocumentItem<string>(this, nameof(Isv_To1));
            Isv_To2 = new DocumentItem<string>(this, nameof(Isv_To2));
            Isv_To3 = new DocumentItem<string>(this, nameof(Isv_To3));
            Isv_Uost = new DocumentItem<string>(this, nameof(Isv_Uost));
            Pask_Uos = new DocumentItem<string>(this, nameof(Pask_Uos));
            Pirm_Vez = new DocumentItem<string>(this, nameof(Pirm_Vez));
            Pl_Carr = new DocumentItem<string>(this, nameof(Pl_Carr));
            Pre = new DocumentItem<decimal>(this, nameof(Pre));
            Pre_Tage = new DocumentItem<decimal>(this, nameof(Pre_Tage));
            Pre_Tax = new DocumentItem<decimal>(this, nameof(Pre_Tax));
            Pre_Tcar = new DocumentItem<decimal>(this, nameof(Pre_Tcar));
            Pre_Val = new DocumentItem<decimal>(this, nameof(Pre_Val));
            // Pre_Wei mirrors Col_Wei: a text item that SumAllPreCol parses through ToNumber.
            Pre_Wei = new DocumentItem<string>(this, nameof(Pre_Wei));
            Sig_Carr = new DocumentItem<string>(this, nameof(Sig_Carr));
            Sig_Ship = new DocumentItem<string>(this, nameof(Sig_Ship));
            SntPav = new CompanyData(this);
            Snt_Snum = new DocumentItem<string>(this, nameof(Snt_Snum));
            // Tot_Clch, Tot_Col and Tot_Prec are decimal; only Tot_Col and Tot_Prec are written by
            // the sum methods in this class.
            Tot_Clch = new DocumentItem<decimal>(this, nameof(Tot_Clch));
            Tot_Col = new DocumentItem<decimal>(this, nameof(Tot_Col));
            Tot_Prec = new DocumentItem<decimal>(this, nameof(Tot_Prec));
            Val_01 = new DocumentItem<int>(this, nameof(Val_01));
            Val_011 = new DocumentItem<int>(this, nameof(Val_011));
            Val_012 = new DocumentItem<int>(this, nameof(Val_012));
            Val_02 = new DocumentItem<int>(this, nameof(Val_02));
            Val_021 = new DocumentItem<int>(this, nameof(Val_021));
            Val_022 = new DocumentItem<int>(this, nameof(Val_022));
            Vez_Akod = new DocumentItem<string>(this, nameof(Vez_Akod));
            Vez_Snum = new DocumentItem<string>(this, nameof(Vez_Snum));
            // The four child groups are created last, each with this header as parent.
            AccInf = new AccInfGroup(this);
            HndInf = new HndInfGroup(this);
            OthCha = new OthChaGroup(this);
            VezPav = new VezPavGroup(this);
        }

        public DocumentItem<string> Air_Nr1 { get; }

        public DocumentItem<string> Air_Nr2 { get; }

        public DocumentItem<string> Air_Nr3 { get; }

        public DocumentItem<int> Air_id { get; }

        public CompanyData AwiPav { get; }

        public DocumentItem<string> Carr_Val { get; }

        public DocumentItem<decimal> Ccc_Dcur { get; }

        public DocumentItem<decimal> Ccon_Rat { get; }

        public DocumentItem<decimal> Cha_Dest { get; }

        public DocumentItem<decimal> Col { get; }

        public DocumentItem<decimal> Col_Tage { get; }

        public DocumentItem<decimal> Col_Tax { get; }

        public DocumentItem<decimal> Col_Tcar { get; }

        public DocumentItem<decimal> Col_Val { get; }

        public DocumentItem<string> Col_Wei { get; }

        public DocumentItem<string> Cust_Val { get; }

        public DocumentItem<string> Draudim { get; }

        public DocumentItem<DateTime?> Dt_Carr { get; }

        public DocumentItem<string> Fl_Dt1 { get; }

        public DocumentItem<string> Fl_Dt2 { get; }

        public CompanyData GavPav { get; }

        public DocumentItem<string> Gav_Snum { get; }

        public DocumentItem<string> Hnd_Sci { get; }

        public DocumentItem<string> Isv_By2 { get; }

        public DocumentItem<string> Isv_By3 { get; }

        public DocumentItem<string> Isv_To1 { get; }

        public DocumentItem<string> Isv_To2 { get; }

        public DocumentItem<string> Isv_To3 { get; }

        public DocumentItem<string> Isv_Uost { get; }

        public DocumentItem<string> Pask_Uos { get; }

        public DocumentItem<string> Pirm_Vez { get; }

        public DocumentItem<string> Pl_Carr { get; }

        public DocumentItem<decimal> Pre { get; }

        public DocumentItem<decimal> Pre_Tage { get; }

        public DocumentItem<decimal> Pre_Tax { get; }

        public DocumentItem<decimal> Pre_Tcar { get; }

        public DocumentItem<decimal> Pre_Val { get; }

        public DocumentItem<string> Pre_Wei { get; }

        public DocumentItem<string> Sig_Carr { get; }

        public DocumentItem<string> Sig_Ship { get; }

        public CompanyData SntPav { get; }

        public DocumentItem<string> Snt_Snum { get; }

        public DocumentItem<decimal> Tot_Clch { get; }

        public DocumentItem<decimal> Tot_Col { get; }

        public DocumentItem<decimal> Tot_Prec { get; }

        public DocumentItem<int> Val_01 { get; }

        public DocumentItem<int> Val_011 { get; }

        public DocumentItem<int> Val_012 { get; }

        public DocumentItem<int> Val_02 { get; }

        public DocumentItem<int> Val_021 { get; }

        public DocumentItem<int> Val_022 { get; }

        public DocumentItem<string> Vez_Akod { get; }

        public DocumentItem<string> Vez_Snum { get; }

        public AccInfGroup AccInf { get; }

        public HndInfGroup HndInf { get; }

        public OthChaGroup OthCha { get; }

        public VezPavGroup VezPav { get; }

        /// <summary>
        /// Currency of the charges.
        /// </summary>
        public DocumentReferenceItem<string> ValKod { get; }

        /// <summary>
        /// Charges code.
        /// </summary>
        public DocumentReferenceItem<string> ChgsKod { get; }

        /// <summary>
        /// Works out the total collect from the collect charges.
        /// </summary>
        public void SumAllCol()
        {
            // Adds the parsed Col_Wei and the five decimal collect charges and overwrites Tot_Col.
            // Example: with Col_Wei "10.5" under a culture that uses a point as decimal separator,
            // Col_Val 20, Col_Tax 3 and the rest 0, the total is 33.5; Col_Wei "abc" or null adds
            // 0 instead. Decimal addition throws OverflowException if the sum leaves the decimal
            // range.
            Tot_Col.Value = ToNumber(Col_Wei.Value) + Col_Val.Value + Col_Tax.Value + Col_Tage.Value + Col_Tcar.Value + Col.Value;
        }

        /// <summary>
        /// Works out the total prepaid from the prepaid charges, and the total collect again.
        /// </summary>
        public void SumAllPreCol()
        {
            // Same sum on the prepaid side into Tot_Prec; Pre_Wei goes through ToNumber, and the
            // five Pre decimals are added as they are.
            Tot_Prec.Value = ToNumber(Pre_Wei.Value) + Pre_Val.Value + Pre_Tax.Value + Pre_Tage.Value + Pre_Tcar.Value + Pre.Value;
            // Refreshes Tot_Col too, so one call keeps both totals current; Tot_Col does not
            // depend on Tot_Prec, so the order of the two steps does not change the results.
            SumAllCol();
        }

        /// <summary>
        /// Parses with NumberStyles.Number in the current culture: leading or trailing spaces, a
        /// sign, group separators and a decimal point are accepted, but not a currency symbol or an
        /// exponent.
        /// </summary>
        private static decimal ToNumber(string text)
        {
            decimal value;
            // TryParse does not throw here; null, text that is not a number or a value outside the
            // decimal range all yield 0m. Under en-US, "1,234.50" gives 1234.50, while a culture
            // that uses a comma as decimal separator may read the same text as another number or
            // reject it.
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) ? value : 0m;
        }
    }
}
