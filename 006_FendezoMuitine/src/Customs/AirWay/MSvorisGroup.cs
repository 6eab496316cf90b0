/*
 * Wraps one string document item, MSvoris, in a group that can be built with or without a parent
 * document.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class MSvorisGroup : DocumentGroup
    {
        public MSvorisGroup() : this(null)
        {
        }

        public MSvorisGroup(IDocument parent) : base(parent)
        {
            MSvoris = new DocumentItem<string>(this, nameof(MSvoris));
        }

        public DocumentItem<string> MSvoris { get; }
    }
}
