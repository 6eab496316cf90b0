/*
 * Makes the check box kinds (plain, view-only and push-button style); each read builds a new
 * control.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsCheckBoxesFactory : UiCheckBoxesFactory
	{
		public override IUiBindableControl CheckBox { get { return new WinFormsCheckBox(new CheckBox { AutoSize = true }); } }

		/// <summary>
		/// AutoCheck and edit mode are both off, so clicks never change the shown value.
		/// </summary>
		public override IUiBindableControl ViewCheckBox { get { return new WinFormsCheckBox(new CheckBox { AutoSize = true, AutoCheck = false }) { IsEditMode = false }; } }

		public override IUiBindableControl ButtonCheckBox { get { return new WinFormsCheckBox(new CheckBox { AutoSize = true, Appearance = Appearance.Button }); } }
	}
}
