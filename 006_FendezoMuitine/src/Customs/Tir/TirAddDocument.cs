/*
 * Holds one attached-document slot with a single string item, T08D; TirHeader creates a fixed
 * number of these.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirAddDocument : DocumentGroup
    {
        public TirAddDocument() : this(null)
        {
        }

        public TirAddDocument(IDocument parent) : base(parent)
        {
            T08D = new DocumentItem<string>(this, nameof(T08D));
        }

        public DocumentItem<string> T08D { get; }
    }
}
