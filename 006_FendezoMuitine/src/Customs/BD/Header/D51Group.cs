/*
 * Holds six transit office slots: D511 to D514 as their own subclasses, which name themselves, and
 * D515 and D516 as plain TransitOffice objects named here with nameof. Both constructors build all
 * six with this group as parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D51Group : BdDocumentGroup
    {
        public D51Group()
        {
            D511 = new D511(this);
            D512 = new D512(this);
            D513 = new D513(this);
            D514 = new D514(this);
            D515 = new TransitOffice(this, nameof(D515));
            D516 = new TransitOffice(this, nameof(D516));
        }

        public D51Group(IDocument parent) : base(parent)
        {
            D511 = new D511(this);
            D512 = new D512(this);
            D513 = new D513(this);
            D514 = new D514(this);
            D515 = new TransitOffice(this, nameof(D515));
            // D515 and D516 have no K alias, so their Code is read directly.
            D516 = new TransitOffice(this, nameof(D516));
        }

        public D511 D511 { get; }

        public D512 D512 { get; }

        public D513 D513 { get; }

        public D514 D514 { get; }

        public TransitOffice D515 { get; }

        public TransitOffice D516 { get; }
    }
}
