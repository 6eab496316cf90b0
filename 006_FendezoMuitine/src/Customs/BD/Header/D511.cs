/*
 * Gives a TransitOffice the name D511 when built with a parent, and exposes its inherited Code as
 * D511K.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D511 : TransitOffice
    {
        public D511()
        {
        }

        public D511(IDocument parent) : base(parent, nameof(D511))
        {
        }

        public DocumentReferenceItem<string> D511K => Code;
    }
}
