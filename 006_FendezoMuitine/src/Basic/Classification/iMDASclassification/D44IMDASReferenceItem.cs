using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Basic.Classification.iMDASclassification
{
    /// <summary>
    /// A document code (box 44) of the IMDAS documents list; assigning the code looks the listed
    /// document up (LastReferenceObject).
    /// </summary>
    public class D44IMDASReferenceItem : DocumentReferenceItem<string>
    {
        public D44IMDASReferenceItem(IDocument parent)
            : base(typeof(iMDASD44Item), nameof(iMDASD44Item.CODE), parent, "D44IMDAS")
        {
        }

        /// <summary>
        /// The list row type of the destination: the IMDAS documents list for the documents
        /// destination, none for the others.
        /// </summary>
        public static Type GetListType(BDDocument bd, IMDASD44Destination destination)
        {
            return destination == IMDASD44Destination.ZinybiniuInterneDuomenuSistema_Dokumentai ? typeof(iMDASD44Item) : null;
        }

        protected override void OnValueChanged()
        {
            Validate();
            base.OnValueChanged();
        }
    }
}
