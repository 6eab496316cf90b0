/*
 * A document group holding two string items; when its parent is an EUR.1 certificate, it exposes
 * that certificate.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD
{
    public class Eur1Parameters : DocumentGroup
    {
        /// <summary>
        /// Built this way there is no parent, so Eur1Document is null.
        /// </summary>
        public Eur1Parameters()
        {
            Eur02S = new DocumentItem<string>(this, nameof(Eur02S));
            Eur02S0 = new DocumentItem<string>(this, nameof(Eur02S0));
        }

        public Eur1Parameters(IDocument parent) : base(parent)
        {
            Eur02S = new DocumentItem<string>(this, nameof(Eur02S));
            Eur02S0 = new DocumentItem<string>(this, nameof(Eur02S0));
        }

        public DocumentItem<string> Eur02S { get; }

        public DocumentItem<string> Eur02S0 { get; }

        /// <summary>
        /// The certificate the title page belongs to.
        /// </summary>
        public Fendezo.Muitine.Customs.EUR1.Eur1Document Eur1Document => Parent as Fendezo.Muitine.Customs.EUR1.Eur1Document;
    }
}
