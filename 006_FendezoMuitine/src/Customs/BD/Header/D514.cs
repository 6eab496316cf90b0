/*
 * Gives a TransitOffice the name D514 when built with a parent, and exposes its inherited Code as
 * D514K.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D514 : TransitOffice
    {
        public D514()
        {
        }

        public D514(IDocument parent) : base(parent, nameof(D514))
        {
        }

        public DocumentReferenceItem<string> D514K => Code;
    }
}
