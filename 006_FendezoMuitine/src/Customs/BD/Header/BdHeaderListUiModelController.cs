/*
 * Controller for a BDHeaderListItem that creates its input controls lazily. InitializeControls
 * stores one factory per control, and each property builds its control from the matching
 * data-source field on first read. GetControlByDataSource maps a data-source name to one of these
 * controls, so a control is created only when a property or that lookup first asks for it. Both
 * constructors switch validation on.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.BD.Taxes;
using System;

namespace Fendezo.Muitine.Customs.Bd.Header
{
    public class BdHeaderListUiModelController : Core.Controls.MuitineUiModelController<BDHeaderListItem>
    {
        #region Lazy

        /// <summary>
        /// The company controls are built from dataSource.Company with this controller as owner.
        /// They have no entry in GetControlByDataSource.
        /// </summary>
        private Lazy<CompanyInputControls<BDHeaderListItem>> companyControls;
        private Lazy<IUiBindableControl> fAEOSTATTextBox;
        private Lazy<IUiBindableControl> fprLstTextBox;
        private Lazy<IUiBindableControl> gNUMERTextBox;
        private Lazy<IUiBindableControl> guaranteeReferencePicker;
        private Lazy<IUiBindableControl> guaranteeSumTextBox;
        private Lazy<IUiBindableControl> locationOfGoodsPicker;
        private Lazy<IUiBindableControl> tPAVADTextBox;

        /// <summary>
        /// Each property reads the Value of its Lazy field, so it must not be read before
        /// InitializeControls has assigned that field.
        /// </summary>
        public CompanyInputControls<BDHeaderListItem> CompanyControls { get { return companyControls.Value; } }
        public IUiBindableControl FAEOSTATTextBox { get { return fAEOSTATTextBox.Value; } }
        public IUiBindableControl FprLstTextBox { get { return fprLstTextBox.Value; } }
        public IUiBindableControl GNUMERTextBox { get { return gNUMERTextBox.Value; } }
        public IUiBindableControl GuaranteeReferencePicker { get { return guaranteeReferencePicker.Value; } }
        public IUiBindableControl GuaranteeSumTextBox { get { return guaranteeSumTextBox.Value; } }
        public IUiBindableControl LocationOfGoodsPicker { get { return locationOfGoodsPicker.Value; } }
        public IUiBindableControl TPAVADTextBox { get { return tPAVADTextBox.Value; } }

        #endregion

        public BdHeaderListUiModelController() : base() { IsValidationEnabled = true; }
        public BdHeaderListUiModelController(Factory factory, BDHeaderListItem dataSource) : base(factory, dataSource) { IsValidationEnabled = true; }
                

        /// <summary>
        /// Returns an empty string, which BdHeaderItemUiModelForm writes as the window caption
        /// after load.
        /// </summary>
        internal string GetFormCaption()
        {
            return "";
        }

      
        /// <summary>
        /// Names are compared ordinally and ignoring case, so "gsuma" and "GSUMA" both return the
        /// guarantee sum control. Any unmatched name returns null. GKODAS maps to the guarantee
        /// reference picker. Each branch passes the same control twice, and reading the property
        /// creates that control if it does not exist yet.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            if (dataSource.Equals("TPAVAD", StringComparison.OrdinalIgnoreCase))
                return GetControl("TPAVAD", "", TPAVADTextBox, TPAVADTextBox);
            else if (dataSource.Equals("GKODAS", StringComparison.OrdinalIgnoreCase))
                return GetControl("GKODAS", "", GuaranteeReferencePicker, GuaranteeReferencePicker);
            else if (dataSource.Equals("GNUMER", StringComparison.OrdinalIgnoreCase))
                return GetControl("GNUMER", "", GNUMERTextBox, GNUMERTextBox);
            else if (dataSource.Equals("GSUMA", StringComparison.OrdinalIgnoreCase))
                return GetControl("GSUMA", "", GuaranteeSumTextBox, GuaranteeSumTextBox);
            else if (dataSource.Equals("FAEOSTAT", StringComparison.OrdinalIgnoreCase))
                return GetControl("FAEOSTAT", "", FAEOSTATTextBox, FAEOSTATTextBox);
            else if (dataSource.Equals("FPRLST", StringComparison.OrdinalIgnoreCase))
                return GetControl("FPRLST", "", FprLstTextBox, FprLstTextBox);
            else if (dataSource.Equals("LocationOfGoods", StringComparison.OrdinalIgnoreCase))
                return GetControl("LocationOfGoods", "", LocationOfGoodsPicker, LocationOfGoodsPicker);
            else return null;
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // Each lambda reads the dataSource field when its control is first requested, not
            // here. It therefore binds to whatever row the field holds at that moment.
            companyControls = new Lazy<CompanyInputControls<BDHeaderListItem>>(() => new CompanyInputControls<BDHeaderListItem>(dataSource.Company, this));
            tPAVADTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.TPavad));
            gNUMERTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.GNumer));

            fAEOSTATTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Faeostat));
            fprLstTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.FprLst));

            // The two pickers and the guarantee sum number box differ from the remaining fields,
            // which get plain text boxes.
            locationOfGoodsPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.LocationOfGoods));
            guaranteeReferencePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.GKODASREF));
            guaranteeSumTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.GSuma));
        }
    }
}
