/*
 * Builds the data-bound controls of a CMR document form over a CmrDocument data row and keeps each
 * one in a Lazy field, so a control is made only when its property is first read.
 * InitializeControls assigns the factories. Those that read the row close over the row that
 * dataSource held at that moment. Each factory calls an inherited helper, such as
 * GetDocumentDisplayLengthTextBox, with the bound item and a few layout numbers. GetGoodControl
 * builds goods-line controls and wires number edits to flag the two goods totals for refresh.
 * UpdateScreenElements refreshes the inherited elements and then the six company input groups.
 */
using System;
using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.Cmr
{
    /// <summary>
    /// Specialises the generic document controller for CmrDocument. Every public control property
    /// below reads the Value of a Lazy field. InitializeControls must therefore have assigned the
    /// fields before any property is read; an unassigned field is null, and reading its property
    /// throws NullReferenceException.
    /// </summary>
    public class CmrDocumentUiModelController : MuitineDocumentUiModelController<CmrDocument>
    {
        /// <summary>
        /// Passes straight to the base constructor. Nothing here assigns the Lazy fields; that is
        /// left to InitializeControls.
        /// </summary>
        public CmrDocumentUiModelController() : base()
        {
        }

        /// <summary>
        /// Hands the control factory and the ORM data row to the base. The control factories and
        /// GetGoodControl later reach the row through the inherited dataSource field.
        /// </summary>
        public CmrDocumentUiModelController(
            Klevas.Core.Controls.Factory factory,
            Klevas.Core.Orm.IOrmDataRow dataSource
        ) : base(factory, dataSource)
        {
        }

        /// <summary>
        /// Every field and property pair below follows one pattern. The private Lazy holds a
        /// factory set in InitializeControls, and the public property returns its Value, creating
        /// the control on first read and returning the same instance afterwards. With the default
        /// Lazy mode the factory runs at most once, even if two threads read at the same time. If
        /// the factory throws, Lazy caches the exception and rethrows it on later reads.
        /// </summary>
        Lazy<IUiControl> cmrNrTextBox;
        public IUiControl CmrNrTextBox => cmrNrTextBox.Value;

        Lazy<IUiControl> qrCodeTextBox;
        public IUiControl QrCodeTextBox => qrCodeTextBox.Value;

        Lazy<IUiControl> cmrLabel1Box;
        public IUiControl CmrLabel1Box => cmrLabel1Box.Value;

        /// <summary>
        /// A company input group wraps a whole header section, with this controller as its owner.
        /// C01, C02, C03, C13, C16 and C17 are the groups that UpdateScreenElements refreshes.
        /// </summary>
        Lazy<CompanyInputControls<CmrDocument>> c01Controls;
        public CompanyInputControls<CmrDocument> C01Controls => c01Controls.Value;

        Lazy<IUiControl> c01STextBox;
        public IUiControl C01STextBox => c01STextBox.Value;

        Lazy<IUiControl> c01PAP1TextBox;
        public IUiControl C01PAP1TextBox => c01PAP1TextBox.Value;

        Lazy<IUiControl> c01PAP2TextBox;
        public IUiControl C01PAP2TextBox => c01PAP2TextBox.Value;

        Lazy<CompanyInputControls<CmrDocument>> c02Controls;
        public CompanyInputControls<CmrDocument> C02Controls => c02Controls.Value;

        Lazy<IUiControl> c02STextBox;
        public IUiControl C02STextBox => c02STextBox.Value;

        Lazy<CompanyInputControls<CmrDocument>> c03Controls;
        public CompanyInputControls<CmrDocument> C03Controls => c03Controls.Value;

        Lazy<CompanyInputControls<CmrDocument>> c16Controls;
        public CompanyInputControls<CmrDocument> C16Controls => c16Controls.Value;

        Lazy<CompanyInputControls<CmrDocument>> c17Controls;
        public CompanyInputControls<CmrDocument> C17Controls => c17Controls.Value;

        Lazy<IUiControl> c03PAPTextBox;
        public IUiControl C03PAPTextBox => c03PAPTextBox.Value;

        Lazy<IUiControl> c03PAP1TextBox;
        public IUiControl C03PAP1TextBox => c03PAP1TextBox.Value;

        Lazy<IUiControl> c03PAP2TextBox;
        public IUiControl C03PAP2TextBox => c03PAP2TextBox.Value;

        Lazy<IUiControl> c03DDateBox;
        public IUiControl C03DDateBox => c03DDateBox.Value;

        /// <summary>
        /// Binds the same date item as C03DDateBox, but its factory switches IsEditMode off after
        /// creation. The two properties therefore give an editable and a non-editable control over
        /// one value.
        /// </summary>
        Lazy<IUiControl> c03DDisabledDateBox;
        public IUiControl C03DDisabledDateBox => c03DDisabledDateBox.Value;

        Lazy<IUiControl> c04DDisabledDateBox;
        public IUiControl C04DDisabledDateBox => c04DDisabledDateBox.Value;

        Lazy<IUiControl> c04VTextBox;
        public IUiControl C04VTextBox => c04VTextBox.Value;

        Lazy<IUiControl> c04STextBox;
        public IUiControl C04STextBox => c04STextBox.Value;

        Lazy<IUiControl> c04DDateBox;
        public IUiControl C04DDateBox => c04DDateBox.Value;

        Lazy<IUiControl> c04PAPTextBox;
        public IUiControl C04PAPTextBox => c04PAPTextBox.Value;

        /// <summary>
        /// The eight C05P_D boxes bind the C05P_D item of AddDocument entries 0 through 7. Indexing
        /// happens only when a property is first read, so a row with fewer entries fails at that
        /// read rather than in InitializeControls.
        /// </summary>
        Lazy<IUiControl> c05P_D1TextBox;
        public IUiControl C05P_D1TextBox => c05P_D1TextBox.Value;

        Lazy<IUiControl> c05P_D2TextBox;
        public IUiControl C05P_D2TextBox => c05P_D2TextBox.Value;

        Lazy<IUiControl> c05P_D3TextBox;
        public IUiControl C05P_D3TextBox => c05P_D3TextBox.Value;

        Lazy<IUiControl> c05P_D4TextBox;
        public IUiControl C05P_D4TextBox => c05P_D4TextBox.Value;

        Lazy<IUiControl> c05P_D5TextBox;
        public IUiControl C05P_D5TextBox => c05P_D5TextBox.Value;

        Lazy<IUiControl> c05P_D6TextBox;
        public IUiControl C05P_D6TextBox => c05P_D6TextBox.Value;

        Lazy<IUiControl> c05P_D7TextBox;
        public IUiControl C05P_D7TextBox => c05P_D7TextBox.Value;

        Lazy<IUiControl> c05P_D8TextBox;
        public IUiControl C05P_D8TextBox => c05P_D8TextBox.Value;

        Lazy<IUiControl> c16P1TextBox;
        public IUiControl C16P1TextBox => c16P1TextBox.Value;

        Lazy<IUiControl> c16P2TextBox;
        public IUiControl C16P2TextBox => c16P2TextBox.Value;

        Lazy<IUiControl> c16A1TextBox;
        public IUiControl C16A1TextBox => c16A1TextBox.Value;

        Lazy<IUiControl> c16A2TextBox;
        public IUiControl C16A2TextBox => c16A2TextBox.Value;

        Lazy<IUiControl> c16STextBox;
        public IUiControl C16STextBox => c16STextBox.Value;

        Lazy<IUiControl> c17P1TextBox;
        public IUiControl C17P1TextBox => c17P1TextBox.Value;

        Lazy<IUiControl> c17P2TextBox;
        public IUiControl C17P2TextBox => c17P2TextBox.Value;

        Lazy<IUiControl> c17A1TextBox;
        public IUiControl C17A1TextBox => c17A1TextBox.Value;

        Lazy<IUiControl> c17A2TextBox;
        public IUiControl C17A2TextBox => c17A2TextBox.Value;

        Lazy<IUiControl> c17STextBox;
        public IUiControl C17STextBox => c17STextBox.Value;

        Lazy<IUiControl> c18V_S1TextBox;
        public IUiControl C18V_S1TextBox => c18V_S1TextBox.Value;

        Lazy<IUiControl> c18V_S2TextBox;
        public IUiControl C18V_S2TextBox => c18V_S2TextBox.Value;

        Lazy<IUiControl> c18V_S3TextBox;
        public IUiControl C18V_S3TextBox => c18V_S3TextBox.Value;

        Lazy<IUiControl> c18V_S4TextBox;
        public IUiControl C18V_S4TextBox => c18V_S4TextBox.Value;

        Lazy<IUiControl> c18V_S5TextBox;
        public IUiControl C18V_S5TextBox => c18V_S5TextBox.Value;


        Lazy<IUiControl> c14TextBox;
        public IUiControl C14TextBox => c14TextBox.Value;

        Lazy<IUiControl> c14PAPTextBox;
        public IUiControl C14PAPTextBox => c14PAPTextBox.Value;

        Lazy<IUiControl> c15A_S1TextBox;
        public IUiControl C15A_S1TextBox => c15A_S1TextBox.Value;

        Lazy<IUiControl> c15A_S2TextBox;
        public IUiControl C15A_S2TextBox => c15A_S2TextBox.Value;

        Lazy<IUiControl> c15A_S3TextBox;
        public IUiControl C15A_S3TextBox => c15A_S3TextBox.Value;

        Lazy<IUiControl> c20Y_S3TextBox;
        public IUiControl C20Y_S3TextBox => c20Y_S3TextBox.Value;

        Lazy<IUiControl> c20Y_S1TextBox;
        public IUiControl C20Y_S1TextBox => c20Y_S1TextBox.Value;

        Lazy<IUiControl> c20Y_S2TextBox;
        public IUiControl C20Y_S2TextBox => c20Y_S2TextBox.Value;

        Lazy<IUiControl> c20Y_S4TextBox;
        public IUiControl C20Y_S4TextBox => c20Y_S4TextBox.Value;

        Lazy<IUiControl> c21STextBox;
        public IUiControl C21STextBox => c21STextBox.Value;

        Lazy<IUiControl> c21DDateBox;
        public IUiControl C21DDateBox => c21DDateBox.Value;

        Lazy<IUiControl> c22VAL1TextBox;
        public IUiControl C22VAL1TextBox => c22VAL1TextBox.Value;

        Lazy<IUiControl> c22MIN1TextBox;
        public IUiControl C22MIN1TextBox => c22MIN1TextBox.Value;

        Lazy<IUiControl> c22VAL2TextBox;
        public IUiControl C22VAL2TextBox => c22VAL2TextBox.Value;

        Lazy<IUiControl> c22MIN2TextBox;
        public IUiControl C22MIN2TextBox => c22MIN2TextBox.Value;

        Lazy<IUiControl> c22_S1TextBox;
        public IUiControl C22_S1TextBox => c22_S1TextBox.Value;

        Lazy<IUiControl> c22_S2TextBox;
        public IUiControl C22_S2TextBox => c22_S2TextBox.Value;


        Lazy<IUiControl> c23KLTextBox;
        public IUiControl C23KLTextBox => c23KLTextBox.Value;

        Lazy<IUiControl> c23KLDTextBox;
        public IUiControl C23KLDTextBox => c23KLDTextBox.Value;

        Lazy<IUiControl> c23V1TextBox;
        public IUiControl C23V1TextBox => c23V1TextBox.Value;

        Lazy<IUiControl> c23V2TextBox;
        public IUiControl C23V2TextBox => c23V2TextBox.Value;

        Lazy<IUiControl> c24S1TextBox;
        public IUiControl C24S1TextBox => c24S1TextBox.Value;

        Lazy<IUiControl> c24S2TextBox;
        public IUiControl C24S2TextBox => c24S2TextBox.Value;

        Lazy<IUiControl> c25R1TextBox;
        public IUiControl C25R1TextBox => c25R1TextBox.Value;

        Lazy<IUiControl> c25R2TextBox;
        public IUiControl C25R2TextBox => c25R2TextBox.Value;

        Lazy<IUiControl> c25R3TextBox;
        public IUiControl C25R3TextBox => c25R3TextBox.Value;

        Lazy<IUiControl> c25R4TextBox;
        public IUiControl C25R4TextBox => c25R4TextBox.Value;

        Lazy<IUiControl> c26M1TextBox;
        public IUiControl C26M1TextBox => c26M1TextBox.Value;

        Lazy<IUiControl> c26M2TextBox;
        public IUiControl C26M2TextBox => c26M2TextBox.Value;

        Lazy<IUiControl> c26M3TextBox;
        public IUiControl C26M3TextBox => c26M3TextBox.Value;

        Lazy<IUiControl> c26M4TextBox;
        public IUiControl C26M4TextBox => c26M4TextBox.Value;

        Lazy<IUiControl> c09AKLTextBox;
        public IUiControl C09AKLTextBox => c09AKLTextBox.Value;

        Lazy<IUiControl> c09ASKTextBox;
        public IUiControl C09ASKTextBox => c09ASKTextBox.Value;

        Lazy<IUiControl> c09ARATextBox;
        public IUiControl C09ARATextBox => c09ARATextBox.Value;

        Lazy<IUiControl> c09ASUTTextBox;
        public IUiControl C09ASUTTextBox => c09ASUTTextBox.Value;

        Lazy<IUiControl> c11BRSumTextBox;
        public IUiControl C11BRSumTextBox => c11BRSumTextBox.Value;

        Lazy<IUiControl> c12TSumTextBox;
        public IUiControl C12TSumTextBox => c12TSumTextBox.Value;

        Lazy<CompanyInputControls<CmrDocument>> c13Controls;
        public CompanyInputControls<CmrDocument> C13Controls => c13Controls.Value;

        Lazy<IUiControl> c13P_V0TextBox;
        public IUiControl C13P_V0TextBox => c13P_V0TextBox.Value;

        Lazy<IUiControl> c13P_V1TextBox;
        public IUiControl C13P_V1TextBox => c13P_V1TextBox.Value;

        Lazy<IUiControl> c13P_V2TextBox;
        public IUiControl C13P_V2TextBox => c13P_V2TextBox.Value;

        Lazy<IUiControl> cX1V1TextBox;
        public IUiControl CX1V1TextBox => cX1V1TextBox.Value;

        Lazy<IUiControl> cX1V2TextBox;
        public IUiControl CX1V2TextBox => cX1V2TextBox.Value;

        Lazy<IUiControl> cX2S1TextBox;
        public IUiControl CX2S1TextBox => cX2S1TextBox.Value;

        Lazy<IUiControl> cX2S2TextBox;
        public IUiControl CX2S2TextBox => cX2S2TextBox.Value;

        Lazy<IUiControl> cX2S3TextBox;
        public IUiControl CX2S3TextBox => cX2S3TextBox.Value;

        Lazy<IUiControl> cX0DTextBox;
        public IUiControl CX0DTextBox => cX0DTextBox.Value;

        Lazy<IUiControl> cX4D1TextBox;
        public IUiControl CX4D1TextBox => cX4D1TextBox.Value;

        Lazy<IUiControl> cX4D2TextBox;
        public IUiControl CX4D2TextBox => cX4D2TextBox.Value;

        Lazy<IUiControl> cX4D3TextBox;
        public IUiControl CX4D3TextBox => cX4D3TextBox.Value;

        Lazy<IUiControl> cX4PAPTextBox;
        public IUiControl CX4PAPTextBox => cX4PAPTextBox.Value;

        Lazy<IUiControl> cX4PAP1TextBox;
        public IUiControl CX4PAP1TextBox => cX4PAP1TextBox.Value;

        Lazy<IUiControl> cX4_1TextBox;
        public IUiControl CX4_1TextBox => cX4_1TextBox.Value;

        Lazy<IUiControl> cX4_2TextBox;
        public IUiControl CX4_2TextBox => cX4_2TextBox.Value;

        Lazy<IUiControl> cX4_3TextBox;
        public IUiControl CX4_3TextBox => cX4_3TextBox.Value;

        Lazy<IUiControl> cX4_4TextBox;
        public IUiControl CX4_4TextBox => cX4_4TextBox.Value;

        Lazy<IUiControl> cX4_5TextBox;
        public IUiControl CX4_5TextBox => cX4_5TextBox.Value;

        Lazy<IUiControl> cX4_6TextBox;
        public IUiControl CX4_6TextBox => cX4_6TextBox.Value;

        Lazy<IUiControl> cX4_7TextBox;
        public IUiControl CX4_7TextBox => cX4_7TextBox.Value;

        Lazy<IUiControl> cX5XTextBox;
        public IUiControl CX5XTextBox => cX5XTextBox.Value;

        Lazy<IUiControl> cX5X1TextBox;
        public IUiControl CX5X1TextBox => cX5X1TextBox.Value;

        Lazy<IUiControl> cX6S1TextBox;
        public IUiControl CX6S1TextBox => cX6S1TextBox.Value;

        Lazy<IUiControl> cX6S2TextBox;
        public IUiControl CX6S2TextBox => cX6S2TextBox.Value;

        Lazy<IUiControl> cX6S3TextBox;
        public IUiControl CX6S3TextBox => cX6S3TextBox.Value;

        Lazy<IUiControl> c00_1TextBox;
        public IUiControl C00_1TextBox => c00_1TextBox.Value;

        Lazy<IUiControl> c00_2TextBox;
        public IUiControl C00_2TextBox => c00_2TextBox.Value;

        Lazy<IUiControl> c00_3TextBox;
        public IUiControl C00_3TextBox => c00_3TextBox.Value;

        Lazy<IUiControl> c00_11TextBox;
        public IUiControl C00_11TextBox => c00_11TextBox.Value;

        Lazy<IUiControl> c00_12TextBox;
        public IUiControl C00_12TextBox => c00_12TextBox.Value;

        Lazy<IUiControl> c00_13TextBox;
        public IUiControl C00_13TextBox => c00_13TextBox.Value;

        Lazy<IUiControl> c00_11_11TextBox;
        public IUiControl C00_11_11TextBox => c00_11_11TextBox.Value;

        Lazy<IUiControl> c00_11_12TextBox;
        public IUiControl C00_11_12TextBox => c00_11_12TextBox.Value;

        Lazy<IUiControl> c00_11_41TextBox;
        public IUiControl C00_11_41TextBox => c00_11_41TextBox.Value;

        Lazy<IUiControl> c00_11_42TextBox;
        public IUiControl C00_11_42TextBox => c00_11_42TextBox.Value;

        /// <summary>
        /// These C00_14 and C00_16 fields lack the TextBox suffix, but they are built the same way:
        /// display-length text boxes at font 11 and width 70.
        /// </summary>
        Lazy<IUiControl> c00_14_1;
        public IUiControl C00_14_1 => c00_14_1.Value;
        Lazy<IUiControl> c00_14_2;
        public IUiControl C00_14_2 => c00_14_2.Value;
        Lazy<IUiControl> c00_14_3;
        public IUiControl C00_14_3 => c00_14_3.Value;
        Lazy<IUiControl> c00_14_4;
        public IUiControl C00_14_4 => c00_14_4.Value;

        Lazy<IUiControl> c00_16_1;
        public IUiControl C00_16_1 => c00_16_1.Value;

        Lazy<IUiControl> c00_16_2;
        public IUiControl C00_16_2 => c00_16_2.Value;

        Lazy<IUiControl> c00_16_3;
        public IUiControl C00_16_3 => c00_16_3.Value;

        Lazy<IUiControl> c00_16_4;
        public IUiControl C00_16_4 => c00_16_4.Value;

        Lazy<IUiControl> c00_16_5;
        public IUiControl C00_16_5 => c00_16_5.Value;

        /// <summary>
        /// Three captions whose text comes from the Lang keys PastabaForCmrTypePick1 to 3, all
        /// drawn through GetPastabaControl.
        /// </summary>
        Lazy<IUiControl> pastabaLabel1;
        public IUiControl PastabaLabel1 => pastabaLabel1.Value;

        Lazy<IUiControl> pastabaLabel2;
        public IUiControl PastabaLabel2 => pastabaLabel2.Value;

        Lazy<IUiControl> pastabaLabel3;
        public IUiControl PastabaLabel3 => pastabaLabel3.Value;

        /// <summary>
        /// Caption for the description of the CMR type the header holds when BlankName is first
        /// read. The text is passed as a plain string at creation, so this instance does not follow
        /// later type changes.
        /// </summary>
        Lazy<IUiControl> blankName;
        public IUiControl BlankName => blankName.Value;

        /// <summary>
        /// Unlike the other fields, these two hold UiModelControl, the wrapper returned by
        /// GetModelControlEx and GetEnumPicker. The checkbox's underlying control is reached
        /// through the wrapper's Control property.
        /// </summary>
        Lazy<UiModelControl> klaustiBlankoCheckBox;
        public UiModelControl KlaustiBlankoCheckBox => klaustiBlankoCheckBox.Value;

        Lazy<UiModelControl> cmrTypePicker;
        public UiModelControl CmrTypePicker => cmrTypePicker.Value;

        protected override void InitializeControls()
        {
            // Runs the base setup before any field here is assigned. The factories below only
            // capture values; the helpers that create controls run on the first property read, not
            // in this method.
            base.InitializeControls();
            // Every factory that reads the row captures this local. Those factories therefore see
            // the row dataSource held now, even if the field is reassigned later. GetGoodControl
            // and its handler read the field itself instead.
            var cmr = dataSource;

            cmrNrTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.Header.Cmr_Nr, 10, 20));
            // The caption text is fixed, not bound. After creation the factory recolours the
            // caption red and replaces its font with a 7 point font in the same family. Because
            // that constructor gives regular style, any style the helper had set is dropped.
            cmrLabel1Box = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentCaption("(nespausdinamas)", 10, 70);
                control.ForeColor = Color.Red;
                control.Font = new Font(control.Font.FontFamily, 7);
                return control;
            });
            qrCodeTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.Header.QRcode, 10, 20));

            // The group gets the whole C01 section plus this controller, while the three boxes
            // below bind single C01 items one by one.
            c01Controls = new Lazy<CompanyInputControls<CmrDocument>>(() => new CompanyInputControls<CmrDocument>(cmr.Header.C01, this));
            // For display-length boxes the two numbers are font size and then width, the same
            // order GetGoodControl passes them in. So this box uses font 10 and width 70.
            c01STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C01.C01S, 10, 70));
            c01PAP1TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.Header.C01.C01PAP1, 10, 70));
            c01PAP2TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.Header.C01.C01PAP2, 10, 70));


            c02Controls = new Lazy<CompanyInputControls<CmrDocument>>(() => new CompanyInputControls<CmrDocument>(cmr.Header.C02, this));
            c02STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C02.C02S, 10, 70));

            c03Controls = new Lazy<CompanyInputControls<CmrDocument>>(() => new CompanyInputControls<CmrDocument>(cmr.Header.C03, this));
            c03PAPTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C03.C03PAP, 10, 70));
            // C03PAP1 and C03PAP2 use width 50, narrower than the 70 used by C03PAP.
            c03PAP1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C03.C03PAP1, 10, 50));
            c03PAP2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C03.C03PAP2, 10, 50));
            // Both C03 and C04 date boxes pass a single number, 10, after the item. The C21 date
            // box passes two numbers, and CX0D passes the item alone.
            c03DDateBox = new Lazy<IUiControl>(() => GetDocumentDateBox(cmr.Header.C03.C03D, 10));
            c03DDisabledDateBox = new Lazy<IUiControl>(() =>
            {
                var dateBox = GetDocumentDateBox(cmr.Header.C03.C03D, 10);
                // Turning IsEditMode off after the helper returns affects only this instance.
                // C03DDateBox, a separate instance on the same item, stays as the helper made it.
                dateBox.IsEditMode = false;
                return dateBox;
            });



            // There is no C04 company group, so the C04 section is covered only by these
            // single-item boxes and the two date boxes.
            c04VTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C04.C04V, 10, 70));
            c04STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C04.C04S, 10, 70));
            c04DDateBox = new Lazy<IUiControl>(() => GetDocumentDateBox(cmr.Header.C04.C04D, 10));
            c04DDisabledDateBox = new Lazy<IUiControl>(() =>
            {
                var dateBox = GetDocumentDateBox(cmr.Header.C04.C04D, 10);
                dateBox.IsEditMode = false;
                return dateBox;
            });
            c04PAPTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C04.C04PAP, 10, 70));

            // AddDocument is indexed with constants, so each box stays tied to one slot: C05P_D1
            // is slot 0, and C05P_D8 is slot 7.
            c05P_D1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.AddDocument[0].C05P_D, 10, 70));
            c05P_D2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.AddDocument[1].C05P_D, 10, 70));
            c05P_D3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.AddDocument[2].C05P_D, 10, 70));
            c05P_D4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.AddDocument[3].C05P_D, 10, 70));
            c05P_D5TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.AddDocument[4].C05P_D, 10, 70));
            c05P_D6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.AddDocument[5].C05P_D, 10, 70));
            c05P_D7TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.AddDocument[6].C05P_D, 10, 70));
            c05P_D8TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.AddDocument[7].C05P_D, 10, 70));


            // C16 and C17 share one layout: a company group plus P1, P2, A1, A2 and S boxes, all
            // at font 10 and width 70.
            c16Controls = new Lazy<CompanyInputControls<CmrDocument>>(() => new CompanyInputControls<CmrDocument>(cmr.Header.C16, this));
            c16P1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C16.C16P1, 10, 70));
            c16P2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C16.C16P2, 10, 70));
            c16A1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C16.C16A1, 10, 70));
            c16A2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C16.C16A2, 10, 70));
            c16STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C16.C16S, 10, 70));

            c17Controls = new Lazy<CompanyInputControls<CmrDocument>>(() => new CompanyInputControls<CmrDocument>(cmr.Header.C17, this));
            c17P1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C17.C17P1, 10, 70));
            c17P2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C17.C17P2, 10, 70));
            c17A1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C17.C17A1, 10, 70));
            c17A2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C17.C17A2, 10, 70));
            c17STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C17.C17S, 10, 70));

            // The first two C18 boxes are 100 wide and the last three are 70 wide, all at font 10.
            c18V_S1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C18.C18V_S1, 10, 100));
            c18V_S2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C18.C18V_S2, 10, 100));
            c18V_S3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C18.C18V_S3, 10, 70));
            c18V_S4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C18.C18V_S4, 10, 70));
            c18V_S5TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C18.C18V_S5, 10, 70));



            // From here most sections switch to font 11. The C14 box is the widest at 150, and its
            // PAP box is 70 wide.
            c14TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C14.C14, 11, 150));
            c14PAPTextBox= new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C14.C14PAP, 11, 70));
            c15A_S1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C15.C15A_S1, 11, 70));
            c15A_S2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C15.C15A_S2, 11, 70));
            c15A_S3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C15.C15A_S3, 11, 70));

            // The C20 boxes are assigned in the order S3, S1, S2, S4. Order does not matter,
            // because each factory runs only on its own first read. S3 is 70 wide and the rest are
            // 100, all at font 8.
            c20Y_S3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C20.C20Y_S3, 8, 70));
            c20Y_S1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C20.C20Y_S1, 8, 100));
            c20Y_S2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C20.C20Y_S2, 8, 100));
            c20Y_S4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C20.C20Y_S4, 8, 100));

            c21STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C21.C21S, 11, 50));
            // This date box passes two numbers, 10 and 10, where the C03 and C04 date boxes pass
            // one.
            c21DDateBox = new Lazy<IUiControl>(() => GetDocumentDateBox(cmr.Header.C21.C21D, 10, 10));

            // The four C22 amounts use the formatted-box helper with the same pattern string and
            // decimals set to 2, rather than a width-sized text box. C23KLD below is built the
            // same way.
            c22VAL1TextBox = new Lazy<IUiControl>(() => GetDocumentFormattedTextBox(cmr.Header.C22.C22VAL1, "##", decimals: 2));
            c22MIN1TextBox = new Lazy<IUiControl>(() => GetDocumentFormattedTextBox(cmr.Header.C22.C22MIN1, "##", decimals: 2));
            c22VAL2TextBox = new Lazy<IUiControl>(() => GetDocumentFormattedTextBox(cmr.Header.C22.C22VAL2, "##", decimals: 2));
            c22MIN2TextBox = new Lazy<IUiControl>(() => GetDocumentFormattedTextBox(cmr.Header.C22.C22MIN2, "##", decimals: 2));
            c22_S1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C22.C22_S1, 8, 100));
            c22_S2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C22.C22_S2, 8, 100));

            // The C23 text boxes are 50 wide at font 11; only C23KLD among them uses the formatted
            // helper.
            c23KLTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C23.C23KL, 11, 50));
            c23KLDTextBox = new Lazy<IUiControl>(() => GetDocumentFormattedTextBox(cmr.Header.C23.C23KLD, "##", decimals: 2));
            c23V1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C23.C23V1, 11, 50));
            c23V2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C23.C23V2, 11, 50));

            // The C24 and C25 boxes use font 8. C24 boxes are 100 wide, and the four C25 boxes are
            // the widest in the form at 150.
            c24S1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C24.C24_S1, 8, 100));
            c24S2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C24.C24_S2, 8, 100));

            c25R1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C25.C25R1, 8, 150));
            c25R2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C25.C25R2, 8, 150));
            c25R3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C25.C25R3, 8, 150));
            c25R4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C25.C25R4, 8, 150));

            c26M1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C26.C26M1, 11, 50));
            c26M2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C26.C26M2, 11, 50));
            c26M3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C26.C26M3, 11, 50));
            c26M4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C26.C26M4, 11, 50));

            // The C9 items use the plain text-box helper, not the display-length one, each with
            // the arguments 11 and 20.
            c09AKLTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.Header.C9.C9AKL, 11, 20));
            c09ASKTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.Header.C9.C9ASK, 11, 20));
            c09ARATextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.Header.C9.C9ARA, 11, 20));
            c09ASUTTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(cmr.Header.C9.C9ASUT, 11, 20));

            // C11BRSum and C12TSum are the goods totals that GetGoodControl flags with MustUpdate
            // whenever a goods number changes. After the view box is created, its font is replaced
            // by an 8 point bold font in the same family.
            c11BRSumTextBox = new Lazy<IUiControl>(() =>
            {
                var c11 = GetDocumentViewTextBox(cmr.GoodsForForm.C11BRSum, 8, 14, true);
                c11.Font = new Font(c11.Font.FontFamily, 8, FontStyle.Bold);
                return c11;
            });
            c12TSumTextBox = new Lazy<IUiControl>(() =>
            {
                var c12 = GetDocumentViewTextBox(cmr.GoodsForForm.C12TSum, 8, 10, true);
                c12.Font = new Font(c12.Font.FontFamily, 8, FontStyle.Bold);
                return c12;
            });

            // C13 is the last of the six company groups that UpdateScreenElements refreshes; its
            // three P_V boxes are 70 wide at font 11.
            c13Controls = new Lazy<CompanyInputControls<CmrDocument>>(() => new CompanyInputControls<CmrDocument>(cmr.Header.C13, this));
            c13P_V0TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C13.C13P_V0, 11, 70));
            c13P_V1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C13.C13P_V1, 11, 70));
            c13P_V2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C13.C13P_V2, 11, 70));

            // Called with the item alone, so every other argument of the date-box helper comes
            // from its defaults or a shorter overload.
            cX0DTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(cmr.Header.CX0.CX0D));

            cX1V1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX1.CX1V1, 11, 50));
            cX1V2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX1.CX1V2, 11, 50));

            cX2S1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX2.CX2S1, 11, 50));
            cX2S2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX2.CX2S2, 11, 50));
            cX2S3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX2.CX2S3, 11, 50));

            

            cX4D1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4D1, 11, 30));
            cX4D2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4D2, 11, 30));
            cX4D3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4D3, 11, 30));
            cX4PAPTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4PAP, 11, 70));

            // The seven CX4_n boxes are one unit wide each, against 30 for the CX4D boxes and 70
            // for the two PAP boxes.
            cX4_1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4_1, 11, 1));
            cX4_2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4_2, 11, 1));
            cX4_3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4_3, 11, 1));
            cX4_4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4_4, 11, 1));
            cX4_5TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4_5, 11, 1));
            cX4_6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4_6, 11, 1));
            cX4_7TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4_7, 11, 1));
            cX4PAP1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX4.CX4PAP1, 11, 70));

            cX5XTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX5.CX5X, 11, 70));
            cX5X1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX5.CX5X1, 11, 70));

            cX6S1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX6.CX6S1, 11, 70));
            cX6S2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX6.CX6S2, 11, 70));
            cX6S3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.CX6.CX6S3, 11, 70));

            // The C00 factories use block bodies that only return the helper's result. They build
            // the same kind of box as the expression-bodied factories above.
            c00_1TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_1, 11, 50);
            });
            c00_2TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_2, 11, 50);
            });
            c00_3TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_3, 11, 50);
            });
            c00_11TextBox = new Lazy<IUiControl>(() =>
            {
                // C00_11 is a nested section. This box binds its inner C00_11 item, and the four
                // C00_11_nn boxes below bind further items of the same section at width 50.
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_11.C00_11, 11, 150);
            });
            c00_12TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_12, 11, 150);
            });
            c00_13TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_13, 11, 150);
            });
            c00_11_11TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_11.C00_11_11, 11, 50);
            });
            c00_11_12TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_11.C00_11_12, 11, 50);
            });
            c00_11_41TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_11.C00_11_41, 11, 50);
            });
            c00_11_42TextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_11.C00_11_42, 11, 50);
            });
            // C00_14 and C00_16 are nested sections too. Each of their items gets a 70-wide box at
            // font 11.
            c00_14_1 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_14.C00_14_1, 11, 70));
            c00_14_2 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_14.C00_14_2, 11, 70));
            c00_14_3 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_14.C00_14_3, 11, 70));
            c00_14_4 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_14.C00_14_4, 11, 70));
            c00_16_1 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_16.C00_16_1, 11, 70));
            c00_16_2 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_16.C00_16_2, 11, 70));
            c00_16_3 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_16.C00_16_3, 11, 70));
            c00_16_4 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_16.C00_16_4, 11, 70));
            c00_16_5 = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(cmr.Header.C00.C00_16.C00_16_5, 11, 70));

            // Binds the CmrType property of the header by name. nameof yields the text CmrType, so
            // renaming the property carries into this call. Each enum value is shown by its blank
            // description, or null when GetBlankInfo returns null. The first argument is empty,
            // and the last, 384, matches the number passed to the checkbox below.
            cmrTypePicker = new Lazy<UiModelControl>(() => GetEnumPicker<CmrDocumentType>(
                "",
                cmr.Header,
                nameof(cmr.Header.CmrType),
                type => type.GetBlankInfo()?.Description,
                384
                ));

            // GetModelControlEx receives the key KlaustiKuriantCMR and a factory for the inner
            // checkbox bound to KlaustiBlanko. The 8 point font is set through the wrapper's
            // Control after the wrapper returns, so the inner control must exist by then.
            klaustiBlankoCheckBox = new Lazy<UiModelControl>(() =>
            {
                var checkBox = GetModelControlEx(
                    "KlaustiKuriantCMR",
                    () => GetDocumentCheckBox(cmr.Header.KlaustiBlanko, 9, 384)
                );
                checkBox.Control.Font = new Font(checkBox.Control.Font.FontFamily, 8);
                return checkBox;
            });

            // The second and third notes are prefixed with a run of spaces, so their text starts
            // indented against the first. Widths shrink from 346 to 311 to 173, all at font 8.
            pastabaLabel1 = new Lazy<IUiControl>(() => GetPastabaControl(Lang.GetString("PastabaForCmrTypePick1"), 8, 346));
            pastabaLabel2 = new Lazy<IUiControl>(() => GetPastabaControl("               " + Lang.GetString("PastabaForCmrTypePick2"), 8, 311));
            pastabaLabel3 = new Lazy<IUiControl>(() => GetPastabaControl("               " + Lang.GetString("PastabaForCmrTypePick3"), 8, 173));
            // Uses 12 point, the largest caption size here. The description is looked up once,
            // when BlankName is first read.
            blankName = new Lazy<IUiControl>(() => GetPastabaControl(cmr.Header.CmrType.GetBlankInfo().Description, 12, 300));
        }

        /// <summary>
        /// Wraps GetDocumentCaption and recolours the result to RGB 0, 0, 128, a dark blue. The
        /// caller's font size and width pass through unchanged.
        /// </summary>
        public IUiControl GetPastabaControl(string text, int fontSize, int width)
        {
            var control = GetDocumentCaption(text, fontSize, width);
            control.ForeColor = Color.FromArgb(0, 0, 128);
            return control;
        }

        /// <summary>
        /// Builds the control for one goods-line item. Number items get a change handler and then
        /// either an integer box or a number box; all other items get a display-length box.
        /// Example: with CMR_11_Float on, an item whose LangelId is C11BR becomes an integer box.
        /// The same item with the flag off, or any other number item, becomes a number box with 3
        /// decimal digits.
        /// </summary>
        public IUiControl GetGoodControl(
            IDocument documentDataSource,
            int width,
            int fontSize = 11,
            bool isTextBox = true,
            bool isNumberBox = false,
            int decimalDigits = 2)
        {
            IUiControl control;
            // When isNumberBox is true, the item must be a DocumentItem<decimal>. It is cast to
            // that type both for the event subscription and for the LangelId check.
            if (isNumberBox)
            {
                (documentDataSource as DocumentItem<decimal>).ValueChangedBeforeValidation += (sender, e) =>
                    {
                        // Runs on each value change, before validation. It flags both totals with
                        // MustUpdate and then raises the document-state change for this
                        // controller. It reads the dataSource field at event time, not a captured
                        // copy.
                        dataSource.GoodsForForm.C11BRSum.MustUpdate = true;
                        dataSource.GoodsForForm.C12TSum.MustUpdate = true;
                        OnDocumentStateChanged(this);
                    };
                // The C11BR item becomes an integer box only while the customs module's
                // CMR_11_Float setting is on. With the setting off, it falls through to the number
                // box like any other number item.
                if (MuitineApplication.Environment.CustomsModule.CMR_11_Float &&
                        ((DocumentItem<decimal>)documentDataSource).LangelId == "C11BR")
                {
                    control = GetDocumentIntegerTextBox(documentDataSource, fontSize, width);
                }
                else
                {
                    // The helper's result is cast to IUiBindableNumberTextBox so that
                    // DecimalDigits can be set to 3. This branch therefore depends on the helper
                    // returning that type.
                    control = GetDocumentNumberTextBox(documentDataSource, fontSize, width);
                    (control as IUiBindableNumberTextBox).DecimalDigits = 3;
                }
            }
            else
            {
                // Text goods items use the display-length helper with the caller's font size (11
                // by default) and width.
                control = GetDocumentDisplayLengthTextBox(documentDataSource, fontSize, width);
            }
            return control;
        }

        public override void UpdateScreenElements()
        {
            // Refreshes the inherited screen elements first, then each company group. Reading a
            // group property creates any group not yet built, so after one completed call all six
            // groups exist.
            base.UpdateScreenElements();

            C01Controls.UpdateScreenElements();
            C02Controls.UpdateScreenElements();
            C03Controls.UpdateScreenElements();
            C13Controls.UpdateScreenElements();

            C16Controls.UpdateScreenElements();
            C17Controls.UpdateScreenElements();
        }
    }
}
