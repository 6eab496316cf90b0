/*
 * Places the five D44 lines of BIS part 13 and a column of buttons at x 419 beside them. The extra
 * list, edit and attachment buttons depend on the header, the application environment and D321.
 */
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Resources;
using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Bis
{
	public class Bis13UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
	{
		public Bis13UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			BackgroundImage = BitmapResources.Prk13;

			Add(controller.D441, new Rectangle(35, 1, 370, 18));
			Add(controller.D442, new Rectangle(35, 18, 370, 18));
			Add(controller.D443, new Rectangle(35, 35, 370, 18));
			Add(controller.D444, new Rectangle(35, 51, 370, 18));
			Add(controller.D445, new Rectangle(35, 67, 370, 18));

			Add(controller.AdditionalInfoButton, new Rectangle(419, 2, 56, 19));
			Add(controller.DocumentsListButton, new Rectangle(419, 20, 56, 19));
			// The MDAS list is added for every document whose D001 is not "TR". For "TR" documents
			// it is added only when the header's IsNtks is true.
			if ((controller?.DataSource?.Bd?.Header?.IsNtks == true && controller.DataSource.Bd.Header.D001.Value == "TR") || controller.DataSource.Bd.Header.D001.Value != "TR")
            {
				Add(controller.MDASInfoList, new Rectangle(419, 47, 56, 19));
				controller.MDASInfoList.TabStop = false;

				// The edit button needs both the active DTAR module and an administrator user.
				if (Fendezo.Muitine.Core.Application.MuitineApplication.Environment.DtarModule.IsActive && Fendezo.Muitine.Core.Application.MuitineApplication.Environment.UserManager.IsAdministrator == true)
				{
					Add(controller.DtarEditButton, new Rectangle(419, 55, 56, 19));
					controller.DtarEditButton.TabStop = false;
				}
					
			}
			// The attachments button is added only when D321 equals 1; a null D321 makes the
			// comparison false.
			if (controller?.DataSource?.D321?.Value == 1)
				Add(controller.AttachmentsListButton, new Rectangle(419, 65, 56, 19));
		}
	}
}
