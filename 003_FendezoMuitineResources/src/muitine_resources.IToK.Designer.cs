namespace Fendezo.Muitine.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class muitine_resources {
        
        public static string InsuranceCompanyPolicy {
            get {
                return ResourceManager.GetString("InsuranceCompanyPolicy", resourceCulture);
            }
        }
        
        public static string Interest_ {
            get {
                return ResourceManager.GetString("Interest_", resourceCulture);
            }
        }
        
        public static string Internetas {
            get {
                return ResourceManager.GetString("Internetas", resourceCulture);
            }
        }
        
        public static string InternetNustatymai {
            get {
                return ResourceManager.GetString("InternetNustatymai", resourceCulture);
            }
        }
        
        public static string IntervalasS {
            get {
                return ResourceManager.GetString("IntervalasS", resourceCulture);
            }
        }
        
        public static string InThisCase {
            get {
                return ResourceManager.GetString("InThisCase", resourceCulture);
            }
        }
        
        public static string Irasai {
            get {
                return ResourceManager.GetString("Irasai", resourceCulture);
            }
        }
        
        public static string IrasasIvairusNemodifikuojamas {
            get {
                return ResourceManager.GetString("IrasasIvairusNemodifikuojamas", resourceCulture);
            }
        }
        
        public static string Irasyti {
            get {
                return ResourceManager.GetString("Irasyti", resourceCulture);
            }
        }
        
        public static string IrasytiBDK {
            get {
                return ResourceManager.GetString("IrasytiBDK", resourceCulture);
            }
        }
        
        public static string IrasytiValiuta {
            get {
                return ResourceManager.GetString("IrasytiValiuta", resourceCulture);
            }
        }
        
        public static string IS_ {
            get {
                return ResourceManager.GetString("IS_", resourceCulture);
            }
        }
        
        public static string Is2Langelio {
            get {
                return ResourceManager.GetString("Is2Langelio", resourceCulture);
            }
        }
        
        public static string Is50Langelio {
            get {
                return ResourceManager.GetString("Is50Langelio", resourceCulture);
            }
        }
        
        public static string Is8Langelio {
            get {
                return ResourceManager.GetString("Is8Langelio", resourceCulture);
            }
        }
        
        public static string IsAnkstesnesPrekes {
            get {
                return ResourceManager.GetString("IsAnkstesnesPrekes", resourceCulture);
            }
        }
        
        public static string IsAnkstesnesSablonas {
            get {
                return ResourceManager.GetString("IsAnkstesnesSablonas", resourceCulture);
            }
        }
        
        public static string IsBD14 {
            get {
                return ResourceManager.GetString("IsBD14", resourceCulture);
            }
        }
        
        public static string IsBD54 {
            get {
                return ResourceManager.GetString("IsBD54", resourceCulture);
            }
        }
        
        public static string IsimintiVartotojoVardaSlaptazodi {
            get {
                return ResourceManager.GetString("IsimintiVartotojoVardaSlaptazodi", resourceCulture);
            }
        }
        
        public static string IskraunamaIstaigoje {
            get {
                return ResourceManager.GetString("IskraunamaIstaigoje", resourceCulture);
            }
        }
        
        public static string IskraunamaLietuvoje {
            get {
                return ResourceManager.GetString("IskraunamaLietuvoje", resourceCulture);
            }
        }
        
        public static string IskrLT {
            get {
                return ResourceManager.GetString("IskrLT", resourceCulture);
            }
        }
        
        public static string iskrovimo_rezultatai {
            get {
                return ResourceManager.GetString("iskrovimo_rezultatai", resourceCulture);
            }
        }
        
        public static string Iskrovimodata {
            get {
                return ResourceManager.GetString("Iskrovimodata", resourceCulture);
            }
        }
        
        public static string Iskrovimopabaiga {
            get {
                return ResourceManager.GetString("Iskrovimopabaiga", resourceCulture);
            }
        }
        
        public static string Iskrovimorezultatai {
            get {
                return ResourceManager.GetString("Iskrovimorezultatai", resourceCulture);
            }
        }
        
        public static string IskrovimoRezultatuPranesimas {
            get {
                return ResourceManager.GetString("IskrovimoRezultatuPranesimas", resourceCulture);
            }
        }
        
        public static string IskrovimoVieta {
            get {
                return ResourceManager.GetString("IskrovimoVieta", resourceCulture);
            }
        }
        
        public static string IsNaujoVd {
            get {
                return ResourceManager.GetString("IsNaujoVd", resourceCulture);
            }
        }
        
        public static string IsNotCalculated {
            get {
                return ResourceManager.GetString("IsNotCalculated", resourceCulture);
            }
        }
        
        public static string IspakuojamiFailai {
            get {
                return ResourceManager.GetString("IspakuojamiFailai", resourceCulture);
            }
        }
        
        public static string Ispejimas {
            get {
                return ResourceManager.GetString("Ispejimas", resourceCulture);
            }
        }
        
        public static string IspejimoPriezastis {
            get {
                return ResourceManager.GetString("IspejimoPriezastis", resourceCulture);
            }
        }
        
        public static string IsPirmosPrekes {
            get {
                return ResourceManager.GetString("IsPirmosPrekes", resourceCulture);
            }
        }
        
        public static string IsPirmosSablonas {
            get {
                return ResourceManager.GetString("IsPirmosSablonas", resourceCulture);
            }
        }
        
        public static string IssaugomasSugeneruotasPranesimas {
            get {
                return ResourceManager.GetString("IssaugomasSugeneruotasPranesimas", resourceCulture);
            }
        }
        
        public static string Issaugoti {
            get {
                return ResourceManager.GetString("Issaugoti", resourceCulture);
            }
        }
        
        public static string IssaugotiFaila {
            get {
                return ResourceManager.GetString("IssaugotiFaila", resourceCulture);
            }
        }
        
        public static string IssaugotiIArchyva {
            get {
                return ResourceManager.GetString("IssaugotiIArchyva", resourceCulture);
            }
        }
        
        public static string IssaugotiKaipPavyzdi {
            get {
                return ResourceManager.GetString("IssaugotiKaipPavyzdi", resourceCulture);
            }
        }
        
        public static string IssaugotiKitoVartotojo {
            get {
                return ResourceManager.GetString("IssaugotiKitoVartotojo", resourceCulture);
            }
        }
        
        public static string IssaugotiNustatymusKaipParametrus {
            get {
                return ResourceManager.GetString("IssaugotiNustatymusKaipParametrus", resourceCulture);
            }
        }
        
        public static string IssaugotiPasirinktaIFaila {
            get {
                return ResourceManager.GetString("IssaugotiPasirinktaIFaila", resourceCulture);
            }
        }
        
        public static string IssaugotiPazymetusDokumentusIXmlFaila {
            get {
                return ResourceManager.GetString("IssaugotiPazymetusDokumentusIXmlFaila", resourceCulture);
            }
        }
        
        public static string Issiusta {
            get {
                return ResourceManager.GetString("Issiusta", resourceCulture);
            }
        }
        
        public static string IssiustasPranesimas {
            get {
                return ResourceManager.GetString("IssiustasPranesimas", resourceCulture);
            }
        }
        
        public static string Isskleisti {
            get {
                return ResourceManager.GetString("Isskleisti", resourceCulture);
            }
        }
        
        public static string IssuingCarrierAgent {
            get {
                return ResourceManager.GetString("IssuingCarrierAgent", resourceCulture);
            }
        }
        
        public static string Isvalyti {
            get {
                return ResourceManager.GetString("Isvalyti", resourceCulture);
            }
        }
        
        public static string IsvalytiSarasa {
            get {
                return ResourceManager.GetString("IsvalytiSarasa", resourceCulture);
            }
        }
        
        public static string IsvalytiSarasaBDK {
            get {
                return ResourceManager.GetString("IsvalytiSarasaBDK", resourceCulture);
            }
        }
        
        public static string IsvDokPrekesNr {
            get {
                return ResourceManager.GetString("IsvDokPrekesNr", resourceCulture);
            }
        }
        
        public static string IsvDokPrekesNrL32 {
            get {
                return ResourceManager.GetString("IsvDokPrekesNrL32", resourceCulture);
            }
        }
        
        public static string IsvezamaDalimis {
            get {
                return ResourceManager.GetString("IsvezamaDalimis", resourceCulture);
            }
        }
        
        public static string IsvezamaMaseBruto {
            get {
                return ResourceManager.GetString("IsvezamaMaseBruto", resourceCulture);
            }
        }
        
        public static string IsvezamaMaseNeto {
            get {
                return ResourceManager.GetString("IsvezamaMaseNeto", resourceCulture);
            }
        }
        
        public static string Isvezimo {
            get {
                return ResourceManager.GetString("Isvezimo", resourceCulture);
            }
        }
        
        public static string IsvezimoBD {
            get {
                return ResourceManager.GetString("IsvezimoBD", resourceCulture);
            }
        }
        
        public static string IsvezimoDokMrn {
            get {
                return ResourceManager.GetString("IsvezimoDokMrn", resourceCulture);
            }
        }
        
        public static string IsvezimoDokSarasas {
            get {
                return ResourceManager.GetString("IsvezimoDokSarasas", resourceCulture);
            }
        }
        
        public static string IsvezimoDokumentas {
            get {
                return ResourceManager.GetString("IsvezimoDokumentas", resourceCulture);
            }
        }
        
        public static string IsvezimoPranesimas {
            get {
                return ResourceManager.GetString("IsvezimoPranesimas", resourceCulture);
            }
        }
        
        public static string IsvezimoVazt {
            get {
                return ResourceManager.GetString("IsvezimoVazt", resourceCulture);
            }
        }
        
        public static string IsvezimuiIs {
            get {
                return ResourceManager.GetString("IsvezimuiIs", resourceCulture);
            }
        }
        
        public static string IsVisoPrekiu {
            get {
                return ResourceManager.GetString("IsVisoPrekiu", resourceCulture);
            }
        }
        
        public static string isvisoprekius {
            get {
                return ResourceManager.GetString("isvisoprekius", resourceCulture);
            }
        }
        
        public static string Isvisovietu {
            get {
                return ResourceManager.GetString("Isvisovietu", resourceCulture);
            }
        }
        
        public static string IsvPerdZal {
            get {
                return ResourceManager.GetString("IsvPerdZal", resourceCulture);
            }
        }
        
        public static string IsvPrekes {
            get {
                return ResourceManager.GetString("IsvPrekes", resourceCulture);
            }
        }
        
        public static string IsvykimoIstaiga {
            get {
                return ResourceManager.GetString("IsvykimoIstaiga", resourceCulture);
            }
        }
        
        public static string IsvykimoMI {
            get {
                return ResourceManager.GetString("IsvykimoMI", resourceCulture);
            }
        }
        
        public static string IsvykimoMuitinesIstaiga {
            get {
                return ResourceManager.GetString("IsvykimoMuitinesIstaiga", resourceCulture);
            }
        }
        
        public static string IsvykimoSalis {
            get {
                return ResourceManager.GetString("IsvykimoSalis", resourceCulture);
            }
        }
        
        public static string IsvykimoSalisYs {
            get {
                return ResourceManager.GetString("IsvykimoSalisYs", resourceCulture);
            }
        }
        
        public static string ItemAdditionalUnitCodeIs {
            get {
                return ResourceManager.GetString("ItemAdditionalUnitCodeIs", resourceCulture);
            }
        }
        
        public static string ItemAdditionalUnitName {
            get {
                return ResourceManager.GetString("ItemAdditionalUnitName", resourceCulture);
            }
        }
        
        public static string ItemDeliveryPlaceIsEmpty {
            get {
                return ResourceManager.GetString("ItemDeliveryPlaceIsEmpty", resourceCulture);
            }
        }
        
        public static string ItemDeliveryPlaceMustBeEmpty {
            get {
                return ResourceManager.GetString("ItemDeliveryPlaceMustBeEmpty", resourceCulture);
            }
        }
        
        public static string ItemDescriptionMarking {
            get {
                return ResourceManager.GetString("ItemDescriptionMarking", resourceCulture);
            }
        }
        
        public static string ItemDocumentNumberErrorNotValid {
            get {
                return ResourceManager.GetString("ItemDocumentNumberErrorNotValid", resourceCulture);
            }
        }
        
        public static string ItemImport {
            get {
                return ResourceManager.GetString("ItemImport", resourceCulture);
            }
        }
        
        public static string ItemLogicValidateLogLine {
            get {
                return ResourceManager.GetString("ItemLogicValidateLogLine", resourceCulture);
            }
        }
        
        public static string ItemNo {
            get {
                return ResourceManager.GetString("ItemNo", resourceCulture);
            }
        }
        
        public static string ItemNoAdditionalUnitsList {
            get {
                return ResourceManager.GetString("ItemNoAdditionalUnitsList", resourceCulture);
            }
        }
        
        public static string ItemNotDetalizedInDescription {
            get {
                return ResourceManager.GetString("ItemNotDetalizedInDescription", resourceCulture);
            }
        }
        
        public static string ItemNotFoundInTable {
            get {
                return ResourceManager.GetString("ItemNotFoundInTable", resourceCulture);
            }
        }
        
        public static string ItemNotFoundMIFCannotBeCalculated {
            get {
                return ResourceManager.GetString("ItemNotFoundMIFCannotBeCalculated", resourceCulture);
            }
        }
        
        public static string ItemQuantityNotDefined {
            get {
                return ResourceManager.GetString("ItemQuantityNotDefined", resourceCulture);
            }
        }
        
        public static string Items35WindowsSumIsNotCorrect {
            get {
                return ResourceManager.GetString("Items35WindowsSumIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Items35WindowsSumIsNotCorrectItemsNotFound {
            get {
                return ResourceManager.GetString("Items35WindowsSumIsNotCorrectItemsNotFound", resourceCulture);
            }
        }
        
        public static string ItemsPlacesClassificationCodeNotExists {
            get {
                return ResourceManager.GetString("ItemsPlacesClassificationCodeNotExists", resourceCulture);
            }
        }
        
        public static string ItemsPlacesDoesNotExistInSendersReceivers {
            get {
                return ResourceManager.GetString("ItemsPlacesDoesNotExistInSendersReceivers", resourceCulture);
            }
        }
        
        public static string ItemsSubmissionPlace {
            get {
                return ResourceManager.GetString("ItemsSubmissionPlace", resourceCulture);
            }
        }
        
        public static string ItemsXWindowsSumIsNotCorrectItemsWorthMethodNotFound {
            get {
                return ResourceManager.GetString("ItemsXWindowsSumIsNotCorrectItemsWorthMethodNotFound", resourceCulture);
            }
        }
        
        public static string ItemWindow15CountryCodeIsNotEmpty {
            get {
                return ResourceManager.GetString("ItemWindow15CountryCodeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string ItemWindow15CountrySenderCodeIsEmpty {
            get {
                return ResourceManager.GetString("ItemWindow15CountrySenderCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string ItemWindow15CountrySenderCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("ItemWindow15CountrySenderCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string ItemWorthHasVDMark {
            get {
                return ResourceManager.GetString("ItemWorthHasVDMark", resourceCulture);
            }
        }
        
        public static string ItemWorthNoVDMark {
            get {
                return ResourceManager.GetString("ItemWorthNoVDMark", resourceCulture);
            }
        }
        
        public static string Iterpti {
            get {
                return ResourceManager.GetString("Iterpti", resourceCulture);
            }
        }
        
        public static string IterptiPreke {
            get {
                return ResourceManager.GetString("IterptiPreke", resourceCulture);
            }
        }
        
        public static string ItrauktaBruto {
            get {
                return ResourceManager.GetString("ItrauktaBruto", resourceCulture);
            }
        }
        
        public static string ItrauktaNeto {
            get {
                return ResourceManager.GetString("ItrauktaNeto", resourceCulture);
            }
        }
        
        public static string ItrauktasPakSk {
            get {
                return ResourceManager.GetString("ItrauktasPakSk", resourceCulture);
            }
        }
        
        public static string ItrauktasVnt {
            get {
                return ResourceManager.GetString("ItrauktasVnt", resourceCulture);
            }
        }
        
        public static string Itraukti {
            get {
                return ResourceManager.GetString("Itraukti", resourceCulture);
            }
        }
        
        public static string Itraukti_pasalintiPrekesVD {
            get {
                return ResourceManager.GetString("Itraukti/pasalintiPrekesVD", resourceCulture);
            }
        }
        
        public static string Itraukti10 {
            get {
                return ResourceManager.GetString("Itraukti10", resourceCulture);
            }
        }
        
        public static string Itraukti5 {
            get {
                return ResourceManager.GetString("Itraukti5", resourceCulture);
            }
        }
        
        public static string ItrauktiAkciza {
            get {
                return ResourceManager.GetString("ItrauktiAkciza", resourceCulture);
            }
        }
        
        public static string ItrauktiBDK {
            get {
                return ResourceManager.GetString("ItrauktiBDK", resourceCulture);
            }
        }
        
        public static string ItrauktiBDKISarasa {
            get {
                return ResourceManager.GetString("ItrauktiBDKISarasa", resourceCulture);
            }
        }
        
        public static string ItrauktiBdkNr {
            get {
                return ResourceManager.GetString("ItrauktiBdkNr", resourceCulture);
            }
        }
        
        public static string ItrauktiI {
            get {
                return ResourceManager.GetString("ItrauktiI", resourceCulture);
            }
        }
        
        public static string ItrauktiIBD {
            get {
                return ResourceManager.GetString("ItrauktiIBD", resourceCulture);
            }
        }
        
        public static string ItrauktiIgaliotoGavejoRegistra {
            get {
                return ResourceManager.GetString("ItrauktiIgaliotoGavejoRegistra", resourceCulture);
            }
        }
        
        public static string ItrauktiIKopijuojamuBdSarasa {
            get {
                return ResourceManager.GetString("ItrauktiIKopijuojamuBdSarasa", resourceCulture);
            }
        }
        
        public static string ItrauktiILangelius {
            get {
                return ResourceManager.GetString("ItrauktiILangelius", resourceCulture);
            }
        }
        
        public static string ItrauktiISarasa {
            get {
                return ResourceManager.GetString("ItrauktiISarasa", resourceCulture);
            }
        }
        
        public static string ItrauktiNr {
            get {
                return ResourceManager.GetString("ItrauktiNr", resourceCulture);
            }
        }
        
        public static string ItrauktiT5Nr {
            get {
                return ResourceManager.GetString("ItrauktiT5Nr", resourceCulture);
            }
        }
        
        public static string Ivairus00200 {
            get {
                return ResourceManager.GetString("Ivairus00200", resourceCulture);
            }
        }
        
        public static string IvBdkArchyvas {
            get {
                return ResourceManager.GetString("IvBdkArchyvas", resourceCulture);
            }
        }
        
        public static string IvedimasBeKontroles {
            get {
                return ResourceManager.GetString("IvedimasBeKontroles", resourceCulture);
            }
        }
        
        public static string IvedusPrekeAuto {
            get {
                return ResourceManager.GetString("IvedusPrekeAuto", resourceCulture);
            }
        }
        
        public static string Ivezimo {
            get {
                return ResourceManager.GetString("Ivezimo", resourceCulture);
            }
        }
        
        public static string Ivezimo_IsvezimoTaisymas {
            get {
                return ResourceManager.GetString("Ivezimo/IsvezimoTaisymas", resourceCulture);
            }
        }
        
        public static string IvezimoBD {
            get {
                return ResourceManager.GetString("IvezimoBD", resourceCulture);
            }
        }
        
        public static string IvezimoDokumentas {
            get {
                return ResourceManager.GetString("IvezimoDokumentas", resourceCulture);
            }
        }
        
        public static string IvezimoIsvezimoDBKArchyvas {
            get {
                return ResourceManager.GetString("IvezimoIsvezimoDBKArchyvas", resourceCulture);
            }
        }
        
        public static string IvezimoIsvezimoTaisymas {
            get {
                return ResourceManager.GetString("IvezimoIsvezimoTaisymas", resourceCulture);
            }
        }
        
        public static string IvezimoPranesimas {
            get {
                return ResourceManager.GetString("IvezimoPranesimas", resourceCulture);
            }
        }
        
        public static string IvezimoVazt {
            get {
                return ResourceManager.GetString("IvezimoVazt", resourceCulture);
            }
        }
        
        public static string IvIsvDekl {
            get {
                return ResourceManager.GetString("IvIsvDekl", resourceCulture);
            }
        }
        
        public static string IvykoKlaida {
            get {
                return ResourceManager.GetString("IvykoKlaida", resourceCulture);
            }
        }
        
        public static string JauEgzistuoja {
            get {
                return ResourceManager.GetString("JauEgzistuoja", resourceCulture);
            }
        }
        
        public static string JautriosPrekes {
            get {
                return ResourceManager.GetString("JautriosPrekes", resourceCulture);
            }
        }
        
        public static string JeiNepildomas {
            get {
                return ResourceManager.GetString("JeiNepildomas", resourceCulture);
            }
        }
        
        public static string JoNeraNeiTarpAktyviuNeiArchyve {
            get {
                return ResourceManager.GetString("JoNeraNeiTarpAktyviuNeiArchyve", resourceCulture);
            }
        }
        
        public static string JTCodeNoSuchCodeInClassification {
            get {
                return ResourceManager.GetString("JTCodeNoSuchCodeInClassification", resourceCulture);
            }
        }
        
        public static string JTDangerousCargoCodeNotValid {
            get {
                return ResourceManager.GetString("JTDangerousCargoCodeNotValid", resourceCulture);
            }
        }
        
        public static string JTUNDG {
            get {
                return ResourceManager.GetString("JTUNDG", resourceCulture);
            }
        }
        
        public static string JTUNDGKodai {
            get {
                return ResourceManager.GetString("JTUNDGKodai", resourceCulture);
            }
        }
        
        public static string JudejimoAnketa {
            get {
                return ResourceManager.GetString("JudejimoAnketa", resourceCulture);
            }
        }
        
        public static string JungiamasiPrieServiso {
            get {
                return ResourceManager.GetString("JungiamasiPrieServiso", resourceCulture);
            }
        }
        
        public static string JungtisPrieSistemos {
            get {
                return ResourceManager.GetString("JungtisPrieSistemos", resourceCulture);
            }
        }
        
        public static string JuridinioAsmensTeisiuNeturintiImone {
            get {
                return ResourceManager.GetString("JuridinioAsmensTeisiuNeturintiImone", resourceCulture);
            }
        }
        
        public static string JuridinisAsmuo {
            get {
                return ResourceManager.GetString("JuridinisAsmuo", resourceCulture);
            }
        }
        
        public static string JusNaudojatesNaujausiaVersija {
            get {
                return ResourceManager.GetString("JusNaudojatesNaujausiaVersija", resourceCulture);
            }
        }
        
        public static string JusNaudojatesNaujesneProgramosVersija {
            get {
                return ResourceManager.GetString("JusNaudojatesNaujesneProgramosVersija", resourceCulture);
            }
        }
        
        public static string JusNeturiteSertifikatuAtnaujinimoTeisiu {
            get {
                return ResourceManager.GetString("JusNeturiteSertifikatuAtnaujinimoTeisiu", resourceCulture);
            }
        }
        
        public static string Kaip {
            get {
                return ResourceManager.GetString("Kaip", resourceCulture);
            }
        }
        
        public static string Katalogai {
            get {
                return ResourceManager.GetString("Katalogai", resourceCulture);
            }
        }
        
        public static string Katalogas {
            get {
                return ResourceManager.GetString("Katalogas", resourceCulture);
            }
        }
        
        public static string KatalogasNenurodytasArNoriteSukurti {
            get {
                return ResourceManager.GetString("KatalogasNenurodytasArNoriteSukurti", resourceCulture);
            }
        }
        
        public static string KatalogeNeraPpmFailu {
            get {
                return ResourceManager.GetString("KatalogeNeraPpmFailu", resourceCulture);
            }
        }
        
        public static string Kaupykla {
            get {
                return ResourceManager.GetString("Kaupykla", resourceCulture);
            }
        }
        
        public static string KeitimoLrn {
            get {
                return ResourceManager.GetString("KeitimoLrn", resourceCulture);
            }
        }
        
        public static string kgLb {
            get {
                return ResourceManager.GetString("kgLb", resourceCulture);
            }
        }
        
        public static string KI_ {
            get {
                return ResourceManager.GetString("KI_", resourceCulture);
            }
        }
        
        public static string kiekis {
            get {
                return ResourceManager.GetString("kiekis", resourceCulture);
            }
        }
        
        public static string KiekisMazesnisNei {
            get {
                return ResourceManager.GetString("KiekisMazesnisNei", resourceCulture);
            }
        }
        
        public static string KilmesSalis {
            get {
                return ResourceManager.GetString("KilmesSalis", resourceCulture);
            }
        }
        
        public static string KilmesSertifikatas {
            get {
                return ResourceManager.GetString("KilmesSertifikatas", resourceCulture);
            }
        }
        
        public static string Kita {
            get {
                return ResourceManager.GetString("Kita", resourceCulture);
            }
        }
        
        public static string Kita4 {
            get {
                return ResourceManager.GetString("Kita4", resourceCulture);
            }
        }
        
        public static string KitaPapildomaInformacija {
            get {
                return ResourceManager.GetString("KitaPapildomaInformacija", resourceCulture);
            }
        }
        
        public static string Kiti {
            get {
                return ResourceManager.GetString("Kiti", resourceCulture);
            }
        }
        
        public static string KitosPastabos {
            get {
                return ResourceManager.GetString("KitosPastabos", resourceCulture);
            }
        }
        
        public static string KK_ {
            get {
                return ResourceManager.GetString("KK_", resourceCulture);
            }
        }
        
        public static string Klaida {
            get {
                return ResourceManager.GetString("Klaida", resourceCulture);
            }
        }
        
        public static string KlaidaNeraPradinio {
            get {
                return ResourceManager.GetString("KlaidaNeraPradinio", resourceCulture);
            }
        }
        
        public static string KlaidaPerziureti {
            get {
                return ResourceManager.GetString("KlaidaPerziureti", resourceCulture);
            }
        }
        
        public static string KlaidingaGarantija {
            get {
                return ResourceManager.GetString("KlaidingaGarantija", resourceCulture);
            }
        }
        
        public static string Klaidos {
            get {
                return ResourceManager.GetString("Klaidos", resourceCulture);
            }
        }
        
        public static string KlaiduTikr {
            get {
                return ResourceManager.GetString("KlaiduTikr", resourceCulture);
            }
        }
        
        public static string Klasifikatoriai {
            get {
                return ResourceManager.GetString("Klasifikatoriai", resourceCulture);
            }
        }
        
        public static string KlasifikatoriuAtnaujinimas {
            get {
                return ResourceManager.GetString("KlasifikatoriuAtnaujinimas", resourceCulture);
            }
        }
        
        public static string Klasifikatorius {
            get {
                return ResourceManager.GetString("Klasifikatorius", resourceCulture);
            }
        }
        
        public static string KlaustiBDTipo {
            get {
                return ResourceManager.GetString("KlaustiBDTipo", resourceCulture);
            }
        }
        
        public static string KlaustiKiekvienaKarta {
            get {
                return ResourceManager.GetString("KlaustiKiekvienaKarta", resourceCulture);
            }
        }
        
        public static string KlaustiKuriantBDK {
            get {
                return ResourceManager.GetString("KlaustiKuriantBDK", resourceCulture);
            }
        }
        
        public static string KlaustiKuriantCMR {
            get {
                return ResourceManager.GetString("KlaustiKuriantCMR", resourceCulture);
            }
        }
        
        public static string KlaustiSertifikatoKiekvienaKarta {
            get {
                return ResourceManager.GetString("KlaustiSertifikatoKiekvienaKarta", resourceCulture);
            }
        }
        
        public static string Kodas {
            get {
                return ResourceManager.GetString("Kodas", resourceCulture);
            }
        }
        
        public static string KodaspagalPNnepatikrintas {
            get {
                return ResourceManager.GetString("KodaspagalPNnepatikrintas", resourceCulture);
            }
        }
        
        public static string KodPav {
            get {
                return ResourceManager.GetString("KodPav", resourceCulture);
            }
        }
        
        public static string KomercinesPrekiuSiuntosNr {
            get {
                return ResourceManager.GetString("KomercinesPrekiuSiuntosNr", resourceCulture);
            }
        }
        
        public static string KompPalukanuNormos {
            get {
                return ResourceManager.GetString("KompPalukanuNormos", resourceCulture);
            }
        }
        
        public static string KompPalukanuNormosIvedimas {
            get {
                return ResourceManager.GetString("KompPalukanuNormosIvedimas", resourceCulture);
            }
        }
        
        public static string KompProduktai {
            get {
                return ResourceManager.GetString("KompProduktai", resourceCulture);
            }
        }
        
        public static string Kont {
            get {
                return ResourceManager.GetString("Kont", resourceCulture);
            }
        }
        
        public static string Kontaktai {
            get {
                return ResourceManager.GetString("Kontaktai", resourceCulture);
            }
        }
        
        public static string KonteinerioZymejimoNumeris {
            get {
                return ResourceManager.GetString("KonteinerioZymejimoNumeris", resourceCulture);
            }
        }
        
        public static string KontNr {
            get {
                return ResourceManager.GetString("KontNr", resourceCulture);
            }
        }
        
        public static string KontPagalba {
            get {
                return ResourceManager.GetString("KontPagalba", resourceCulture);
            }
        }
        
        public static string KontrolinioEgzemplioriausT5Numeris {
            get {
                return ResourceManager.GetString("KontrolinioEgzemplioriausT5Numeris", resourceCulture);
            }
        }
        
        public static string Konverteris {
            get {
                return ResourceManager.GetString("Konverteris", resourceCulture);
            }
        }
        
        public static string Kopija {
            get {
                return ResourceManager.GetString("Kopija", resourceCulture);
            }
        }
        
        public static string Kopijavimas {
            get {
                return ResourceManager.GetString("Kopijavimas", resourceCulture);
            }
        }
        
        public static string KopijavimasL18L21NeturiSar {
            get {
                return ResourceManager.GetString("KopijavimasL18L21NeturiSar", resourceCulture);
            }
        }
        
        public static string KopijavimasMdf {
            get {
                return ResourceManager.GetString("KopijavimasMdf", resourceCulture);
            }
        }
        
        public static string KopijavimasMdfXml {
            get {
                return ResourceManager.GetString("KopijavimasMdfXml", resourceCulture);
            }
        }
        
        public static string KopijuojamiDokumentai {
            get {
                return ResourceManager.GetString("KopijuojamiDokumentai", resourceCulture);
            }
        }
        
        public static string KopijuojamuDokumentuSarasas {
            get {
                return ResourceManager.GetString("KopijuojamuDokumentuSarasas", resourceCulture);
            }
        }
        
        public static string KopijuojantBDK {
            get {
                return ResourceManager.GetString("KopijuojantBDK", resourceCulture);
            }
        }
        
        public static string KopijuojantPPM {
            get {
                return ResourceManager.GetString("KopijuojantPPM", resourceCulture);
            }
        }
        
        public static string Kopijuoti {
            get {
                return ResourceManager.GetString("Kopijuoti", resourceCulture);
            }
        }
        
        public static string KopijuotiBDK {
            get {
                return ResourceManager.GetString("KopijuotiBDK", resourceCulture);
            }
        }
        
        public static string KopijuotiBDKPPM {
            get {
                return ResourceManager.GetString("KopijuotiBDKPPM", resourceCulture);
            }
        }
        
        public static string KopijuotiBDKSarasus {
            get {
                return ResourceManager.GetString("KopijuotiBDKSarasus", resourceCulture);
            }
        }
        
        public static string KopijuotiIBuferi {
            get {
                return ResourceManager.GetString("KopijuotiIBuferi", resourceCulture);
            }
        }
        
        public static string KopijuotiIPPM {
            get {
                return ResourceManager.GetString("KopijuotiIPPM", resourceCulture);
            }
        }
        
        public static string KopijuotiIsBuferio {
            get {
                return ResourceManager.GetString("KopijuotiIsBuferio", resourceCulture);
            }
        }
        
        public static string KopijuotiMdf {
            get {
                return ResourceManager.GetString("KopijuotiMdf", resourceCulture);
            }
        }
        
        public static string KopijuotiPpm {
            get {
                return ResourceManager.GetString("KopijuotiPpm", resourceCulture);
            }
        }
        
        public static string KopijuotiXLS {
            get {
                return ResourceManager.GetString("KopijuotiXLS", resourceCulture);
            }
        }
        
        public static string KopijuSkaicius {
            get {
                return ResourceManager.GetString("KopijuSkaicius", resourceCulture);
            }
        }
        
        public static string KpnKodas {
            get {
                return ResourceManager.GetString("KpnKodas", resourceCulture);
            }
        }
        
        public static string KrovinioZenklai {
            get {
                return ResourceManager.GetString("KrovinioZenklai", resourceCulture);
            }
        }
    }
}
