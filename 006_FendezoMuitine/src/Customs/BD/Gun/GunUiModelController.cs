/*
 * Lets the user edit a gun goods record. It builds lazily created controls bound to the gun row
 * and its parent good, plus a serial-number list. InitializeControls must run before any control
 * property is read, because until then the Lazy fields are null and reading one throws
 * NullReferenceException. Save commits the edit that GunUiModelForm.GetController began, raises
 * the after-save steps, and then copies the good name into the good's three description parts.
 * UpdateScreenElements takes the edit mode from the record's Bd.CanSave and passes it to the
 * editable controls.
 */
using Fendezo.Framework.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Customs.Bd.Gun
{
    /// <summary>
    /// Represents gun user interface model controller.
    /// </summary>
    /// <seealso cref="MuitineUiModelController{T}" />
    public class GunUiModelController : MuitineUiModelController<Customs.BD.Goods.Gun>
    {
        /// <summary>
        /// Each control is built the first time its Value is read. The good number and good code
        /// boxes are the exception: InitializeControls reads them at once so it can disable them.
        /// </summary>
        private Lazy<IUiBindableControl> goodNoTextBox;
        private Lazy<IUiControl> goodCodeTextBox;
        private Lazy<IUiBindableControl> categoryTextBox;
        private Lazy<IUiBindableControl> typeTextBox;
        private Lazy<IUiBindableControl> modelTextBox;
        private Lazy<IUiBindableControl> calibreTextBox;
        private Lazy<IUiBindableControl> additionalInfoTextBox;
        private Lazy<IUiBindableControl> goodNameEditBox;
        private Lazy<IUiControl> serialsListContainer;
        /// <summary>
        /// Stays null until SerialsListContainer is first read, because only the lazy factory for
        /// serialsListContainer assigns it.
        /// </summary>
        private SerialNumbersUiModelListDescriptor serialsListDescriptor;

        /// <summary>
        /// Initializes a new instance of the <see cref="GunUiModelController" /> class.
        /// </summary>
        public GunUiModelController() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GunUiModelController" /> class.
        /// </summary>
        /// <param name="factory">The form factory.</param>
        /// <param name="dataSource">The data source.</param>
        public GunUiModelController(Factory factory, Customs.BD.Goods.Gun dataSource)
            : base(factory, dataSource)
        { }

        public IUiControl GoodNoTextBox
        {
            get { return goodNoTextBox.Value; }
        }

        public IUiControl GoodCodeTextBox
        {
            get { return goodCodeTextBox.Value; }
        }

        public IUiControl CategoryTextBox
        {
            get { return categoryTextBox.Value; }
        }

        public IUiControl TypeTextBox
        {
            get { return typeTextBox.Value; }
        }

        public IUiControl ModelTextBox
        {
            get { return modelTextBox.Value; }
        }

        public IUiControl CalibreTextBox
        {
            get { return calibreTextBox.Value; }
        }

        public IUiControl AdditionalInfoTextBox
        {
            get { return additionalInfoTextBox.Value; }
        }

        public IUiControl GoodNameEditBox
        {
            get { return goodNameEditBox.Value; }
        }

        public IUiControl SerialsListContainer
        {
            get { return serialsListContainer.Value; }
        }

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The good number is bound to the parent good's D321 item, not to a field of the gun
            // row.
            goodNoTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Good.D321, fieldLengthForControl: 40));
            // Reading Value forces the control into existence right away, so the number box is
            // created read-only, not on first display.
            goodNoTextBox.Value.Enabled = false;

            // Unlike the other boxes, this one is bound by the field name "FullGoodCode" and
            // unwrapped with GetControl(), so it is held as a plain IUiControl.
            goodCodeTextBox = new Lazy<IUiControl>(() => GetTextBox("FullGoodCode", leftMargin: 95, rightButtonOutOfControl: true, rightButtonVisible: true).GetControl());
            goodCodeTextBox.Value.Enabled = false;

            goodNameEditBox = new Lazy<IUiBindableControl>(() => GetDocumentEditBox(DataSource.GoodName, rowsLength: 0, fieldLengthForControl: 300,
                minimalHeight: 46));

            //Gun category
            categoryTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Category, fieldLengthForControl: 300));
            //Gun type
            typeTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Type, fieldLengthForControl: 300));
            //Gun model
            modelTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Model, fieldLengthForControl: 300));
            //Gun calibre
            calibreTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Calibre, fieldLengthForControl: 300));
            //Gun additional info
            additionalInfoTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(DataSource.Description, fieldLengthForControl: 300));


            // The descriptor is given the parent good and the gun's Serials collection and is
            // initialised with this controller's Factory before its control is requested. Equal
            // minimum and maximum sizes pin the list at 420 by 200.
            serialsListContainer = new Lazy<IUiControl>(() =>
            {
                serialsListDescriptor = new SerialNumbersUiModelListDescriptor(DataSource.Good, DataSource.Serials);
                serialsListDescriptor.Initialize(Factory);
                var result = serialsListDescriptor.GetControl() as IUiContainer;
                result.Size = new Size(420, 200);
                result.MinimumSize = new Size(420, 200);
                result.MaximumSize = new Size(420, 200);
                return result;
            });
        }

        public async override Task Save()
        {
            // The flag starts true and is set to false only in a catch block, so callers can read
            // the outcome after the await.
            IsSaveActionSuccess = true;
            try
            {
                // Awaiting an already completed task does not wait, so the whole save runs
                // synchronously.
                await Task.CompletedTask;
                IsSaveActionSuccess = true;
                ClearExceptions();
                // Ends the BeginEdit started in GunUiModelForm.GetController. If this throws, the
                // steps after it are skipped.
                OriginalDataSource.CommitEdit();
                AfterSave();
                PerformSaveEvent();

                // Runs last, so the description parts are filled only after the commit and the
                // save event have succeeded.
                FillDescription();
            }
            catch (OrmIntegrityException exception)
            {
                // Integrity errors are shown to the user and absorbed, so Save still completes
                // normally.
                UiExceptionBox.Show(exception);
                IsSaveActionSuccess = false;
            }
            catch (OrmErrorHandlerException E)
            {
                IsSaveActionSuccess = false;
                // This kind of error is passed on to the caller. The finally block still runs
                // ShowExceptions first.
                throw E;
            }
            catch (Exception E)
            {
                UiExceptionBox.Show(E);
                IsSaveActionSuccess = false;
            }
            finally
            {
                ShowExceptions();
            }
        }

        /// <summary>
        /// Splits the single GoodName string across the good's D31.D312 parts P1, P2 and P3, in
        /// that order.
        /// </summary>
        private void FillDescription()
        {
            List<DocumentItemBase<string>> parts = new List<DocumentItemBase<string>> { DataSource.Good.D31.D312.D312P1, DataSource.Good.D31.D312.D312P2, DataSource.Good.D31.D312.D312P3 };
            ParseToGoodDescription(new List<string> { DataSource.GoodName }, parts);
        }

        private bool ParseToGoodDescription(List<string> inputs, List<DocumentItemBase<string>> outputs)
        {
            // In ParseForText mode the parser reads SourceStringList and writes into the TextLines
            // items. IsTextFit is false when the text overflows the three parts.
            MuitineDocumentItemTextParser parser = new MuitineDocumentItemTextParser();
            parser.Mode = DocumentItemTextParserMode.ParseForText;
            parser.TextLines = outputs;
            parser.SourceStringList = inputs;
            parser.Run();

            if (!parser.IsTextFit)
            {
                // An overflow only shows a warning. The committed save is not undone, and Save
                // ignores the return value.
                DataSource.Bd.ShowWarning(Lang.GetString("NotAllDataFitsToGoodDescription"));
            }

            return parser.IsTextFit;
        }
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // Edit mode is true only when DataSource and its Bd are both non-null and CanSave is
            // true. The good number and code boxes are not updated here, so they stay disabled.
            IsEditMode = DataSource?.Bd?.CanSave == true;
            GoodNameEditBox.IsEditMode = IsEditMode;
            CategoryTextBox.IsEditMode = IsEditMode;
            TypeTextBox.IsEditMode = IsEditMode;
            ModelTextBox.IsEditMode = IsEditMode;
            CalibreTextBox.IsEditMode = IsEditMode;
            AdditionalInfoTextBox.IsEditMode = IsEditMode;
            SerialsListContainer.IsEditMode = IsEditMode;
        }
    }
}
