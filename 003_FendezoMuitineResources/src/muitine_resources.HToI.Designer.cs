namespace Fendezo.Muitine.Resources {
    public partial class muitine_resources {
        
        public static string HasToRecalculateSums {
            get {
                return ResourceManager.GetString("HasToRecalculateSums", resourceCulture);
            }
        }
        
        public static string HeaderMIFdividedToItems {
            get {
                return ResourceManager.GetString("HeaderMIFdividedToItems", resourceCulture);
            }
        }
        
        public static string HeaderMIFdividedToItemsWithContract {
            get {
                return ResourceManager.GetString("HeaderMIFdividedToItemsWithContract", resourceCulture);
            }
        }
        
        public static string Hierarchija {
            get {
                return ResourceManager.GetString("Hierarchija", resourceCulture);
            }
        }
        
        public static string Horizontal {
            get {
                return ResourceManager.GetString("Horizontal", resourceCulture);
            }
        }
        
        public static string HourHas60Minutes {
            get {
                return ResourceManager.GetString("HourHas60Minutes", resourceCulture);
            }
        }
        
        public static string IBMBaltic {
            get {
                return ResourceManager.GetString("IBMBaltic", resourceCulture);
            }
        }
        
        public static string Identifikatorius {
            get {
                return ResourceManager.GetString("Identifikatorius", resourceCulture);
            }
        }
        
        public static string IdentifikatoriusGalvos {
            get {
                return ResourceManager.GetString("IdentifikatoriusGalvos", resourceCulture);
            }
        }
        
        public static string IdentifikatoriusPrekes {
            get {
                return ResourceManager.GetString("IdentifikatoriusPrekes", resourceCulture);
            }
        }
        
        public static string IDescription {
            get {
                return ResourceManager.GetString("IDescription", resourceCulture);
            }
        }
        
        public static string IDesine {
            get {
                return ResourceManager.GetString("IDesine", resourceCulture);
            }
        }
        
        public static string IfItemDescriptionIsEmptyItemCodeMustBeFromAtLeast4Symbols {
            get {
                return ResourceManager.GetString("IfItemDescriptionIsEmptyItemCodeMustBeFromAtLeast4Symbols", resourceCulture);
            }
        }
        
        public static string IfTypeXLXXOnlyPosibleZ {
            get {
                return ResourceManager.GetString("IfTypeXLXXOnlyPosibleZ", resourceCulture);
            }
        }
        
        public static string IfTypeXSXXOnlyPosibleY {
            get {
                return ResourceManager.GetString("IfTypeXSXXOnlyPosibleY", resourceCulture);
            }
        }
        
        public static string IfYpatApl1ThenAtLeastOneTransitCountryMustBe {
            get {
                return ResourceManager.GetString("IfYpatApl1ThenAtLeastOneTransitCountryMustBe", resourceCulture);
            }
        }
        
        public static string IfYpatAplNotAThenAtLeastTwoTransitCountryMustBe {
            get {
                return ResourceManager.GetString("IfYpatAplNotAThenAtLeastTwoTransitCountryMustBe", resourceCulture);
            }
        }
        
        public static string IgaliojamaFirma {
            get {
                return ResourceManager.GetString("IgaliojamaFirma", resourceCulture);
            }
        }
        
        public static string IgaliojamasDarbuotojas {
            get {
                return ResourceManager.GetString("IgaliojamasDarbuotojas", resourceCulture);
            }
        }
        
        public static string Igaliojimas {
            get {
                return ResourceManager.GetString("Igaliojimas", resourceCulture);
            }
        }
        
        public static string IgaliojimasPagalBD {
            get {
                return ResourceManager.GetString("IgaliojimasPagalBD", resourceCulture);
            }
        }
        
        public static string IgaliotaPrekiuBuvimoVieta {
            get {
                return ResourceManager.GetString("IgaliotaPrekiuBuvimoVieta", resourceCulture);
            }
        }
        
        public static string IgaliotasGavejasAtvykimoPranesimai {
            get {
                return ResourceManager.GetString("IgaliotasGavejasAtvykimoPranesimai", resourceCulture);
            }
        }
        
        public static string IgaliotasGavejasNeaktyvus {
            get {
                return ResourceManager.GetString("IgaliotasGavejasNeaktyvus", resourceCulture);
            }
        }
        
        public static string IgaliotasSiuntejas {
            get {
                return ResourceManager.GetString("IgaliotasSiuntejas", resourceCulture);
            }
        }
        
        public static string IgaliotoGavejoApskaitosPrekes {
            get {
                return ResourceManager.GetString("IgaliotoGavejoApskaitosPrekes", resourceCulture);
            }
        }
        
        public static string IgaliotoGavejoRegistras {
            get {
                return ResourceManager.GetString("IgaliotoGavejoRegistras", resourceCulture);
            }
        }
        
        public static string IgAsm {
            get {
                return ResourceManager.GetString("IgAsm", resourceCulture);
            }
        }
        
        public static string IkeltiDuomIsTIR {
            get {
                return ResourceManager.GetString("IkeltiDuomIsTIR", resourceCulture);
            }
        }
        
        public static string IkeltiIsSertifikatoFailo {
            get {
                return ResourceManager.GetString("IkeltiIsSertifikatoFailo", resourceCulture);
            }
        }
        
        public static string iki {
            get {
                return ResourceManager.GetString("iki", resourceCulture);
            }
        }
        
        public static string IlgLeidimai {
            get {
                return ResourceManager.GetString("IlgLeidimai", resourceCulture);
            }
        }
        
        public static string IM {
            get {
                return ResourceManager.GetString("IM", resourceCulture);
            }
        }
        
        public static string ImAsmKodas {
            get {
                return ResourceManager.GetString("ImAsmKodas", resourceCulture);
            }
        }
        
        public static string ImKodas {
            get {
                return ResourceManager.GetString("ImKodas", resourceCulture);
            }
        }
        
        public static string Imone {
            get {
                return ResourceManager.GetString("Imone", resourceCulture);
            }
        }
        
        public static string ImonesKodas {
            get {
                return ResourceManager.GetString("ImonesKodas", resourceCulture);
            }
        }
        
        public static string ImoniuSarasas {
            get {
                return ResourceManager.GetString("ImoniuSarasas", resourceCulture);
            }
        }
        
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        public static string ImportAdresas {
            get {
                return ResourceManager.GetString("ImportAdresas", resourceCulture);
            }
        }
        
        public static string Importas {
            get {
                return ResourceManager.GetString("Importas", resourceCulture);
            }
        }
        
        public static string Importavimas {
            get {
                return ResourceManager.GetString("Importavimas", resourceCulture);
            }
        }
        
        public static string ImportavimasIsSenosMdasVersijos {
            get {
                return ResourceManager.GetString("ImportavimasIsSenosMdasVersijos", resourceCulture);
            }
        }
        
        public static string ImportExportPPM {
            get {
                return ResourceManager.GetString("ImportExportPPM", resourceCulture);
            }
        }
        
        public static string ImportingBDno {
            get {
                return ResourceManager.GetString("ImportingBDno", resourceCulture);
            }
        }
        
        public static string ImportingItemFrom {
            get {
                return ResourceManager.GetString("ImportingItemFrom", resourceCulture);
            }
        }
        
        public static string ImportingItemsWithDocumentsForFlight {
            get {
                return ResourceManager.GetString("ImportingItemsWithDocumentsForFlight", resourceCulture);
            }
        }
        
        public static string ImportingItemWithOriginAndTARICRequiredDocumentsAre {
            get {
                return ResourceManager.GetString("ImportingItemWithOriginAndTARICRequiredDocumentsAre", resourceCulture);
            }
        }
        
        public static string Importo323 {
            get {
                return ResourceManager.GetString("Importo323", resourceCulture);
            }
        }
        
        public static string Importo347 {
            get {
                return ResourceManager.GetString("Importo347", resourceCulture);
            }
        }
        
        public static string Importo347Pagal {
            get {
                return ResourceManager.GetString("Importo347Pagal", resourceCulture);
            }
        }
        
        public static string ImportoAtvykimoPranesima {
            get {
                return ResourceManager.GetString("ImportoAtvykimoPranesima", resourceCulture);
            }
        }
        
        public static string ImportoDraudimai {
            get {
                return ResourceManager.GetString("ImportoDraudimai", resourceCulture);
            }
        }
        
        public static string ImportoMuitais {
            get {
                return ResourceManager.GetString("ImportoMuitais", resourceCulture);
            }
        }
        
        public static string ImportPavad {
            get {
                return ResourceManager.GetString("ImportPavad", resourceCulture);
            }
        }
        
        public static string ImportuojantSiaPrekeButinaSalyga {
            get {
                return ResourceManager.GetString("ImportuojantSiaPrekeButinaSalyga", resourceCulture);
            }
        }
        
        public static string Imtinai {
            get {
                return ResourceManager.GetString("Imtinai", resourceCulture);
            }
        }
        
        public static string InCollection {
            get {
                return ResourceManager.GetString("InCollection", resourceCulture);
            }
        }
        
        public static string InCommonDeclaration {
            get {
                return ResourceManager.GetString("InCommonDeclaration", resourceCulture);
            }
        }
        
        public static string Indeksas {
            get {
                return ResourceManager.GetString("Indeksas", resourceCulture);
            }
        }
        
        public static string Indikatorius {
            get {
                return ResourceManager.GetString("Indikatorius", resourceCulture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string InfoAboutGood {
            get {
                return ResourceManager.GetString("InfoAboutGood", resourceCulture);
            }
        }
        
        public static string InformacijaApieGabenima {
            get {
                return ResourceManager.GetString("InformacijaApieGabenima", resourceCulture);
            }
        }
        
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        public static string InfTipas {
            get {
                return ResourceManager.GetString("InfTipas", resourceCulture);
            }
        }
        
        public static string Input313 {
            get {
                return ResourceManager.GetString("Input313", resourceCulture);
            }
        }
        
        public static string Input31AdditionalUnitsHasNameValue {
            get {
                return ResourceManager.GetString("Input31AdditionalUnitsHasNameValue", resourceCulture);
            }
        }
        
        public static string Input31Part1PrimaryCodeIsNotValidWithDeclaration {
            get {
                return ResourceManager.GetString("Input31Part1PrimaryCodeIsNotValidWithDeclaration", resourceCulture);
            }
        }
        
        public static string Input31Part3AdditionalUnitNAmeIsEmpty {
            get {
                return ResourceManager.GetString("Input31Part3AdditionalUnitNAmeIsEmpty", resourceCulture);
            }
        }
        
        public static string Input31Part3AdditionalUnitsQuantityIsEmpty {
            get {
                return ResourceManager.GetString("Input31Part3AdditionalUnitsQuantityIsEmpty", resourceCulture);
            }
        }
        
        public static string Input31Part3DataNotChecked {
            get {
                return ResourceManager.GetString("Input31Part3DataNotChecked", resourceCulture);
            }
        }
        
        public static string Input31Part3HasData {
            get {
                return ResourceManager.GetString("Input31Part3HasData", resourceCulture);
            }
        }
        
        public static string Input31Part3NoAdditionatUnitQuantity {
            get {
                return ResourceManager.GetString("Input31Part3NoAdditionatUnitQuantity", resourceCulture);
            }
        }
        
        public static string Input31Part3UnitCodeIsNotValid {
            get {
                return ResourceManager.GetString("Input31Part3UnitCodeIsNotValid", resourceCulture);
            }
        }
        
        public static string Input31Part3UnitTitleIsNotCorrect {
            get {
                return ResourceManager.GetString("Input31Part3UnitTitleIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Input33ItemCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("Input33ItemCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Input33ItemWithTARICHasRestrictions {
            get {
                return ResourceManager.GetString("Input33ItemWithTARICHasRestrictions", resourceCulture);
            }
        }
        
        public static string Input33Part3DataNotChecked {
            get {
                return ResourceManager.GetString("Input33Part3DataNotChecked", resourceCulture);
            }
        }
        
        public static string Input34AOriginCodeIsEmpty {
            get {
                return ResourceManager.GetString("Input34AOriginCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string Input34AOriginCountryCodeNotEquals {
            get {
                return ResourceManager.GetString("Input34AOriginCountryCodeNotEquals", resourceCulture);
            }
        }
        
        public static string Input34AOriginCountryCodeNotEqualsInput16Code {
            get {
                return ResourceManager.GetString("Input34AOriginCountryCodeNotEqualsInput16Code", resourceCulture);
            }
        }
        
        public static string Input34AOriginCountryNotFound {
            get {
                return ResourceManager.GetString("Input34AOriginCountryNotFound", resourceCulture);
            }
        }
        
        public static string Input34BCountyCodeIsNotEmpty {
            get {
                return ResourceManager.GetString("Input34BCountyCodeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input34BCountyCodeIsNotValid {
            get {
                return ResourceManager.GetString("Input34BCountyCodeIsNotValid", resourceCulture);
            }
        }
        
        public static string Input34BCountyCodeIsNotValid2 {
            get {
                return ResourceManager.GetString("Input34BCountyCodeIsNotValid2", resourceCulture);
            }
        }
        
        public static string Input34BThisPartMustBeFilledOnlyWithLT {
            get {
                return ResourceManager.GetString("Input34BThisPartMustBeFilledOnlyWithLT", resourceCulture);
            }
        }
        
        public static string Input34OriginCountryCodeIsNotEmpty {
            get {
                return ResourceManager.GetString("Input34OriginCountryCodeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input35BruttoIsEmpty {
            get {
                return ResourceManager.GetString("Input35BruttoIsEmpty", resourceCulture);
            }
        }
        
        public static string Input36CodeIsNotChecked {
            get {
                return ResourceManager.GetString("Input36CodeIsNotChecked", resourceCulture);
            }
        }
        
        public static string Input36CodeIsNotChecked2 {
            get {
                return ResourceManager.GetString("Input36CodeIsNotChecked2", resourceCulture);
            }
        }
        
        public static string Input36CodeIsNotCorrect {
            get {
                return ResourceManager.GetString("Input36CodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Input36IsEmpty {
            get {
                return ResourceManager.GetString("Input36IsEmpty", resourceCulture);
            }
        }
        
        public static string Input36IsNotEmpty {
            get {
                return ResourceManager.GetString("Input36IsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input36PreferenceCodeIsNotChecked {
            get {
                return ResourceManager.GetString("Input36PreferenceCodeIsNotChecked", resourceCulture);
            }
        }
        
        public static string Input36PreferenceCodeIsNotChecked2 {
            get {
                return ResourceManager.GetString("Input36PreferenceCodeIsNotChecked2", resourceCulture);
            }
        }
        
        public static string Input36PreferenceCodeIsNotValid {
            get {
                return ResourceManager.GetString("Input36PreferenceCodeIsNotValid", resourceCulture);
            }
        }
        
        public static string Input36PreferenceCodeIsNotValid2 {
            get {
                return ResourceManager.GetString("Input36PreferenceCodeIsNotValid2", resourceCulture);
            }
        }
        
        public static string Input36PreferenceCodeIsNotValid3 {
            get {
                return ResourceManager.GetString("Input36PreferenceCodeIsNotValid3", resourceCulture);
            }
        }
        
        public static string Input3711ProcedureCode49NotValidForTR {
            get {
                return ResourceManager.GetString("Input3711ProcedureCode49NotValidForTR", resourceCulture);
            }
        }
        
        public static string Input3711ProcedureCodeIsEmpty {
            get {
                return ResourceManager.GetString("Input3711ProcedureCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string Input3711ProcedureCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("Input3711ProcedureCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Input3711ProcedureCodeIsNotUsed {
            get {
                return ResourceManager.GetString("Input3711ProcedureCodeIsNotUsed", resourceCulture);
            }
        }
        
        public static string Input37Part2Community1MarkDoesNotMatchProcedure {
            get {
                return ResourceManager.GetString("Input37Part2Community1MarkDoesNotMatchProcedure", resourceCulture);
            }
        }
        
        public static string Input37Part2Community2MarkDoesNotExists {
            get {
                return ResourceManager.GetString("Input37Part2Community2MarkDoesNotExists", resourceCulture);
            }
        }
        
        public static string Input37Part2Community2MarkIsNotValid {
            get {
                return ResourceManager.GetString("Input37Part2Community2MarkIsNotValid", resourceCulture);
            }
        }
        
        public static string Ïnput37Part2Community2MarkNotMatchesProcedure {
            get {
                return ResourceManager.GetString("Ïnput37Part2Community2MarkNotMatchesProcedure", resourceCulture);
            }
        }
        
        public static string Input37Part2FirstMarkIsIncorrect {
            get {
                return ResourceManager.GetString("Input37Part2FirstMarkIsIncorrect", resourceCulture);
            }
        }
        
        public static string Input37Part2MarkDoesNotExistsInCommunityClassification {
            get {
                return ResourceManager.GetString("Input37Part2MarkDoesNotExistsInCommunityClassification", resourceCulture);
            }
        }
        
        public static string Input37Part2MarkDoesNotMatchProcedure {
            get {
                return ResourceManager.GetString("Input37Part2MarkDoesNotMatchProcedure", resourceCulture);
            }
        }
        
        public static string Input37Part2MarkIsIncorrect {
            get {
                return ResourceManager.GetString("Input37Part2MarkIsIncorrect", resourceCulture);
            }
        }
        
        public static string Input37Part2NationalMarkIsNotValid {
            get {
                return ResourceManager.GetString("Input37Part2NationalMarkIsNotValid", resourceCulture);
            }
        }
        
        public static string Input37Part2NationalMarkNotMatchesProcedure {
            get {
                return ResourceManager.GetString("Input37Part2NationalMarkNotMatchesProcedure", resourceCulture);
            }
        }
        
        public static string Input37Part2NationalProcedureMarkDoesNotExists {
            get {
                return ResourceManager.GetString("Input37Part2NationalProcedureMarkDoesNotExists", resourceCulture);
            }
        }
        
        public static string Input37Part2NationalProcedureMarkIncorrect {
            get {
                return ResourceManager.GetString("Input37Part2NationalProcedureMarkIncorrect", resourceCulture);
            }
        }
        
        public static string Input37Part2NoProcedureMarkMatchesProcedure {
            get {
                return ResourceManager.GetString("Input37Part2NoProcedureMarkMatchesProcedure", resourceCulture);
            }
        }
        
        public static string Input37Part2ProcedureMarkIsEmpty {
            get {
                return ResourceManager.GetString("Input37Part2ProcedureMarkIsEmpty", resourceCulture);
            }
        }
        
        public static string Input37Part2ProcedureMarkIsNotChecked {
            get {
                return ResourceManager.GetString("Input37Part2ProcedureMarkIsNotChecked", resourceCulture);
            }
        }
        
        public static string Input37PreviousProcedureCodeNotFound {
            get {
                return ResourceManager.GetString("Input37PreviousProcedureCodeNotFound", resourceCulture);
            }
        }
        
        public static string Input37PreviousProcedureCodeNotValie {
            get {
                return ResourceManager.GetString("Input37PreviousProcedureCodeNotValie", resourceCulture);
            }
        }
        
        public static string Input37ProcedureCodeIsEmpty {
            get {
                return ResourceManager.GetString("Input37ProcedureCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string Input37ProcedureCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("Input37ProcedureCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Input38BruttoIsLessThanNeto {
            get {
                return ResourceManager.GetString("Input38BruttoIsLessThanNeto", resourceCulture);
            }
        }
        
        public static string Input38NetoIsEmpty {
            get {
                return ResourceManager.GetString("Input38NetoIsEmpty", resourceCulture);
            }
        }
        
        public static string Input39IsEmpty {
            get {
                return ResourceManager.GetString("Input39IsEmpty", resourceCulture);
            }
        }
        
        public static string Input39IsNotEmpty {
            get {
                return ResourceManager.GetString("Input39IsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input39QuotaCannotBeEmpty {
            get {
                return ResourceManager.GetString("Input39QuotaCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Input39QuotaMustBeEmpty {
            get {
                return ResourceManager.GetString("Input39QuotaMustBeEmpty", resourceCulture);
            }
        }
        
        public static string Input39QuotaNotChecked {
            get {
                return ResourceManager.GetString("Input39QuotaNotChecked", resourceCulture);
            }
        }
        
        public static string Input39QuotaNotChecked2 {
            get {
                return ResourceManager.GetString("Input39QuotaNotChecked2", resourceCulture);
            }
        }
        
        public static string Input41 {
            get {
                return ResourceManager.GetString("Input41", resourceCulture);
            }
        }
        
        public static string Input41AdditionalUnitCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("Input41AdditionalUnitCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Input41AdditionalUnitIsNotEmpty {
            get {
                return ResourceManager.GetString("Input41AdditionalUnitIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input41AdditionalUnitsHasValue {
            get {
                return ResourceManager.GetString("Input41AdditionalUnitsHasValue", resourceCulture);
            }
        }
        
        public static string Input41AdditionalUnitsQuantityIsEmpty {
            get {
                return ResourceManager.GetString("Input41AdditionalUnitsQuantityIsEmpty", resourceCulture);
            }
        }
        
        public static string Input41DataNotChecked {
            get {
                return ResourceManager.GetString("Input41DataNotChecked", resourceCulture);
            }
        }
        
        public static string Input41Part3DataNotChecked {
            get {
                return ResourceManager.GetString("Input41Part3DataNotChecked", resourceCulture);
            }
        }
        
        public static string Input41UnitCodeIsNotValid {
            get {
                return ResourceManager.GetString("Input41UnitCodeIsNotValid", resourceCulture);
            }
        }
        
        public static string Input42IsEmpty {
            get {
                return ResourceManager.GetString("Input42IsEmpty", resourceCulture);
            }
        }
        
        public static string Input42IsNotEmpty {
            get {
                return ResourceManager.GetString("Input42IsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input42ItemWorthDoesNotMatchDeclaratedWorth {
            get {
                return ResourceManager.GetString("Input42ItemWorthDoesNotMatchDeclaratedWorth", resourceCulture);
            }
        }
        
        public static string Input43WorthMethodIsEmpty {
            get {
                return ResourceManager.GetString("Input43WorthMethodIsEmpty", resourceCulture);
            }
        }
        
        public static string Input43WorthMethodIsNotCorrect {
            get {
                return ResourceManager.GetString("Input43WorthMethodIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Input43WorthMethodIsNotEmpty {
            get {
                return ResourceManager.GetString("Input43WorthMethodIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input44AdditionalDocumentsNotFound {
            get {
                return ResourceManager.GetString("Input44AdditionalDocumentsNotFound", resourceCulture);
            }
        }
        
        public static string Input44Document9L82CannotBeUsed {
            get {
                return ResourceManager.GetString("Input44Document9L82CannotBeUsed", resourceCulture);
            }
        }
        
        public static string Input44DocumentA022CannotBeUsed {
            get {
                return ResourceManager.GetString("Input44DocumentA022CannotBeUsed", resourceCulture);
            }
        }
        
        public static string Input44DocumentN954CannotBeUsed {
            get {
                return ResourceManager.GetString("Input44DocumentN954CannotBeUsed", resourceCulture);
            }
        }
        
        public static string Input44DocumentNotFoundForCustomsProcedure {
            get {
                return ResourceManager.GetString("Input44DocumentNotFoundForCustomsProcedure", resourceCulture);
            }
        }
        
        public static string Input44DocumentNumberIsLongerThan35Symbols {
            get {
                return ResourceManager.GetString("Input44DocumentNumberIsLongerThan35Symbols", resourceCulture);
            }
        }
        
        public static string Input44DocumentsMoreThanMax {
            get {
                return ResourceManager.GetString("Input44DocumentsMoreThanMax", resourceCulture);
            }
        }
        
        public static string Input44DocumentsMustBeUnique {
            get {
                return ResourceManager.GetString("Input44DocumentsMustBeUnique", resourceCulture);
            }
        }
        
        public static string Input44DocumentU045CannotBeUsed {
            get {
                return ResourceManager.GetString("Input44DocumentU045CannotBeUsed", resourceCulture);
            }
        }
        
        public static string Input44DocumentU048CannotBeUsed {
            get {
                return ResourceManager.GetString("Input44DocumentU048CannotBeUsed", resourceCulture);
            }
        }
        
        public static string Input44ExportDeclarationFor1ItemMustHave9L45 {
            get {
                return ResourceManager.GetString("Input44ExportDeclarationFor1ItemMustHave9L45", resourceCulture);
            }
        }
        
        public static string Input44ExportDeclarationMustHave9L45 {
            get {
                return ResourceManager.GetString("Input44ExportDeclarationMustHave9L45", resourceCulture);
            }
        }
        
        public static string Input44ExportDeclarationMustHaveAdditionalInfo {
            get {
                return ResourceManager.GetString("Input44ExportDeclarationMustHaveAdditionalInfo", resourceCulture);
            }
        }
        
        public static string Input44ItemOriginDocumentNotFound {
            get {
                return ResourceManager.GetString("Input44ItemOriginDocumentNotFound", resourceCulture);
            }
        }
        
        public static string Input44NoItemDocuments {
            get {
                return ResourceManager.GetString("Input44NoItemDocuments", resourceCulture);
            }
        }
        
        public static string Input44NotAllRequiredDocumentsAreFilled {
            get {
                return ResourceManager.GetString("Input44NotAllRequiredDocumentsAreFilled", resourceCulture);
            }
        }
        
        public static string Input44PrimaryProc44MustBeMarkNextAdditionalInfo {
            get {
                return ResourceManager.GetString("Input44PrimaryProc44MustBeMarkNextAdditionalInfo", resourceCulture);
            }
        }
        
        public static string Input44PrimaryProcMustHaveY040Document {
            get {
                return ResourceManager.GetString("Input44PrimaryProcMustHaveY040Document", resourceCulture);
            }
        }
        
        public static string Input44ReImportDocumentNotFoundForCustomsProcedure {
            get {
                return ResourceManager.GetString("Input44ReImportDocumentNotFoundForCustomsProcedure", resourceCulture);
            }
        }
        
        public static string Input44SpecialPartIsNotCorrect {
            get {
                return ResourceManager.GetString("Input44SpecialPartIsNotCorrect", resourceCulture);
            }
        }
        
        public static string Input44SpecialPartIsNotEmpty {
            get {
                return ResourceManager.GetString("Input44SpecialPartIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input44TIRDeclarationFirstItemDocumentNumberMustBeEqual {
            get {
                return ResourceManager.GetString("Input44TIRDeclarationFirstItemDocumentNumberMustBeEqual", resourceCulture);
            }
        }
        
        public static string Input44TIRDeclarationMustHave952 {
            get {
                return ResourceManager.GetString("Input44TIRDeclarationMustHave952", resourceCulture);
            }
        }
        
        public static string Input44XDocument {
            get {
                return ResourceManager.GetString("Input44XDocument", resourceCulture);
            }
        }
        
        public static string Input45CorrectionIsNotEmpty {
            get {
                return ResourceManager.GetString("Input45CorrectionIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input46StatisticalWorthIsEmpty {
            get {
                return ResourceManager.GetString("Input46StatisticalWorthIsEmpty", resourceCulture);
            }
        }
        
        public static string Input46StatisticalWorthIsNotEmpty {
            get {
                return ResourceManager.GetString("Input46StatisticalWorthIsNotEmpty", resourceCulture);
            }
        }
        
        public static string Input46StatisticWorthNotMatchesDeclaratedWorth {
            get {
                return ResourceManager.GetString("Input46StatisticWorthNotMatchesDeclaratedWorth", resourceCulture);
            }
        }
        
        public static string Input46StatisticWorthNotMatchInvoiceWorthPlusCorrection {
            get {
                return ResourceManager.GetString("Input46StatisticWorthNotMatchInvoiceWorthPlusCorrection", resourceCulture);
            }
        }
        
        public static string Input47CalculatedTaxes {
            get {
                return ResourceManager.GetString("Input47CalculatedTaxes", resourceCulture);
            }
        }
        
        public static string Input47LineXHasPaymentMethod {
            get {
                return ResourceManager.GetString("Input47LineXHasPaymentMethod", resourceCulture);
            }
        }
        
        public static string Input47LineXPaymentMethodNotCorrect {
            get {
                return ResourceManager.GetString("Input47LineXPaymentMethodNotCorrect", resourceCulture);
            }
        }
        
        public static string Input47LineXPaymentMethodNotCorrectCode3AndGuaranteeIMI {
            get {
                return ResourceManager.GetString("Input47LineXPaymentMethodNotCorrectCode3AndGuaranteeIMI", resourceCulture);
            }
        }
        
        public static string Input47LineXPaymentMethodNotCorrectDeclarantLTPost {
            get {
                return ResourceManager.GetString("Input47LineXPaymentMethodNotCorrectDeclarantLTPost", resourceCulture);
            }
        }
        
        public static string Input47LineXPaymentMethodNotCorrectMustBeAORB {
            get {
                return ResourceManager.GetString("Input47LineXPaymentMethodNotCorrectMustBeAORB", resourceCulture);
            }
        }
        
        public static string Input47LineXPaymentMethodNotCorrectTypeB00 {
            get {
                return ResourceManager.GetString("Input47LineXPaymentMethodNotCorrectTypeB00", resourceCulture);
            }
        }
        
        public static string Input47LineXPaymentMethodNotCorrectTypeMustBeE {
            get {
                return ResourceManager.GetString("Input47LineXPaymentMethodNotCorrectTypeMustBeE", resourceCulture);
            }
        }
        
        public static string Input47TaxesCalculation {
            get {
                return ResourceManager.GetString("Input47TaxesCalculation", resourceCulture);
            }
        }
        
        public static string InputMustBeEmptyIfNotUsingNCTS {
            get {
                return ResourceManager.GetString("InputMustBeEmptyIfNotUsingNCTS", resourceCulture);
            }
        }
        
        public static string InputS11ArrivalPlaceCodeIsEmpty {
            get {
                return ResourceManager.GetString("InputS11ArrivalPlaceCodeIsEmpty", resourceCulture);
            }
        }
        
        public static string InputS11ArrivalPlaceCodeIsNotCorrect {
            get {
                return ResourceManager.GetString("InputS11ArrivalPlaceCodeIsNotCorrect", resourceCulture);
            }
        }
        
        public static string InputS11ArrivalPlaceCodeIsNotEmpty {
            get {
                return ResourceManager.GetString("InputS11ArrivalPlaceCodeIsNotEmpty", resourceCulture);
            }
        }
        
        public static string InputS11Part2NextPlacesFilled {
            get {
                return ResourceManager.GetString("InputS11Part2NextPlacesFilled", resourceCulture);
            }
        }
        
        public static string InputS13 {
            get {
                return ResourceManager.GetString("InputS13", resourceCulture);
            }
        }
        
        public static string InputS27 {
            get {
                return ResourceManager.GetString("InputS27", resourceCulture);
            }
        }
        
        public static string InputS29 {
            get {
                return ResourceManager.GetString("InputS29", resourceCulture);
            }
        }
        
        public static string InputS32 {
            get {
                return ResourceManager.GetString("InputS32", resourceCulture);
            }
        }
        
        public static string Instrukcija {
            get {
                return ResourceManager.GetString("Instrukcija", resourceCulture);
            }
        }
    }
}
