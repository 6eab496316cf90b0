/*
 * Holds the constructors and the refresh logic. UpdateScreenElements recomputes visibility from
 * the current header, and UpdateBindings refreshes the bindings of the pickers and L0 boxes.
 * Reading these properties creates any Lazy controls that do not exist yet.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Bd
{
	public partial class Bnd12UiModelController : BdDocumentPartUiModelController<Muitine.Customs.BD.BDDocument>
	{
		public Bnd12UiModelController()
		{
		}

		public Bnd12UiModelController(BdDocumentUiModelController parent, Factory factory, Klevas.Core.Orm.IOrmDataRow dataSource) : base(parent, factory, dataSource)
		{
		}

		public override void UpdateScreenElements()
		{
			base.UpdateScreenElements();

			var header = dataSource.Bd.Header;

			// Both controls show only for D001 "TR" with a trimmed D013 of "TIR" and the customs
			// module's _l01_kontr flag set; for example, a D013 of "TIR " qualifies.
			if (header.D001.Value == "TR" && header.D01.D013.Value.Trim() == "TIR" && (bool)MuitineApplication.Environment.CustomsModule._l01_kontr)
			{
				DTIRDate.Visible = true;
				TIRDateCaption.Visible = true;
			}
			else
			{
				DTIRDate.Visible = false;
				TIRDateCaption.Visible = false;
			}

			// The DTAR button needs an active DTAR module and a DtarMap on the header.
			DtarEditButton.Visible = MuitineApplication.Environment.DtarModule.IsActive && header.DtarMap is not null;
		}

		public void UpdateBindings()
		{
			D011Picker.UpdateBinding();
			D012Picker.UpdateBinding();
			D013Picker.UpdateBinding();
			L0ANTextBox.UpdateBinding();
			L0ADTextBox.UpdateBinding();
			L0AMPicker.UpdateBinding();
		}

		private IUiControl CreateButton(string caption, System.Action action, int width, int height = 0) => base.GetButton(caption, action, width, height);
	}
}
