using System;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// What the removal by date takes: the rows of ArchiveRecordType (an archive row class that
    /// names its date column) dated before DateTo. Nothing of it is kept in the database.
    /// </summary>
    public class RecordsCleanerProperties : OrmEntityRow
    {
        [NotMapped]
        public Type ArchiveRecordType { get; set; }

        [NotMapped]
        public MuitineDocumentType DocumentType { get; set; }

        public DateTime? DateTo { get; set; }

        protected override void SetNewDocumentValues()
        {
            base.SetNewDocumentValues();
            DateTo = DateTime.Today;
        }

        /// <summary>
        /// Nothing is saved: the form runs the removal instead.
        /// </summary>
        public override void Save(bool fromCache)
        {
        }
    }
}
