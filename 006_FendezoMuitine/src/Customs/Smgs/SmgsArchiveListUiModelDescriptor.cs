/*
 * Configures the archive list for this document type. It hands the base class a form getter, a
 * query over the archive table and a factory for the exporter. It also supplies the customs
 * module, the document type and the print arguments built from the selected record ids.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Smgs.Print;
using Fendezo.Muitine.Customs.Tir;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace Fendezo.Muitine.Customs.Smgs
{
	using Basic.Classification;
	using Smgs.PpmFormat;

    public class SmgsArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<smgsarc1>
	{
		public SmgsArchiveListUiModelDescriptor()
		{ }
		/// <summary>
		/// The exporter is passed as a lambda, so a new SmgsPPMExporter is created each time the
		/// base invokes it rather than once here.
		/// </summary>
		public SmgsArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter, new SmgsQuery(), () => new SmgsPPMExporter())
		{ }
		
		/// <summary>
		/// This returns null when the application environment has not been set, instead of
		/// throwing.
		/// </summary>
		public override ModuleEngine Module => MuitineApplication.Environment?.CustomsModule;

		/// <summary>
		/// The id sequence is turned into a list first, so it is enumerated only once before
		/// FromList receives it.
		/// </summary>
		public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => SmgsDocumentPrintArgs.FromList(idList.ToList());

		protected override MuitineDocumentType DocumentType => MuitineDocumentType.Smgs;


		protected override void InitializeComponent()
		{
			
		}
	}
}
