namespace Fendezo.Klevas.Core.Reports.QueryReport
{
	/// <summary>
	/// Exports report templates to a folder.
	/// </summary>
	public interface ITemplatesExporter
	{
		void Export(string directory);
	}
}
