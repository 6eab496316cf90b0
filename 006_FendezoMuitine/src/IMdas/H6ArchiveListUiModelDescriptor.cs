/*
 * Defines the archive list screen for H6 documents. It supplies only a localized caption and the
 * document type, and the shared HxArchiveListUiModelDescriptor base does all querying, reporting
 * and export.
 */
using System;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.IMdas.Hx;
using Lang = Fendezo.Klevas.Lang;

using Prgs = System.Linq.Enumerable;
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
using System.Text;
using System.Linq;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Framework.Resources;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Muitine.IMdas
{
    public class H6ArchiveListUiModelDescriptor : HxArchiveListUiModelDescriptor
    {
        public H6ArchiveListUiModelDescriptor() : base() { }
        public H6ArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter) { }
        public override string FormCaption => Lang.GetString("H6Archyvas");

        /// <summary>
        /// The base class hands this value to the EMV communicator task when it saves the selected
        /// rows to XML.
        /// </summary>
        protected override MuitineDocumentType DocumentType => MuitineDocumentType.ARCHYVAS6;
    }

}
