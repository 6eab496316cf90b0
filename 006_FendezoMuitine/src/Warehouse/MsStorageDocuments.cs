/*
 * Holds one document row of a stored consignment, tied to its head by HeadId. The Text properties
 * are not mapped to columns and give display strings. IssueDateText is empty when the date is
 * DateTime.MinValue, and otherwise shows the short date in the current culture.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A document a stored consignment came with.
    /// </summary>
    public class MsStorageDocuments : WarehouseTable
    {
        public MsStorageDocuments()
        {
        }

        public int Id { get; set; }

        public int HeadId { get; set; }

        public string Category { get; set; }

        public string Type { get; set; }

        public string Reference { get; set; }

        public DateTime IssueDate { get; set; }

        [NotMapped]
        public string CategoryText => Category;

        [NotMapped]
        public string TypeText => Type;

        [NotMapped]
        public string ReferenceText => Reference;

        [NotMapped]
        public string IssueDateText => IssueDate == DateTime.MinValue ? "" : IssueDate.ToShortDateString();
    }
}
