using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.iMDASclassification
{
    public class iMDASD44Item : ClassificationOrmEntityRow
    {
        /// <summary>
        /// The document's code in the IMDAS list.
        /// </summary>
        public string CODE { get; set; }
    }
}
