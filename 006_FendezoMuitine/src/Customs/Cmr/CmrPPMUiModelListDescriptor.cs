/*
 * Provides the PPM export list for CMR documents: it runs CmrPPMQuery through a QueryEngine and
 * opens the selected row as a Cmr document through PpmController.
 */
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.PPMExport;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application;
using Fendezo.Framework.Core;
using System;
using System.Data;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrPPMUiModelListDescriptor : PPMUiModelListDescriptor
    {
        public CmrPPMUiModelListDescriptor() : base(new QueryEngine(MuitineApplication.Environment, new CmrPPMQuery(), false, true))
        {
        }

        public override void OpenSelectedDocument()
        {
            // With no selected row, a FendezoException carrying a localized message is thrown.
            if (GridContents.SelectedRow == null)
                throw new FendezoException(Lang.GetString("NeraAktyvausIraso"));

            var selectedRow = GridContents.SelectedRow.Data as DataRow;
            // The lowercase column name matches DataRowKey, because nameof(cmr_01.spec_kodas)
            // yields "spec_kodas".
            var spec_kodas = selectedRow["spec_kodas"].ToString();
            PpmController.OpenDocument(spec_kodas, this.DocumentType);
        }
        public override string DataRowKey => nameof(cmr_01.spec_kodas);

        public override MuitineDocumentType DocumentType => MuitineDocumentType.Cmr;

        public override Type HeadObjectType => typeof(CmrDocument);
    }
}
