/*
 * Builds the TIR header from plain items, six sub-groups and a list of TirAddDocument slots, all
 * created in the constructor with this header as parent. GetChildren appends the slots to the
 * base's children, so code walking the document tree reaches them. TirType is a plain property,
 * not a document item.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirHeader : DocumentGroup
    {
        public TirHeader() : this(null)
        {
        }

        public TirHeader(IDocument parent) : base(parent)
        {
            // The list initializer has already run when this loop starts, so AddDocument is never
            // null here. The loop always fills exactly AddDocumentCount slots, before any other
            // item exists.
            for (int index = 0; index < AddDocumentCount; index++)
                AddDocument.Add(new TirAddDocument(this));
            AskTemplate = new DocumentItem<bool>(this, nameof(AskTemplate));
            T05S = new DocumentItem<string>(this, nameof(T05S));
            T06S = new DocumentItem<string>(this, nameof(T06S));
            T15P = new DocumentItem<string>(this, nameof(T15P));
            Tir_Nr = new DocumentItem<string>(this, nameof(Tir_Nr));
            Tir_id = new DocumentItem<int>(this, nameof(Tir_id));
            T00 = new T00Group(this);
            T02 = new T02Group(this);
            T04 = new T04Group(this);
            T07 = new T07Group(this);
            T12 = new T12Group(this);
            T14 = new T14Group(this);
        }

        public DocumentItem<bool> AskTemplate { get; }

        public DocumentItem<string> T05S { get; }

        public DocumentItem<string> T06S { get; }

        public DocumentItem<string> T15P { get; }

        public DocumentItem<string> Tir_Nr { get; }

        public DocumentItem<int> Tir_id { get; }

        public T00Group T00 { get; }

        public T02Group T02 { get; }

        public T04Group T04 { get; }

        public T07Group T07 { get; }

        public T12Group T12 { get; }

        public T14Group T14 { get; }

        /// <summary>
        /// Slots for the documents attached to the carnet (box 8).
        /// </summary>
        public const int AddDocumentCount = 5;

        /// <summary>
        /// The property is get-only but the list is mutable, so callers can add or remove slots,
        /// and GetChildren reports whatever the list holds at that moment.
        /// </summary>
        public List<TirAddDocument> AddDocument { get; } = new List<TirAddDocument>();

        public override IEnumerable<IDocument> GetChildren()
        {
            // Concat is lazy, so the list is read when the result is enumerated, not when
            // GetChildren returns.
            return base.GetChildren().Concat(AddDocument);
        }

        /// <summary>
        /// The blank the carnet is filled on.
        /// </summary>
        public TirDocumentType TirType { get; set; }
    }
}
