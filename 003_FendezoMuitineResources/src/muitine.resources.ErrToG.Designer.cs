namespace Fendezo.Muitine.Resources {
    public partial class muitine_resources {
        
        public static string Err_NenurodytiPirminiaiDok {
            get {
                return ResourceManager.GetString("Err_NenurodytiPirminiaiDok", resourceCulture);
            }
        }
        
        public static string Err_NenurodytiZenklaiNr {
            get {
                return ResourceManager.GetString("Err_NenurodytiZenklaiNr", resourceCulture);
            }
        }
        
        public static string Err_NurodytiEori {
            get {
                return ResourceManager.GetString("Err_NurodytiEori", resourceCulture);
            }
        }
        
        public static string Err_PageidavimoNukreiptiLrn {
            get {
                return ResourceManager.GetString("Err_PageidavimoNukreiptiLrn", resourceCulture);
            }
        }
        
        public static string Err_PakuociuKiekisNepildomas {
            get {
                return ResourceManager.GetString("Err_PakuociuKiekisNepildomas", resourceCulture);
            }
        }
        
        public static string Err_PakuociuZenklaiKiekis {
            get {
                return ResourceManager.GetString("Err_PakuociuZenklaiKiekis", resourceCulture);
            }
        }
        
        public static string Err_VienetuKiekisNepildomas {
            get {
                return ResourceManager.GetString("Err_VienetuKiekisNepildomas", resourceCulture);
            }
        }
        
        public static string ErrNenurodytaAtsaukimoPriezastis {
            get {
                return ResourceManager.GetString("ErrNenurodytaAtsaukimoPriezastis", resourceCulture);
            }
        }
        
        public static string ErrNenurodytaBrutoMase {
            get {
                return ResourceManager.GetString("ErrNenurodytaBrutoMase", resourceCulture);
            }
        }
        
        public static string ErrNenurodytaByla {
            get {
                return ResourceManager.GetString("ErrNenurodytaByla", resourceCulture);
            }
        }
        
        public static string ErrNenurodytaPristatymoData {
            get {
                return ResourceManager.GetString("ErrNenurodytaPristatymoData", resourceCulture);
            }
        }
        
        public static string ErrNenurodytasAprasymas {
            get {
                return ResourceManager.GetString("ErrNenurodytasAprasymas", resourceCulture);
            }
        }
        
        public static string ErrNenurodytasDeklaracijosTipas {
            get {
                return ResourceManager.GetString("ErrNenurodytasDeklaracijosTipas", resourceCulture);
            }
        }
        
        public static string ErrNenurodytasGarTipas {
            get {
                return ResourceManager.GetString("ErrNenurodytasGarTipas", resourceCulture);
            }
        }
        
        public static string ErrNenurodytasPirminisDok {
            get {
                return ResourceManager.GetString("ErrNenurodytasPirminisDok", resourceCulture);
            }
        }
        
        public static string ErrNenurodytasPrekiuSkaicius {
            get {
                return ResourceManager.GetString("ErrNenurodytasPrekiuSkaicius", resourceCulture);
            }
        }
        
        public static string ErrNenurodytasUzklausosTipas {
            get {
                return ResourceManager.GetString("ErrNenurodytasUzklausosTipas", resourceCulture);
            }
        }
        
        public static string ErrNenurodytiDetalusMuitines {
            get {
                return ResourceManager.GetString("ErrNenurodytiDetalusMuitines", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorNo {
            get {
                return ResourceManager.GetString("ErrorNo", resourceCulture);
            }
        }
        
        public static string ESValstybe {
            get {
                return ResourceManager.GetString("ESValstybe", resourceCulture);
            }
        }
        
        public static string EUR1 {
            get {
                return ResourceManager.GetString("EUR1", resourceCulture);
            }
        }
        
        public static string Eur1DescriptionForMultiline {
            get {
                return ResourceManager.GetString("Eur1DescriptionForMultiline", resourceCulture);
            }
        }
        
        public static string Eur1Pavyzdziai {
            get {
                return ResourceManager.GetString("Eur1Pavyzdziai", resourceCulture);
            }
        }
        
        public static string Eur2Puse {
            get {
                return ResourceManager.GetString("Eur2Puse", resourceCulture);
            }
        }
        
        public static string EurArchyvas {
            get {
                return ResourceManager.GetString("EurArchyvas", resourceCulture);
            }
        }
        
        public static string EurIdNr {
            get {
                return ResourceManager.GetString("EurIdNr", resourceCulture);
            }
        }
        
        public static string EurNr {
            get {
                return ResourceManager.GetString("EurNr", resourceCulture);
            }
        }
        
        public static string Excise {
            get {
                return ResourceManager.GetString("Excise", resourceCulture);
            }
        }
        
        public static string ExciseTaxCalculation {
            get {
                return ResourceManager.GetString("ExciseTaxCalculation", resourceCulture);
            }
        }
        
        public static string ExecutedOnDate {
            get {
                return ResourceManager.GetString("ExecutedOnDate", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string ExportDeclarationThisFieldMustBeEmpty {
            get {
                return ResourceManager.GetString("ExportDeclarationThisFieldMustBeEmpty", resourceCulture);
            }
        }
        
        public static string ExportingBDNo {
            get {
                return ResourceManager.GetString("ExportingBDNo", resourceCulture);
            }
        }
        
        public static string F_CMR_AGNA {
            get {
                return ResourceManager.GetString("F_CMR_AGNA", resourceCulture);
            }
        }
        
        public static string F_CMR_B_P_1 {
            get {
                return ResourceManager.GetString("F_CMR_B/P_1", resourceCulture);
            }
        }
        
        public static string F_CMR_B_P_2 {
            get {
                return ResourceManager.GetString("F_CMR_B/P_2", resourceCulture);
            }
        }
        
        public static string F_CMR_B_P_3 {
            get {
                return ResourceManager.GetString("F_CMR_B/P_3", resourceCulture);
            }
        }
        
        public static string F_CMR_BLANK_1 {
            get {
                return ResourceManager.GetString("F_CMR_BLANK_1", resourceCulture);
            }
        }
        
        public static string F_CMR_BLANK_2 {
            get {
                return ResourceManager.GetString("F_CMR_BLANK_2", resourceCulture);
            }
        }
        
        public static string F_CMR_BLANK_3 {
            get {
                return ResourceManager.GetString("F_CMR_BLANK_3", resourceCulture);
            }
        }
        
        public static string F_CMR_BLANK_4 {
            get {
                return ResourceManager.GetString("F_CMR_BLANK_4", resourceCulture);
            }
        }
        
        public static string F_CMR_BLANK_5 {
            get {
                return ResourceManager.GetString("F_CMR_BLANK_5", resourceCulture);
            }
        }
        
        public static string F_CMR_BY_1 {
            get {
                return ResourceManager.GetString("F_CMR_BY_1", resourceCulture);
            }
        }
        
        public static string F_CMR_DE_1 {
            get {
                return ResourceManager.GetString("F_CMR_DE_1", resourceCulture);
            }
        }
        
        public static string F_CMR_DE_2 {
            get {
                return ResourceManager.GetString("F_CMR_DE_2", resourceCulture);
            }
        }
        
        public static string F_CMR_DE_HOYER {
            get {
                return ResourceManager.GetString("F_CMR_DE_HOYER", resourceCulture);
            }
        }
        
        public static string F_CMR_DUMSA {
            get {
                return ResourceManager.GetString("F_CMR_DUMSA", resourceCulture);
            }
        }
        
        public static string F_CMR_DUMSA_2 {
            get {
                return ResourceManager.GetString("F_CMR_DUMSA_2", resourceCulture);
            }
        }
        
        public static string F_CMR_FI_1 {
            get {
                return ResourceManager.GetString("F_CMR_FI_1", resourceCulture);
            }
        }
        
        public static string F_CMR_KZ_1 {
            get {
                return ResourceManager.GetString("F_CMR_KZ_1", resourceCulture);
            }
        }
        
        public static string F_CMR_LINAVOS_S {
            get {
                return ResourceManager.GetString("F_CMR_LINAVOS_S", resourceCulture);
            }
        }
        
        public static string F_CMR_LINAVOS_S_2 {
            get {
                return ResourceManager.GetString("F_CMR_LINAVOS_S_2", resourceCulture);
            }
        }
        
        public static string F_CMR_LINAVOS_S_3 {
            get {
                return ResourceManager.GetString("F_CMR_LINAVOS_S_3", resourceCulture);
            }
        }
        
        public static string F_CMR_LINAVOS_S_4 {
            get {
                return ResourceManager.GetString("F_CMR_LINAVOS_S_4", resourceCulture);
            }
        }
        
        public static string F_CMR_LV_1 {
            get {
                return ResourceManager.GetString("F_CMR_LV_1", resourceCulture);
            }
        }
        
        public static string F_CMR_MAGORA1 {
            get {
                return ResourceManager.GetString("F_CMR_MAGORA1", resourceCulture);
            }
        }
        
        public static string F_CMR_MAGORA2 {
            get {
                return ResourceManager.GetString("F_CMR_MAGORA2", resourceCulture);
            }
        }
        
        public static string F_CMR_NL_1 {
            get {
                return ResourceManager.GetString("F_CMR_NL_1", resourceCulture);
            }
        }
        
        public static string F_CMR_RESP_BL {
            get {
                return ResourceManager.GetString("F_CMR_RESP.BL", resourceCulture);
            }
        }
        
        public static string F_CMR_RU_1 {
            get {
                return ResourceManager.GetString("F_CMR_RU_1", resourceCulture);
            }
        }
        
        public static string F_CMR_RU_2 {
            get {
                return ResourceManager.GetString("F_CMR_RU_2", resourceCulture);
            }
        }
        
        public static string Failas {
            get {
                return ResourceManager.GetString("Failas", resourceCulture);
            }
        }
        
        public static string FailedCurrencyRatesDownload {
            get {
                return ResourceManager.GetString("FailedCurrencyRatesDownload", resourceCulture);
            }
        }
        
        public static string FailedToImport {
            get {
                return ResourceManager.GetString("FailedToImport", resourceCulture);
            }
        }
        
        public static string Faksas {
            get {
                return ResourceManager.GetString("Faksas", resourceCulture);
            }
        }
        
        public static string FaktineIstaiga {
            get {
                return ResourceManager.GetString("FaktineIstaiga", resourceCulture);
            }
        }
        
        public static string Favorites {
            get {
                return ResourceManager.GetString("Favorites", resourceCulture);
            }
        }
        
        public static string FieldADestinationStationIsEmpty {
            get {
                return ResourceManager.GetString("FieldADestinationStationIsEmpty", resourceCulture);
            }
        }
        
        public static string FieldADestinationStationIsNotEmpty {
            get {
                return ResourceManager.GetString("FieldADestinationStationIsNotEmpty", resourceCulture);
            }
        }
        
        public static string FieldMustBeEmptyInImportBDK {
            get {
                return ResourceManager.GetString("FieldMustBeEmptyInImportBDK", resourceCulture);
            }
        }
        
        public static string FieldMustBeEmptyWhenProcedureTypeXLXX {
            get {
                return ResourceManager.GetString("FieldMustBeEmptyWhenProcedureTypeXLXX", resourceCulture);
            }
        }
        
        public static string FieldMustBeEmptyWithYPATAPLA {
            get {
                return ResourceManager.GetString("FieldMustBeEmptyWithYPATAPLA", resourceCulture);
            }
        }
        
        public static string FieldS0203IsEmpty {
            get {
                return ResourceManager.GetString("FieldS0203IsEmpty", resourceCulture);
            }
        }
        
        public static string FieldS0203IsXFER {
            get {
                return ResourceManager.GetString("FieldS0203IsXFER", resourceCulture);
            }
        }
        
        public static string FieldS0203MustBeXFER {
            get {
                return ResourceManager.GetString("FieldS0203MustBeXFER", resourceCulture);
            }
        }
        
        public static string FieldS11 {
            get {
                return ResourceManager.GetString("FieldS11", resourceCulture);
            }
        }
        
        public static string FieldS112 {
            get {
                return ResourceManager.GetString("FieldS112", resourceCulture);
            }
        }
        
        public static string FieldS113 {
            get {
                return ResourceManager.GetString("FieldS113", resourceCulture);
            }
        }
        
        public static string FieldS114 {
            get {
                return ResourceManager.GetString("FieldS114", resourceCulture);
            }
        }
        
        public static string FieldS12DateAndTimeIsEmpty {
            get {
                return ResourceManager.GetString("FieldS12DateAndTimeIsEmpty", resourceCulture);
            }
        }
        
        public static string FieldS12DateAndTimeIsNotEmpty {
            get {
                return ResourceManager.GetString("FieldS12DateAndTimeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string FieldS12ExportDeclarationHasNoDateAndTime {
            get {
                return ResourceManager.GetString("FieldS12ExportDeclarationHasNoDateAndTime", resourceCulture);
            }
        }
        
        public static string FieldS17LoadingPlaceIsEmpty {
            get {
                return ResourceManager.GetString("FieldS17LoadingPlaceIsEmpty", resourceCulture);
            }
        }
        
        public static string FieldS17LoadingPlaceIsNotCorrect {
            get {
                return ResourceManager.GetString("FieldS17LoadingPlaceIsNotCorrect", resourceCulture);
            }
        }
        
        public static string FieldS17LoadingPlaceIsNotEmpty {
            get {
                return ResourceManager.GetString("FieldS17LoadingPlaceIsNotEmpty", resourceCulture);
            }
        }
        
        public static string FieldS18LoadingPlaceIsEmpty {
            get {
                return ResourceManager.GetString("FieldS18LoadingPlaceIsEmpty", resourceCulture);
            }
        }
        
        public static string FieldS18LoadingPlaceIsNotEmpty {
            get {
                return ResourceManager.GetString("FieldS18LoadingPlaceIsNotEmpty", resourceCulture);
            }
        }
        
        public static string FieldS18UnloadingPlaceIsNotCorrect {
            get {
                return ResourceManager.GetString("FieldS18UnloadingPlaceIsNotCorrect", resourceCulture);
            }
        }
        
        public static string FieldTitle {
            get {
                return ResourceManager.GetString("FieldTitle", resourceCulture);
            }
        }
        
        public static string FileDoesNotExists {
            get {
                return ResourceManager.GetString("FileDoesNotExists", resourceCulture);
            }
        }
        
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        public static string FillCarData {
            get {
                return ResourceManager.GetString("FillCarData", resourceCulture);
            }
        }
        
        public static string FillGunData {
            get {
                return ResourceManager.GetString("FillGunData", resourceCulture);
            }
        }
        
        public static string FillingBody {
            get {
                return ResourceManager.GetString("FillingBody", resourceCulture);
            }
        }
        
        public static string FillingCollectionAvailableValues {
            get {
                return ResourceManager.GetString("FillingCollectionAvailableValues", resourceCulture);
            }
        }
        
        public static string FillingCollectionCodeMustBeEmpty {
            get {
                return ResourceManager.GetString("FillingCollectionCodeMustBeEmpty", resourceCulture);
            }
        }
        
        public static string FillingHeader {
            get {
                return ResourceManager.GetString("FillingHeader", resourceCulture);
            }
        }
        
        public static string FillingProperty {
            get {
                return ResourceManager.GetString("FillingProperty", resourceCulture);
            }
        }
        
        public static string FillingSimpleProcedureD012ValidOnlyC {
            get {
                return ResourceManager.GetString("FillingSimpleProcedureD012ValidOnlyC", resourceCulture);
            }
        }
        
        public static string FiltravimasRusiavimas {
            get {
                return ResourceManager.GetString("FiltravimasRusiavimas", resourceCulture);
            }
        }
        
        public static string Finansininkas {
            get {
                return ResourceManager.GetString("Finansininkas", resourceCulture);
            }
        }
        
        public static string FirstArrivalPlaceCannotBeSameAsCustoms {
            get {
                return ResourceManager.GetString("FirstArrivalPlaceCannotBeSameAsCustoms", resourceCulture);
            }
        }
        
        public static string FirstTwoSymbolsMustBeCountryCode {
            get {
                return ResourceManager.GetString("FirstTwoSymbolsMustBeCountryCode", resourceCulture);
            }
        }
        
        public static string Fixed {
            get {
                return ResourceManager.GetString("Fixed", resourceCulture);
            }
        }
        
        public static string FizinisAsmuo {
            get {
                return ResourceManager.GetString("FizinisAsmuo", resourceCulture);
            }
        }
        
        public static string FolderNotFound {
            get {
                return ResourceManager.GetString("FolderNotFound", resourceCulture);
            }
        }
        
        public static string FOR {
            get {
                return ResourceManager.GetString("FOR", resourceCulture);
            }
        }
        
        public static string ForEveryGoodMIFMustBeFilledOtherExpenses {
            get {
                return ResourceManager.GetString("ForEveryGoodMIFMustBeFilledOtherExpenses", resourceCulture);
            }
        }
        
        public static string Formule {
            get {
                return ResourceManager.GetString("Formule", resourceCulture);
            }
        }
        
        public static string FormuojamiDRinkiniai {
            get {
                return ResourceManager.GetString("FormuojamiDRinkiniai", resourceCulture);
            }
        }
        
        public static string ForReimportatedGoodsComponents {
            get {
                return ResourceManager.GetString("ForReimportatedGoodsComponents", resourceCulture);
            }
        }
        
        public static string ForTemporaryGoodsForRecycle {
            get {
                return ResourceManager.GetString("ForTemporaryGoodsForRecycle", resourceCulture);
            }
        }
        
        public static string ForThisItemAdditionalUnitMustBeEmpty {
            get {
                return ResourceManager.GetString("ForThisItemAdditionalUnitMustBeEmpty", resourceCulture);
            }
        }
        
        public static string FreeOutgoingGoodsAndNumber {
            get {
                return ResourceManager.GetString("FreeOutgoingGoodsAndNumber", resourceCulture);
            }
        }
        
        public static string From28 {
            get {
                return ResourceManager.GetString("From28", resourceCulture);
            }
        }
        
        public static string From8 {
            get {
                return ResourceManager.GetString("From8", resourceCulture);
            }
        }
        
        public static string FromL14 {
            get {
                return ResourceManager.GetString("FromL14", resourceCulture);
            }
        }
        
        public static string FromL18List {
            get {
                return ResourceManager.GetString("FromL18List", resourceCulture);
            }
        }
        
        public static string FromL2 {
            get {
                return ResourceManager.GetString("FromL2", resourceCulture);
            }
        }
        
        public static string FromL21List {
            get {
                return ResourceManager.GetString("FromL21List", resourceCulture);
            }
        }
        
        public static string FromTxt {
            get {
                return ResourceManager.GetString("FromTxt", resourceCulture);
            }
        }
        
        public static string FuelType_ {
            get {
                return ResourceManager.GetString("FuelType_", resourceCulture);
            }
        }
        
        public static string FunkcijosSu {
            get {
                return ResourceManager.GetString("FunkcijosSu", resourceCulture);
            }
        }
        
        public static string FV_ {
            get {
                return ResourceManager.GetString("FV_", resourceCulture);
            }
        }
        
        public static string GabenimasUzbaigtas {
            get {
                return ResourceManager.GetString("GabenimasUzbaigtas", resourceCulture);
            }
        }
        
        public static string GabenimoRegistracijosNr {
            get {
                return ResourceManager.GetString("GabenimoRegistracijosNr", resourceCulture);
            }
        }
        
        public static string GabentiLeista {
            get {
                return ResourceManager.GetString("GabentiLeista", resourceCulture);
            }
        }
        
        public static string GalimaSukurtiTikPagal507 {
            get {
                return ResourceManager.GetString("GalimaSukurtiTikPagal507", resourceCulture);
            }
        }
        
        public static string GaliojaIki {
            get {
                return ResourceManager.GetString("GaliojaIki", resourceCulture);
            }
        }
        
        public static string GaliojaMIIsvykimoDataIki {
            get {
                return ResourceManager.GetString("GaliojaMIIsvykimoDataIki", resourceCulture);
            }
        }
        
        public static string Garantija {
            get {
                return ResourceManager.GetString("Garantija", resourceCulture);
            }
        }
        
        public static string Garantijos {
            get {
                return ResourceManager.GetString("Garantijos", resourceCulture);
            }
        }
        
        public static string GarantijosApribojimai {
            get {
                return ResourceManager.GetString("GarantijosApribojimai", resourceCulture);
            }
        }
        
        public static string GarantijosIstaiga {
            get {
                return ResourceManager.GetString("GarantijosIstaiga", resourceCulture);
            }
        }
        
        public static string GarantijosRegNr {
            get {
                return ResourceManager.GetString("GarantijosRegNr", resourceCulture);
            }
        }
        
        public static string GarantijuPaieska {
            get {
                return ResourceManager.GetString("GarantijuPaieska", resourceCulture);
            }
        }
        
        public static string GarantijuSarasas {
            get {
                return ResourceManager.GetString("GarantijuSarasas", resourceCulture);
            }
        }
        
        public static string GarantijuTipai {
            get {
                return ResourceManager.GetString("GarantijuTipai", resourceCulture);
            }
        }
        
        public static string GarantoRekvizitai {
            get {
                return ResourceManager.GetString("GarantoRekvizitai", resourceCulture);
            }
        }
        
        public static string GarantoRekvizitaiKt {
            get {
                return ResourceManager.GetString("GarantoRekvizitaiKt", resourceCulture);
            }
        }
        
        public static string GatveNr {
            get {
                return ResourceManager.GetString("GatveNr", resourceCulture);
            }
        }
        
        public static string GatveNumeris {
            get {
                return ResourceManager.GetString("GatveNumeris", resourceCulture);
            }
        }
        
        public static string GaunamaMokesciuInformacija {
            get {
                return ResourceManager.GetString("GaunamaMokesciuInformacija", resourceCulture);
            }
        }
        
        public static string GaunamasAtnaujinamuPranesimuSarasas {
            get {
                return ResourceManager.GetString("GaunamasAtnaujinamuPranesimuSarasas", resourceCulture);
            }
        }
        
        public static string GaunamiKlaida {
            get {
                return ResourceManager.GetString("GaunamiKlaida", resourceCulture);
            }
        }
        
        public static string Gavejas {
            get {
                return ResourceManager.GetString("Gavejas", resourceCulture);
            }
        }
        
        public static string GAVEJAS00500 {
            get {
                return ResourceManager.GetString("GAVEJAS00500", resourceCulture);
            }
        }
        
        public static string Gavejui {
            get {
                return ResourceManager.GetString("Gavejui", resourceCulture);
            }
        }
        
        public static string GavejuL08Sarasas {
            get {
                return ResourceManager.GetString("GavejuL08Sarasas", resourceCulture);
            }
        }
        
        public static string GDescription {
            get {
                return ResourceManager.GetString("GDescription", resourceCulture);
            }
        }
        
        public static string Gelez_nust_mase {
            get {
                return ResourceManager.GetString("Gelez.nust.mase", resourceCulture);
            }
        }
        
        public static string Generate {
            get {
                return ResourceManager.GetString("Generate", resourceCulture);
            }
        }
        
        public static string GenerateSpecificFile {
            get {
                return ResourceManager.GetString("GenerateSpecificFile", resourceCulture);
            }
        }
        
        public static string GeneratingMessage {
            get {
                return ResourceManager.GetString("GeneratingMessage", resourceCulture);
            }
        }
        
        public static string GenerationOfBAPcertificate {
            get {
                return ResourceManager.GetString("GenerationOfBAPcertificate", resourceCulture);
            }
        }
        
        public static string GeneruotiNauja {
            get {
                return ResourceManager.GetString("GeneruotiNauja", resourceCulture);
            }
        }
        
        public static string GeneruotiSertifikata {
            get {
                return ResourceManager.GetString("GeneruotiSertifikata", resourceCulture);
            }
        }
        
        public static string Geri {
            get {
                return ResourceManager.GetString("Geri", resourceCulture);
            }
        }
        
        public static string GeriNeperziureti {
            get {
                return ResourceManager.GetString("GeriNeperziureti", resourceCulture);
            }
        }
        
        public static string Gilyn {
            get {
                return ResourceManager.GetString("Gilyn", resourceCulture);
            }
        }
        
        public static string GoodCode_ {
            get {
                return ResourceManager.GetString("GoodCode_", resourceCulture);
            }
        }
        
        public static string GoodNo_ {
            get {
                return ResourceManager.GetString("GoodNo_", resourceCulture);
            }
        }
        
        public static string GoodsPriceNotSpecified {
            get {
                return ResourceManager.GetString("GoodsPriceNotSpecified", resourceCulture);
            }
        }
        
        public static string GoodsWhichTemporarelyTakenToRecycle {
            get {
                return ResourceManager.GetString("GoodsWhichTemporarelyTakenToRecycle", resourceCulture);
            }
        }
        
        public static string GoodValue {
            get {
                return ResourceManager.GetString("GoodValue", resourceCulture);
            }
        }
        
        public static string GoodWhichTemporarelyTakenToRecycle {
            get {
                return ResourceManager.GetString("GoodWhichTemporarelyTakenToRecycle", resourceCulture);
            }
        }
        
        public static string GoToFirstItem {
            get {
                return ResourceManager.GetString("GoToFirstItem", resourceCulture);
            }
        }
        
        public static string GoToLastItem {
            get {
                return ResourceManager.GetString("GoToLastItem", resourceCulture);
            }
        }
        
        public static string GoToNextItem {
            get {
                return ResourceManager.GetString("GoToNextItem", resourceCulture);
            }
        }
        
        public static string GoToPreviousItem {
            get {
                return ResourceManager.GetString("GoToPreviousItem", resourceCulture);
            }
        }
        
        public static string Grizti {
            get {
                return ResourceManager.GetString("Grizti", resourceCulture);
            }
        }
        
        public static string GRN {
            get {
                return ResourceManager.GetString("GRN", resourceCulture);
            }
        }
        
        public static string GrossWeight {
            get {
                return ResourceManager.GetString("GrossWeight", resourceCulture);
            }
        }
        
        public static string GryniejiPinigai {
            get {
                return ResourceManager.GetString("GryniejiPinigai", resourceCulture);
            }
        }
        
        public static string GrynujuPiniguDeklaracija {
            get {
                return ResourceManager.GetString("GrynujuPiniguDeklaracija", resourceCulture);
            }
        }
        
        public static string GuaranteeCompanyName {
            get {
                return ResourceManager.GetString("GuaranteeCompanyName", resourceCulture);
            }
        }
        
        public static string GuaranteeD52List {
            get {
                return ResourceManager.GetString("GuaranteeD52List", resourceCulture);
            }
        }
        
        public static string GuaranteeList {
            get {
                return ResourceManager.GetString("GuaranteeList", resourceCulture);
            }
        }
        
        public static string GuaranteeNameIsEmpty {
            get {
                return ResourceManager.GetString("GuaranteeNameIsEmpty", resourceCulture);
            }
        }
        
        public static string GuaranteeNumber13To23Symbols {
            get {
                return ResourceManager.GetString("GuaranteeNumber13To23Symbols", resourceCulture);
            }
        }
        
        public static string GuaranteeNumber4To12Symbols {
            get {
                return ResourceManager.GetString("GuaranteeNumber4To12Symbols", resourceCulture);
            }
        }
        
        public static string GuaranteeNumber6And7Symbols {
            get {
                return ResourceManager.GetString("GuaranteeNumber6And7Symbols", resourceCulture);
            }
        }
        
        public static string GuaranteeNumber8SymbolVOrB {
            get {
                return ResourceManager.GetString("GuaranteeNumber8SymbolVOrB", resourceCulture);
            }
        }
        
        public static string GuaranteeNumber9To17Symbols {
            get {
                return ResourceManager.GetString("GuaranteeNumber9To17Symbols", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberFifthToTwelveSymbols {
            get {
                return ResourceManager.GetString("GuaranteeNumberFifthToTwelveSymbols", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberFirstSymbolBOrD {
            get {
                return ResourceManager.GetString("GuaranteeNumberFirstSymbolBOrD", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberFirstThreeSymbols {
            get {
                return ResourceManager.GetString("GuaranteeNumberFirstThreeSymbols", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberFirstTwoSymbols {
            get {
                return ResourceManager.GetString("GuaranteeNumberFirstTwoSymbols", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberFourthSymbolVOrB {
            get {
                return ResourceManager.GetString("GuaranteeNumberFourthSymbolVOrB", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberFromThirdSymbolToEnd {
            get {
                return ResourceManager.GetString("GuaranteeNumberFromThirdSymbolToEnd", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberIsEmpty {
            get {
                return ResourceManager.GetString("GuaranteeNumberIsEmpty", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberIsIncorrect {
            get {
                return ResourceManager.GetString("GuaranteeNumberIsIncorrect", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberLengthMustEquals12WhenCode {
            get {
                return ResourceManager.GetString("GuaranteeNumberLengthMustEquals12WhenCode", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberLengthMustEquals13WhenCode {
            get {
                return ResourceManager.GetString("GuaranteeNumberLengthMustEquals13WhenCode", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberLengthMustEquals17WhenCode {
            get {
                return ResourceManager.GetString("GuaranteeNumberLengthMustEquals17WhenCode", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberMustContainsSymbolsWithCode {
            get {
                return ResourceManager.GetString("GuaranteeNumberMustContainsSymbolsWithCode", resourceCulture);
            }
        }
        
        public static string GuaranteeNumberSecondAndThirdSymbols {
            get {
                return ResourceManager.GetString("GuaranteeNumberSecondAndThirdSymbols", resourceCulture);
            }
        }
        
        public static string GuaranteeRegistrationNo {
            get {
                return ResourceManager.GetString("GuaranteeRegistrationNo", resourceCulture);
            }
        }
        
        public static string GuaranteesButton {
            get {
                return ResourceManager.GetString("GuaranteesButton", resourceCulture);
            }
        }
        
        public static string GuaranteesCodeMustBeEmptyWhenList {
            get {
                return ResourceManager.GetString("GuaranteesCodeMustBeEmptyWhenList", resourceCulture);
            }
        }
        
        public static string GuaranteesMustBeInList {
            get {
                return ResourceManager.GetString("GuaranteesMustBeInList", resourceCulture);
            }
        }
        
        public static string GuaranteesNumberMustHaveValueVarious {
            get {
                return ResourceManager.GetString("GuaranteesNumberMustHaveValueVarious", resourceCulture);
            }
        }
        
        public static string GuaranteeTotal {
            get {
                return ResourceManager.GetString("GuaranteeTotal", resourceCulture);
            }
        }
        
        public static string GuaranteeTotalCannotBeEmptyWhenTypeIsPaymentDelay {
            get {
                return ResourceManager.GetString("GuaranteeTotalCannotBeEmptyWhenTypeIsPaymentDelay", resourceCulture);
            }
        }
        
        public static string GuaranteeTotalIsNotCorrect {
            get {
                return ResourceManager.GetString("GuaranteeTotalIsNotCorrect", resourceCulture);
            }
        }
        
        public static string GuaranteeTotalLabel {
            get {
                return ResourceManager.GetString("GuaranteeTotalLabel", resourceCulture);
            }
        }
        
        public static string GuaranteeTotalMustBeEmptyWithType {
            get {
                return ResourceManager.GetString("GuaranteeTotalMustBeEmptyWithType", resourceCulture);
            }
        }
        
        public static string GuaranteeTotalMustBeEquatItemTaxesTotal {
            get {
                return ResourceManager.GetString("GuaranteeTotalMustBeEquatItemTaxesTotal", resourceCulture);
            }
        }
        
        public static string GuaranteeTypeIsNotCorrect {
            get {
                return ResourceManager.GetString("GuaranteeTypeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string GuaranteeTypeMustBe3WithD {
            get {
                return ResourceManager.GetString("GuaranteeTypeMustBe3WithD", resourceCulture);
            }
        }
    }
}
