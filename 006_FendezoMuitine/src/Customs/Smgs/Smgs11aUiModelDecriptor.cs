/*
 * Builds one page of a document form by placing the controller's text boxes at fixed pixel
 * rectangles over a bitmap background. After all controls are added, the four number boxes are
 * taken out of the control list and only the remaining controls are passed to the controller's
 * SetTabStops.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class Smgs11aUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<SmgsDocumentUiModelController>
	{
		public Smgs11aUiModelDecriptor(SmgsDocumentUiModelController controller) : base(controller)
		{ }

		protected override void InitializeComponents()
		{
			// The base setup runs before any control is placed, so the controls added here come
			// after whatever the base adds.
			base.InitializeComponents();
			// The rectangles below are x, y, width, height in pixels and must line up with the
			// fields printed on this bitmap.
			BackgroundImage = BitmapResources.smgs11a;
			Add(controller.S01NrTextBox, new Rectangle(264, 29, 143, 21));
			// Each text row is 16 pixels high and the next row starts 16 pixels lower, for example
			// 53, 69, 85 and 101 for the four address lines.
			Add(controller.S01PControls.Title1TextBox, new Rectangle(46, 53, 361, 16));
			Add(controller.S01PControls.Title2TextBox, new Rectangle(46, 69, 361, 16));
			Add(controller.S01PControls.Address1PlainTextBox, new Rectangle(46, 85, 361, 16));
			Add(controller.S01PControls.Address2PlainTextBox, new Rectangle(46, 101, 361, 16));
			Add(controller.S05NrTextBox, new Rectangle(264, 121, 143, 21));
			Add(controller.S05PControls.Title1TextBox, new Rectangle(46, 145, 361, 16));
			Add(controller.S05PControls.Title2TextBox, new Rectangle(46, 161, 361, 16));
			Add(controller.S05PControls.Address1PlainTextBox, new Rectangle(46, 177, 361, 16));
			Add(controller.S05PControls.Address2PlainTextBox, new Rectangle(46, 193, 361, 16));
			Add(controller.S06Z0TextBox, new Rectangle(2, 228, 405, 16));
			Add(controller.S06Z1TextBox, new Rectangle(2, 244, 405, 16));
			Add(controller.S06Z2TextBox, new Rectangle(2, 260, 405, 16));
			Add(controller.S06Z3TextBox, new Rectangle(2, 276, 405, 16));
			Add(controller.S07S0TextBox, new Rectangle(2, 311, 405, 16));
			Add(controller.S07S1TextBox, new Rectangle(2, 327, 405, 16));
			Add(controller.S07S2TextBox, new Rectangle(2, 343, 405, 16));
			Add(controller.S07S3TextBox, new Rectangle(2, 359, 405, 16));
			// The two parts of this number sit side by side: 259 + 39 = 298, so the second box
			// starts two pixels after the first ends, at 300.
			Add(controller.S08Nr1TextBox, new Rectangle(259, 379, 39, 21));
			Add(controller.S08Nr2TextBox, new Rectangle(300, 379, 107, 21));
			Add(controller.S08G1TextBox, new Rectangle(2, 403, 405, 16));
			Add(controller.S08G2TextBox, new Rectangle(2, 419, 405, 16));
			Add(controller.S08G3TextBox, new Rectangle(2, 435, 405, 16));

			// ToList makes a separate copy, so the removal below does not change ControlsList
			// itself. Cast throws if any entry is not an IUiControl.
			var withoutFilm = ControlsList.Cast<IUiControl>().ToList();
			// Any control equal to one of these four number boxes is dropped from the copy.
			withoutFilm.RemoveAll(item => new[] { controller.S01NrTextBox, controller.S05NrTextBox, controller.S08Nr1TextBox, controller.S08Nr2TextBox }.Contains(item));
			controller.SetTabStops(withoutFilm);
		}
	}
}
