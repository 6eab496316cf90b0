/*
 * Company data with a nullable date, C03D, and three text items.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C03Group : CompanyData
    {
        public C03Group() : this(null)
        {
        }

        public C03Group(IDocument parent) : base(parent)
        {
            // C03D is DateTime?, so an absent date stays null and is not confused with
            // DateTime.MinValue.
            C03D = new DocumentItem<DateTime?>(this, nameof(C03D));
            C03PAP = new DocumentItem<string>(this, nameof(C03PAP));
            C03PAP1 = new DocumentItem<string>(this, nameof(C03PAP1));
            C03PAP2 = new DocumentItem<string>(this, nameof(C03PAP2));
        }

        public DocumentItem<DateTime?> C03D { get; }

        public DocumentItem<string> C03PAP { get; }

        public DocumentItem<string> C03PAP1 { get; }

        public DocumentItem<string> C03PAP2 { get; }
    }
}
