/*
 * A goods list item with three pickers: D44TRPicker looks up kodas in tranzdok, D44IMPicker looks
 * up kodas in dokpavad, and D44IMDASPicker is a D44IMDASReferenceItem. IPAVADText, ReferencePlain
 * and IssueDatePlain read and write the values of D44IMPicker and the inherited INUMER and IDATA
 * items, so setting them changes those items.
 */
using System;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.iMDASclassification;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class ProducedDocument : BDGoodListItem
    {
        public ProducedDocument()
        {
            D44TRPicker = new DocumentReferenceItem<string>(typeof(Basic.Classification.Dokumentai.tranzdok), "kodas", this, nameof(D44TRPicker));
            D44IMPicker = new DocumentReferenceItem<string>(typeof(Basic.Classification.Dokumentai.dokpavad), "kodas", this, nameof(D44IMPicker));
            D44IMDASPicker = new D44IMDASReferenceItem(this);
        }

        /// <summary>
        /// Builds the same three pickers as the parameterless constructor; the two do not chain, so
        /// a change has to be made in both.
        /// </summary>
        public ProducedDocument(IDocument parent) : base(parent)
        {
            D44TRPicker = new DocumentReferenceItem<string>(typeof(Basic.Classification.Dokumentai.tranzdok), "kodas", this, nameof(D44TRPicker));
            D44IMPicker = new DocumentReferenceItem<string>(typeof(Basic.Classification.Dokumentai.dokpavad), "kodas", this, nameof(D44IMPicker));
            D44IMDASPicker = new D44IMDASReferenceItem(this);
        }

        public DocumentReferenceItem<string> D44TRPicker { get; }

        public DocumentReferenceItem<string> D44IMPicker { get; }

        public string Type { get; set; }

        public string TypeHint { get; set; }

        public IMDASD44Destination CustomIMDASD44Destination { get; set; }

        public D44IMDASReferenceItem D44IMDASPicker { get; }

        public string IPAVADText
        {
            get { return D44IMPicker.Value; }
            set { D44IMPicker.Value = value; }
        }

        public string ReferencePlain
        {
            get { return INUMER.Value; }
            set { INUMER.Value = value; }
        }

        /// <summary>
        /// Passes the date straight to and from IDATA, with no conversion.
        /// </summary>
        public DateTime IssueDatePlain
        {
            get { return IDATA.Value; }
            set { IDATA.Value = value; }
        }
    }
}
