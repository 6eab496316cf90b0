/*
 * Sets up the customs documents module in one constructor. It builds the module factory and pairs
 * each document class with its archive row class and type values. It then registers PDF creators
 * keyed by print-argument type. Finally it creates one named parameter engine per setting, each
 * with its starting value. Callers then read settings through the get-only ParameterEngineCore
 * properties, label texts through the Lang-backed string properties, and the PDF folder through
 * PdfExportDirectory. The registration calls go to static Register methods on other types, so
 * every instance built repeats them.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.AirWay;
using Fendezo.Muitine.Customs.APS;
using Fendezo.Muitine.Customs.ATR;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.Cmr;
using Fendezo.Muitine.Customs.EUR1;
using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Muitine.Customs.Tir;

namespace Fendezo.Muitine.Customs.Module
{
    /// <summary>
    /// Muitinės dokumentų modulis.
    /// </summary>
    public class CustomsModule : ModuleEngine
    {
        /// <summary>
        /// Keys of the module's parameter pages.
        /// </summary>
        public const string BdParametrai = "BdParametrai";
        /// <summary>
        /// BdkParametrai and VertesDeklaracija hold strings equal to their own names. Use the
        /// constants rather than repeating the text, so a changed key stays in one place.
        /// </summary>
        public const string BdkParametrai = "BdkParametrai";
        public const string VertesDeklaracija = "VertesDeklaracija";

        /// <summary>
        /// Runs in a fixed sequence: factory, document type registrations, PDF creators, then the
        /// parameters. The parameter properties are get-only, so this constructor is the only place
        /// they can be assigned. It passes the fixed string "Customs" to ModuleEngine together with
        /// the environment and controller it receives.
        /// </summary>
        public CustomsModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Customs")
        {
            // The factory gets the same modules controller that this module hands to its base.
            Factory = new CustomsModuleFactory(modules);
            // BDDocument and arch_01 are passed with six MuitineDocumentType values, the most of
            // any call here. Bd and BD both appear, so each spelling is registered against the
            // same pair of classes.
            MuitineDocumentTypeExtension.Register(typeof(BDDocument), typeof(arch_01), MuitineDocumentType.Package, MuitineDocumentType.BD, MuitineDocumentType.DKR, MuitineDocumentType.PDKT, MuitineDocumentType.Bd, MuitineDocumentType.BDD);
            MuitineDocumentTypeExtension.Register(typeof(TirDocument), typeof(tir_arc1), MuitineDocumentType.Tir, MuitineDocumentType.TRN);
            MuitineDocumentTypeExtension.Register(typeof(CmrDocument), typeof(cmr_arc1), MuitineDocumentType.Cmr, MuitineDocumentType.CRN);
            // Eur2 is listed beside Eur1Declaration and EUR1, so it shares Eur1Document and the
            // eur_arc1 archive row rather than having classes of its own.
            MuitineDocumentTypeExtension.Register(typeof(Eur1Document), typeof(eur_arc1), MuitineDocumentType.Eur1Declaration, MuitineDocumentType.EUR1, MuitineDocumentType.Eur2);
            MuitineDocumentTypeExtension.Register(typeof(AtrDocument), typeof(atr_arc1), MuitineDocumentType.Atr, MuitineDocumentType.ATR);
            MuitineDocumentTypeExtension.Register(typeof(AirDocument), typeof(air_arc1), MuitineDocumentType.Air, MuitineDocumentType.AwDG);
            // The archive row class for ApsDocument is paz_arc1. Its name does not follow the
            // document name, so search by this pairing rather than by prefix.
            MuitineDocumentTypeExtension.Register(typeof(ApsDocument), typeof(paz_arc1), MuitineDocumentType.APS, MuitineDocumentType.AD);
            // smgsarc1 has no underscore, unlike the other archive row classes registered above.
            MuitineDocumentTypeExtension.Register(typeof(SmgsDocument), typeof(smgsarc1), MuitineDocumentType.Smgs, MuitineDocumentType.SmgRN1);
            // Each creator is keyed by a print-argument type and made by a lambda, so a new
            // MuitineDocumentDataPdfCreator is built every time the lambda is called. The lambda's
            // environment parameter hides the constructor's argument, so the creator gets the
            // environment passed by whoever calls the lambda.
            MuitineDocumentPdfCreator.Register(typeof(DocumentPrintArgsBase), environment => new MuitineDocumentDataPdfCreator(environment, MuitineDocumentType.BD));
            // Tir and Smgs print arguments have their own keys. All three use the same creator
            // class and differ only in the MuitineDocumentType passed.
            MuitineDocumentPdfCreator.Register(typeof(Tir.Print.TirDocumentPrintArgs), environment => new MuitineDocumentDataPdfCreator(environment, MuitineDocumentType.Tir));
            MuitineDocumentPdfCreator.Register(typeof(Smgs.Print.SmgsDocumentPrintArgs), environment => new MuitineDocumentDataPdfCreator(environment, MuitineDocumentType.Smgs));
            // Each call registers one setting under the property's own name through nameof,
            // together with its starting value. That value always has the same type as the
            // property's type argument: 0 for int, "" for string, false or true for bool. Because
            // the key comes from nameof, renaming a property changes the name it is registered
            // under.
            _akc_nor0 = Parameter(nameof(_akc_nor0), 0);
            _akc_nul = Parameter(nameof(_akc_nul), 0);
            _AllwaysAskBDtype = Parameter(nameof(_AllwaysAskBDtype), 0);
            // _AutoVisoms here and AutoVisoms further down are two separate settings. nameof keeps
            // the leading underscore, so their keys differ by that character alone. _PagalSabl and
            // PagalSabl are split the same way.
            _AutoVisoms = Parameter(nameof(_AutoVisoms), "");
            _cBD_L49Kod = Parameter(nameof(_cBD_L49Kod), "");
            _cBD_L49Sal = Parameter(nameof(_cBD_L49Sal), "");
            _cBD_L49Tip = Parameter(nameof(_cBD_L49Tip), "");
            _defa_D003 = Parameter(nameof(_defa_D003), false);
            _defa_D004 = Parameter(nameof(_defa_D004), false);
            _defa_D005 = Parameter(nameof(_defa_D005), false);
            _defa_d013 = Parameter(nameof(_defa_d013), "");
            _defa_D3711 = Parameter(nameof(_defa_D3711), "");
            _defa_D3712 = Parameter(nameof(_defa_D3712), "");
            _defa_ds4 = Parameter(nameof(_defa_ds4), 0);
            _defa_NCTS = Parameter(nameof(_defa_NCTS), false);
            _defa_SUPTIP = Parameter(nameof(_defa_SUPTIP), "");
            _EMail_cElPast = Parameter(nameof(_EMail_cElPast), "");
            _EMail_cKontaktAsm = Parameter(nameof(_EMail_cKontaktAsm), "");
            _EMail_cServerAdr = Parameter(nameof(_EMail_cServerAdr), "");
            _EMail_cTelef = Parameter(nameof(_EMail_cTelef), "");
            _EMail_nServerPort = Parameter(nameof(_EMail_nServerPort), 0);
            _exp_dds1 = Parameter(nameof(_exp_dds1), "");
            _FillByAuthBD = Parameter(nameof(_FillByAuthBD), false);
            _FillByAuthBDK = Parameter(nameof(_FillByAuthBDK), false);
            _KursSkolData = Parameter(nameof(_KursSkolData), false);
            _l01_kontr = Parameter(nameof(_l01_kontr), false);
            _L2_L15 = Parameter(nameof(_L2_L15), false);
            _l31_Kontchk = Parameter(nameof(_l31_Kontchk), false);
            _L35_L38 = Parameter(nameof(_L35_L38), false);
            _L40_Auto = Parameter(nameof(_L40_Auto), false);
            _L40_Auto_No = Parameter(nameof(_L40_Auto_No), false);
            _l40_chk = Parameter(nameof(_l40_chk), false);
            _L40_Kodas = Parameter(nameof(_L40_Kodas), "");
            // _L40_NrEK and _L40_Numer start at 0 as ints, while the other _L40_ settings are
            // bools or strings. Read them as numbers, not text.
            _L40_NrEK = Parameter(nameof(_L40_NrEK), 0);
            _L40_Numer = Parameter(nameof(_L40_Numer), 0);
            _L40_Skirt = Parameter(nameof(_L40_Skirt), "");
            _L40_Tipas = Parameter(nameof(_L40_Tipas), "");
            _l47_chk = Parameter(nameof(_l47_chk), false);
            _L8_L17 = Parameter(nameof(_L8_L17), false);
            _lA_chk = Parameter(nameof(_lA_chk), false);
            _lBD_L06toL31 = Parameter(nameof(_lBD_L06toL31), false);
            _lBD_L50ByL18 = Parameter(nameof(_lBD_L50ByL18), false);
            _lBD_PrnLrnBarkod = Parameter(nameof(_lBD_PrnLrnBarkod), false);
            _lBDKPPrnMZymosDat = Parameter(nameof(_lBDKPPrnMZymosDat), false);
            _Ld35b = Parameter(nameof(_Ld35b), false);
            _lT5_L312Pav3eil = Parameter(nameof(_lT5_L312Pav3eil), false);
            _mui_nor0 = Parameter(nameof(_mui_nor0), 0);
            _PagalSabl = Parameter(nameof(_PagalSabl), "");
            _POL_GADR = Parameter(nameof(_POL_GADR), "");
            _POL_GARIST = Parameter(nameof(_POL_GARIST), "");
            _POL_GKOD = Parameter(nameof(_POL_GKOD), "");
            _POL_GPAV = Parameter(nameof(_POL_GPAV), "");
            _POL_GUSE = Parameter(nameof(_POL_GUSE), false);
            _POL_IGAV = Parameter(nameof(_POL_IGAV), "");
            _POL_ISVIST = Parameter(nameof(_POL_ISVIST), "");
            _POL_LAPR = Parameter(nameof(_POL_LAPR), false);
            _POL_LMPR = Parameter(nameof(_POL_LMPR), false);
            _POL_VIET = Parameter(nameof(_POL_VIET), "");
            _PolBlank = Parameter(nameof(_PolBlank), "");
            _pvm_atl = Parameter(nameof(_pvm_atl), 0);
            _pvm_nor0 = Parameter(nameof(_pvm_nor0), 0);
            _send_mdas_chk = Parameter(nameof(_send_mdas_chk), false);
            _spsd_bgrafa = Parameter(nameof(_spsd_bgrafa), false);
            _SpZenklSk = Parameter(nameof(_SpZenklSk), 0);
            _vie_flg = Parameter(nameof(_vie_flg), 0);
            _vie_txt = Parameter(nameof(_vie_txt), "");
            // From here on the names have no leading underscore, and most start with a document
            // prefix such as Air, ATR, CMR, Eur1, SMGS or Tir. The calls follow the same order as
            // the property declarations below, which keeps the two lists easy to compare.
            Air_FontName = Parameter(nameof(Air_FontName), "");
            Air_Vieta = Parameter(nameof(Air_Vieta), "");
            ATR_A13V = Parameter(nameof(ATR_A13V), "");
            ATR_FontName = Parameter(nameof(ATR_FontName), "");
            ATR_SpNum = Parameter(nameof(ATR_SpNum), false);
            // This is the second, underscore-free AutoVisoms setting, separate from _AutoVisoms
            // above.
            AutoVisoms = Parameter(nameof(AutoVisoms), "");
            BDKc_nch = Parameter(nameof(BDKc_nch), false);
            BDKdal_fil = Parameter(nameof(BDKdal_fil), false);
            BDKdal_num = Parameter(nameof(BDKdal_num), "");
            BDKexp_MDF1 = Parameter(nameof(BDKexp_MDF1), "");
            BDKexp_MDF2 = Parameter(nameof(BDKexp_MDF2), "");
            BDKGavEoriKod = Parameter(nameof(BDKGavEoriKod), false);
            BDKGo2NxtPrk = Parameter(nameof(BDKGo2NxtPrk), false);
            BDKmdf_akn = Parameter(nameof(BDKmdf_akn), false);
            BDKmdf_app = Parameter(nameof(BDKmdf_app), 0);
            BDKmdf_lkl = Parameter(nameof(BDKmdf_lkl), 0);
            BDKmdfANDppm = Parameter(nameof(BDKmdfANDppm), false);
            BDKmdfANDppmChangeDisk = Parameter(nameof(BDKmdfANDppmChangeDisk), false);
            BDKSarCorr = Parameter(nameof(BDKSarCorr), false);
            Chk_bd = Parameter(nameof(Chk_bd), 0);
            Chk_bdk = Parameter(nameof(Chk_bdk), 0);
            Chk_t5 = Parameter(nameof(Chk_t5), 0);
            // CMR_10_YES and CMR_6_12_YES are the only settings here that start true; every other
            // bool starts false.
            CMR_10_YES = Parameter(nameof(CMR_10_YES), true);
            CMR_11_2sk = Parameter(nameof(CMR_11_2sk), false);
            CMR_11_Float = Parameter(nameof(CMR_11_Float), false);
            CMR_5_YES = Parameter(nameof(CMR_5_YES), false);
            CMR_6_12_YES = Parameter(nameof(CMR_6_12_YES), true);
            CMR_C13 = Parameter(nameof(CMR_C13), false);
            CMR_C21Flg = Parameter(nameof(CMR_C21Flg), false);
            CMR_C21Txt = Parameter(nameof(CMR_C21Txt), "");
            CMR_FontName = Parameter(nameof(CMR_FontName), "");
            CMR_KlaustiBlanko = Parameter(nameof(CMR_KlaustiBlanko), false);
            CMR_PrSarKaiVirsSk = Parameter(nameof(CMR_PrSarKaiVirsSk), 0);
            CMR_SG_IV = Parameter(nameof(CMR_SG_IV), false);
            CMR_SG_What = Parameter(nameof(CMR_SG_What), 0);
            CMR_SpBendrL11 = Parameter(nameof(CMR_SpBendrL11), false);
            CMR_SpBendrL12 = Parameter(nameof(CMR_SpBendrL12), false);
            CMR_SpNum = Parameter(nameof(CMR_SpNum), false);
            DefaultPrintFolder = Parameter(nameof(DefaultPrintFolder), "");
            // These suffixes match eur_arc1 columns. Eur1_E02S and Eur1_E12V are strings like E02S
            // and E12V, and Eur1_E11POZ is a bool like E11POZ.
            Eur1_E02S = Parameter(nameof(Eur1_E02S), "");
            Eur1_E02S0 = Parameter(nameof(Eur1_E02S0), "");
            Eur1_E02S0Prn = Parameter(nameof(Eur1_E02S0Prn), false);
            Eur1_E11POZ = Parameter(nameof(Eur1_E11POZ), false);
            Eur1_E12V = Parameter(nameof(Eur1_E12V), "");
            Eur1_FontName = Parameter(nameof(Eur1_FontName), "");
            Eur1_SpNum = Parameter(nameof(Eur1_SpNum), false);
            // ExportFolder, like DefaultPrintFolder, JoinedTemplatesOutputFolder and
            // XmlExportFolder, starts as an empty string rather than null. Any code that reads a
            // folder setting has to handle "" as its starting value.
            ExportFolder = Parameter(nameof(ExportFolder), "");
            FillBalancingInfoOnN337document = Parameter(nameof(FillBalancingInfoOnN337document), false);
            Iga_AptFirm_T = Parameter(nameof(Iga_AptFirm_T), 0);
            Iga_IgaDarb_P = Parameter(nameof(Iga_IgaDarb_P), "");
            Iga_IgaDarb_T = Parameter(nameof(Iga_IgaDarb_T), 0);
            Iga_IgaFirm_P = Parameter(nameof(Iga_IgaFirm_P), "");
            Iga_IgaFirm_T = Parameter(nameof(Iga_IgaFirm_T), 0);
            INV_BSumApval = Parameter(nameof(INV_BSumApval), false);
            INV_DefValKod = Parameter(nameof(INV_DefValKod), "");
            INV_FontName = Parameter(nameof(INV_FontName), "");
            INV_PrkTextMore = Parameter(nameof(INV_PrkTextMore), false);
            INV_SumApval = Parameter(nameof(INV_SumApval), false);
            JoinedTemplatesOutputFolder = Parameter(nameof(JoinedTemplatesOutputFolder), "");
            LamantinasAddress = Parameter(nameof(LamantinasAddress), "");
            Lbl018 = Parameter(nameof(Lbl018), "");
            Lbl19 = Parameter(nameof(Lbl19), "");
            LblEur = Parameter(nameof(LblEur), "");
            lGaPo_KlaustiBlanko = Parameter(nameof(lGaPo_KlaustiBlanko), false);
            // This is the underscore-free PagalSabl, a separate setting from _PagalSabl above.
            PagalSabl = Parameter(nameof(PagalSabl), "");
            PAZ_AutoNumbering = Parameter(nameof(PAZ_AutoNumbering), false);
            PAZ_AutoNumbNumeris = Parameter(nameof(PAZ_AutoNumbNumeris), 0);
            PAZ_AutoNumbSerija = Parameter(nameof(PAZ_AutoNumbSerija), "");
            PAZ_FontName = Parameter(nameof(PAZ_FontName), "");
            PAZ_IMFIN = Parameter(nameof(PAZ_IMFIN), "");
            PAZ_ImPav = Parameter(nameof(PAZ_ImPav), "");
            PAZ_IMVAD = Parameter(nameof(PAZ_IMVAD), "");
            PAZ_PARDDOK = Parameter(nameof(PAZ_PARDDOK), "");
            ShowRequiredTaxesDocuments = Parameter(nameof(ShowRequiredTaxesDocuments), false);
            SMGS_FontName = Parameter(nameof(SMGS_FontName), "");
            SMGS_OldLnt = Parameter(nameof(SMGS_OldLnt), false);
            SMGS_SpNum = Parameter(nameof(SMGS_SpNum), false);
            SortD44List = Parameter(nameof(SortD44List), false);
            T5_BL1060 = Parameter(nameof(T5_BL1060), false);
            T5_T103V = Parameter(nameof(T5_T103V), false);
            T5_T110V = Parameter(nameof(T5_T110V), "");
            Tir_11_Float = Parameter(nameof(Tir_11_Float), false);
            Tir_12_Sum = Parameter(nameof(Tir_12_Sum), false);
            TIR_AskTemplate = Parameter(nameof(TIR_AskTemplate), false);
            Tir_FontName = Parameter(nameof(Tir_FontName), "");
            Tir_SpBendrL11 = Parameter(nameof(Tir_SpBendrL11), false);
            Tir_T14V = Parameter(nameof(Tir_T14V), "");
            TirByOther_09 = Parameter(nameof(TirByOther_09), false);
            TirByOther_09to = Parameter(nameof(TirByOther_09to), "");
            Txt_bd = Parameter(nameof(Txt_bd), "");
            Txt_bdk = Parameter(nameof(Txt_bdk), "");
            Txt_t5 = Parameter(nameof(Txt_t5), "");
            XmlExportFolder = Parameter(nameof(XmlExportFolder), "");
        }

        /// <summary>
        /// Each property is get-only, so it cannot be replaced once the constructor assigns it.
        /// Adding a setting takes both a property here and a matching Parameter call in the
        /// constructor, with a value of the same type. A property with no such call stays null.
        /// </summary>
        public ParameterEngineCore<int> _akc_nor0 { get; }
        public ParameterEngineCore<int> _akc_nul { get; }
        public ParameterEngineCore<int> _AllwaysAskBDtype { get; }
        public ParameterEngineCore<string> _AutoVisoms { get; }
        public ParameterEngineCore<string> _cBD_L49Kod { get; }
        public ParameterEngineCore<string> _cBD_L49Sal { get; }
        public ParameterEngineCore<string> _cBD_L49Tip { get; }
        public ParameterEngineCore<bool> _defa_D003 { get; }
        public ParameterEngineCore<bool> _defa_D004 { get; }
        public ParameterEngineCore<bool> _defa_D005 { get; }
        public ParameterEngineCore<string> _defa_d013 { get; }
        public ParameterEngineCore<string> _defa_D3711 { get; }
        public ParameterEngineCore<string> _defa_D3712 { get; }
        public ParameterEngineCore<int> _defa_ds4 { get; }
        public ParameterEngineCore<bool> _defa_NCTS { get; }
        public ParameterEngineCore<string> _defa_SUPTIP { get; }
        public ParameterEngineCore<string> _EMail_cElPast { get; }
        public ParameterEngineCore<string> _EMail_cKontaktAsm { get; }
        public ParameterEngineCore<string> _EMail_cServerAdr { get; }
        public ParameterEngineCore<string> _EMail_cTelef { get; }
        public ParameterEngineCore<int> _EMail_nServerPort { get; }
        public ParameterEngineCore<string> _exp_dds1 { get; }
        public ParameterEngineCore<bool> _FillByAuthBD { get; }
        public ParameterEngineCore<bool> _FillByAuthBDK { get; }
        public ParameterEngineCore<bool> _KursSkolData { get; }
        public ParameterEngineCore<bool> _l01_kontr { get; }
        public ParameterEngineCore<bool> _L2_L15 { get; }
        public ParameterEngineCore<bool> _l31_Kontchk { get; }
        public ParameterEngineCore<bool> _L35_L38 { get; }
        public ParameterEngineCore<bool> _L40_Auto { get; }
        public ParameterEngineCore<bool> _L40_Auto_No { get; }
        public ParameterEngineCore<bool> _l40_chk { get; }
        public ParameterEngineCore<string> _L40_Kodas { get; }
        public ParameterEngineCore<int> _L40_NrEK { get; }
        public ParameterEngineCore<int> _L40_Numer { get; }
        public ParameterEngineCore<string> _L40_Skirt { get; }
        public ParameterEngineCore<string> _L40_Tipas { get; }
        public ParameterEngineCore<bool> _l47_chk { get; }
        public ParameterEngineCore<bool> _L8_L17 { get; }
        public ParameterEngineCore<bool> _lA_chk { get; }
        public ParameterEngineCore<bool> _lBD_L06toL31 { get; }
        public ParameterEngineCore<bool> _lBD_L50ByL18 { get; }
        public ParameterEngineCore<bool> _lBD_PrnLrnBarkod { get; }
        public ParameterEngineCore<bool> _lBDKPPrnMZymosDat { get; }
        public ParameterEngineCore<bool> _Ld35b { get; }
        public ParameterEngineCore<bool> _lT5_L312Pav3eil { get; }
        public ParameterEngineCore<int> _mui_nor0 { get; }
        public ParameterEngineCore<string> _PagalSabl { get; }
        public ParameterEngineCore<string> _POL_GADR { get; }
        public ParameterEngineCore<string> _POL_GARIST { get; }
        public ParameterEngineCore<string> _POL_GKOD { get; }
        public ParameterEngineCore<string> _POL_GPAV { get; }
        public ParameterEngineCore<bool> _POL_GUSE { get; }
        public ParameterEngineCore<string> _POL_IGAV { get; }
        public ParameterEngineCore<string> _POL_ISVIST { get; }
        public ParameterEngineCore<bool> _POL_LAPR { get; }
        public ParameterEngineCore<bool> _POL_LMPR { get; }
        public ParameterEngineCore<string> _POL_VIET { get; }
        public ParameterEngineCore<string> _PolBlank { get; }
        public ParameterEngineCore<int> _pvm_atl { get; }
        public ParameterEngineCore<int> _pvm_nor0 { get; }
        public ParameterEngineCore<bool> _send_mdas_chk { get; }
        public ParameterEngineCore<bool> _spsd_bgrafa { get; }
        public ParameterEngineCore<int> _SpZenklSk { get; }
        public ParameterEngineCore<int> _vie_flg { get; }
        public ParameterEngineCore<string> _vie_txt { get; }
        public ParameterEngineCore<string> Air_FontName { get; }
        public ParameterEngineCore<string> Air_Vieta { get; }
        public ParameterEngineCore<string> ATR_A13V { get; }
        public ParameterEngineCore<string> ATR_FontName { get; }
        public ParameterEngineCore<bool> ATR_SpNum { get; }
        public ParameterEngineCore<string> AutoVisoms { get; }
        public ParameterEngineCore<bool> BDKc_nch { get; }
        public ParameterEngineCore<bool> BDKdal_fil { get; }
        public ParameterEngineCore<string> BDKdal_num { get; }
        public ParameterEngineCore<string> BDKexp_MDF1 { get; }
        public ParameterEngineCore<string> BDKexp_MDF2 { get; }
        public ParameterEngineCore<bool> BDKGavEoriKod { get; }
        public ParameterEngineCore<bool> BDKGo2NxtPrk { get; }
        public ParameterEngineCore<bool> BDKmdf_akn { get; }
        public ParameterEngineCore<int> BDKmdf_app { get; }
        public ParameterEngineCore<int> BDKmdf_lkl { get; }
        public ParameterEngineCore<bool> BDKmdfANDppm { get; }
        public ParameterEngineCore<bool> BDKmdfANDppmChangeDisk { get; }
        public ParameterEngineCore<bool> BDKSarCorr { get; }
        public ParameterEngineCore<int> Chk_bd { get; }
        public ParameterEngineCore<int> Chk_bdk { get; }
        public ParameterEngineCore<int> Chk_t5 { get; }
        public ParameterEngineCore<bool> CMR_10_YES { get; }
        public ParameterEngineCore<bool> CMR_11_2sk { get; }
        public ParameterEngineCore<bool> CMR_11_Float { get; }
        public ParameterEngineCore<bool> CMR_5_YES { get; }
        public ParameterEngineCore<bool> CMR_6_12_YES { get; }
        public ParameterEngineCore<bool> CMR_C13 { get; }
        public ParameterEngineCore<bool> CMR_C21Flg { get; }
        public ParameterEngineCore<string> CMR_C21Txt { get; }
        public ParameterEngineCore<string> CMR_FontName { get; }
        public ParameterEngineCore<bool> CMR_KlaustiBlanko { get; }
        public ParameterEngineCore<int> CMR_PrSarKaiVirsSk { get; }
        public ParameterEngineCore<bool> CMR_SG_IV { get; }
        public ParameterEngineCore<int> CMR_SG_What { get; }
        public ParameterEngineCore<bool> CMR_SpBendrL11 { get; }
        public ParameterEngineCore<bool> CMR_SpBendrL12 { get; }
        public ParameterEngineCore<bool> CMR_SpNum { get; }
        public ParameterEngineCore<string> DefaultPrintFolder { get; }
        public ParameterEngineCore<string> Eur1_E02S { get; }
        public ParameterEngineCore<string> Eur1_E02S0 { get; }
        public ParameterEngineCore<bool> Eur1_E02S0Prn { get; }
        public ParameterEngineCore<bool> Eur1_E11POZ { get; }
        public ParameterEngineCore<string> Eur1_E12V { get; }
        public ParameterEngineCore<string> Eur1_FontName { get; }
        public ParameterEngineCore<bool> Eur1_SpNum { get; }
        public ParameterEngineCore<string> ExportFolder { get; }
        public ParameterEngineCore<bool> FillBalancingInfoOnN337document { get; }
        public ParameterEngineCore<int> Iga_AptFirm_T { get; }
        public ParameterEngineCore<string> Iga_IgaDarb_P { get; }
        public ParameterEngineCore<int> Iga_IgaDarb_T { get; }
        public ParameterEngineCore<string> Iga_IgaFirm_P { get; }
        public ParameterEngineCore<int> Iga_IgaFirm_T { get; }
        public ParameterEngineCore<bool> INV_BSumApval { get; }
        public ParameterEngineCore<string> INV_DefValKod { get; }
        public ParameterEngineCore<string> INV_FontName { get; }
        public ParameterEngineCore<bool> INV_PrkTextMore { get; }
        public ParameterEngineCore<bool> INV_SumApval { get; }
        public ParameterEngineCore<string> JoinedTemplatesOutputFolder { get; }
        public ParameterEngineCore<string> LamantinasAddress { get; }
        public ParameterEngineCore<string> Lbl018 { get; }
        public ParameterEngineCore<string> Lbl19 { get; }
        public ParameterEngineCore<string> LblEur { get; }
        public ParameterEngineCore<bool> lGaPo_KlaustiBlanko { get; }
        public ParameterEngineCore<string> PagalSabl { get; }
        public ParameterEngineCore<bool> PAZ_AutoNumbering { get; }
        public ParameterEngineCore<int> PAZ_AutoNumbNumeris { get; }
        public ParameterEngineCore<string> PAZ_AutoNumbSerija { get; }
        public ParameterEngineCore<string> PAZ_FontName { get; }
        public ParameterEngineCore<string> PAZ_IMFIN { get; }
        public ParameterEngineCore<string> PAZ_ImPav { get; }
        public ParameterEngineCore<string> PAZ_IMVAD { get; }
        public ParameterEngineCore<string> PAZ_PARDDOK { get; }
        public ParameterEngineCore<bool> ShowRequiredTaxesDocuments { get; }
        public ParameterEngineCore<string> SMGS_FontName { get; }
        public ParameterEngineCore<bool> SMGS_OldLnt { get; }
        public ParameterEngineCore<bool> SMGS_SpNum { get; }
        public ParameterEngineCore<bool> SortD44List { get; }
        public ParameterEngineCore<bool> T5_BL1060 { get; }
        public ParameterEngineCore<bool> T5_T103V { get; }
        public ParameterEngineCore<string> T5_T110V { get; }
        public ParameterEngineCore<bool> Tir_11_Float { get; }
        public ParameterEngineCore<bool> Tir_12_Sum { get; }
        public ParameterEngineCore<bool> TIR_AskTemplate { get; }
        public ParameterEngineCore<string> Tir_FontName { get; }
        public ParameterEngineCore<bool> Tir_SpBendrL11 { get; }
        public ParameterEngineCore<string> Tir_T14V { get; }
        public ParameterEngineCore<bool> TirByOther_09 { get; }
        public ParameterEngineCore<string> TirByOther_09to { get; }
        public ParameterEngineCore<string> Txt_bd { get; }
        public ParameterEngineCore<string> Txt_bdk { get; }
        public ParameterEngineCore<string> Txt_t5 { get; }
        public ParameterEngineCore<string> XmlExportFolder { get; }

        /// <summary>
        /// Each label text is fetched from Lang on every read and is never cached. The key is the
        /// property's own name through nameof, so renaming a property changes the key it asks for.
        /// </summary>
        public string lbl1 => Lang.GetString(nameof(lbl1));
        public string lblDal1 => Lang.GetString(nameof(lblDal1));
        public string Lbl15 => Lang.GetString(nameof(Lbl15));
        public string Lbl17 => Lang.GetString(nameof(Lbl17));
        /// <summary>
        /// Lbl18 is a Lang lookup, while Lbl018 and Lbl19 above are stored settings. The names
        /// differ only by a zero or a digit, so check which kind is wanted before using one.
        /// </summary>
        public string Lbl18 => Lang.GetString(nameof(Lbl18));
        public string Lbl110 => Lang.GetString(nameof(Lbl110));
        public string Lbl111 => Lang.GetString(nameof(Lbl111));
        public string Lbl113 => Lang.GetString(nameof(Lbl113));
        public string Lbl114 => Lang.GetString(nameof(Lbl114));
        public string Lbl115 => Lang.GetString(nameof(Lbl115));

        /// <summary>
        /// Folder the automatically made document PDFs are written to.
        /// </summary>
        public string PdfExportDirectory => MuitineEnvironment.PrintDirectory;
    }
}
