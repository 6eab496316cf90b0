namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Where the rows of a list are exported to.
	/// </summary>
	public enum GridExportType
	{
		Print,
		Printer = Print,
		WebKitPrint,
		Excel,
		ExcelFile,
		Pdf,
		PDF = Pdf,
		PRN
	}
}
