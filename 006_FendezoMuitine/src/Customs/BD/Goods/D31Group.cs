/*
 * Combines the D311, D312 and D313 sub-groups, a flag and a container list into one goods group.
 * Each sub-group and the list get this group as their parent. The CarRecord and GunRecord
 * properties are assigned only from outside.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D31Group : BdGoodGroup
    {
        public D31Group()
        {
            // Passing this as parent lets the child groups and containers reach this group through
            // their parent chain.
            D311 = new D311Group(this);
            D312 = new D312Group(this);
            D313 = new D313Group(this);
            D311SAR = new DocumentItem<bool>(this, nameof(D311SAR));
            ContainersList = new BdGoodList<Container>(this, nameof(ContainersList));
        }

        public D31Group(IDocument parent) : base(parent)
        {
            D311 = new D311Group(this);
            D312 = new D312Group(this);
            D313 = new D313Group(this);
            D311SAR = new DocumentItem<bool>(this, nameof(D311SAR));
            ContainersList = new BdGoodList<Container>(this, nameof(ContainersList));
        }

        public D311Group D311 { get; }

        public D312Group D312 { get; }

        public D313Group D313 { get; }

        public DocumentItem<bool> D311SAR { get; }

        /// <summary>
        /// Never set by the constructors, so it stays null until assigned.
        /// </summary>
        public Car CarRecord { get; set; }

        public Gun GunRecord { get; set; }

        public BdGoodList<Container> ContainersList { get; }
    }
}
