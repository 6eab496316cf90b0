using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Core.Archive
{
	/// <summary>
	/// Interfeisas operacijos formoms, kurios tvarkys g.p. archyvą
	/// </summary>
	public interface IArchiveForm
	{
		/// <summary>
		/// Kokio tipo formą valdys 
		/// </summary>
		ArchiveKind Kind { get; }
		/// <summary>
		/// Module whose documents the archive form handles.
		/// </summary>
		ModuleEngine Module { get; }
	}
}
