/*
 * List descriptor for the D21 identity list that reuses its D18 base: it can pull entries from the
 * header's D18 list and writes its results to the D21 list.
 */
using System.Collections.Generic;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Bd.Bnd13
{
    public class D21UiModelListDescriptor : D18UiModelListDescriptor
    {
        public D21UiModelListDescriptor(DocumentGroup document, IOrmActionCollection list, string columnCaption = "")
            : base(document, list, columnCaption)
        {
        }

        public override string FromTxtBtnCaption => Lang.GetString("FromL18List");

        /// <summary>
        /// Appends every D18 entry to this descriptor's data source in order; the document must be
        /// a BDDocument.
        /// </summary>
        public override void ActionFrom18or21()
        {
            (Document.Document as BDDocument).Header.D18.D18List.ForEach(it =>  DataSource.Add(it));
        }

        protected override void AddResultToList(BDDocument bd, DocumentCollection<IdentityCrossingBorderListItem> result)
        {
            bd.Header.D21.D21List.AddRange(result);
        }
    }
}
