using System;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.Dokumentai
{
    /// <summary>
    /// A document of a company of the register: its kind (a dokpavad code), number, date and
    /// remarks; kodas is the company's code, Id the row's own number.
    /// </summary>
    public class orgadok : ClassificationOrmEntityRow
    {
        public orgadok()
        {
            PavReference = new DocumentReferenceItem<string>(typeof(dokpavad), "kodas", null, nameof(cpavad), this);
        }

        public int Id { get; set; }

        public string kodas { get; set; }

        public string cpavad { get => PavReference.Value; set => PavReference.Value = value; }

        public string cnumer { get; set; }

        public DateTime? ddata { get; set; }

        public string cpastab { get; set; }

        /// <summary>
        /// The document kind (cpavad, kept here) as a reference into the document names.
        /// </summary>
        [NotMapped]
        public DocumentReferenceItem<string> PavReference { get; }
    }
}
