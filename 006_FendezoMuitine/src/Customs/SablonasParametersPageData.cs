/*
 * Builds a parameters page whose user section holds a panel with two buttons, a list control
 * backed by a SablonEditor, and text boxes for the module's PagalSabl and AutoVisoms values.
 * GetSablonasControl creates the editor, controller and descriptor and keeps them in fields. The
 * two button handlers confirm with the user, replace the editor with a freshly initialized one and
 * pass it to that controller, so they need the list control to have been built first.
 * AdditionalSaveAction saves whichever editor is current at that moment, sets MustReload from its
 * list's change flag and clears the SablonEditor cache.
 */
namespace Fendezo.Muitine.Customs
{
   using Fendezo.Klevas;
   using Fendezo.Klevas.Core.Application;
   using Fendezo.Klevas.Core.Parameters;
   using Fendezo.Muitine.Core.Application;
   using Fendezo.Muitine.Core.Parameters;
   using Fendezo.Muitine.Customs.Module;
   using Fendezo.Muitine.Customs.Bd.Configure;
   using System;
   using System.Drawing;

   public class SablonasParametersPageData : ParametersPageData
   {
      private CustomsModule module;
      private SablonEditor editor;
      private SablonasListUiModelController controller;
      private SablonasListDescriptor descriptor;

      public SablonasParametersPageData()
      {
      }

      public SablonasParametersPageData(ParametersModuleTree rootNode)
          : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "BdParametrai", Lang.GetString("Sablonas"))
      {
         // The "as" cast yields null when Module is not a CustomsModule, and DefineUserParameters
         // reads module without a null check; the parameterless constructor never sets it.
         this.module = this.Module as CustomsModule;
      }

      protected override void DefineUserParameters(ParametersPageMemberCollection page)
      {
         // Controls are supplied as factories, so this panel and the list below are built only
         // when the page invokes them.
         page.Add(new ParameterPageCustomControl(() =>
         {
            var panel = this.Factory.UserInterface.Containers.Panel;
            panel.AutoSize = false;

            var standart = this.Factory.UserInterface.Buttons.Button;
            standart.Text = Lang.GetString("Standart");
            standart.Click += this.ShowStandartOptions;
            standart.MaximumSize = new Size(100, 22);
            standart.UiDockStyle = Fendezo.Klevas.Core.Controls.UiDockStyle.Left;
            standart.AutoSize = false;

            var atstatyti = this.Factory.UserInterface.Buttons.Button;
            atstatyti.Text = Lang.GetString("Atstatyti");
            atstatyti.Click += this.ShowAtstatytiOptions;
            atstatyti.MaximumSize = new Size(100, 22);
            atstatyti.AutoSize = false;
            
            panel.AddControl(standart);
            panel.AddControl(atstatyti);

            // The panel's maximum width follows the first button's width, for example 100 + 150 =
            // 250 when that button is 100 wide.
            panel.MaximumSize = new Size(standart.Width + 150, 30);
            panel.Width = 600;

            panel.Initialize();

            return panel;
         }));
         // Each call of this factory builds a new editor, controller and descriptor and overwrites
         // the fields the handlers and the save action use.
         page.Add(new ParameterPageCustomControl(() => { return this.GetSablonasControl(); }));
         page.Add(new ParameterValueUiModelControl<string>(this.Factory, this.module.PagalSabl, null, () => this.Factory.UserInterface.TextBoxes.CaptionTextBox));
         page.Add(new ParameterValueUiModelControl<string>(this.Factory, this.module.AutoVisoms, null, () => this.Factory.UserInterface.TextBoxes.CaptionTextBox));
      }

      protected override void RefreshUserParameters(ParametersPageMemberCollection page)
      {
         base.RefreshUserParameters(page);
      }

      private Fendezo.Klevas.Core.Controls.IUiControl GetSablonasControl()
      {
         this.editor = new SablonEditor(MuitineApplication.Environment);
         this.editor.Initialize();
         // Editing begins before the controller is attached, so the list works on an editor
         // already in edit mode.
         this.editor.BeginEdit();
         this.controller = new SablonasListUiModelController(this.Factory, this.editor);
         this.descriptor = new SablonasListDescriptor(this.controller);
         this.descriptor.Controller.UpdateScreenElements();

         this.descriptor.Initialize(this.Factory);
         var manager = (Fendezo.Klevas.Core.Controls.IUiContainer)this.descriptor.GetControl();
         manager.Size = new Size(500, 280);

         // Drawing is suspended while auto sizing is turned off and resumed afterwards.
         manager.SuspendDrawing();
         manager.AutoSize = false;
         manager.ResumeDrawing();

         return manager;
      }

      private void ShowStandartOptions(object sender, EventArgs e)
      {
         // Only a return value of 1 counts as confirmation; any other answer leaves the editor and
         // list unchanged.
         if (Fendezo.Klevas.Core.Controls.UiWarnBox.Show(Lang.GetString("ArPriskirtiStandartinesBD"), Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), Fendezo.Klevas.Core.Controls.UiMessageBoxIcon.Question) == 1)
         {
            // Replacing the field means a later save writes this new editor, not the one the list
            // was first built with.
            this.editor = new SablonEditor(MuitineApplication.Environment);
            this.editor.Initialize();
            this.controller.OnStandartChanged(this.editor);
         }
      }

      private void ShowAtstatytiOptions(object sender, EventArgs e)
      {
         if (Fendezo.Klevas.Core.Controls.UiWarnBox.Show(Lang.GetString("ArAtstatytiPradiniusBD"), Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), Fendezo.Klevas.Core.Controls.UiMessageBoxIcon.Question) == 1)
         {
            this.editor = new SablonEditor(MuitineApplication.Environment);
            this.editor.Initialize();
            this.controller.OnAtstatytiChanged(this.editor);
         }
      }

      protected override void DefineServerParameters(ParametersPageMemberCollection page)
      {
      }

      protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
      {
      }

      public override void AdditionalSaveAction()
      {
         base.AdditionalSaveAction();

         // The editor stays null when the list control was never built, and then nothing is saved
         // and MustReload is left as the base call set it.
         if (this.editor != null)
         {
            // The change flag is read before Save, so it reflects the state before saving; a
            // missing SablonList counts as unchanged.
            this.MustReload = this.editor?.SablonList?.IsChanged ?? false;
            this.editor.Save();
            SablonEditor.ClearCache(); // Sablonai perkraunami per cache.
         }
      }
   }
}
