/*
 * Configures the archive list for TIR documents. The parameterised constructor passes the base
 * class a form getter, a new TirQuery and a factory that creates a TirPPMExporter. Selected ids
 * are turned into TIR print arguments. The module is the environment's customs module, or null
 * when no environment is set.
 */
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Customs.Tir
{
	public class TirArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<tir_arc1>
	{
		public TirArchiveListUiModelDescriptor()
		{
		}

		public TirArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, Fendezo.Klevas.Core.Controls.UiModelForm> formGetter) : base(formGetter, new TirQuery(), () => new PpmFormat.TirPPMExporter())
		{
		}

		public override Fendezo.Muitine.Core.ModuleEngine Module => MuitineApplication.Environment?.CustomsModule;

		public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => Print.TirDocumentPrintArgs.FromList(idList.ToList());

		protected override MuitineDocumentType DocumentType => MuitineDocumentType.Tir;

		protected override void InitializeComponent()
		{
		}
	}
}
