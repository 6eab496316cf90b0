using System;
using System.Drawing;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Muitine.Customs.Bis
{
    /// <summary>
    /// Provides methods for managing the UI for the PreviousDocument object
    /// </summary>
    public class PreviousDocumentsUiModelController : BdBisListUiModelController<PreviousDocument>
    {
        #region Variable declarations

        private Lazy<IUiBindableControl> documentNamePicker;
        private Lazy<IUiBindableControl> originCodePicker;
        private Lazy<IUiBindableControl> d40NPicker;
        private Lazy<IUiBindableControl> d40PRKNR;
        private Lazy<IUiBindableControl> d40PRKNRS;
        private Lazy<IUiBindableControl> d40PRKNRContainer;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the PreviousDocumentsUiModelController class
        /// </summary>
        public PreviousDocumentsUiModelController()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PreviousDocumentsUiModelController class
        /// </summary>
        /// <param name="factory">Factory for accessing the UI</param>
        /// <param name="dataSource">The data store for this item</param>
        public PreviousDocumentsUiModelController(Factory factory, PreviousDocument dataSource)
            : base(factory, dataSource)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PreviousDocumentsUiModelController class
        /// </summary>
        /// <param name="factory">Factory for accessing the UI</param>
        /// <param name="dataSource">The data store for this item</param>
        public PreviousDocumentsUiModelController(Factory factory, IOrmDataRow dataSource)
            : base(factory, dataSource)
        {
        }

        #endregion 

        #region Properties

        /// <summary>
        /// Gets the picker control corresponding for document list number fields with descriptions
        /// </summary>
        public IUiBindableControl DocumentNamePicker
        {
            get { return documentNamePicker.Value; }
        }

        /// <summary>
        /// Gets the picker control corresponding for document list code fields with descriptions
        /// </summary>
        public IUiBindableControl OriginCodePicker
        {
            get { return originCodePicker.Value; }
        }

        /// <summary>
        /// Gets the picker control corresponding for IE07 document list text with descriptions
        /// </summary>
        public IUiBindableControl D40NPicker
        {
            get { return d40NPicker.Value; }
        }

        /// <summary>
        /// Gets the picker control corresponding for D40PRKNR document list text with descriptions
        /// </summary>
        public IUiBindableControl D40PRKNR
        {
            get { return d40PRKNR.Value; }
        }

        /// <summary>
        /// Gets the text box control corresponding for D40PRKNRS text
        /// </summary>
        public IUiBindableControl D40PRKNRS
        {
            get { return d40PRKNRS.Value; }
        }

        /// <summary>
        /// Gets the panel holding the D40PRKNRS text box and the D40PRKNR picker
        /// </summary>
        public IUiBindableControl D40PRKNRContainer
        {
            get { return d40PRKNRContainer.Value; }
        }

        #endregion

        #region Virtual protected methods

        /// <summary>
        /// Add any controls that will be used for bounding within the InitializeControl method
        /// </summary>
        /// <remarks>Any controls used within the GetCommonControl method should be added here</remarks>
        protected override void InitializeControls()
        {
            // Base setup runs first so the shared INumer and IData controls exist before the
            // lazies below are built.
            base.InitializeControls();

            // Each control is wrapped in Lazy so it is created only when a grid column or form
            // first asks for it, after dataSource is set.
            originCodePicker = new Lazy<IUiBindableControl>(() =>
            {
                IUiBindableControl picker = GetDocumentPicker(dataSource.KodasOriginPicker);
                // The origin code field holds a single character, so input past one character is
                // cut off.
                picker.MaxLength = 1;

                return picker;
            });

            documentNamePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.POriginPicker));
            d40NPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.D40NPicker));
            d40PRKNRS = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.D40PRKNRS, 0, 0));
            d40PRKNR = new Lazy<IUiBindableControl>(() =>
            {
                // The sizing arguments differ from the other pickers because this picker shares a
                // row with the D40PRKNRS text box inside the container.
                IUiBindableControl picker = GetDocumentPicker(dataSource.D40PRKNR, 8, 12);
                // Tab skips this picker, so keyboard focus goes to the D40PRKNRS text box in the
                // same panel.
                picker.TabStop = false;

                return picker;
            });
            // Reading the container's Value also forces creation of d40PRKNRS and d40PRKNR, so
            // both child lazies are resolved here first.
            d40PRKNRContainer = new Lazy<IUiBindableControl>(() =>
            {
                IUiContainer container = Factory.UserInterface.Containers.BindablePanel;

                // The text box spans x 0 to 68 and the picker starts at x 68, so the two sit side
                // by side without overlap.
                d40PRKNRS.Value.Location = new Point(0, 0);
                d40PRKNR.Value.Location = new Point(68, 0);
                d40PRKNRS.Value.Width = 68;

                container.AddControl(d40PRKNRS.Value);
                container.AddControl(d40PRKNR.Value);

                // The handler copies each D40PRKNRS change into the panel's own bound value,
                // keeping the container in step with the field it wraps.
                dataSource.D40PRKNRS.ValueChangedBeforeValidation += (sender, e) =>
                    {
                        (container as IUiBindableControl).BindValue = dataSource.D40PRKNRS.Value;
                    };

                // The panel is returned as a bindable control so it can be passed to GetControl
                // like any single field.
                return container as IUiBindableControl;
            });
        }

        private void D40PRKNRS_ValueChanged(object sender)
        {
            dataSource.D40PRKNRS.Validate();
            D40PRKNRS.UpdateControl();
        }

        /// <summary>
        /// Gets a user control corresponding to the bnding name
        /// </summary>
        /// <param name="dataSource">The name of the data source to find the control for</param>
        /// <returns>The control with the given name</returns>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            IUiModelControl control = base.GetControlByDataSource(dataSource);
            if (control != null)
                return control;

            // Names are compared ignoring case, so the grid column names may differ in letter case
            // from these literals.
            if (dataSource.Equals("IKODASText", StringComparison.OrdinalIgnoreCase))
                control = GetControl("KodasOriginPicker", "", OriginCodePicker, OriginCodePicker);
            else if (dataSource.Equals("IPAVADText", StringComparison.OrdinalIgnoreCase))
                control = GetControl("D40P", "", DocumentNamePicker, DocumentNamePicker);

            else if (dataSource.Equals("IssueDatePlain", StringComparison.OrdinalIgnoreCase))
                control = GetControl("IssueDate", "", IData, IData);

            // ReferencePlain maps to the D40N picker when IE07 is in use and to the plain INumer
            // box otherwise, so exactly one of the two checks sets the control.
            if (dataSource.Equals("ReferencePlain", StringComparison.OrdinalIgnoreCase) && (bool)DataSource.Bd.Header.IsUsedIE07)
                control = GetControl("Reference", "", D40NPicker, D40NPicker);
            if (dataSource.Equals("ReferencePlain", StringComparison.OrdinalIgnoreCase) && !(bool)DataSource.Bd.Header.IsUsedIE07)
                control = GetControl("Reference", "", INumer, INumer);

            // D40PRKNR gets a control only when IE07 is in use; otherwise the method returns null
            // for it.
            if (dataSource.Equals("D40PRKNR", StringComparison.OrdinalIgnoreCase) && (bool)DataSource.Bd.Header.IsUsedIE07)
                control = GetControl("ReferencePrek", "", D40PRKNRContainer, D40PRKNRContainer);

            return control;
        }
        #endregion        
    }
}
