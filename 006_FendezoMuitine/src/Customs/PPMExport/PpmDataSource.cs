/*
 * Backs a PPM export check form with an exporter taken from a factory, switched to Check mode and
 * set not to throw. Contact and server fields write straight through to that exporter. Validation
 * runs it, and HasError, Message and ExportFilesExists read its results. The factory is kept so
 * GetNewPPMExporter can build further exporters for given documents.
 */
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.PPMExport
{
	public class PpmDataSource : OrmEntityRow
	{
		private PPMExporter exporter;

		public PPMExporter Exporter
		{
			get { return exporter; }
		}

		private readonly MuitineEnvironment environment;

		public PpmDataSource() : this(() => new PPMExporter()) { }

		private System.Func<PPMExporter> ppmExporterGetter = null;

		public PpmDataSource(System.Func<PPMExporter> ppmExporterGetter)
		{
			environment = MuitineApplication.Environment;
			this.ppmExporterGetter = ppmExporterGetter;
			this.EnvironmentCore = environment;
			// The factory is called once here, and each forwarding property below reads this one
			// instance.
			exporter = ppmExporterGetter();
			exporter.Mode = PPMExporterMode.Check;
			exporter.ThrowsException = false;
		}

		public bool HasError
		{
			get { return exporter.IsError; }
		}

		public string Message
		{
			get { return exporter.CheckResultsMessage; }
			// Assigned values are dropped; the text always comes from the exporter.
			set { }
		}

		public bool ExportFilesExists
		{
			get { return exporter.ExportFilesExists; }
		}

		public string ContactPerson
		{
			get { return exporter.ContactPerson; }
			set { exporter.ContactPerson = value; }
		}

		public string EmailAddress
		{
			get { return exporter.EmailAddress; }
			set { exporter.EmailAddress = value; }
		}

		public string PhoneNo
		{
			get { return exporter.PhoneNo; }
			set { exporter.PhoneNo = value; }
		}

		public string Server
		{
			get { return exporter.Server; }
			set { exporter.Server = value; }
		}

		public string Remarks
		{
			get { return exporter.Remarks; }
			set { exporter.Remarks = value; }
		}

		public int Port
		{
			get { return exporter.Port; }
			set { exporter.Port = value; }
		}

		public override void DefaultValidate()
		{
			base.DefaultValidate();
			// Base checks run before the exporter's own check, whose outcome HasError and Message
			// then report.
			exporter.Run();
		}

		protected override void SetDefaultDocumentValues()
		{
			base.SetDefaultDocumentValues();
			Validate();
		}

		/// <summary>
		/// Nothing is written when this row is saved.
		/// </summary>
		public override void Save()
		{
		}

		public PPMExporter GetNewPPMExporter(List<MuitineDocumentHead> headDocument, PPMExporterMode mode, List<string> identities = null)
		{
			// Asks the factory again rather than reusing the check exporter held in the field; the
			// caller's mode, not Check, is set on what it returns.
			PPMExporter exporter = ppmExporterGetter();
			exporter.HeadDocument = headDocument;
			exporter.Mode = mode;
			exporter.Identities = identities;
			return exporter;
		}
	}
}
