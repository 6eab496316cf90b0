/*
 * Holds a transit customs office as a group of three items. Its code is tied to the postai
 * classifier and its country to the salys classifier, both by their kodas column; its title is
 * free text. The single-parent constructor forwards a null name to the named one. The
 * parameterless constructor builds the same three items without a parent, so the two building
 * constructors must be kept alike.
 */
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class TransitOffice : BdDocumentGroup
    {
        public TransitOffice()
        {
            Code = new DocumentReferenceItem<string>(typeof(postai), "kodas", this, nameof(Code));
            Country = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(Country));
            Title = new DocumentItem<string>(this, nameof(Title));
        }

        public TransitOffice(IDocument parent) : this(parent, null)
        {
        }

        public TransitOffice(IDocument parent, string name) : base(parent, name)
        {
            Code = new DocumentReferenceItem<string>(typeof(postai), "kodas", this, nameof(Code));
            Country = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(Country));
            Title = new DocumentItem<string>(this, nameof(Title));
        }

        public DocumentReferenceItem<string> Code { get; }

        public DocumentReferenceItem<string> Country { get; }

        public DocumentItem<string> Title { get; }
    }
}
