/*
 * Exposes a Folder string that reads and writes one setting on the shared customs module, so every
 * instance sees the same value.
 */
namespace Fendezo.Muitine.Customs.PPMExport
{
	using Fendezo.Muitine.Core.Application;
	using Fendezo.Muitine.Core.Orm;

	public class FolderDataSource : OrmEntityRow
	{
		public string Folder
		{
			get { return MuitineApplication.Environment.CustomsModule._exp_dds1; }
			set { MuitineApplication.Environment.CustomsModule._exp_dds1.Value = value; }
		}
	}
}
