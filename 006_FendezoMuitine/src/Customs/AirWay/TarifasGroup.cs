/*
 * Wraps the single string document item Tarifas in a group whose parent is optional and defaults
 * to null.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class TarifasGroup : DocumentGroup
    {
        public TarifasGroup() : this(null)
        {
        }

        public TarifasGroup(IDocument parent) : base(parent)
        {
            Tarifas = new DocumentItem<string>(this, nameof(Tarifas));
        }

        public DocumentItem<string> Tarifas { get; }
    }
}
