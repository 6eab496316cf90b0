/*
 * Defines the archive list screen for H7 documents, the counterpart of the H6 screen. It overrides
 * only the localized caption and the document type, leaving querying, reporting and XML export to
 * HxArchiveListUiModelDescriptor.
 */
using System;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Resources;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Emv;
using Fendezo.Muitine.IMdas.Hx;
using System.Data;
using System.Linq;
using Fendezo.Framework.Resources;
using Lang = Fendezo.Klevas.Lang;using Prgs = System.Linq.Enumerable;
using MuitineApplication = Fendezo.Muitine.Core.Application.MuitineApplication;
using UiSystem = Fendezo.Klevas.Core.Application.UiSystem;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Customs;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Emv;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.BD;
using System.Data;

namespace Fendezo.Muitine.IMdas
{
    public class H7ArchiveListUiModelDescriptor : HxArchiveListUiModelDescriptor
    {
        public H7ArchiveListUiModelDescriptor() : base() { }
        /// <summary>
        /// Only this constructor passes a form getter through, and with it the base also receives
        /// the Hx archive query and the exporter factory, which the parameterless constructor
        /// omits.
        /// </summary>
        public H7ArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter) { }
        public override string FormCaption => Lang.GetString("H7Archyvas");

        protected override MuitineDocumentType DocumentType => MuitineDocumentType.ARCHYVAS7;

    }

}
