namespace Fendezo.Muitine.Resources {
    public partial class muitine_resources {
        
        public static string NepavykoAktyvuotiMuitinesProgramos {
            get {
                return ResourceManager.GetString("NepavykoAktyvuotiMuitinesProgramos", resourceCulture);
            }
        }
        
        public static string NepavykoAtidarytiFailo {
            get {
                return ResourceManager.GetString("NepavykoAtidarytiFailo", resourceCulture);
            }
        }
        
        public static string NepavykoAtnaujintiAtstovu {
            get {
                return ResourceManager.GetString("NepavykoAtnaujintiAtstovu", resourceCulture);
            }
        }
        
        public static string NepavykoAtnaujintiPranesimu {
            get {
                return ResourceManager.GetString("NepavykoAtnaujintiPranesimu", resourceCulture);
            }
        }
        
        public static string NepavykoAutomatiskaiApskaiciuotiMokesciu {
            get {
                return ResourceManager.GetString("NepavykoAutomatiskaiApskaiciuotiMokesciu", resourceCulture);
            }
        }
        
        public static string NepavykoEksportuotiPirminioDokumento {
            get {
                return ResourceManager.GetString("NepavykoEksportuotiPirminioDokumento", resourceCulture);
            }
        }
        
        public static string NepavykoIssaugotiAtstovo {
            get {
                return ResourceManager.GetString("NepavykoIssaugotiAtstovo", resourceCulture);
            }
        }
        
        public static string NepavykoIssiusti {
            get {
                return ResourceManager.GetString("NepavykoIssiusti", resourceCulture);
            }
        }
        
        public static string NepavykoIssiustiPranešimo {
            get {
                return ResourceManager.GetString("NepavykoIssiustiPranešimo", resourceCulture);
            }
        }
        
        public static string NepavykoNustatytiMokescioPavadinimo {
            get {
                return ResourceManager.GetString("NepavykoNustatytiMokescioPavadinimo", resourceCulture);
            }
        }
        
        public static string NepavykoNustatytiSkaiciavimoAlgoritmo {
            get {
                return ResourceManager.GetString("NepavykoNustatytiSkaiciavimoAlgoritmo", resourceCulture);
            }
        }
        
        public static string NepavykoPasalintiAtstovo {
            get {
                return ResourceManager.GetString("NepavykoPasalintiAtstovo", resourceCulture);
            }
        }
        
        public static string NepavykoPatikrintiAtnaujinimuInternete {
            get {
                return ResourceManager.GetString("NepavykoPatikrintiAtnaujinimuInternete", resourceCulture);
            }
        }
        
        public static string NepavykoPrisijungti {
            get {
                return ResourceManager.GetString("NepavykoPrisijungti", resourceCulture);
            }
        }
        
        public static string NepavykoPrisijungtiMdas {
            get {
                return ResourceManager.GetString("NepavykoPrisijungtiMdas", resourceCulture);
            }
        }
        
        public static string NepavykoPrisijungtiNtks {
            get {
                return ResourceManager.GetString("NepavykoPrisijungtiNtks", resourceCulture);
            }
        }
        
        public static string NepavykoRastiParuostoSertifikato {
            get {
                return ResourceManager.GetString("NepavykoRastiParuostoSertifikato", resourceCulture);
            }
        }
        
        public static string NepavykoSurastiBdArchyve {
            get {
                return ResourceManager.GetString("NepavykoSurastiBdArchyve", resourceCulture);
            }
        }
        
        public static string NepavykoSurastiDokumentoTipo {
            get {
                return ResourceManager.GetString("NepavykoSurastiDokumentoTipo", resourceCulture);
            }
        }
        
        public static string NepavykoSurastiLangeliuInfo {
            get {
                return ResourceManager.GetString("NepavykoSurastiLangeliuInfo", resourceCulture);
            }
        }
        
        public static string NepavykoSusijungtiSuServeriu {
            get {
                return ResourceManager.GetString("NepavykoSusijungtiSuServeriu", resourceCulture);
            }
        }
        
        public static string NepavykoSytvarkytiDuomenu {
            get {
                return ResourceManager.GetString("NepavykoSytvarkytiDuomenu", resourceCulture);
            }
        }
        
        public static string Neperkelti13 {
            get {
                return ResourceManager.GetString("Neperkelti13", resourceCulture);
            }
        }
        
        public static string NEPLOMBUOTA {
            get {
                return ResourceManager.GetString("NEPLOMBUOTA", resourceCulture);
            }
        }
        
        public static string Nepriimta {
            get {
                return ResourceManager.GetString("Nepriimta", resourceCulture);
            }
        }
        
        public static string Neprimta {
            get {
                return ResourceManager.GetString("Neprimta", resourceCulture);
            }
        }
        
        public static string Neprisijungta {
            get {
                return ResourceManager.GetString("Neprisijungta", resourceCulture);
            }
        }
        
        public static string NERA {
            get {
                return ResourceManager.GetString("NERA", resourceCulture);
            }
        }
        
        public static string NeraAktyvausIraso {
            get {
                return ResourceManager.GetString("NeraAktyvausIraso", resourceCulture);
            }
        }
        
        public static string NeraAktyvausPranesimo {
            get {
                return ResourceManager.GetString("NeraAktyvausPranesimo", resourceCulture);
            }
        }
        
        public static string NeraAktyviosPrekes {
            get {
                return ResourceManager.GetString("NeraAktyviosPrekes", resourceCulture);
            }
        }
        
        public static string NeraAktyviuPrisijungimu {
            get {
                return ResourceManager.GetString("NeraAktyviuPrisijungimu", resourceCulture);
            }
        }
        
        public static string NeraEksportoAtvykimoPranesimo {
            get {
                return ResourceManager.GetString("NeraEksportoAtvykimoPranesimo", resourceCulture);
            }
        }
        
        public static string NeraInformacijosApieSioDokumentoPildyma {
            get {
                return ResourceManager.GetString("NeraInformacijosApieSioDokumentoPildyma", resourceCulture);
            }
        }
        
        public static string NeraSkaiciavimoAlgoritmo {
            get {
                return ResourceManager.GetString("NeraSkaiciavimoAlgoritmo", resourceCulture);
            }
        }
        
        public static string NeraSpecMokescioPozymio {
            get {
                return ResourceManager.GetString("NeraSpecMokescioPozymio", resourceCulture);
            }
        }
        
        public static string NerastaPazymetuIrasu {
            get {
                return ResourceManager.GetString("NerastaPazymetuIrasu", resourceCulture);
            }
        }
        
        public static string NerastasIdentifikacijosRaktas {
            get {
                return ResourceManager.GetString("NerastasIdentifikacijosRaktas", resourceCulture);
            }
        }
        
        public static string NerastasMdas2Irasas {
            get {
                return ResourceManager.GetString("NerastasMdas2Irasas", resourceCulture);
            }
        }
        
        public static string NerastasOpenSslExe {
            get {
                return ResourceManager.GetString("NerastasOpenSslExe", resourceCulture);
            }
        }
        
        public static string NerastaSpecifinePastabaNacionaliniamKodui {
            get {
                return ResourceManager.GetString("NerastaSpecifinePastabaNacionaliniamKodui", resourceCulture);
            }
        }
        
        public static string nespausd {
            get {
                return ResourceManager.GetString("nespausd", resourceCulture);
            }
        }
        
        public static string nespausdinamas {
            get {
                return ResourceManager.GetString("nespausdinamas", resourceCulture);
            }
        }
        
        public static string NesutampaSlaptazodziai {
            get {
                return ResourceManager.GetString("NesutampaSlaptazodziai", resourceCulture);
            }
        }
        
        public static string NeteisingaData {
            get {
                return ResourceManager.GetString("NeteisingaData", resourceCulture);
            }
        }
        
        public static string NeteisingasAtnaujinimuFailas {
            get {
                return ResourceManager.GetString("NeteisingasAtnaujinimuFailas", resourceCulture);
            }
        }
        
        public static string NeteisingasAtsakymas {
            get {
                return ResourceManager.GetString("NeteisingasAtsakymas", resourceCulture);
            }
        }
        
        public static string NeteisingasPranesimas {
            get {
                return ResourceManager.GetString("NeteisingasPranesimas", resourceCulture);
            }
        }
        
        public static string NeteisingasPrekesKodas {
            get {
                return ResourceManager.GetString("NeteisingasPrekesKodas", resourceCulture);
            }
        }
        
        public static string NeteisingasPrekesPapildomasKodas {
            get {
                return ResourceManager.GetString("NeteisingasPrekesPapildomasKodas", resourceCulture);
            }
        }
        
        public static string NeteisingasSaliesKodas {
            get {
                return ResourceManager.GetString("NeteisingasSaliesKodas", resourceCulture);
            }
        }
        
        public static string NeteisingasVartotojoKodas {
            get {
                return ResourceManager.GetString("NeteisingasVartotojoKodas", resourceCulture);
            }
        }
        
        public static string NeteisingasVartotojoSlaptazodis {
            get {
                return ResourceManager.GetString("NeteisingasVartotojoSlaptazodis", resourceCulture);
            }
        }
        
        public static string NeteisingiAtnaujinimai {
            get {
                return ResourceManager.GetString("NeteisingiAtnaujinimai", resourceCulture);
            }
        }
        
        public static string NetelpaImonesAdresas {
            get {
                return ResourceManager.GetString("NetelpaImonesAdresas", resourceCulture);
            }
        }
        
        public static string NetelpaImonesPavadinimas {
            get {
                return ResourceManager.GetString("NetelpaImonesPavadinimas", resourceCulture);
            }
        }
        
        public static string NetelpaTekstas28 {
            get {
                return ResourceManager.GetString("NetelpaTekstas28", resourceCulture);
            }
        }
        
        public static string NetoKg {
            get {
                return ResourceManager.GetString("NetoKg", resourceCulture);
            }
        }
        
        public static string NeuzdarytiArchyvo {
            get {
                return ResourceManager.GetString("NeuzdarytiArchyvo", resourceCulture);
            }
        }
        
        public static string NeuzpildytiNctsPranesimoParametrai {
            get {
                return ResourceManager.GetString("NeuzpildytiNctsPranesimoParametrai", resourceCulture);
            }
        }
        
        public static string Nevykdoma {
            get {
                return ResourceManager.GetString("Nevykdoma", resourceCulture);
            }
        }
        
        public static string NewBD {
            get {
                return ResourceManager.GetString("NewBD", resourceCulture);
            }
        }
        
        public static string NewDeclarationMessage {
            get {
                return ResourceManager.GetString("NewDeclarationMessage", resourceCulture);
            }
        }
        
        public static string NewRecordsUp {
            get {
                return ResourceManager.GetString("NewRecordsUp", resourceCulture);
            }
        }
        
        public static string NewSmgs {
            get {
                return ResourceManager.GetString("NewSmgs", resourceCulture);
            }
        }
        
        public static string NoCriteriaFound {
            get {
                return ResourceManager.GetString("NoCriteriaFound", resourceCulture);
            }
        }
        
        public static string NoCurrencyDataForDate {
            get {
                return ResourceManager.GetString("NoCurrencyDataForDate", resourceCulture);
            }
        }
        
        public static string NodeNotFound {
            get {
                return ResourceManager.GetString("NodeNotFound", resourceCulture);
            }
        }
        
        public static string NoDocumentCode {
            get {
                return ResourceManager.GetString("NoDocumentCode", resourceCulture);
            }
        }
        
        public static string NoDocumentDate {
            get {
                return ResourceManager.GetString("NoDocumentDate", resourceCulture);
            }
        }
        
        public static string NoDocumentNumber {
            get {
                return ResourceManager.GetString("NoDocumentNumber", resourceCulture);
            }
        }
        
        public static string NoInformationForControl {
            get {
                return ResourceManager.GetString("NoInformationForControl", resourceCulture);
            }
        }
        
        public static string NoItemInTARIC {
            get {
                return ResourceManager.GetString("NoItemInTARIC", resourceCulture);
            }
        }
        
        public static string Nomenklatura {
            get {
                return ResourceManager.GetString("Nomenklatura", resourceCulture);
            }
        }
        
        public static string NoOfPiecesRCP {
            get {
                return ResourceManager.GetString("NoOfPiecesRCP", resourceCulture);
            }
        }
        
        public static string NoredamiMatytiAtlikiteSinchronizacija {
            get {
                return ResourceManager.GetString("NoredamiMatytiAtlikiteSinchronizacija", resourceCulture);
            }
        }
        
        public static string NoriteLB20Ar15LT {
            get {
                return ResourceManager.GetString("NoriteLB20Ar15LT", resourceCulture);
            }
        }
        
        public static string Norma {
            get {
                return ResourceManager.GetString("Norma", resourceCulture);
            }
        }
        
        public static string NormFor1 {
            get {
                return ResourceManager.GetString("NormFor1", resourceCulture);
            }
        }
        
        public static string NoSuchCodeInCustomsClassification {
            get {
                return ResourceManager.GetString("NoSuchCodeInCustomsClassification", resourceCulture);
            }
        }
        
        public static string NoSuchCodeInKPN {
            get {
                return ResourceManager.GetString("NoSuchCodeInKPN", resourceCulture);
            }
        }
        
        public static string NoSuchCodeInLTCustomsClassification {
            get {
                return ResourceManager.GetString("NoSuchCodeInLTCustomsClassification", resourceCulture);
            }
        }
        
        public static string NoSuchCodeInUnitsClassification {
            get {
                return ResourceManager.GetString("NoSuchCodeInUnitsClassification", resourceCulture);
            }
        }
        
        public static string NotAllDataFitsToGoodDescription {
            get {
                return ResourceManager.GetString("NotAllDataFitsToGoodDescription", resourceCulture);
            }
        }
        
        public static string NoTaxesInCompensationProductTable {
            get {
                return ResourceManager.GetString("NoTaxesInCompensationProductTable", resourceCulture);
            }
        }
        
        public static string NoTaxesInTemporarelyExportedGoodsTable {
            get {
                return ResourceManager.GetString("NoTaxesInTemporarelyExportedGoodsTable", resourceCulture);
            }
        }
        
        public static string NoTaxesInTemporarelyImportedGoodsTable {
            get {
                return ResourceManager.GetString("NoTaxesInTemporarelyImportedGoodsTable", resourceCulture);
            }
        }
        
        public static string NoteJeiNerodoFailu {
            get {
                return ResourceManager.GetString("NoteJeiNerodoFailu", resourceCulture);
            }
        }
        
        public static string NotEqualsToOriginDataInD16 {
            get {
                return ResourceManager.GetString("NotEqualsToOriginDataInD16", resourceCulture);
            }
        }
        
        public static string NothingNewToUpdate {
            get {
                return ResourceManager.GetString("NothingNewToUpdate", resourceCulture);
            }
        }
        
        public static string NotUsed {
            get {
                return ResourceManager.GetString("NotUsed", resourceCulture);
            }
        }
        
        public static string Nr {
            get {
                return ResourceManager.GetString("Nr", resourceCulture);
            }
        }
        
        public static string NrDot {
            get {
                return ResourceManager.GetString("NrDot", resourceCulture);
            }
        }
        
        public static string NTKS {
            get {
                return ResourceManager.GetString("NTKS", resourceCulture);
            }
        }
        
        public static string NTKSdataLoadingPlaceIsEmpty {
            get {
                return ResourceManager.GetString("NTKSdataLoadingPlaceIsEmpty", resourceCulture);
            }
        }
        
        public static string NTKSDataSending {
            get {
                return ResourceManager.GetString("NTKSDataSending", resourceCulture);
            }
        }
        
        public static string NTKSdataUnloadingPlaceIsEmpty {
            get {
                return ResourceManager.GetString("NTKSdataUnloadingPlaceIsEmpty", resourceCulture);
            }
        }
        
        public static string NTKSistema {
            get {
                return ResourceManager.GetString("NTKSistema", resourceCulture);
            }
        }
        
        public static string NtksNepavykoPranesimuSarasas {
            get {
                return ResourceManager.GetString("NtksNepavykoPranesimuSarasas", resourceCulture);
            }
        }
        
        public static string NtksParametrai {
            get {
                return ResourceManager.GetString("NtksParametrai", resourceCulture);
            }
        }
        
        public static string NtksPButton {
            get {
                return ResourceManager.GetString("NtksPButton", resourceCulture);
            }
        }
        
        public static string NtksPortalas {
            get {
                return ResourceManager.GetString("NtksPortalas", resourceCulture);
            }
        }
        
        public static string NTKSPranesimai {
            get {
                return ResourceManager.GetString("NTKSPranesimai", resourceCulture);
            }
        }
        
        public static string NTKSpranesimuParametrai {
            get {
                return ResourceManager.GetString("NTKSpranesimuParametrai", resourceCulture);
            }
        }
        
        public static string NtksSistema {
            get {
                return ResourceManager.GetString("NtksSistema", resourceCulture);
            }
        }
        
        public static string NTKSTIR {
            get {
                return ResourceManager.GetString("NTKSTIR", resourceCulture);
            }
        }
        
        public static string NukrypimoRedagavimas {
            get {
                return ResourceManager.GetString("NukrypimoRedagavimas", resourceCulture);
            }
        }
        
        public static string NuliniTarifa {
            get {
                return ResourceManager.GetString("NuliniTarifa", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string NumberLRN {
            get {
                return ResourceManager.GetString("NumberLRN", resourceCulture);
            }
        }
        
        public static string Numeris {
            get {
                return ResourceManager.GetString("Numeris", resourceCulture);
            }
        }
        
        public static string nurodomasGalininko {
            get {
                return ResourceManager.GetString("nurodomasGalininko", resourceCulture);
            }
        }
        
        public static string NurodomasKaiJisSkiriasiNuo7lang {
            get {
                return ResourceManager.GetString("NurodomasKaiJisSkiriasiNuo7lang", resourceCulture);
            }
        }
        
        public static string nurodyta {
            get {
                return ResourceManager.GetString("nurodyta", resourceCulture);
            }
        }
        
        public static string NurodytiProgramosVartotoja {
            get {
                return ResourceManager.GetString("NurodytiProgramosVartotoja", resourceCulture);
            }
        }
        
        public static string Nustatymai {
            get {
                return ResourceManager.GetString("Nustatymai", resourceCulture);
            }
        }
        
        public static string NustatymaiNTKS {
            get {
                return ResourceManager.GetString("NustatymaiNTKS", resourceCulture);
            }
        }
        
        public static string Nutraukti {
            get {
                return ResourceManager.GetString("Nutraukti", resourceCulture);
            }
        }
        
        public static string ODescription {
            get {
                return ResourceManager.GetString("ODescription", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string OnExport {
            get {
                return ResourceManager.GetString("OnExport", resourceCulture);
            }
        }
        
        public static string OnImport {
            get {
                return ResourceManager.GetString("OnImport", resourceCulture);
            }
        }
        
        public static string OnlyContractMethodGoods {
            get {
                return ResourceManager.GetString("OnlyContractMethodGoods", resourceCulture);
            }
        }
        
        public static string OR {
            get {
                return ResourceManager.GetString("OR", resourceCulture);
            }
        }
        
        public static string Organizacijos {
            get {
                return ResourceManager.GetString("Organizacijos", resourceCulture);
            }
        }
        
        public static string OrganizacijosUzs {
            get {
                return ResourceManager.GetString("OrganizacijosUzs", resourceCulture);
            }
        }
        
        public static string OriginDocumentsList {
            get {
                return ResourceManager.GetString("OriginDocumentsList", resourceCulture);
            }
        }
        
        public static string Orlaivio {
            get {
                return ResourceManager.GetString("Orlaivio", resourceCulture);
            }
        }
        
        public static string OrlaivioArchyvas {
            get {
                return ResourceManager.GetString("OrlaivioArchyvas", resourceCulture);
            }
        }
        
        public static string OrlaivioV {
            get {
                return ResourceManager.GetString("OrlaivioV", resourceCulture);
            }
        }
        
        public static string OrlaivioVaztarastis {
            get {
                return ResourceManager.GetString("OrlaivioVaztarastis", resourceCulture);
            }
        }
        
        public static string OrlaivioVaztID {
            get {
                return ResourceManager.GetString("OrlaivioVaztID", resourceCulture);
            }
        }
        
        public static string OrlVaztArchyvas {
            get {
                return ResourceManager.GetString("OrlVaztArchyvas", resourceCulture);
            }
        }
        
        public static string ORStationDoesNotHaveStatus {
            get {
                return ResourceManager.GetString("ORStationDoesNotHaveStatus", resourceCulture);
            }
        }
        
        public static string OSVersija {
            get {
                return ResourceManager.GetString("OSVersija", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string OtherCharges {
            get {
                return ResourceManager.GetString("OtherCharges", resourceCulture);
            }
        }
        
        public static string PabaigosData {
            get {
                return ResourceManager.GetString("PabaigosData", resourceCulture);
            }
        }
        
        public static string PackageCountMustBeEmpty {
            get {
                return ResourceManager.GetString("PackageCountMustBeEmpty", resourceCulture);
            }
        }
        
        public static string PackageType {
            get {
                return ResourceManager.GetString("PackageType", resourceCulture);
            }
        }
        
        public static string PagalArchyv {
            get {
                return ResourceManager.GetString("PagalArchyv", resourceCulture);
            }
        }
        
        public static string PagalArchyvine {
            get {
                return ResourceManager.GetString("PagalArchyvine", resourceCulture);
            }
        }
        
        public static string PagalArchyvini {
            get {
                return ResourceManager.GetString("PagalArchyvini", resourceCulture);
            }
        }
        
        public static string PagalATRArchyva {
            get {
                return ResourceManager.GetString("PagalATRArchyva", resourceCulture);
            }
        }
        
        public static string Pagalba {
            get {
                return ResourceManager.GetString("Pagalba", resourceCulture);
            }
        }
        
        public static string PagalBDArchyva {
            get {
                return ResourceManager.GetString("PagalBDArchyva", resourceCulture);
            }
        }
        
        public static string PagalBDKArchyva {
            get {
                return ResourceManager.GetString("PagalBDKArchyva", resourceCulture);
            }
        }
        
        public static string PagalCARNETArchyva {
            get {
                return ResourceManager.GetString("PagalCARNETArchyva", resourceCulture);
            }
        }
        
        public static string PagalCMRArchyva {
            get {
                return ResourceManager.GetString("PagalCMRArchyva", resourceCulture);
            }
        }
        
        public static string PagalDBF {
            get {
                return ResourceManager.GetString("PagalDBF", resourceCulture);
            }
        }
        
        public static string PagalDokum {
            get {
                return ResourceManager.GetString("PagalDokum", resourceCulture);
            }
        }
        
        public static string PagalEinam {
            get {
                return ResourceManager.GetString("PagalEinam", resourceCulture);
            }
        }
        
        public static string PagalEinamaji {
            get {
                return ResourceManager.GetString("PagalEinamaji", resourceCulture);
            }
        }
        
        public static string PagalEUR1Archyva {
            get {
                return ResourceManager.GetString("PagalEUR1Archyva", resourceCulture);
            }
        }
        
        public static string PagalFaila {
            get {
                return ResourceManager.GetString("PagalFaila", resourceCulture);
            }
        }
        
        public static string PagalICS {
            get {
                return ResourceManager.GetString("PagalICS", resourceCulture);
            }
        }
        
        public static string PagalIvIsvArchyva {
            get {
                return ResourceManager.GetString("PagalIvIsvArchyva", resourceCulture);
            }
        }
        
        public static string PagalKelisArch {
            get {
                return ResourceManager.GetString("PagalKelisArch", resourceCulture);
            }
        }
        
        public static string PagalKelisBD {
            get {
                return ResourceManager.GetString("PagalKelisBD", resourceCulture);
            }
        }
        
        public static string PagalKelisCMR {
            get {
                return ResourceManager.GetString("PagalKelisCMR", resourceCulture);
            }
        }
        
        public static string PagalKlevas {
            get {
                return ResourceManager.GetString("PagalKlevas", resourceCulture);
            }
        }
        
        public static string PagalLaikinam {
            get {
                return ResourceManager.GetString("PagalLaikinam", resourceCulture);
            }
        }
        
        public static string PagalLRDB {
            get {
                return ResourceManager.GetString("PagalLRDB", resourceCulture);
            }
        }
        
        public static string PagalNutylejima {
            get {
                return ResourceManager.GetString("PagalNutylejima", resourceCulture);
            }
        }
        
        public static string PagalOrlaivioArchyva {
            get {
                return ResourceManager.GetString("PagalOrlaivioArchyva", resourceCulture);
            }
        }
        
        public static string PagalPazymuArchyva {
            get {
                return ResourceManager.GetString("PagalPazymuArchyva", resourceCulture);
            }
        }
        
        public static string PagalPrekes {
            get {
                return ResourceManager.GetString("PagalPrekes", resourceCulture);
            }
        }
        
        public static string PagalPvz {
            get {
                return ResourceManager.GetString("PagalPvz", resourceCulture);
            }
        }
        
        public static string PagalSablona {
            get {
                return ResourceManager.GetString("PagalSablona", resourceCulture);
            }
        }
        
        public static string PagalSablonaPaaiskinimas {
            get {
                return ResourceManager.GetString("PagalSablonaPaaiskinimas", resourceCulture);
            }
        }
        
        public static string PagalSandelio {
            get {
                return ResourceManager.GetString("PagalSandelio", resourceCulture);
            }
        }
        
        public static string PagalSaskaituArchyva {
            get {
                return ResourceManager.GetString("PagalSaskaituArchyva", resourceCulture);
            }
        }
        
        public static string PagalSkolosData {
            get {
                return ResourceManager.GetString("PagalSkolosData", resourceCulture);
            }
        }
        
        public static string PagalSMGSArchyva {
            get {
                return ResourceManager.GetString("PagalSMGSArchyva", resourceCulture);
            }
        }
        
        public static string PagalSVSIsv {
            get {
                return ResourceManager.GetString("PagalSVSIsv", resourceCulture);
            }
        }
        
        public static string PagalSVSIv {
            get {
                return ResourceManager.GetString("PagalSVSIv", resourceCulture);
            }
        }
        
        public static string PagalT5Archyva {
            get {
                return ResourceManager.GetString("PagalT5Archyva", resourceCulture);
            }
        }
        
        public static string PagalVokArchyva {
            get {
                return ResourceManager.GetString("PagalVokArchyva", resourceCulture);
            }
        }
        
        public static string PagalXMLFaila {
            get {
                return ResourceManager.GetString("PagalXMLFaila", resourceCulture);
            }
        }
        
        public static string PageidaujamoADuomenys {
            get {
                return ResourceManager.GetString("PageidaujamoADuomenys", resourceCulture);
            }
        }
        
        public static string PageidViet {
            get {
                return ResourceManager.GetString("PageidViet", resourceCulture);
            }
        }
        
        public static string PageNo {
            get {
                return ResourceManager.GetString("PageNo", resourceCulture);
            }
        }
        
        public static string Pagrindas {
            get {
                return ResourceManager.GetString("Pagrindas", resourceCulture);
            }
        }
        
        public static string PagrindiniaiParametrai {
            get {
                return ResourceManager.GetString("PagrindiniaiParametrai", resourceCulture);
            }
        }
        
        public static string PagrindinioVartotojoPasaintiNegalima {
            get {
                return ResourceManager.GetString("PagrindinioVartotojoPasaintiNegalima", resourceCulture);
            }
        }
        
        public static string Pagrindinis {
            get {
                return ResourceManager.GetString("Pagrindinis", resourceCulture);
            }
        }
        
        public static string PagrindinisLapas {
            get {
                return ResourceManager.GetString("PagrindinisLapas", resourceCulture);
            }
        }
        
        public static string Paieska {
            get {
                return ResourceManager.GetString("Paieska", resourceCulture);
            }
        }
        
        public static string PaieskaTesti {
            get {
                return ResourceManager.GetString("PaieskaTesti", resourceCulture);
            }
        }
        
        public static string Pakartoti {
            get {
                return ResourceManager.GetString("Pakartoti", resourceCulture);
            }
        }
        
        public static string Pakeisti {
            get {
                return ResourceManager.GetString("Pakeisti", resourceCulture);
            }
        }
        
        public static string PakeistiAtvaizdavimoStruktura {
            get {
                return ResourceManager.GetString("PakeistiAtvaizdavimoStruktura", resourceCulture);
            }
        }
        
        public static string PakeistiBd {
            get {
                return ResourceManager.GetString("PakeistiBd", resourceCulture);
            }
        }
        
        public static string PakeistiKodaEORI {
            get {
                return ResourceManager.GetString("PakeistiKodaEORI", resourceCulture);
            }
        }
        
        public static string PakeistiRegNr {
            get {
                return ResourceManager.GetString("PakeistiRegNr", resourceCulture);
            }
        }
        
        public static string PakeistiTipa {
            get {
                return ResourceManager.GetString("PakeistiTipa", resourceCulture);
            }
        }
        
        public static string Pakeitimai {
            get {
                return ResourceManager.GetString("Pakeitimai", resourceCulture);
            }
        }
        
        public static string PakeitimaiDarKarta {
            get {
                return ResourceManager.GetString("PakeitimaiDarKarta", resourceCulture);
            }
        }
        
        public static string PakeitimuVieta {
            get {
                return ResourceManager.GetString("PakeitimuVieta", resourceCulture);
            }
        }
        
        public static string PakKiekis {
            get {
                return ResourceManager.GetString("PakKiekis", resourceCulture);
            }
        }
        
        public static string PakrovimoVieta {
            get {
                return ResourceManager.GetString("PakrovimoVieta", resourceCulture);
            }
        }
        
        public static string PakuociuKiekis {
            get {
                return ResourceManager.GetString("PakuociuKiekis", resourceCulture);
            }
        }
        
        public static string PakuociuRusis {
            get {
                return ResourceManager.GetString("PakuociuRusis", resourceCulture);
            }
        }
        
        public static string PakuociuRusys {
            get {
                return ResourceManager.GetString("PakuociuRusys", resourceCulture);
            }
        }
        
        public static string PakuociuSk {
            get {
                return ResourceManager.GetString("PakuociuSk", resourceCulture);
            }
        }
        
        public static string PakuociuZenklaiNr {
            get {
                return ResourceManager.GetString("PakuociuZenklaiNr", resourceCulture);
            }
        }
        
        public static string Pakuotes {
            get {
                return ResourceManager.GetString("Pakuotes", resourceCulture);
            }
        }
        
        public static string PaleidimoNuoroduPergeneravimas {
            get {
                return ResourceManager.GetString("PaleidimoNuoroduPergeneravimas", resourceCulture);
            }
        }
        
        public static string PaleidziamaXmlLyginimoFunkcija {
            get {
                return ResourceManager.GetString("PaleidziamaXmlLyginimoFunkcija", resourceCulture);
            }
        }
        
        public static string PalukanuNormos {
            get {
                return ResourceManager.GetString("PalukanuNormos", resourceCulture);
            }
        }
        
        public static string PanuojamaData {
            get {
                return ResourceManager.GetString("PanuojamaData", resourceCulture);
            }
        }
        
        public static string PaperOrientation {
            get {
                return ResourceManager.GetString("PaperOrientation", resourceCulture);
            }
        }
        
        public static string PaperSize {
            get {
                return ResourceManager.GetString("PaperSize", resourceCulture);
            }
        }
        
        public static string PapildomaInformacija {
            get {
                return ResourceManager.GetString("PapildomaInformacija", resourceCulture);
            }
        }
        
        public static string PapildomasKodas {
            get {
                return ResourceManager.GetString("PapildomasKodas", resourceCulture);
            }
        }
        
        public static string PapildomasMatavimoVienetas {
            get {
                return ResourceManager.GetString("PapildomasMatavimoVienetas", resourceCulture);
            }
        }
        
        public static string PapildomiLapai {
            get {
                return ResourceManager.GetString("PapildomiLapai", resourceCulture);
            }
        }
        
        public static string PapildomosIslaidos {
            get {
                return ResourceManager.GetString("PapildomosIslaidos", resourceCulture);
            }
        }
        
        public static string ParameterOK {
            get {
                return ResourceManager.GetString("ParameterOK", resourceCulture);
            }
        }
        
        public static string Parametrai {
            get {
                return ResourceManager.GetString("Parametrai", resourceCulture);
            }
        }
        
        public static string ParamSistema {
            get {
                return ResourceManager.GetString("ParamSistema", resourceCulture);
            }
        }
        
        public static string ParamTikrinimas {
            get {
                return ResourceManager.GetString("ParamTikrinimas", resourceCulture);
            }
        }
        
        public static string Pardavejas {
            get {
                return ResourceManager.GetString("Pardavejas", resourceCulture);
            }
        }
    }
}
