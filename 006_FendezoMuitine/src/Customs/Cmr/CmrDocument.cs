using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrDocument : MuitineDocumentHead
    {
        public CmrDocument()
        {
            SetDocumentKind(MuitineDocumentType.Cmr);
            Header = new CmrHeader(this);
            Goods = new DocumentCollection<CmrGood>(this, nameof(Goods));
            AllGoods = new DocumentCollection<CmrGood>(this, nameof(AllGoods));
            goodsForForm = new CmrGoodsForForm(this, nameof(GoodsForForm));
            for (int index = 0; index < AddDocumentCount; index++)
                AddDocument.Add(new CmrAddDocument(this));
            Parts.Add(Header);
            Parts.AddRange(AddDocument);
        }

        /// <summary>
        /// Slots for the documents attached to the note (box 5).
        /// </summary>
        public const int AddDocumentCount = 8;

        private readonly CmrGoodsForForm goodsForForm;

        public event Action<object, DataSourceEventArgs> CmrTypeFormRequest;

        public event Action<object, DataSourceEventArgs, bool> SendRecListFormRequest;

        public event Action<object, BdGoodsPickerEventArgs> PresentGoodsListFormRequest;

        public event Action<object, DataSourceEventArgs> PresentCmrGoodsListFormRequest;

        public CmrHeader Header { get; }

        /// <summary>
        /// The goods of the note.
        /// </summary>
        public DocumentCollection<CmrGood> Goods { get; }

        /// <summary>
        /// Every goods row the goods can be chosen from.
        /// </summary>
        public DocumentCollection<CmrGood> AllGoods { get; }

        /// <summary>
        /// The goods as the form of the chosen blank shows them: at most as many rows as the blank has.
        /// </summary>
        public CmrGoodsForForm GoodsForForm
        {
            get
            {
                goodsForForm.Fill(Goods.Take(Header.CmrType.GetBlankInfo().GoodsCount));
                return goodsForForm;
            }
        }

        public List<CmrAddDocument> AddDocument { get; } = new List<CmrAddDocument>();

        /// <summary>
        /// The item the form puts the focus on once, when it is shown next.
        /// </summary>
        [NotMapped]
        public IDocumentItem FocusOnceDocumentItem { get; set; }

        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            throw new NotImplementedException();
        }

        public override Task ToArchiveAsync()
        {
            throw new NotImplementedException();
        }
    }
}
