using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// The stored files of the declarations' attachments (box 44 "Files"), by the attachment's
    /// StorageId.
    /// </summary>
    public class arch_priedai : OrmEntityRow
    {
        [Key]
        public string id { get; set; }

        public byte[] turinys { get; set; }
    }
}
