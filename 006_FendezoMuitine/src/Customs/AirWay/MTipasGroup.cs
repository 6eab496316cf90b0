/*
 * Wraps one string document item, MTipas, in a group; the parameterless constructor passes null as
 * the parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class MTipasGroup : DocumentGroup
    {
        public MTipasGroup() : this(null)
        {
        }

        public MTipasGroup(IDocument parent) : base(parent)
        {
            MTipas = new DocumentItem<string>(this, nameof(MTipas));
        }

        public DocumentItem<string> MTipas { get; }
    }
}
