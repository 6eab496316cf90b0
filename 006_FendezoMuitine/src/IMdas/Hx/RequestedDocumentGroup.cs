/*
 * Each requested document is a list row with these parts: a type reference into the doknumer
 * classification, a reference number, a description, a no-delivery reason and a nested
 * AttachmentGroup for the answer file. The ...Plain getters are read-only. The attachment getters
 * forward to MainAnswerAttachment's own plain properties.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// A document the customs asked for, with the file sent back as the answer or the reason it
    /// is not delivered.
    /// </summary>
    public class RequestedDocumentGroup : HxDocumentListItem
    {
        public RequestedDocumentGroup()
        {
            CreateItems();
        }

        public RequestedDocumentGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        /// <summary>
        /// This constructor also hands a name to the base list item. All three constructors run
        /// CreateItems, so every item exists whichever one is used.
        /// </summary>
        public RequestedDocumentGroup(IDocument parent, string name) : base(parent, name)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            type = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Dokumentai.doknumer), "kodas", this, nameof(type));
            referenceNumber = new DocumentItem<string>(this, nameof(referenceNumber));
            description = new DocumentItem<string>(this, nameof(description));
            noDeliveryReason = new DocumentItem<string>(this, nameof(noDeliveryReason));
            // Created last, with this group as parent. The attachment getters below depend on it
            // not being null.
            MainAnswerAttachment = new AttachmentGroup(this);
        }

        public DocumentReferenceItem<string> type { get; private set; }

        public DocumentItem<string> referenceNumber { get; private set; }

        public DocumentItem<string> description { get; private set; }

        public DocumentItem<string> noDeliveryReason { get; private set; }

        public AttachmentGroup MainAnswerAttachment { get; private set; }

        public string TypePlain => type.Value;

        public string ReferenceNumberPlain => referenceNumber.Value;

        public string DescriptionPlain => description.Value;

        public string AttachmentMimeTypePlain => MainAnswerAttachment.MimeTypePlain;

        public string AttachmentNamePlain => MainAnswerAttachment.NamePlain;

        public string AttachmentDescriptionPlain => MainAnswerAttachment.DescriptionPlain;
    }
}
