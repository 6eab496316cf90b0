/*
 * Holds five text items, Acc_Inf1 to Acc_Inf5, all created in the constructor with this group as
 * parent; AirHeader keeps one instance as AccInf.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AccInfGroup : DocumentGroup
    {
        /// <summary>
        /// Chains to the main constructor with a null parent, so the five items are still created.
        /// </summary>
        public AccInfGroup() : this(null)
        {
        }

        public AccInfGroup(IDocument parent) : base(parent)
        {
            Acc_Inf1 = new DocumentItem<string>(this, nameof(Acc_Inf1));
            Acc_Inf2 = new DocumentItem<string>(this, nameof(Acc_Inf2));
            Acc_Inf3 = new DocumentItem<string>(this, nameof(Acc_Inf3));
            Acc_Inf4 = new DocumentItem<string>(this, nameof(Acc_Inf4));
            Acc_Inf5 = new DocumentItem<string>(this, nameof(Acc_Inf5));
        }

        public DocumentItem<string> Acc_Inf1 { get; }

        public DocumentItem<string> Acc_Inf2 { get; }

        public DocumentItem<string> Acc_Inf3 { get; }

        public DocumentItem<string> Acc_Inf4 { get; }

        public DocumentItem<string> Acc_Inf5 { get; }
    }
}
