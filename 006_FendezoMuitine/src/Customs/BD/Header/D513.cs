/*
 * Gives a TransitOffice the name D513 when built with a parent, and exposes its inherited Code as
 * D513K.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D513 : TransitOffice
    {
        public D513()
        {
        }

        public D513(IDocument parent) : base(parent, nameof(D513))
        {
        }

        public DocumentReferenceItem<string> D513K => Code;
    }
}
