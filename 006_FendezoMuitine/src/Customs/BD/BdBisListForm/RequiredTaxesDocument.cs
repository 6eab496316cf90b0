/*
 * Describes one required-taxes row of the goods list: IncludedD44 and PossibleDocuments are plain
 * fields, the list starting empty rather than null, and the three text properties read and write
 * the inherited IPAVAD, INUMER and IDATA items.
 */
using System.Collections.Generic;
using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class RequiredTaxesDocument : BDGoodListItem
    {
        /// <summary>
        /// Unlike the other constructor, this one passes no parent to the base.
        /// </summary>
        public RequiredTaxesDocument()
        {
        }

        public RequiredTaxesDocument(IDocument parent) : base(parent)
        {
        }

        public bool IncludedD44 { get; set; }

        public List<ProducedDocument> PossibleDocuments { get; set; } = new List<ProducedDocument>();

        public string IPAVADText
        {
            get { return IPAVAD.Value; }
            set { IPAVAD.Value = value; }
        }

        public string ReferencePlain
        {
            get { return INUMER.Value; }
            set { INUMER.Value = value; }
        }

        public DateTime IssueDatePlain
        {
            get { return IDATA.Value; }
            set { IDATA.Value = value; }
        }
    }
}
