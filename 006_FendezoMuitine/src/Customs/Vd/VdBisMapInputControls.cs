/*
 * Supplies the header captions, two bound number boxes and a button for a VdBisMap view, each
 * built through the given controller. Every control sits behind a Lazy, so its factory runs on the
 * first read of its property and captions show the data-source values present at that moment, not
 * at construction. The bound boxes and the button's action cast the controller to
 * VdBisUiModelController and use its MainController. With a different controller type the cast
 * yields null and those members throw when they are used. The button opens a modal form over the
 * same Bd and then realigns MainController's selection, binding and document state.
 */
namespace Fendezo.Muitine.Customs.Vd
{
   using Fendezo.Klevas;
   using Fendezo.Klevas.Core.Controls;
   using Fendezo.Muitine.Customs.BD.Goods;
   using Fendezo.Muitine.Customs.BD.Goods.vdbis;
   using Fendezo.Muitine.Customs.Vd.Bis;
   using System;
   using System.Drawing;
   using Fendezo.Muitine.Core.Controls;

   public class VdBisMapInputControls<T> where T : BdGoodGroup, new()
   {
      private readonly MuitineUiModelController<T> controller;
      private readonly VdBisMap dataSource;

      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> lapoNrTextBox;
      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> prekesNrTextBox; // naudoja vietoj prekes numerio viraus
      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> bdprekesNrTextBox; // naudoja vietoj prekes numerio apaciuje
      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> skaiciusTextBox;
      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> d5TextBox;
      private Fendezo.Klevas.Core.Controls.Factory factory;

      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> vdbisnoTextBox;
      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> lblPuseTextBox;
      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> vdpreknoTextBox;
      private Lazy<Fendezo.Klevas.Core.Controls.IUiControl> bdpreknoTextBox;
      private Lazy<IUiControl> copyD14Button;

      public Fendezo.Klevas.Core.Controls.FactoryBase Factory => this.factory;

      public Fendezo.Klevas.Core.Controls.IUiControl LapoNrTextBox => this.lapoNrTextBox.Value;
      public Fendezo.Klevas.Core.Controls.IUiControl VdBisNoTextBox => this.vdbisnoTextBox.Value;
      public Fendezo.Klevas.Core.Controls.IUiControl LblPuseTextBox => this.lblPuseTextBox.Value;

      public Fendezo.Klevas.Core.Controls.IUiControl PrekesNrTextBox => this.prekesNrTextBox.Value;
      public Fendezo.Klevas.Core.Controls.IUiControl VdPrekNoTextBox => this.vdpreknoTextBox.Value;

      public Fendezo.Klevas.Core.Controls.IUiControl BdPrekesNrTextBox => this.bdprekesNrTextBox.Value;
      public Fendezo.Klevas.Core.Controls.IUiControl BdPrekNoTextBox => this.bdpreknoTextBox.Value;

      public Fendezo.Klevas.Core.Controls.IUiControl SkaiciusTextBox => this.skaiciusTextBox.Value;
      public Fendezo.Klevas.Core.Controls.IUiControl D5TextBox => this.d5TextBox.Value;
      public Fendezo.Klevas.Core.Controls.IUiControl CopyD14Button => this.copyD14Button.Value;

      public VdBisMapInputControls(VdBisMap dataSource, MuitineUiModelController<T> controller)
      {
         this.controller = controller;
         this.dataSource = dataSource;
         // The factory is copied once here, so the Factory property keeps returning this instance.
         this.factory = controller.Factory;

         this.lapoNrTextBox = new Lazy<IUiControl>(() => controller.GetDocumentCaption(Lang.GetString("VDLapas"), 8, 0));
         this.vdbisnoTextBox = new Lazy<IUiControl>(() => controller.GetDocumentCaption(this.dataSource.Bd.VDHeader.VdBisNo.Value.ToString()));
         this.lblPuseTextBox = new Lazy<IUiControl>(() => controller.GetDocumentCaption(this.dataSource.Bd.VDHeader.LblPuse));
         this.prekesNrTextBox = new Lazy<IUiControl>(() => controller.GetDocumentCaption(Lang.GetString("VDPreke"), 8, 0));
         // The caption is "/ " followed by V10A1, for example "/ 3" when V10A1 is 3.
         this.skaiciusTextBox = new Lazy<IUiControl>(() => controller.GetDocumentCaption("/ " + this.dataSource.Bd.VDHeader.V10A1.Value.ToString()));
         // Binds an integer box of 20 by 20 to MainController's CurrentItem property.
         this.vdpreknoTextBox = new Lazy<IUiControl>(() => controller.GetBindableControl((this.controller as VdBisUiModelController).MainController, "CurrentItem", () => controller.Factory.UserInterface.NumberBoxes.IntegerTextBox, new Size(20, 20), true));
         this.bdprekesNrTextBox = new Lazy<IUiControl>(() => controller.GetDocumentCaption(Lang.GetString("BDPreke"), 8, 0));
         // Same as the box above, but bound to CurrentGoodSeries.
         this.bdpreknoTextBox = new Lazy<IUiControl>(() => controller.GetBindableControl((this.controller as VdBisUiModelController).MainController, "CurrentGoodSeries", () => controller.Factory.UserInterface.NumberBoxes.IntegerTextBox, new Size(20, 20), true));
         this.d5TextBox = new Lazy<IUiControl>(() => controller.GetDocumentCaption("/ " + this.dataSource.Bd.Header.D05.Value.ToString()));
         // The button's action runs CallD14Copy each time it is clicked.
         this.copyD14Button = new Lazy<IUiControl>(() => controller.GetDocumentButton(Lang.GetString("Itraukti/pasalintiPrekesVD"), () => this.CallD14Copy()));
      }

      private void CallD14Copy()
      {
         // The form and its controller both receive the same Bd, so edits made in the dialog act
         // directly on the data this view shows.
         var form = new AddBissToVdUiModelForm(this.dataSource.Bd);
         var conroller = new AddBisToVdUiModelController(this.factory, this.dataSource.Bd);
         form.Initialize(conroller);
         var ui = form.GetControl() as IUiForm;
         ui.IsEditMode = true;

         // The dialog is modal, and the steps below run after it closes, whatever its outcome.
         ui.UiShowDialog();

         // When no item in Goods has VDWAS set, ShowBdBisForm is raised with this object as the
         // sender.
         if (!(this.controller as VdBisUiModelController).MainController.DataSource.Goods.Exists(item => item.VDWAS))
         {
            (this.controller as VdBisUiModelController).MainController.DataSource.ShowBdBisForm(this, new EventArgs());
         }

         // When the selected item lacks VDWAS, the selection moves to the first item.
         if (!(this.controller as VdBisUiModelController).MainController.SelectedItem.VDWAS)
         {
            (this.controller as VdBisUiModelController).MainController.GoToFirst();
         }

         (this.controller as VdBisUiModelController).MainController.ResetBinding();

         // Bd is prepared after the binding reset, and only then is the document state change
         // reported.
         this.dataSource.Bd.PrepareVdBis();
         (this.controller as VdBisUiModelController).OnDocumentStateChanged(this);
      }
   }
}
