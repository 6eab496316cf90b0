using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Reports.QueryReport
{
	/// <summary>
	/// A report: the queries it reads records with, the document template (TemplateData) they
	/// fill and where the result goes. Reports are kept as XML files (Serialize).
	/// </summary>
	public class QueryReportEngineCore : OrmEntityRowCore
	{
		public QueryReportEngineCore()
		{
			QueryData = new List<QueryReportData>();
			ReportId = Guid.NewGuid().ToString("N");
			OutputType = GridExportType.ExcelFile;
		}

		public QueryReportEngineCore(ApplicationEnvironmentCore environment) : this()
		{
			EnvironmentCore = environment;
		}

		public string ReportId { get; set; }

		public string Name { get; set; }

		public List<QueryReportData> QueryData { get; set; }

		/// <summary>
		/// The document template, as base64 of the file.
		/// </summary>
		public virtual string TemplateData { get; set; }

		public GridExportType OutputType { get; set; }

		public string OutputFileName { get; set; }

		public string LastDirectoryName { get; set; }

		/// <summary>
		/// Sets what is read after the XML: the environment.
		/// </summary>
		public void InitializeDeserializedData()
		{
			if (EnvironmentCore == null)
				EnvironmentCore = FendezoApplication.EnvironmentCore;
			if (QueryData == null)
				QueryData = new List<QueryReportData>();
		}

		/// <summary>
		/// Checks that the report can be kept: it has a name and an environment.
		/// </summary>
		protected void ValidateDatabase()
		{
			if (EnvironmentCore == null)
				EnvironmentCore = FendezoApplication.EnvironmentCore;
			if (string.IsNullOrWhiteSpace(Name))
				throw new InvalidOperationException(Lang.GetString("ERR_PAVADINIMAS"));
		}

		public new virtual void Save()
		{
			ValidateDatabase();
		}

		public void Serialize(TextWriter writer)
		{
			new XmlSerializer(GetType()).Serialize(writer, this);
		}

		/// <summary>
		/// Takes the parameters of a run (the output file and its folder).
		/// </summary>
		protected virtual void UpdateParameters()
		{
		}
	}
}
