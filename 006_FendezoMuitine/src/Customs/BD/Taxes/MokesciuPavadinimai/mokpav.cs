/*
 * ORM classification row whose primary key is the kodas string, with one more text column,
 * mokpavsen.
 */
using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Customs.BD.Taxes.MokesciuPavadinimai
{
    public class mokpav : ClassificationOrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public string mokpavsen { get; set; }
    }
}
