/*
 * Generic form for temporary BD list items that adds nothing of its own: its constructor hands the
 * data source, information type, optional list descriptor getter, controls factory and location
 * straight to BdDocumentListUiModelForm.
 */
namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
	using System.Drawing;

	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Muitine.Core.Controls;
	using Fendezo.Muitine.Core.Document;
	using Fendezo.Muitine.Customs.BD.HeaderLists;

	public class BdTemporaryListUiModelForm<T> : BdDocumentListUiModelForm<T>

		where T : BDTemporaryListItem
	{

		public BdTemporaryListUiModelForm(DocumentGroup dataSource, string informationType, System.Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter = null, IMuitineControlsFactory controlsFactory = null, Rectangle locationRectangle = default(Rectangle))
			: base(dataSource, informationType, listDescriptorGetter, controlsFactory, locationRectangle)
		{
		}
	}
}
