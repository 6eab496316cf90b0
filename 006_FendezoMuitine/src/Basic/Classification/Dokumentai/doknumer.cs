using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.Dokumentai
{
    /// <summary>
    /// A document number kept for a document kind (kodas, a dokpavad code).
    /// </summary>
    public class doknumer : ClassificationOrmEntityRow
    {
        public doknumer()
        {
            DokPavadReference = new DocumentReferenceItem<string>(typeof(dokpavad), "kodas", null, nameof(kodas), this);
        }

        [Key]
        public string kodas { get; set; }

        public string numeris { get; set; }

        /// <summary>
        /// The document kind (kodas) as a reference into the document names.
        /// </summary>
        [NotMapped]
        public DocumentReferenceItem<string> DokPavadReference { get; }
    }
}
