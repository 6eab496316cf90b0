namespace Fendezo.Muitine.Resources {
    public partial class muitine_resources {
        
        public static string AtstovuiNepriskirtasSertifikatas {
            get {
                return ResourceManager.GetString("AtstovuiNepriskirtasSertifikatas", resourceCulture);
            }
        }
        
        public static string AtstovuSarasas {
            get {
                return ResourceManager.GetString("AtstovuSarasas", resourceCulture);
            }
        }
        
        public static string Attention {
            get {
                return ResourceManager.GetString("Attention", resourceCulture);
            }
        }
        
        public static string AtvSalis {
            get {
                return ResourceManager.GetString("AtvSalis", resourceCulture);
            }
        }
        
        public static string AtvykimoData {
            get {
                return ResourceManager.GetString("AtvykimoData", resourceCulture);
            }
        }
        
        public static string AtvykimoDuomenys {
            get {
                return ResourceManager.GetString("AtvykimoDuomenys", resourceCulture);
            }
        }
        
        public static string AtvykimoIstaiga {
            get {
                return ResourceManager.GetString("AtvykimoIstaiga", resourceCulture);
            }
        }
        
        public static string AtvykimoLrn {
            get {
                return ResourceManager.GetString("AtvykimoLrn", resourceCulture);
            }
        }
        
        public static string AtvykimoPranesima {
            get {
                return ResourceManager.GetString("AtvykimoPranesima", resourceCulture);
            }
        }
        
        public static string AtvykimoPranesimai {
            get {
                return ResourceManager.GetString("AtvykimoPranesimai", resourceCulture);
            }
        }
        
        public static string AtvykimoPranesimas {
            get {
                return ResourceManager.GetString("AtvykimoPranesimas", resourceCulture);
            }
        }
        
        public static string AtvykimoPranesimuPrekes {
            get {
                return ResourceManager.GetString("AtvykimoPranesimuPrekes", resourceCulture);
            }
        }
        
        public static string AtvykimoRedagavimas {
            get {
                return ResourceManager.GetString("AtvykimoRedagavimas", resourceCulture);
            }
        }
        
        public static string AtvyktiLeista {
            get {
                return ResourceManager.GetString("AtvyktiLeista", resourceCulture);
            }
        }
        
        public static string Aukstyn {
            get {
                return ResourceManager.GetString("Aukstyn", resourceCulture);
            }
        }
        
        public static string AutoCompleteGoodNameWithThisData {
            get {
                return ResourceManager.GetString("AutoCompleteGoodNameWithThisData", resourceCulture);
            }
        }
        
        public static string AutomatinisNumer {
            get {
                return ResourceManager.GetString("AutomatinisNumer", resourceCulture);
            }
        }
        
        public static string AutomobilioKuroRusis {
            get {
                return ResourceManager.GetString("AutomobilioKuroRusis", resourceCulture);
            }
        }
        
        public static string AutomobilioMarke {
            get {
                return ResourceManager.GetString("AutomobilioMarke", resourceCulture);
            }
        }
        
        public static string AutomVisoms {
            get {
                return ResourceManager.GetString("AutomVisoms", resourceCulture);
            }
        }
        
        public static string AutoVisomsPaaiskinimas {
            get {
                return ResourceManager.GetString("AutoVisomsPaaiskinimas", resourceCulture);
            }
        }
        
        public static string AvailableBDValuesWithCargoDescription {
            get {
                return ResourceManager.GetString("AvailableBDValuesWithCargoDescription", resourceCulture);
            }
        }
        
        public static string AvailableValues {
            get {
                return ResourceManager.GetString("AvailableValues", resourceCulture);
            }
        }
        
        public static string AvailableValuesDeclaringGoodsInCustomsStorage {
            get {
                return ResourceManager.GetString("AvailableValuesDeclaringGoodsInCustomsStorage", resourceCulture);
            }
        }
        
        public static string FendezoContacts {
            get {
                return ResourceManager.GetString("FendezoContacts", resourceCulture);
            }
        }
        
        public static string BadMapFieldName {
            get {
                return ResourceManager.GetString("BadMapFieldName", resourceCulture);
            }
        }
        
        public static string BadPropertyType {
            get {
                return ResourceManager.GetString("BadPropertyType", resourceCulture);
            }
        }
        
        public static string BadTableType {
            get {
                return ResourceManager.GetString("BadTableType", resourceCulture);
            }
        }
        
        public static string BaigtiDarba {
            get {
                return ResourceManager.GetString("BaigtiDarba", resourceCulture);
            }
        }
        
        public static string BaigtiDarbaSuPrekiuPasirinkimoLangu {
            get {
                return ResourceManager.GetString("BaigtiDarbaSuPrekiuPasirinkimoLangu", resourceCulture);
            }
        }
        
        public static string BalansavimasPagal {
            get {
                return ResourceManager.GetString("BalansavimasPagal", resourceCulture);
            }
        }
        
        public static string BalansavimoIrasas {
            get {
                return ResourceManager.GetString("BalansavimoIrasas", resourceCulture);
            }
        }
        
        public static string BalansavimoIrasuSarasas {
            get {
                return ResourceManager.GetString("BalansavimoIrasuSarasas", resourceCulture);
            }
        }
        
        public static string BalansavPran {
            get {
                return ResourceManager.GetString("BalansavPran", resourceCulture);
            }
        }
        
        public static string Bankai {
            get {
                return ResourceManager.GetString("Bankai", resourceCulture);
            }
        }
        
        public static string Bankas {
            get {
                return ResourceManager.GetString("Bankas", resourceCulture);
            }
        }
        
        public static string BankoKodas {
            get {
                return ResourceManager.GetString("BankoKodas", resourceCulture);
            }
        }
        
        public static string BankoPav {
            get {
                return ResourceManager.GetString("BankoPav", resourceCulture);
            }
        }
        
        public static string BankuoseSpausdinami {
            get {
                return ResourceManager.GetString("BankuoseSpausdinami", resourceCulture);
            }
        }
        
        public static string BAPcertGenAndReg {
            get {
                return ResourceManager.GetString("BAPcertGenAndReg", resourceCulture);
            }
        }
        
        public static string Base {
            get {
                return ResourceManager.GetString("Base", resourceCulture);
            }
        }
        
        public static string BasicDeclaration {
            get {
                return ResourceManager.GetString("BasicDeclaration", resourceCulture);
            }
        }
        
        public static string BasicModule {
            get {
                return ResourceManager.GetString("BasicModule", resourceCulture);
            }
        }
        
        public static string BD {
            get {
                return ResourceManager.GetString("BD", resourceCulture);
            }
        }
        
        public static string BDApskLapai {
            get {
                return ResourceManager.GetString("BDApskLapai", resourceCulture);
            }
        }
        
        public static string BdArchyvas {
            get {
                return ResourceManager.GetString("BdArchyvas", resourceCulture);
            }
        }
        
        public static string BDBisSkaiciuotiMokesciusButtonCaption {
            get {
                return ResourceManager.GetString("BDBisSkaiciuotiMokesciusButtonCaption", resourceCulture);
            }
        }
        
        public static string BdDescriptionForMultiline {
            get {
                return ResourceManager.GetString("BdDescriptionForMultiline", resourceCulture);
            }
        }
        
        public static string BDDocumentTypeInputEmpty {
            get {
                return ResourceManager.GetString("BDDocumentTypeInputEmpty", resourceCulture);
            }
        }
        
        public static string BDDocumentTypeIsNotValid {
            get {
                return ResourceManager.GetString("BDDocumentTypeIsNotValid", resourceCulture);
            }
        }
        
        public static string BDeklaracijos {
            get {
                return ResourceManager.GetString("BDeklaracijos", resourceCulture);
            }
        }
        
        public static string BDEksport {
            get {
                return ResourceManager.GetString("BDEksport", resourceCulture);
            }
        }
        
        public static string BDEmailCurrentSubject {
            get {
                return ResourceManager.GetString("BDEmailCurrentSubject", resourceCulture);
            }
        }
        
        public static string BDescription {
            get {
                return ResourceManager.GetString("BDescription", resourceCulture);
            }
        }
        
        public static string BDFilledByAnotherUserWarning {
            get {
                return ResourceManager.GetString("BDFilledByAnotherUserWarning", resourceCulture);
            }
        }
        
        public static string BDFilledByAnotherUserWarningOnClose {
            get {
                return ResourceManager.GetString("BDFilledByAnotherUserWarningOnClose", resourceCulture);
            }
        }
        
        public static string BdkArchyvas {
            get {
                return ResourceManager.GetString("BdkArchyvas", resourceCulture);
            }
        }
        
        public static string BDKIPPM {
            get {
                return ResourceManager.GetString("BDKIPPM", resourceCulture);
            }
        }
        
        public static string BDKIsvezimo {
            get {
                return ResourceManager.GetString("BDKIsvezimo", resourceCulture);
            }
        }
        
        public static string BDKIvezimo {
            get {
                return ResourceManager.GetString("BDKIvezimo", resourceCulture);
            }
        }
        
        public static string BDKLaikinamArchyvas {
            get {
                return ResourceManager.GetString("BDKLaikinamArchyvas", resourceCulture);
            }
        }
        
        public static string BDKLaikinamPranesimas {
            get {
                return ResourceManager.GetString("BDKLaikinamPranesimas", resourceCulture);
            }
        }
        
        public static string BdkLaikinasArchyvas {
            get {
                return ResourceManager.GetString("BdkLaikinasArchyvas", resourceCulture);
            }
        }
        
        public static string BDKMuitinesPrieziurosRezimai {
            get {
                return ResourceManager.GetString("BDKMuitinesPrieziurosRezimai", resourceCulture);
            }
        }
        
        public static string BDKNustatymai {
            get {
                return ResourceManager.GetString("BDKNustatymai", resourceCulture);
            }
        }
        
        public static string BdkParametrai {
            get {
                return ResourceManager.GetString("BdkParametrai", resourceCulture);
            }
        }
        
        public static string BDKPavyzdziai {
            get {
                return ResourceManager.GetString("BDKPavyzdziai", resourceCulture);
            }
        }
        
        public static string BDKPildymoInstrukcija {
            get {
                return ResourceManager.GetString("BDKPildymoInstrukcija", resourceCulture);
            }
        }
        
        public static string BDKSiuntosDeklaravimoBudai {
            get {
                return ResourceManager.GetString("BDKSiuntosDeklaravimoBudai", resourceCulture);
            }
        }
        
        public static string BDL {
            get {
                return ResourceManager.GetString("BDL", resourceCulture);
            }
        }
        
        public static string BDmArchyvas {
            get {
                return ResourceManager.GetString("BDmArchyvas", resourceCulture);
            }
        }
        
        public static string BDNustatymai {
            get {
                return ResourceManager.GetString("BDNustatymai", resourceCulture);
            }
        }
        
        public static string BdParametrai {
            get {
                return ResourceManager.GetString("BdParametrai", resourceCulture);
            }
        }
        
        public static string BDPavyzdziai {
            get {
                return ResourceManager.GetString("BDPavyzdziai", resourceCulture);
            }
        }
        
        public static string BDPildymoInstrukcija {
            get {
                return ResourceManager.GetString("BDPildymoInstrukcija", resourceCulture);
            }
        }
        
        public static string BDPreke {
            get {
                return ResourceManager.GetString("BDPreke", resourceCulture);
            }
        }
        
        public static string BdRegistracijosNumeris {
            get {
                return ResourceManager.GetString("BdRegistracijosNumeris", resourceCulture);
            }
        }
        
        public static string BdRegNr {
            get {
                return ResourceManager.GetString("BdRegNr", resourceCulture);
            }
        }
        
        public static string BdRinkinioTipas {
            get {
                return ResourceManager.GetString("BdRinkinioTipas", resourceCulture);
            }
        }
        
        public static string BDRinkinys {
            get {
                return ResourceManager.GetString("BDRinkinys", resourceCulture);
            }
        }
        
        public static string BdRusis {
            get {
                return ResourceManager.GetString("BdRusis", resourceCulture);
            }
        }
        
        public static string BDSendMailBody1 {
            get {
                return ResourceManager.GetString("BDSendMailBody1", resourceCulture);
            }
        }
        
        public static string BDTaikymas {
            get {
                return ResourceManager.GetString("BDTaikymas", resourceCulture);
            }
        }
        
        public static string BDWithAdditionalPages {
            get {
                return ResourceManager.GetString("BDWithAdditionalPages", resourceCulture);
            }
        }
        
        public static string BDWithCargoDescriptionThisPartMustBeEmpty {
            get {
                return ResourceManager.GetString("BDWithCargoDescriptionThisPartMustBeEmpty", resourceCulture);
            }
        }
        
        public static string BDWithNumberAllreadyImported {
            get {
                return ResourceManager.GetString("BDWithNumberAllreadyImported", resourceCulture);
            }
        }
        
        public static string BendraDalis {
            get {
                return ResourceManager.GetString("BendraDalis", resourceCulture);
            }
        }
        
        public static string Bendramasebruto {
            get {
                return ResourceManager.GetString("Bendramasebruto", resourceCulture);
            }
        }
        
        public static string Bendras {
            get {
                return ResourceManager.GetString("Bendras", resourceCulture);
            }
        }
        
        public static string BendrasisDokumentas {
            get {
                return ResourceManager.GetString("BendrasisDokumentas", resourceCulture);
            }
        }
        
        public static string BendrasLrn {
            get {
                return ResourceManager.GetString("BendrasLrn", resourceCulture);
            }
        }
        
        public static string BendrasMrn {
            get {
                return ResourceManager.GetString("BendrasMrn", resourceCulture);
            }
        }
        
        public static string BendrasSvoris {
            get {
                return ResourceManager.GetString("BendrasSvoris", resourceCulture);
            }
        }
        
        public static string BendrasTuris {
            get {
                return ResourceManager.GetString("BendrasTuris", resourceCulture);
            }
        }
        
        public static string Bendri {
            get {
                return ResourceManager.GetString("Bendri", resourceCulture);
            }
        }
        
        public static string Bendrijos {
            get {
                return ResourceManager.GetString("Bendrijos", resourceCulture);
            }
        }
        
        public static string BendriPapildomiDuomenys {
            get {
                return ResourceManager.GetString("BendriPapildomiDuomenys", resourceCulture);
            }
        }
        
        public static string BendrojiDeklaracija {
            get {
                return ResourceManager.GetString("BendrojiDeklaracija", resourceCulture);
            }
        }
        
        public static string BendrojiGarantija {
            get {
                return ResourceManager.GetString("BendrojiGarantija", resourceCulture);
            }
        }
        
        public static string BendrosSumosApvalinimas {
            get {
                return ResourceManager.GetString("BendrosSumosApvalinimas", resourceCulture);
            }
        }
        
        public static string BesibaigiantisTerminas {
            get {
                return ResourceManager.GetString("BesibaigiantisTerminas", resourceCulture);
            }
        }
        
        public static string BisImportFileLabel {
            get {
                return ResourceManager.GetString("BisImportFileLabel", resourceCulture);
            }
        }
        
        public static string BisSuPapildLapais {
            get {
                return ResourceManager.GetString("BisSuPapildLapais", resourceCulture);
            }
        }
        
        public static string BlankPrintForm {
            get {
                return ResourceManager.GetString("BlankPrintForm", resourceCulture);
            }
        }
        
        public static string BodyNo_ {
            get {
                return ResourceManager.GetString("BodyNo_", resourceCulture);
            }
        }
        
        public static string BrutoKg {
            get {
                return ResourceManager.GetString("BrutoKg", resourceCulture);
            }
        }
        
        public static string BrutoLessThanNeto {
            get {
                return ResourceManager.GetString("BrutoLessThanNeto", resourceCulture);
            }
        }
        
        public static string BrutoMaseKg {
            get {
                return ResourceManager.GetString("BrutoMaseKg", resourceCulture);
            }
        }
        
        public static string BrutSvor {
            get {
                return ResourceManager.GetString("BrutSvor", resourceCulture);
            }
        }
        
        public static string BruttoIsEmpty {
            get {
                return ResourceManager.GetString("BruttoIsEmpty", resourceCulture);
            }
        }
        
        public static string BTAIM {
            get {
                return ResourceManager.GetString("BTAIM", resourceCulture);
            }
        }
        
        public static string BTATR {
            get {
                return ResourceManager.GetString("BTATR", resourceCulture);
            }
        }
        
        public static string Bukle {
            get {
                return ResourceManager.GetString("Bukle", resourceCulture);
            }
        }
        
        public static string BuklesData {
            get {
                return ResourceManager.GetString("BuklesData", resourceCulture);
            }
        }
        
        public static string BuklesLaikas {
            get {
                return ResourceManager.GetString("BuklesLaikas", resourceCulture);
            }
        }
        
        public static string BuklesPranesimas {
            get {
                return ResourceManager.GetString("BuklesPranesimas", resourceCulture);
            }
        }
        
        public static string BusPasalintosDeklaracijos {
            get {
                return ResourceManager.GetString("BusPasalintosDeklaracijos", resourceCulture);
            }
        }
        
        public static string BusPerkeliamosPastabos {
            get {
                return ResourceManager.GetString("BusPerkeliamosPastabos", resourceCulture);
            }
        }
        
        public static string ButinaAtnaujintiSertifikata {
            get {
                return ResourceManager.GetString("ButinaAtnaujintiSertifikata", resourceCulture);
            }
        }
        
        public static string ButinaAtnaujintiSertifikataButtons {
            get {
                return ResourceManager.GetString("ButinaAtnaujintiSertifikataButtons", resourceCulture);
            }
        }
        
        public static string ButinaNurodytiBdRinkinioTipa {
            get {
                return ResourceManager.GetString("ButinaNurodytiBdRinkinioTipa", resourceCulture);
            }
        }
        
        public static string ButinaPrisijungtiPrieProgramos {
            get {
                return ResourceManager.GetString("ButinaPrisijungtiPrieProgramos", resourceCulture);
            }
        }
        
        public static string ButtonContinue {
            get {
                return ResourceManager.GetString("ButtonContinue", resourceCulture);
            }
        }
        
        public static string BuvimoVieta {
            get {
                return ResourceManager.GetString("BuvimoVieta", resourceCulture);
            }
        }
        
        public static string ByFirstCarrier {
            get {
                return ResourceManager.GetString("ByFirstCarrier", resourceCulture);
            }
        }
        
        public static string ByInstructionsForBlankDocument {
            get {
                return ResourceManager.GetString("ByInstructionsForBlankDocument", resourceCulture);
            }
        }
        
        public static string BZUP {
            get {
                return ResourceManager.GetString("BZUP", resourceCulture);
            }
        }
        
        public static string BZUPIsankstinis {
            get {
                return ResourceManager.GetString("BZUPIsankstinis", resourceCulture);
            }
        }
        
        public static string BZUPPran {
            get {
                return ResourceManager.GetString("BZUPPran", resourceCulture);
            }
        }
        
        public static string Calculate {
            get {
                return ResourceManager.GetString("Calculate", resourceCulture);
            }
        }
        
        public static string CalculateSummary {
            get {
                return ResourceManager.GetString("CalculateSummary", resourceCulture);
            }
        }
        
        public static string CalculatingMIFForItemNo {
            get {
                return ResourceManager.GetString("CalculatingMIFForItemNo", resourceCulture);
            }
        }
        
        public static string Calibre_ {
            get {
                return ResourceManager.GetString("Calibre_", resourceCulture);
            }
        }
        
        public static string Cancelled {
            get {
                return ResourceManager.GetString("Cancelled", resourceCulture);
            }
        }
        
        public static string CancelledByUser {
            get {
                return ResourceManager.GetString("CancelledByUser", resourceCulture);
            }
        }
        
        public static string CantDeleteYourself {
            get {
                return ResourceManager.GetString("CantDeleteYourself", resourceCulture);
            }
        }
        
        public static string CarBrandType_ {
            get {
                return ResourceManager.GetString("CarBrandType_", resourceCulture);
            }
        }
        
        public static string CargoDescriptionButtonCaption {
            get {
                return ResourceManager.GetString("CargoDescriptionButtonCaption", resourceCulture);
            }
        }
        
        public static string CargoRate {
            get {
                return ResourceManager.GetString("CargoRate", resourceCulture);
            }
        }
        
        public static string CARNET {
            get {
                return ResourceManager.GetString("CARNET", resourceCulture);
            }
        }
        
        public static string CarnetArchyvas {
            get {
                return ResourceManager.GetString("CarnetArchyvas", resourceCulture);
            }
        }
        
        public static string CarnetTir {
            get {
                return ResourceManager.GetString("CarnetTir", resourceCulture);
            }
        }
        
        public static string CarnetTirNo {
            get {
                return ResourceManager.GetString("CarnetTirNo", resourceCulture);
            }
        }
        
        public static string CarnetTirPavyzdziai {
            get {
                return ResourceManager.GetString("CarnetTirPavyzdziai", resourceCulture);
            }
        }
        
        public static string Category_ {
            get {
                return ResourceManager.GetString("Category_", resourceCulture);
            }
        }

        public static string CertificateWasRegisteredSuccessfully {
            get {
                return ResourceManager.GetString("CertificateWasRegisteredSuccessfully", resourceCulture);
            }
        }
        
        public static string ChargeableWeight {
            get {
                return ResourceManager.GetString("ChargeableWeight", resourceCulture);
            }
        }
        
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        public static string CheckingLoginData {
            get {
                return ResourceManager.GetString("CheckingLoginData", resourceCulture);
            }
        }
        
        public static string CHGSCode {
            get {
                return ResourceManager.GetString("CHGSCode", resourceCulture);
            }
        }
        
        public static string cid {
            get {
                return ResourceManager.GetString("cid", resourceCulture);
            }
        }
        
        public static string CIFWorth {
            get {
                return ResourceManager.GetString("CIFWorth", resourceCulture);
            }
        }
        
        public static string ClearAll {
            get {
                return ResourceManager.GetString("ClearAll", resourceCulture);
            }
        }
        
        public static string ClearGoodName {
            get {
                return ResourceManager.GetString("ClearGoodName", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CloseRight {
            get {
                return ResourceManager.GetString("CloseRight", resourceCulture);
            }
        }
        
        public static string CMR {
            get {
                return ResourceManager.GetString("CMR", resourceCulture);
            }
        }
        
        public static string CmrArchyvas {
            get {
                return ResourceManager.GetString("CmrArchyvas", resourceCulture);
            }
        }
        
        public static string CmrBlank {
            get {
                return ResourceManager.GetString("CmrBlank", resourceCulture);
            }
        }
        
        public static string CmrDescriptionForMultiline {
            get {
                return ResourceManager.GetString("CmrDescriptionForMultiline", resourceCulture);
            }
        }
        
        public static string CmrIdNo {
            get {
                return ResourceManager.GetString("CmrIdNo", resourceCulture);
            }
        }
        
        public static string CMRKopijavimas {
            get {
                return ResourceManager.GetString("CMRKopijavimas", resourceCulture);
            }
        }
        
        public static string CmrNo {
            get {
                return ResourceManager.GetString("CmrNo", resourceCulture);
            }
        }
        
        public static string CMRPagalBD {
            get {
                return ResourceManager.GetString("CMRPagalBD", resourceCulture);
            }
        }
        
        public static string CmrPavyzdziai {
            get {
                return ResourceManager.GetString("CmrPavyzdziai", resourceCulture);
            }
        }
        
        public static string CMRVaztarastis {
            get {
                return ResourceManager.GetString("CMRVaztarastis", resourceCulture);
            }
        }
        
        public static string CNumeris {
            get {
                return ResourceManager.GetString("CNumeris", resourceCulture);
            }
        }
        
        public static string CodeInCountriesClassificationDoesNotExists {
            get {
                return ResourceManager.GetString("CodeInCountriesClassificationDoesNotExists", resourceCulture);
            }
        }
        
        public static string CodeNotExistsInUserDB {
            get {
                return ResourceManager.GetString("CodeNotExistsInUserDB", resourceCulture);
            }
        }
        
        public static string CodeNotFoundInCustomsClassification {
            get {
                return ResourceManager.GetString("CodeNotFoundInCustomsClassification", resourceCulture);
            }
        }
        
        public static string CollectionMustBeFromVehicleNumbers {
            get {
                return ResourceManager.GetString("CollectionMustBeFromVehicleNumbers", resourceCulture);
            }
        }
        
        public static string Color_ {
            get {
                return ResourceManager.GetString("Color_", resourceCulture);
            }
        }
        
        public static string ColumnSeries {
            get {
                return ResourceManager.GetString("ColumnSeries", resourceCulture);
            }
        }
        
        public static string CommercialItemNo {
            get {
                return ResourceManager.GetString("CommercialItemNo", resourceCulture);
            }
        }
        
        public static string CommodityItemNo {
            get {
                return ResourceManager.GetString("CommodityItemNo", resourceCulture);
            }
        }
        
        public static string CommunityMark1 {
            get {
                return ResourceManager.GetString("CommunityMark1", resourceCulture);
            }
        }
        
        public static string CommunityMark2 {
            get {
                return ResourceManager.GetString("CommunityMark2", resourceCulture);
            }
        }
        
        public static string CompensationalProductAndNumber {
            get {
                return ResourceManager.GetString("CompensationalProductAndNumber", resourceCulture);
            }
        }
        
        public static string CompensationProduct {
            get {
                return ResourceManager.GetString("CompensationProduct", resourceCulture);
            }
        }
        
        public static string CompensationProductCaption {
            get {
                return ResourceManager.GetString("CompensationProductCaption", resourceCulture);
            }
        }
        
        public static string ConditionsNeededForImport {
            get {
                return ResourceManager.GetString("ConditionsNeededForImport", resourceCulture);
            }
        }
        
        public static string ConfirmPassword {
            get {
                return ResourceManager.GetString("ConfirmPassword", resourceCulture);
            }
        }
        
        public static string ConnectionCode {
            get {
                return ResourceManager.GetString("ConnectionCode", resourceCulture);
            }
        }
        
        public static string ConsigneeNameAddress {
            get {
                return ResourceManager.GetString("ConsigneeNameAddress", resourceCulture);
            }
        }
        
        public static string Cont_No_ {
            get {
                return ResourceManager.GetString("Cont_No_", resourceCulture);
            }
        }
        
        public static string ContactEmail {
            get {
                return ResourceManager.GetString("ContactEmail", resourceCulture);
            }
        }
        
        public static string ContactInformation {
            get {
                return ResourceManager.GetString("ContactInformation", resourceCulture);
            }
        }
        
        public static string ContactPerson {
            get {
                return ResourceManager.GetString("ContactPerson", resourceCulture);
            }
        }
        
        public static string ContactPhone {
            get {
                return ResourceManager.GetString("ContactPhone", resourceCulture);
            }
        }
        
        public static string ContainerFirst4SymbolsAreIncorrect {
            get {
                return ResourceManager.GetString("ContainerFirst4SymbolsAreIncorrect", resourceCulture);
            }
        }
        
        public static string ContainerNumberIsIncorrect {
            get {
                return ResourceManager.GetString("ContainerNumberIsIncorrect", resourceCulture);
            }
        }
        
        public static string ContainerNumberLengthMustBe11 {
            get {
                return ResourceManager.GetString("ContainerNumberLengthMustBe11", resourceCulture);
            }
        }
        
        public static string ContainerNumberSymbolXIsNotCorrect {
            get {
                return ResourceManager.GetString("ContainerNumberSymbolXIsNotCorrect", resourceCulture);
            }
        }
        
        public static string ContainersListL311 {
            get {
                return ResourceManager.GetString("ContainersListL311", resourceCulture);
            }
        }
        
        public static string CopyBDToFolder {
            get {
                return ResourceManager.GetString("CopyBDToFolder", resourceCulture);
            }
        }
        
        public static string CopyDataToGoodName {
            get {
                return ResourceManager.GetString("CopyDataToGoodName", resourceCulture);
            }
        }
        
        public static string CopyPathToClipboard {
            get {
                return ResourceManager.GetString("CopyPathToClipboard", resourceCulture);
            }
        }
        
        public static string CopyToFolder {
            get {
                return ResourceManager.GetString("CopyToFolder", resourceCulture);
            }
        }
        
        public static string CopyToPMFFolder {
            get {
                return ResourceManager.GetString("CopyToPMFFolder", resourceCulture);
            }
        }
        
        public static string CountryCodeIsNotValid {
            get {
                return ResourceManager.GetString("CountryCodeIsNotValid", resourceCulture);
            }
        }
        
        public static string CountryCodeProvidedInGood {
            get {
                return ResourceManager.GetString("CountryCodeProvidedInGood", resourceCulture);
            }
        }
        
        public static string CountryReceiverCannotBeIncludedInTransitCountriesList {
            get {
                return ResourceManager.GetString("CountryReceiverCannotBeIncludedInTransitCountriesList", resourceCulture);
            }
        }
        
        public static string CreatingPPMFiles {
            get {
                return ResourceManager.GetString("CreatingPPMFiles", resourceCulture);
            }
        }
        
        public static string CreationDateBrackets {
            get {
                return ResourceManager.GetString("CreationDateBrackets", resourceCulture);
            }
        }
        
        public static string CS_ {
            get {
                return ResourceManager.GetString("CS_", resourceCulture);
            }
        }
        
        public static string CurrencyCode {
            get {
                return ResourceManager.GetString("CurrencyCode", resourceCulture);
            }
        }
        
        public static string CurrencyNotExist {
            get {
                return ResourceManager.GetString("CurrencyNotExist", resourceCulture);
            }
        }
        
        public static string CurrencyRateIsEmpty {
            get {
                return ResourceManager.GetString("CurrencyRateIsEmpty", resourceCulture);
            }
        }
        
        public static string CurrencyRateIsNotValid {
            get {
                return ResourceManager.GetString("CurrencyRateIsNotValid", resourceCulture);
            }
        }
        
        public static string CurrentBdSuccesfullyExported {
            get {
                return ResourceManager.GetString("CurrentBdSuccesfullyExported", resourceCulture);
            }
        }
        
        public static string CurrentBDSuccessfullyIncludedInPPM {
            get {
                return ResourceManager.GetString("CurrentBDSuccessfullyIncludedInPPM", resourceCulture);
            }
        }
        
        public static string CurrentDocumentIsNotFound {
            get {
                return ResourceManager.GetString("CurrentDocumentIsNotFound", resourceCulture);
            }
        }
        
        public static string CustomsCheckPlacesNotExistsInClassification {
            get {
                return ResourceManager.GetString("CustomsCheckPlacesNotExistsInClassification", resourceCulture);
            }
        }
        
        public static string CustomsDebtDateIsEmpty {
            get {
                return ResourceManager.GetString("CustomsDebtDateIsEmpty", resourceCulture);
            }
        }
        
        public static string CustomsGuarantee {
            get {
                return ResourceManager.GetString("CustomsGuarantee", resourceCulture);
            }
        }
        
        public static string CustomsModule {
            get {
                return ResourceManager.GetString("CustomsModule", resourceCulture);
            }
        }
        
        public static string CustomsPlaceIsNotMatching {
            get {
                return ResourceManager.GetString("CustomsPlaceIsNotMatching", resourceCulture);
            }
        }
        
        public static string Cut {
            get {
                return ResourceManager.GetString("Cut", resourceCulture);
            }
        }
        
        public static string D001AbortLogicValidation {
            get {
                return ResourceManager.GetString("D001AbortLogicValidation", resourceCulture);
            }
        }
        
        public static string D001ValidateHead {
            get {
                return ResourceManager.GetString("D001ValidateHead", resourceCulture);
            }
        }
        
        public static string D001WindowPartNotFilling {
            get {
                return ResourceManager.GetString("D001WindowPartNotFilling", resourceCulture);
            }
        }
        
        public static string D012NotFillingIdSTOrTR {
            get {
                return ResourceManager.GetString("D012NotFillingIdSTOrTR", resourceCulture);
            }
        }
        
        public static string D12MIFEmpty {
            get {
                return ResourceManager.GetString("D12MIFEmpty", resourceCulture);
            }
        }
        
        public static string D44AdditionalInfo {
            get {
                return ResourceManager.GetString("D44AdditionalInfo", resourceCulture);
            }
        }
        
        public static string D44AdditionalInfoLabel {
            get {
                return ResourceManager.GetString("D44AdditionalInfoLabel", resourceCulture);
            }
        }
        
        public static string D44AdditionalInfoLineIsNotUsed {
            get {
                return ResourceManager.GetString("D44AdditionalInfoLineIsNotUsed", resourceCulture);
            }
        }
        
        public static string D44EKKontrolinioEgzempliorioT5Numeris {
            get {
                return ResourceManager.GetString("D44EKKontrolinioEgzempliorioT5Numeris", resourceCulture);
            }
        }
        
        public static string D44EKMuitinesSandeliPriziurintiIstaiga {
            get {
                return ResourceManager.GetString("D44EKMuitinesSandeliPriziurintiIstaiga", resourceCulture);
            }
        }
    }
}
