/*
 * A BdCompany with five text items, one DateTime item D50D, and a D50R name for the inherited
 * CompanyCode. The parameterless and parent-only constructors chain to the four-argument one with
 * a null name and title and isReadOnly false, so the items are built in one place.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D50Group : BdCompany
    {
        public D50Group() : this(null)
        {
        }

        public D50Group(IDocument parent) : this(parent, null, null, false)
        {
        }

        public D50Group(IDocument parent, string name, string listTitle, bool isReadOnly) : base(parent, name, listTitle, isReadOnly)
        {
            D50AT = new DocumentItem<string>(this, nameof(D50AT));
            D50AT1 = new DocumentItem<string>(this, nameof(D50AT1));
            D50AT2 = new DocumentItem<string>(this, nameof(D50AT2));
            D50TIR = new DocumentItem<string>(this, nameof(D50TIR));
            D50V = new DocumentItem<string>(this, nameof(D50V));
            D50D = new DocumentItem<DateTime>(this, nameof(D50D));
        }

        public DocumentItem<string> D50AT { get; }

        public DocumentItem<string> D50AT1 { get; }

        public DocumentItem<string> D50AT2 { get; }

        public DocumentItem<string> D50TIR { get; }

        public DocumentItem<string> D50V { get; }

        public DocumentItem<DateTime> D50D { get; }

        /// <summary>
        /// Unlike D02, D08 and D14Group, only the company code gets a box name here; Country,
        /// Title1 and Address1 stay under their base names.
        /// </summary>
        public DocumentItem<string> D50R => CompanyCode;

        /// <summary>
        /// Called when a value the other items of the box depend on has changed.
        /// </summary>
        public void UpdateDependantItems()
        {
        }
    }
}
