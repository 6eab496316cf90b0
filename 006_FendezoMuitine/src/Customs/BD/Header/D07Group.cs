/*
 * Keeps the registration number parts of a declaration as six text items, all owned by this group.
 * Both constructors create the same items and then hook Drn2Original to Drn2, so the copy works
 * whichever constructor built the group.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D07Group : BdDocumentGroup
    {
        public D07Group()
        {
            RegNoStart = new DocumentItem<string>(this, nameof(RegNoStart));
            D07 = new DocumentItem<string>(this, nameof(D07));
            Drn1 = new DocumentItem<string>(this, nameof(Drn1));
            Drn2 = new DocumentItem<string>(this, nameof(Drn2));
            Drn2Original = new DocumentItem<string>(this, nameof(Drn2Original));
            RegistrationNumber = new DocumentItem<string>(this, nameof(RegistrationNumber));
            // The number's end is typed in Drn2Original (PakeistiRegNr); the declaration keeps it as Drn2.
            Drn2Original.ValueChanged += (sender, e) => Drn2.Value = Drn2Original.Value;
        }

        public D07Group(IDocument parent) : base(parent)
        {
            RegNoStart = new DocumentItem<string>(this, nameof(RegNoStart));
            D07 = new DocumentItem<string>(this, nameof(D07));
            Drn1 = new DocumentItem<string>(this, nameof(Drn1));
            Drn2 = new DocumentItem<string>(this, nameof(Drn2));
            Drn2Original = new DocumentItem<string>(this, nameof(Drn2Original));
            RegistrationNumber = new DocumentItem<string>(this, nameof(RegistrationNumber));
            // The number's end is typed in Drn2Original (PakeistiRegNr); the declaration keeps it as Drn2.
            Drn2Original.ValueChanged += (sender, e) => Drn2.Value = Drn2Original.Value;
        }

        public DocumentItem<string> D07 { get; }

        public DocumentItem<string> Drn1 { get; }

        public DocumentItem<string> Drn2 { get; }

        public DocumentItem<string> Drn2Original { get; }

        public DocumentItem<string> RegistrationNumber { get; }

        public DocumentItem<string> RegNoStart { get; }
    }
}
