/*
 * Gives a TransitOffice the name D512 when built with a parent, and exposes its inherited Code as
 * D512K.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D512 : TransitOffice
    {
        public D512()
        {
        }

        public D512(IDocument parent) : base(parent, nameof(D512))
        {
        }

        public DocumentReferenceItem<string> D512K => Code;
    }
}
