using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.Tir.Print
{
    public class TirParameters : DocumentGroup
    {
        public TirParameters() : this(null)
        {
        }

        public TirParameters(IDocument parent) : base(parent)
        {
            Tit01D = new DocumentItem<DateTime?>(this, nameof(Tit01D));
            Tit06S = new DocumentItem<string>(this, nameof(Tit06S));
            Tit07S1 = new DocumentItem<string>(this, nameof(Tit07S1));
            Tit07S2 = new DocumentItem<string>(this, nameof(Tit07S2));
            Tit08N = new DocumentItem<string>(this, nameof(Tit08N));
            Tit09N = new DocumentItem<string>(this, nameof(Tit09N));
            Tit10N = new DocumentItem<string>(this, nameof(Tit10N));
            Tit11P1 = new DocumentItem<string>(this, nameof(Tit11P1));
            Tit11P2 = new DocumentItem<string>(this, nameof(Tit11P2));
        }

        public DocumentItem<string> Tit06S { get; }

        public DocumentItem<string> Tit07S1 { get; }

        public DocumentItem<string> Tit07S2 { get; }

        public DocumentItem<string> Tit08N { get; }

        public DocumentItem<string> Tit09N { get; }

        public DocumentItem<string> Tit10N { get; }

        public DocumentItem<string> Tit11P1 { get; }

        public DocumentItem<string> Tit11P2 { get; }

        /// <summary>
        /// Date the carnet is valid until (box 1 of the cover page).
        /// </summary>
        public DocumentItem<DateTime?> Tit01D { get; }

        /// <summary>
        /// Font family of the cover page.
        /// </summary>
        public string Tir_FontName { get; set; }

        /// <summary>
        /// The carnet the cover page belongs to.
        /// </summary>
        public TirDocument TirDocument => Parent as TirDocument;

        /// <summary>
        /// Fills the cover page from the carnet: the countries of departure and destination and
        /// the road vehicles' registration numbers; returns a message for the user, or null.
        /// </summary>
        public string IkeltiTir()
        {
            var header = TirDocument.Header;
            Tit06S.Value = header.T05S.Value;
            Tit07S1.Value = header.T06S.Value;
            Tit08N.Value = Smgs.DocumentRowMapper.JoinText(header.T07.T07T1.Value, header.T07.T07T2.Value, header.T07.T07T3.Value);
            return null;
        }
    }
}
