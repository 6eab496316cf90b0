using System;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A document item whose value is a key of a reference (classification) table.
    /// </summary>
    public interface IDocumentWithReference : IDocument
    {
        Type ReferenceListType { get; }

        string ReferenceListProperty { get; }

        object Value { get; set; }

        bool SkipShowList { get; set; }

        bool IgnoreListShow { get; set; }

        string DefaultFilter { get; }

        string DefaultOrder { get; }


        /// <summary>
        /// The reference row found by the last validation, or null.
        /// </summary>
        object LastReferenceObject { get; }

        void PrepareFiltersAndOrders();

        /// <summary>
        /// The picked reference row may be taken as the value.
        /// </summary>
        bool IsRecordValid(object record);

        object GetRecordByKey(object keyValue);
    }
}
