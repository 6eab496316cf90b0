namespace Fendezo.Muitine.Resources {
    public partial class muitine_resources {
        
        public static string VersijosAtnaujinimai {
            get {
                return ResourceManager.GetString("VersijosAtnaujinimai", resourceCulture);
            }
        }
        
        public static string Verslininkas {
            get {
                return ResourceManager.GetString("Verslininkas", resourceCulture);
            }
        }
        
        public static string VerslininkoEori {
            get {
                return ResourceManager.GetString("VerslininkoEori", resourceCulture);
            }
        }
        
        public static string VerslininkoIdVIN {
            get {
                return ResourceManager.GetString("VerslininkoIdVIN", resourceCulture);
            }
        }
        
        public static string VersloRegistracijosNr {
            get {
                return ResourceManager.GetString("VersloRegistracijosNr", resourceCulture);
            }
        }
        
        public static string VertesDeklaracija {
            get {
                return ResourceManager.GetString("VertesDeklaracija", resourceCulture);
            }
        }
        
        public static string VertesDeklaracija2page {
            get {
                return ResourceManager.GetString("VertesDeklaracija2page", resourceCulture);
            }
        }
        
        public static string VertesDeklaracijaBis {
            get {
                return ResourceManager.GetString("VertesDeklaracijaBis", resourceCulture);
            }
        }
        
        public static string VertesNustatymoMetodai {
            get {
                return ResourceManager.GetString("VertesNustatymoMetodai", resourceCulture);
            }
        }
        
        public static string VertesPatikslintojai {
            get {
                return ResourceManager.GetString("VertesPatikslintojai", resourceCulture);
            }
        }
        
        public static string Vertical {
            get {
                return ResourceManager.GetString("Vertical", resourceCulture);
            }
        }
        
        public static string Vezejas {
            get {
                return ResourceManager.GetString("Vezejas", resourceCulture);
            }
        }
        
        public static string VezejoDuomenys {
            get {
                return ResourceManager.GetString("VezejoDuomenys", resourceCulture);
            }
        }
        
        public static string VF_ {
            get {
                return ResourceManager.GetString("VF_", resourceCulture);
            }
        }
        
        public static string VienetSk {
            get {
                return ResourceManager.GetString("VienetSk", resourceCulture);
            }
        }
        
        public static string VienetuKiekis {
            get {
                return ResourceManager.GetString("VienetuKiekis", resourceCulture);
            }
        }
        
        public static string VienetuSk {
            get {
                return ResourceManager.GetString("VienetuSk", resourceCulture);
            }
        }
        
        public static string VienkartineGarantija {
            get {
                return ResourceManager.GetString("VienkartineGarantija", resourceCulture);
            }
        }
        
        public static string Vieta {
            get {
                return ResourceManager.GetString("Vieta", resourceCulture);
            }
        }
        
        public static string VietuSkaicius {
            get {
                return ResourceManager.GetString("VietuSkaicius", resourceCulture);
            }
        }
        
        public static string Virsytas9DokumentuSkaicius {
            get {
                return ResourceManager.GetString("Virsytas9DokumentuSkaicius", resourceCulture);
            }
        }
        
        public static string Visas {
            get {
                return ResourceManager.GetString("Visas", resourceCulture);
            }
        }
        
        public static string Visiems {
            get {
                return ResourceManager.GetString("Visiems", resourceCulture);
            }
        }
        
        public static string Viso {
            get {
                return ResourceManager.GetString("Viso", resourceCulture);
            }
        }

        public static string VisoBrutoMase {
            get {
                return ResourceManager.GetString("VisoBrutoMase", resourceCulture);
            }
        }
        
        public static string VisomsPrekemsSablonas {
            get {
                return ResourceManager.GetString("VisomsPrekemsSablonas", resourceCulture);
            }
        }
        
        public static string VisusLangus {
            get {
                return ResourceManager.GetString("VisusLangus", resourceCulture);
            }
        }
        
        public static string VM_ {
            get {
                return ResourceManager.GetString("VM_", resourceCulture);
            }
        }
        
        public static string VntKiekis {
            get {
                return ResourceManager.GetString("VntKiekis", resourceCulture);
            }
        }
        
        public static string Vokisko {
            get {
                return ResourceManager.GetString("Vokisko", resourceCulture);
            }
        }
        
        public static string VokiskuArchyvas {
            get {
                return ResourceManager.GetString("VokiskuArchyvas", resourceCulture);
            }
        }
        
        public static string VokiskuPavyzdziai {
            get {
                return ResourceManager.GetString("VokiskuPavyzdziai", resourceCulture);
            }
        }
        
        public static string Vykdoma {
            get {
                return ResourceManager.GetString("Vykdoma", resourceCulture);
            }
        }
        
        public static string VykdomiPakeitimai {
            get {
                return ResourceManager.GetString("VykdomiPakeitimai", resourceCulture);
            }
        }
        
        public static string VykstaPranesimuAtnaujinimas {
            get {
                return ResourceManager.GetString("VykstaPranesimuAtnaujinimas", resourceCulture);
            }
        }
        
        public static string w14WindowAddressIsEmpty {
            get {
                return ResourceManager.GetString("w14WindowAddressIsEmpty", resourceCulture);
            }
        }
        
        public static string w14WindowBadDeclarantCode {
            get {
                return ResourceManager.GetString("w14WindowBadDeclarantCode", resourceCulture);
            }
        }
        
        public static string w14WindowBadDeclarantCode2 {
            get {
                return ResourceManager.GetString("w14WindowBadDeclarantCode2", resourceCulture);
            }
        }
        
        public static string w14WindowBadDeclarantCode3 {
            get {
                return ResourceManager.GetString("w14WindowBadDeclarantCode3", resourceCulture);
            }
        }
        
        public static string w14WindowDeclarantAddressIsEmpty {
            get {
                return ResourceManager.GetString("w14WindowDeclarantAddressIsEmpty", resourceCulture);
            }
        }
        
        public static string w14WindowDeclarantEORIEmpty {
            get {
                return ResourceManager.GetString("w14WindowDeclarantEORIEmpty", resourceCulture);
            }
        }
        
        public static string w14WindowDeclarantEORINotEqualParameter {
            get {
                return ResourceManager.GetString("w14WindowDeclarantEORINotEqualParameter", resourceCulture);
            }
        }
        
        public static string w14WindowDeclarantNameIncorrect {
            get {
                return ResourceManager.GetString("w14WindowDeclarantNameIncorrect", resourceCulture);
            }
        }
        
        public static string w14WindowDeclarantTitleIsEmpty {
            get {
                return ResourceManager.GetString("w14WindowDeclarantTitleIsEmpty", resourceCulture);
            }
        }
        
        public static string w14WindowIncorrectDeclarantType2 {
            get {
                return ResourceManager.GetString("w14WindowIncorrectDeclarantType2", resourceCulture);
            }
        }
        
        public static string w14WindowTitleIsEmpty {
            get {
                return ResourceManager.GetString("w14WindowTitleIsEmpty", resourceCulture);
            }
        }
        
        public static string w14WindowTypeIsNotCorrect {
            get {
                return ResourceManager.GetString("w14WindowTypeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string w14WindowTypeIsNotCorrect2 {
            get {
                return ResourceManager.GetString("w14WindowTypeIsNotCorrect2", resourceCulture);
            }
        }
        
        public static string w1Window1PartGroupCodeError {
            get {
                return ResourceManager.GetString("w1Window1PartGroupCodeError", resourceCulture);
            }
        }
        
        public static string WarningReceived {
            get {
                return ResourceManager.GetString("WarningReceived", resourceCulture);
            }
        }
        
        public static string WarningSalinimuiPrekiu {
            get {
                return ResourceManager.GetString("WarningSalinimuiPrekiu", resourceCulture);
            }
        }
        
        public static string WarningVertesDeklaracija {
            get {
                return ResourceManager.GetString("WarningVertesDeklaracija", resourceCulture);
            }
        }
        
        public static string warnUzsipildysKaiLeidimasIskrauti {
            get {
                return ResourceManager.GetString("warnUzsipildysKaiLeidimasIskrauti", resourceCulture);
            }
        }
        
        public static string WebServisuAdresai {
            get {
                return ResourceManager.GetString("WebServisuAdresai", resourceCulture);
            }
        }
        
        public static string whenDocumentAAD {
            get {
                return ResourceManager.GetString("whenDocumentAAD", resourceCulture);
            }
        }
        
        public static string WhenPackageWorthIsMoreThan20000VDMustBeFilled {
            get {
                return ResourceManager.GetString("WhenPackageWorthIsMoreThan20000VDMustBeFilled", resourceCulture);
            }
        }
        
        public static string Window15CountryCodeIsNotEmpty {
            get {
                return ResourceManager.GetString("Window15CountryCodeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window15CountrySenderCodeIsEmpty {
            get {
                return ResourceManager.GetString("Window15CountrySenderCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string Window15CountrySenderCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("Window15CountrySenderCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window15CountrySenderDublicatesMainAndInGoods {
            get {
                return ResourceManager.GetString("Window15CountrySenderDublicatesMainAndInGoods", resourceCulture);
            }
        }
        
        public static string Window15CountrySenderDublicatesMainAndInGoods2 {
            get {
                return ResourceManager.GetString("Window15CountrySenderDublicatesMainAndInGoods2", resourceCulture);
            }
        }
        
        public static string Window15CountrySenderDublicatesMainAndInGoods3 {
            get {
                return ResourceManager.GetString("Window15CountrySenderDublicatesMainAndInGoods3", resourceCulture);
            }
        }
        
        public static string Window15CountrySenderIsEmpty {
            get {
                return ResourceManager.GetString("Window15CountrySenderIsEmpty", resourceCulture);
            }
        }
        
        public static string Window15CountrySenderIsNotEmpty {
            get {
                return ResourceManager.GetString("Window15CountrySenderIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window15CountrySenderIsNotValid {
            get {
                return ResourceManager.GetString("Window15CountrySenderIsNotValid", resourceCulture);
            }
        }
        
        public static string Window15EkStImD15PMustBeEmpty {
            get {
                return ResourceManager.GetString("Window15EkStImD15PMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window15OneItemD15AMustBeEmpty {
            get {
                return ResourceManager.GetString("Window15OneItemD15AMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window15STD15PMustBeEmpty {
            get {
                return ResourceManager.GetString("Window15STD15PMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window15TRWithNCTSD15PMustBeEmpty {
            get {
                return ResourceManager.GetString("Window15TRWithNCTSD15PMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window15WithTRMustBeLIETUVA {
            get {
                return ResourceManager.GetString("Window15WithTRMustBeLIETUVA", resourceCulture);
            }
        }
        
        public static string Window17 {
            get {
                return ResourceManager.GetString("Window17", resourceCulture);
            }
        }
        
        public static string Window17A {
            get {
                return ResourceManager.GetString("Window17A", resourceCulture);
            }
        }
        
        public static string Window17CountryCodeIsNotEmpty {
            get {
                return ResourceManager.GetString("Window17CountryCodeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window17CountryRecipientCodeIsEmpty {
            get {
                return ResourceManager.GetString("Window17CountryRecipientCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string Window17CountryRecipientCodeNCTSToolsCannotBeEmpty {
            get {
                return ResourceManager.GetString("Window17CountryRecipientCodeNCTSToolsCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Window17CountryRecipientIsEmpty {
            get {
                return ResourceManager.GetString("Window17CountryRecipientIsEmpty", resourceCulture);
            }
        }
        
        public static string Window17CountryRecipientIsNotEmpty {
            get {
                return ResourceManager.GetString("Window17CountryRecipientIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window17CountrySenderCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("Window17CountrySenderCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window17CountrySenderDublicatesMainAndInGoods {
            get {
                return ResourceManager.GetString("Window17CountrySenderDublicatesMainAndInGoods", resourceCulture);
            }
        }
        
        public static string Window17CountrySenderDublicatesMainAndInGoods2 {
            get {
                return ResourceManager.GetString("Window17CountrySenderDublicatesMainAndInGoods2", resourceCulture);
            }
        }
        
        public static string Window17CountrySenderDublicatesMainAndInGoods3 {
            get {
                return ResourceManager.GetString("Window17CountrySenderDublicatesMainAndInGoods3", resourceCulture);
            }
        }
        
        public static string Window17OneItemD17AMustBeEmpty {
            get {
                return ResourceManager.GetString("Window17OneItemD17AMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window17TRAndNCTSCountryRecipientIsEmpty {
            get {
                return ResourceManager.GetString("Window17TRAndNCTSCountryRecipientIsEmpty", resourceCulture);
            }
        }
        
        public static string Window18 {
            get {
                return ResourceManager.GetString("Window18", resourceCulture);
            }
        }
        
        public static string Window18EKOrIMCountryCodeHasToBeEmpty {
            get {
                return ResourceManager.GetString("Window18EKOrIMCountryCodeHasToBeEmpty", resourceCulture);
            }
        }
        
        public static string Window18HasTransportCountryCode {
            get {
                return ResourceManager.GetString("Window18HasTransportCountryCode", resourceCulture);
            }
        }
        
        public static string Window18HasTransportData {
            get {
                return ResourceManager.GetString("Window18HasTransportData", resourceCulture);
            }
        }
        
        public static string Window18HasTransportData2 {
            get {
                return ResourceManager.GetString("Window18HasTransportData2", resourceCulture);
            }
        }
        
        public static string Window18MustBeEmptyData {
            get {
                return ResourceManager.GetString("Window18MustBeEmptyData", resourceCulture);
            }
        }
        
        public static string Window18NoTransportData {
            get {
                return ResourceManager.GetString("Window18NoTransportData", resourceCulture);
            }
        }
        
        public static string Window18TransportCountryCodeIsEmpty {
            get {
                return ResourceManager.GetString("Window18TransportCountryCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string Window18TransportDataHasToBeEmptyWhenPostOffice {
            get {
                return ResourceManager.GetString("Window18TransportDataHasToBeEmptyWhenPostOffice", resourceCulture);
            }
        }
        
        public static string Window18TransportDataHasToBeEmptyWhenPostOfficeOrRail {
            get {
                return ResourceManager.GetString("Window18TransportDataHasToBeEmptyWhenPostOfficeOrRail", resourceCulture);
            }
        }
        
        public static string Window18TransportDataIsNotCorrect {
            get {
                return ResourceManager.GetString("Window18TransportDataIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window18TransportDataIsNotCorrect2 {
            get {
                return ResourceManager.GetString("Window18TransportDataIsNotCorrect2", resourceCulture);
            }
        }
        
        public static string Window18TransportDataIsNotCorrect3 {
            get {
                return ResourceManager.GetString("Window18TransportDataIsNotCorrect3", resourceCulture);
            }
        }
        
        public static string Window19CorrectValueIs0 {
            get {
                return ResourceManager.GetString("Window19CorrectValueIs0", resourceCulture);
            }
        }
        
        public static string Window19CorrectValueIs0And1 {
            get {
                return ResourceManager.GetString("Window19CorrectValueIs0And1", resourceCulture);
            }
        }
        
        public static string Window19CorrectValueIs1 {
            get {
                return ResourceManager.GetString("Window19CorrectValueIs1", resourceCulture);
            }
        }
        
        public static string Window19MarkIsNotCorrect {
            get {
                return ResourceManager.GetString("Window19MarkIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window20HasDeliveryTerms {
            get {
                return ResourceManager.GetString("Window20HasDeliveryTerms", resourceCulture);
            }
        }
        
        public static string Window20Part1IsNotCorrect {
            get {
                return ResourceManager.GetString("Window20Part1IsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window20Part2IsEmpty {
            get {
                return ResourceManager.GetString("Window20Part2IsEmpty", resourceCulture);
            }
        }
        
        public static string Window20Part3IsNotCorrect {
            get {
                return ResourceManager.GetString("Window20Part3IsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window21 {
            get {
                return ResourceManager.GetString("Window21", resourceCulture);
            }
        }
        
        public static string Window21CountryCodeNotValid {
            get {
                return ResourceManager.GetString("Window21CountryCodeNotValid", resourceCulture);
            }
        }
        
        public static string Window21DMSCountryCodeMustBeEmpty {
            get {
                return ResourceManager.GetString("Window21DMSCountryCodeMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window21EKCountryCodeMustBeEmpty {
            get {
                return ResourceManager.GetString("Window21EKCountryCodeMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window21ExDeclarationHasNoTransport {
            get {
                return ResourceManager.GetString("Window21ExDeclarationHasNoTransport", resourceCulture);
            }
        }
        
        public static string Window21HasNoTranpsortData {
            get {
                return ResourceManager.GetString("Window21HasNoTranpsortData", resourceCulture);
            }
        }
        
        public static string Window21HasTransportCountryCode {
            get {
                return ResourceManager.GetString("Window21HasTransportCountryCode", resourceCulture);
            }
        }
        
        public static string Window21HasTransportData {
            get {
                return ResourceManager.GetString("Window21HasTransportData", resourceCulture);
            }
        }
        
        public static string Window21TransportCountryCodeIsEmpty {
            get {
                return ResourceManager.GetString("Window21TransportCountryCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string Window21TransportCountryCodeIsNotEmpty {
            get {
                return ResourceManager.GetString("Window21TransportCountryCodeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window21TransportCountryCodeIsNotEmpty2 {
            get {
                return ResourceManager.GetString("Window21TransportCountryCodeIsNotEmpty2", resourceCulture);
            }
        }
        
        public static string Window21TransportCountryCodeIsNotEmpty3 {
            get {
                return ResourceManager.GetString("Window21TransportCountryCodeIsNotEmpty3", resourceCulture);
            }
        }
        
        public static string Window21TransportDataIsEmpty {
            get {
                return ResourceManager.GetString("Window21TransportDataIsEmpty", resourceCulture);
            }
        }
        
        public static string Window21TransportDataIsNotCorrect {
            get {
                return ResourceManager.GetString("Window21TransportDataIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window21TransportDataIsNotCorrect2 {
            get {
                return ResourceManager.GetString("Window21TransportDataIsNotCorrect2", resourceCulture);
            }
        }
        
        public static string Window21TransportDataIsNotCorrect3 {
            get {
                return ResourceManager.GetString("Window21TransportDataIsNotCorrect3", resourceCulture);
            }
        }
        
        public static string Window21TransportDataMustBeEmpty {
            get {
                return ResourceManager.GetString("Window21TransportDataMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window21TransportDataMustBeEmptyWhenPostOrRail {
            get {
                return ResourceManager.GetString("Window21TransportDataMustBeEmptyWhenPostOrRail", resourceCulture);
            }
        }
        
        public static string Window21TransportKindCodeNotValid {
            get {
                return ResourceManager.GetString("Window21TransportKindCodeNotValid", resourceCulture);
            }
        }
        
        public static string Window21TransportKindCodeNotValid2 {
            get {
                return ResourceManager.GetString("Window21TransportKindCodeNotValid2", resourceCulture);
            }
        }
        
        public static string Window21WhenAirTransportMustBeEmpty {
            get {
                return ResourceManager.GetString("Window21WhenAirTransportMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window22CurrencyAndWorthHasValue {
            get {
                return ResourceManager.GetString("Window22CurrencyAndWorthHasValue", resourceCulture);
            }
        }
        
        public static string Window22CurrencyAndWorthIsEmpty {
            get {
                return ResourceManager.GetString("Window22CurrencyAndWorthIsEmpty", resourceCulture);
            }
        }
        
        public static string Window22CurrencyAndWorthIsNotFullFill {
            get {
                return ResourceManager.GetString("Window22CurrencyAndWorthIsNotFullFill", resourceCulture);
            }
        }
        
        public static string Window22CurrencyCodeIsIncorrect {
            get {
                return ResourceManager.GetString("Window22CurrencyCodeIsIncorrect", resourceCulture);
            }
        }
        
        public static string Window22CurrencyCodeIsIncorrect2 {
            get {
                return ResourceManager.GetString("Window22CurrencyCodeIsIncorrect2", resourceCulture);
            }
        }
        
        public static string Window22CurrencyIsEmpty {
            get {
                return ResourceManager.GetString("Window22CurrencyIsEmpty", resourceCulture);
            }
        }

        public static string Window22InCustomsStorageMustBeEmpty {
            get {
                return ResourceManager.GetString("Window22InCustomsStorageMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window22TotalIsIncorrect {
            get {
                return ResourceManager.GetString("Window22TotalIsIncorrect", resourceCulture);
            }
        }
        
        public static string Window22TotalWorthIsNotEqualToGoodsTotalWorth {
            get {
                return ResourceManager.GetString("Window22TotalWorthIsNotEqualToGoodsTotalWorth", resourceCulture);
            }
        }
        
        public static string Window22WorthIsEmpty {
            get {
                return ResourceManager.GetString("Window22WorthIsEmpty", resourceCulture);
            }
        }
        
        public static string Window23CurrencyRateNotEqualToClassificationRate {
            get {
                return ResourceManager.GetString("Window23CurrencyRateNotEqualToClassificationRate", resourceCulture);
            }
        }
        
        public static string Window23CurrencyRateNotEqualToInternetRate {
            get {
                return ResourceManager.GetString("Window23CurrencyRateNotEqualToInternetRate", resourceCulture);
            }
        }
        
        public static string Window24ContractCodeIsEmpty {
            get {
                return ResourceManager.GetString("Window24ContractCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string Window24ContractCodeIsIncorrect {
            get {
                return ResourceManager.GetString("Window24ContractCodeIsIncorrect", resourceCulture);
            }
        }
        
        public static string Window24ContractCodeIsNotEmpty {
            get {
                return ResourceManager.GetString("Window24ContractCodeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window24ContractCodeNotFoundInClasification {
            get {
                return ResourceManager.GetString("Window24ContractCodeNotFoundInClasification", resourceCulture);
            }
        }
        
        public static string Window25 {
            get {
                return ResourceManager.GetString("Window25", resourceCulture);
            }
        }
        
        public static string Window25EKTranportKindMustBeEmpty {
            get {
                return ResourceManager.GetString("Window25EKTranportKindMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window25HasTransportKind {
            get {
                return ResourceManager.GetString("Window25HasTransportKind", resourceCulture);
            }
        }
        
        public static string Window25TransportKindIsEmpty {
            get {
                return ResourceManager.GetString("Window25TransportKindIsEmpty", resourceCulture);
            }
        }
        
        public static string Window25TransportKindIsNotValid {
            get {
                return ResourceManager.GetString("Window25TransportKindIsNotValid", resourceCulture);
            }
        }
        
        public static string Window25TransportKindIsNotValid2 {
            get {
                return ResourceManager.GetString("Window25TransportKindIsNotValid2", resourceCulture);
            }
        }
        
        public static string Window25TransportKindIsNotValid3 {
            get {
                return ResourceManager.GetString("Window25TransportKindIsNotValid3", resourceCulture);
            }
        }
        
        public static string Window25TransportKindIsNotValid4 {
            get {
                return ResourceManager.GetString("Window25TransportKindIsNotValid4", resourceCulture);
            }
        }
        
        public static string Window26OwnTransportKindIsNotEmpty {
            get {
                return ResourceManager.GetString("Window26OwnTransportKindIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window26OwnTransportKindIsNotEmpty2 {
            get {
                return ResourceManager.GetString("Window26OwnTransportKindIsNotEmpty2", resourceCulture);
            }
        }
        
        public static string Window26TransportKindCodeNotValid {
            get {
                return ResourceManager.GetString("Window26TransportKindCodeNotValid", resourceCulture);
            }
        }
        
        public static string Window26TransportKindIsEmpty {
            get {
                return ResourceManager.GetString("Window26TransportKindIsEmpty", resourceCulture);
            }
        }
        
        public static string Window29D29KAvailableValues {
            get {
                return ResourceManager.GetString("Window29D29KAvailableValues", resourceCulture);
            }
        }
        
        public static string Window29D29KHasValue {
            get {
                return ResourceManager.GetString("Window29D29KHasValue", resourceCulture);
            }
        }
        
        public static string Window29D29KIsEmpty {
            get {
                return ResourceManager.GetString("Window29D29KIsEmpty", resourceCulture);
            }
        }
        
        public static string Window29D29KIsIncorrect {
            get {
                return ResourceManager.GetString("Window29D29KIsIncorrect", resourceCulture);
            }
        }
        
        public static string Window29D29KNotHaveStatus {
            get {
                return ResourceManager.GetString("Window29D29KNotHaveStatus", resourceCulture);
            }
        }
        
        public static string Window30ItemsPlaceCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("Window30ItemsPlaceCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window30ItemsPlaceIsNotCorrect {
            get {
                return ResourceManager.GetString("Window30ItemsPlaceIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Window30ItemsPlaceIsNotEmpty {
            get {
                return ResourceManager.GetString("Window30ItemsPlaceIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window30MustBeEmptyWithNctsOrSimplyProcedure {
            get {
                return ResourceManager.GetString("Window30MustBeEmptyWithNctsOrSimplyProcedure", resourceCulture);
            }
        }
        
        public static string Window31BDWithCargoDescriptionCannotHaveDetailMark {
            get {
                return ResourceManager.GetString("Window31BDWithCargoDescriptionCannotHaveDetailMark", resourceCulture);
            }
        }
        
        public static string Window31NoPhraseInDescription {
            get {
                return ResourceManager.GetString("Window31NoPhraseInDescription", resourceCulture);
            }
        }
        
        public static string Window31NoProductsForCompensation {
            get {
                return ResourceManager.GetString("Window31NoProductsForCompensation", resourceCulture);
            }
        }
        
        public static string Window31Part1BDWithCargoDescriptionThisPartMustBeEmpty {
            get {
                return ResourceManager.GetString("Window31Part1BDWithCargoDescriptionThisPartMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part1GoodsAreInContainerButContainerNumberIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part1GoodsAreInContainerButContainerNumberIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part1IsNotEmpty {
            get {
                return ResourceManager.GetString("Window31Part1IsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part1NoContainerNumber {
            get {
                return ResourceManager.GetString("Window31Part1NoContainerNumber", resourceCulture);
            }
        }
        
        public static string Window31Part1PackageCodeIsNotValid {
            get {
                return ResourceManager.GetString("Window31Part1PackageCodeIsNotValid", resourceCulture);
            }
        }
        
        public static string Window31Part1PackageCountIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part1PackageCountIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part1PackageCountIsNotEmpty {
            get {
                return ResourceManager.GetString("Window31Part1PackageCountIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part1PackageCountIsZero {
            get {
                return ResourceManager.GetString("Window31Part1PackageCountIsZero", resourceCulture);
            }
        }
        
        public static string Window31Part2CarBodyNumberIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2CarBodyNumberIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2CarColorIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2CarColorIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2CarEnginePowerIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2CarEnginePowerIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2CarFuelTypeIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2CarFuelTypeIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2CarItemNeedsAdditionalData {
            get {
                return ResourceManager.GetString("Window31Part2CarItemNeedsAdditionalData", resourceCulture);
            }
        }
        
        public static string Window31Part2CarMakeIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2CarMakeIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2CarModelIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2CarModelIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2GunCaliberIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2GunCaliberIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2GunCategoryIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2GunCategoryIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2GunModelIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2GunModelIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2GunSerialIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2GunSerialIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2GunTypeIsEmpty {
            get {
                return ResourceManager.GetString("Window31Part2GunTypeIsEmpty", resourceCulture);
            }
        }
        
        public static string Window31Part2IncorrectCarBodyNumber {
            get {
                return ResourceManager.GetString("Window31Part2IncorrectCarBodyNumber", resourceCulture);
            }
        }
        
        public static string Window31Part2ItemIsDetalizedInCargoDescription {
            get {
                return ResourceManager.GetString("Window31Part2ItemIsDetalizedInCargoDescription", resourceCulture);
            }
        }
        
        public static string Window31Part2ItemIsNotDetalizedInCargoDescriptionCantHavePhrase {
            get {
                return ResourceManager.GetString("Window31Part2ItemIsNotDetalizedInCargoDescriptionCantHavePhrase", resourceCulture);
            }
        }
        
        public static string Window31Part2NoItemDescription {
            get {
                return ResourceManager.GetString("Window31Part2NoItemDescription", resourceCulture);
            }
        }
        
        public static string Window31Part2WhenCarMake000AdditionalInfoIsNeeded {
            get {
                return ResourceManager.GetString("Window31Part2WhenCarMake000AdditionalInfoIsNeeded", resourceCulture);
            }
        }
        
        public static string Window31PartItemIsGunNeedsAdditionalData {
            get {
                return ResourceManager.GetString("Window31PartItemIsGunNeedsAdditionalData", resourceCulture);
            }
        }
    }
}
