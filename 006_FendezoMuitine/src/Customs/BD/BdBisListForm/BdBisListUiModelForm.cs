/*
 * Tool-window list forms for BD goods that react to Shift plus F5–F9. These keys start a goods
 * operation on the BD document. They work both on the list itself and inside any edit dialog the
 * list opens. TaxesDocumentListUiModelForm builds on this for required-taxes documents. It adds a
 * caption label above the grid and an apply/cancel button panel below it, and caps the window
 * size.
 */
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using System.Drawing;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class BdBisListUiModelForm<T> : BdDocumentListUiModelForm<T>
        where T : OrmEntityRow
    {
        public BdBisListUiModelForm(DocumentGroup dataSource, string informationType, 
            Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter=null, 
            IMuitineControlsFactory controlsFactory=null, 
            Rectangle locationRectangle=new Rectangle()) : 
            base(dataSource, informationType,listDescriptorGetter, controlsFactory, locationRectangle)
        {
        }

        /// <summary>
        /// Handlers are attached only when the base control is an IUiForm. A different control is
        /// returned unchanged.
        /// </summary>
        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            if (form != null)
            {
                // On the list window, any key released while Shift is held is passed on.
                // RunBdGoodOperation ignores keys other than F5–F9. A non-KeyPressedEventArgs
                // event gives a null keyEvent, which counts as no Shift.
                form.KeyUpped += (sender, e) => {
                    var keyEvent = e as KeyPressedEventArgs;
                    if (keyEvent?.Shift ?? false)
                        RunBdGoodOperation(keyEvent.KeyPressedChar);
                };

                // Every edit dialog the descriptor opens gets its own key handler. Opening several
                // dialogs therefore attaches one handler to each.
                ListDescriptor.EditModeStarted += (editForm) =>
                {
                    editForm.KeyUpped += (sender, e) => {
                        var keyEvent = e as KeyPressedEventArgs;
                        // Only Shift+F5 through Shift+F9 are handled in the edit dialog. Both
                        // steps are posted to the UI context instead of run inside the key
                        // handler. The close is posted first and the operation second, so the
                        // dialog is asked to close before the operation is started.
                        if ((keyEvent?.Shift ?? false) && Array.IndexOf(new[] { "F5", "F6", "F7", "F8", "F9" }, keyEvent?.KeyPressedChar) >= 0)
                        {
                            UiSystem.Context.Post((state) => editForm.UiClose(), null);
                            UiSystem.Context.Post((state) => RunBdGoodOperation(keyEvent.KeyPressedChar), null);
                        }
                    };
                };
            }

            return form;
        }

        /// <summary>
        /// Does nothing when the descriptor's data is not an IDocument. It also stops when no Bd
        /// can be found, either on a BDGood or on a BdGoodGroup data source.
        /// </summary>
        private void RunBdGoodOperation(string keyPressedChar)
        {
            var document = ListDescriptor.GetData() as IDocument;
            if(document == null) return;
            var bd = (DataSource as Goods.BDGood)?.Bd ?? (DataSource as BdGoodGroup)?.Bd;
            if (bd == null) return;
            BdGoodOperationMode operationMode = BdGoodOperationMode.Insertion;
            // Key mapping: F5 → PresubmittedDocumentCreation, F6 → PresubmittedDocumentUpdation,
            // F7 → PreferencialDocumentCreation, F8 → PreferencialDocumentUpdation, F9 →
            // ExemptionDocumentCreation. Any other key returns before GoodFunctionRun is called.
            switch (keyPressedChar)
            {
                case "F5":
                    operationMode = BdGoodOperationMode.PresubmittedDocumentCreation;
                    break;
                case "F6":
                    operationMode = BdGoodOperationMode.PresubmittedDocumentUpdation;
                    break;
                case "F7":
                    operationMode = BdGoodOperationMode.PreferencialDocumentCreation;
                    break;
                case "F8":
                    operationMode = BdGoodOperationMode.PreferencialDocumentUpdation;
                    break;
                case "F9":
                    operationMode = BdGoodOperationMode.ExemptionDocumentCreation;
                    break;
                default:
                    return;
            }
            bd.GoodFunctionRun(document, operationMode);
        }
    }

    public class TaxesDocumentListUiModelForm<T> : BdBisListUiModelForm<RequiredTaxesDocument>
    {
        Goods.BDGood dataSource;
        private IUiInputContainer buttonsContainer;

        Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter = null;

        public TaxesDocumentListUiModelForm(DocumentGroup dataSource, string informationType, Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter = null, IMuitineControlsFactory controlsFactory = null, Rectangle locationRectangle = new Rectangle()) : base(dataSource, informationType, listDescriptorGetter, controlsFactory, locationRectangle)
        {
            this.listDescriptorGetter = listDescriptorGetter;
            // The data source is also kept as a BDGood, because GetControl reads its D33 and D36
            // values for the caption label. Any other DocumentGroup gives null here.
            this.dataSource = dataSource as Goods.BDGood;

        }

        /// <summary>
        /// Automatic sizing is turned off so that the fixed layout holds. The label is docked to
        /// the top and the commands panel to the bottom. The 460×280 maximum then applies after the
        /// base form has set its own size.
        /// </summary>
        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            form.AutoAdjustDimensions = false;
            form.AutoSize = false;
            var label = Factory.UserInterface.TextBoxes.MultilineLabel;
            label.Resizable = true;
            // The resource string "DokumentuSarasasSuPreferencija" is formatted with
            // dataSource.D33.D33 and dataSource.D36 as its arguments.
            label.Text = Lang.GetString("DokumentuSarasasSuPreferencija", dataSource.D33.D33.Value, dataSource.D36.Value);
            label.UiDockStyle = UiDockStyle.Top;
            form.AddControl(label);
            form.AddControl(GetCommandsPanel());

            form.MaximumSize = new Size(460, 280);
            
            return form;
        }
        /// <summary>
        /// Builds the container with Initialize(1, 2). It places the apply button at (0, 0) and the
        /// cancel button at (1, 0), both 70×23 and wired to OnAcceptClick and OnCancelClick.
        /// AutoSize is set after the 150×23 size, so the container can grow to fit.
        /// </summary>
        private IUiInputContainer GetCommandsContainer()
        {
            var container = Factory.UserInterface.Containers.InputContainer;
            container.Initialize(1, 2);
            var btnApply = Factory.UserInterface.Buttons.Button;
            btnApply.Text = Lang.GetString("Issaugoti");
            btnApply.Click += OnAcceptClick;
            btnApply.Size = new Size(70, 23);
            btnApply.Location = new Point(150, 23);
            var btnCancel = Factory.UserInterface.Buttons.Button;
            btnCancel.Text = Lang.GetString("Nutraukti");
            btnCancel.Size = new Size(70, 23);
            btnCancel.Click += OnCancelClick;
            container.Set(btnApply, 0, 0);
            container.Set(btnCancel, 1, 0);
            container.Size = new Size(150, 23);
            container.AutoSize = true;
            return container;
        }
        /// <summary>
        /// The panel has a fixed 200×30 size at the bottom of the form. The button container is
        /// anchored left and right, so it stretches with the panel's width. The container is also
        /// kept in buttonsContainer.
        /// </summary>
        private IUiContainer GetCommandsPanel()
        {
            var panel = Factory.UserInterface.Containers.CommandsPanel;
            panel.UiDockStyle = UiDockStyle.Bottom;
            panel.AutoSize = false;
            buttonsContainer = GetCommandsContainer();
            panel.Size = new Size(200, 30);
            buttonsContainer.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Right;
            panel.AddControl(buttonsContainer);
            return panel;
        }
    }

}
