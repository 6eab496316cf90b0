/*
 * Exposes localized text as static, read-only string properties, each of which passes one fixed
 * key and resourceCulture to ResourceManager.GetString and returns whatever that call gives back.
 * No getter keeps state of its own, and the lookup runs on every read, so each read uses whatever
 * resourceCulture holds at that moment. Each key literal equals its property name character for
 * character, including underscores, digits, letter case and diacritics, but the lookup depends
 * only on the literal. If no culture in the fallback chain holds the key, the result is null. If a
 * non-string value is stored under the key, GetString throws.
 */
namespace Fendezo.Muitine.Resources {
    /// <summary>
    ///   Represents a strongly typed resource class for looking up localized strings, etc.
    /// </summary>
    public partial class muitine_resources {
        
        /// <summary>
        /// When the neutral resources load but hold no entry named MaksimalusSusijungimoLaikas,
        /// GetString returns null instead of throwing. A caller that concatenates or displays this
        /// value has to handle null.
        /// </summary>
        public static string MaksimalusSusijungimoLaikas {
            get {
                // If resourceCulture is null, ResourceManager uses CultureInfo.CurrentUICulture of
                // the calling thread. Two threads with different UI cultures can then read
                // different text from this same static getter at the same time.
                return ResourceManager.GetString("MaksimalusSusijungimoLaikas", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is passed as written. With ResourceManager.IgnoreCase left false, only an entry
        /// spelled MaksPersk with this exact casing matches. An entry named maksPersk or MAKSPERSK
        /// would leave the result null.
        /// </summary>
        public static string MaksPersk {
            get {
                // Fallback trace: with resourceCulture set to lt-LT, the manager looks for
                // MaksPersk in the lt-LT resources, then in lt, then in the neutral resources. It
                // returns the first match it finds.
                return ResourceManager.GetString("MaksPersk", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like its siblings, this property has only a getter, so this class offers no way to
        /// replace the text at run time. The text changes only by editing the resources or by
        /// reading under another culture.
        /// </summary>
        public static string ManifestacijosAtsaukimas {
            get {
                return ResourceManager.GetString("ManifestacijosAtsaukimas", resourceCulture);
            }
        }
        
        /// <summary>
        /// The uppercase LRN ending is part of the key literal. Under the default case-sensitive
        /// matching, ManifestoLRN and an entry named ManifestoLrn would be two different resource
        /// names.
        /// </summary>
        public static string ManifestoLRN {
            get {
                return ResourceManager.GetString("ManifestoLRN", resourceCulture);
            }
        }
        
        /// <summary>
        /// ManifestoPateikimas is the shared prefix of the next four keys, but the lookup never
        /// matches on a prefix. If one of the longer entries is absent, its getter returns null,
        /// not this property's text.
        /// </summary>
        public static string ManifestoPateikimas {
            get {
                return ResourceManager.GetString("ManifestoPateikimas", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digits 547 are just characters inside the key string. The getter neither parses nor
        /// checks them, and the resource entry name must end with the same three digits.
        /// </summary>
        public static string ManifestoPateikimas547 {
            get {
                return ResourceManager.GetString("ManifestoPateikimas547", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read calls GetString again, so nothing is cached in this class. The value follows
        /// whatever culture is in effect when the property is read.
        /// </summary>
        public static string ManifestoPateikimasM13 {
            get {
                return ResourceManager.GetString("ManifestoPateikimasM13", resourceCulture);
            }
        }
        
        /// <summary>
        /// ManifestoPateikimasPagal and ManifestoPateikimasPagalPazymet share a prefix but resolve
        /// independently. Editing the longer entry in the resources has no effect on the shorter
        /// one.
        /// </summary>
        public static string ManifestoPateikimasPagal {
            get {
                return ResourceManager.GetString("ManifestoPateikimasPagal", resourceCulture);
            }
        }
        
        public static string ManifestoPateikimasPagalPazymet {
            get {
                return ResourceManager.GetString("ManifestoPateikimasPagalPazymet", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming this property does not affect the lookup as long as the string literal stays
        /// ManifestoRedagavimas. The key comes from the literal, not from the member name.
        /// </summary>
        public static string ManifestoRedagavimas {
            get {
                return ResourceManager.GetString("ManifestoRedagavimas", resourceCulture);
            }
        }
        
        /// <summary>
        /// MaseBrutto and the MassBrutto keys below begin differently (Mase versus Mass). They are
        /// distinct entries, and neither acts as a fallback for the other.
        /// </summary>
        public static string MaseBrutto {
            get {
                return ResourceManager.GetString("MaseBrutto", resourceCulture);
            }
        }
        
        public static string Mask {
            get {
                return ResourceManager.GetString("Mask", resourceCulture);
            }
        }
        
        /// <summary>
        /// The stored text comes back unchanged. Any unit or number shown next to it has to be
        /// added by the caller, because this getter does no formatting.
        /// </summary>
        public static string MassBruttoKg {
            get {
                return ResourceManager.GetString("MassBruttoKg", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the stored text contains format placeholders, they are returned as they are. The code
        /// that reads MassBruttoL35 has to supply the arguments, for example through string.Format.
        /// </summary>
        public static string MassBruttoL35 {
            get {
                return ResourceManager.GetString("MassBruttoL35", resourceCulture);
            }
        }
        
        /// <summary>
        /// MassNetoIsEmpty is a separate entry from NenurodytaMaseNeto further down. The two
        /// getters share no text, so changing one resource leaves the other as it was.
        /// </summary>
        public static string MassNetoIsEmpty {
            get {
                return ResourceManager.GetString("MassNetoIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both the lowercase start and the trailing underscore are inside the key, so the
        /// resources must hold an entry named exactly mat_vnt_. An entry named mat_vnt would not
        /// match, and the result would be null.
        /// </summary>
        public static string mat_vnt_ {
            get {
                return ResourceManager.GetString("mat_vnt_", resourceCulture);
            }
        }
        
        public static string MatavimoVienetai {
            get {
                return ResourceManager.GetString("MatavimoVienetai", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the resources hold a non-string object under MatDot, such as an image or a byte
        /// array, GetString throws InvalidOperationException instead of returning it.
        /// </summary>
        public static string MatDot {
            get {
                return ResourceManager.GetString("MatDot", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing underscore is kept in the literal, which makes MB_ a three-character key.
        /// An entry named MB without the underscore would not be found.
        /// </summary>
        public static string MB_ {
            get {
                return ResourceManager.GetString("MB_", resourceCulture);
            }
        }
        
        /// <summary>
        /// MDAS in capitals and the Mdas-prefixed keys, such as MdasAtstovai and MdasB, are
        /// different strings. Under the default case-sensitive match, a lookup for one never
        /// returns an entry stored under the other.
        /// </summary>
        public static string MDAS {
            get {
                return ResourceManager.GetString("MDAS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text is looked up on every read. A control that copied it once keeps the old text
        /// after resourceCulture changes; it has to read the property again.
        /// </summary>
        public static string MDASAdditionalInfoButtonCaption {
            get {
                return ResourceManager.GetString("MDASAdditionalInfoButtonCaption", resourceCulture);
            }
        }
        
        public static string MdasAtstovai {
            get {
                return ResourceManager.GetString("MdasAtstovai", resourceCulture);
            }
        }
        
        public static string MdasB {
            get {
                return ResourceManager.GetString("MdasB", resourceCulture);
            }
        }
        
        /// <summary>
        /// MDASData and the three CustomsDebtDate keys after it are four independent entries. If a
        /// CustomsDebtDate entry is absent, its getter yields null, never the MDASData text.
        /// </summary>
        public static string MDASData {
            get {
                return ResourceManager.GetString("MDASData", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter makes no date comparison itself; it only returns the stored message. The full
        /// 57-character key must match the resource entry name character for character.
        /// </summary>
        public static string MDASDataCustomsDebtDateCannotBeEarlierThanDeclarationDate {
            get {
                return ResourceManager.GetString("MDASDataCustomsDebtDateCannotBeEarlierThanDeclarationDate", resourceCulture);
            }
        }
        
        /// <summary>
        /// MDASDataCustomsDebtDateIsEmpty and MDASDataCustomsDebtDateMustBeEmpty differ only in
        /// their last words. Picking the wrong one of these two properties compiles cleanly and
        /// shows up only as different text at run time.
        /// </summary>
        public static string MDASDataCustomsDebtDateIsEmpty {
            get {
                return ResourceManager.GetString("MDASDataCustomsDebtDateIsEmpty", resourceCulture);
            }
        }
        
        public static string MDASDataCustomsDebtDateMustBeEmpty {
            get {
                return ResourceManager.GetString("MDASDataCustomsDebtDateMustBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// The S32 suffix belongs to the key literal, just as S29 does in MDASItemDataS29 further
        /// on. Each suffix selects its own entry.
        /// </summary>
        public static string MDASDataS32 {
            get {
                return ResourceManager.GetString("MDASDataS32", resourceCulture);
            }
        }
        
        /// <summary>
        /// If no translation of MdasGeneruotiNaujaSertifikata exists for the requested culture, the
        /// fallback ends at the neutral resources. The reader then gets the neutral text rather
        /// than an error.
        /// </summary>
        public static string MdasGeneruotiNaujaSertifikata {
            get {
                return ResourceManager.GetString("MdasGeneruotiNaujaSertifikata", resourceCulture);
            }
        }
        
        public static string MdasId {
            get {
                return ResourceManager.GetString("MdasId", resourceCulture);
            }
        }
        
        public static string MDASItemData {
            get {
                return ResourceManager.GetString("MDASItemData", resourceCulture);
            }
        }
        
        /// <summary>
        /// MDASItemData15A and MDASItemData17A have counterparts NCTSItemData15A and
        /// NCTSItemData17A below. The prefixes keep them apart, so each of the four getters reads a
        /// different entry.
        /// </summary>
        public static string MDASItemData15A {
            get {
                return ResourceManager.GetString("MDASItemData15A", resourceCulture);
            }
        }
        
        public static string MDASItemData17A {
            get {
                return ResourceManager.GetString("MDASItemData17A", resourceCulture);
            }
        }
        
        /// <summary>
        /// MDASItemDataNoSeries is independent of MDASItemData. The longer key is a fixed literal;
        /// it is not built from the shorter one at run time.
        /// </summary>
        public static string MDASItemDataNoSeries {
            get {
                return ResourceManager.GetString("MDASItemDataNoSeries", resourceCulture);
            }
        }
        
        public static string MDASItemDataS29 {
            get {
                return ResourceManager.GetString("MDASItemDataS29", resourceCulture);
            }
        }
        
        public static string MdasMessagesDescription {
            get {
                return ResourceManager.GetString("MdasMessagesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// MdasNepavykoAtsiustiPranesimo and MdasNepavykoNusiustiPranesimo differ by one word in
        /// the middle. Choosing the wrong property still compiles and shows up only as different
        /// text.
        /// </summary>
        public static string MdasNepavykoAtsiustiPranesimo {
            get {
                return ResourceManager.GetString("MdasNepavykoAtsiustiPranesimo", resourceCulture);
            }
        }
        
        public static string MdasNepavykoNusiustiPranesimo {
            get {
                return ResourceManager.GetString("MdasNepavykoNusiustiPranesimo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Being static, the getter needs no instance of muitine_resources. Every caller in the
        /// process reads through the same static ResourceManager member.
        /// </summary>
        public static string MdasNepavykoNustatytiAtstovaujamuImoniu {
            get {
                return ResourceManager.GetString("MdasNepavykoNustatytiAtstovaujamuImoniu", resourceCulture);
            }
        }
        
        public static string MdasNepavykoPranesimuSarasas {
            get {
                return ResourceManager.GetString("MdasNepavykoPranesimuSarasas", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the class has no neutral resources at all, GetString raises
        /// MissingManifestResourceException rather than returning null. In that case this getter
        /// throws instead of returning quietly.
        /// </summary>
        public static string MdasNepavykoPrijungtiNegaliteDirbti {
            get {
                return ResourceManager.GetString("MdasNepavykoPrijungtiNegaliteDirbti", resourceCulture);
            }
        }
        
        public static string MdasNtks {
            get {
                return ResourceManager.GetString("MdasNtks", resourceCulture);
            }
        }
        
        public static string MdasParametrai {
            get {
                return ResourceManager.GetString("MdasParametrai", resourceCulture);
            }
        }
        
        public static string MdasPortalas {
            get {
                return ResourceManager.GetString("MdasPortalas", resourceCulture);
            }
        }
        
        /// <summary>
        /// MdasPranesimai and MDASPranesimams below differ in letter case and ending. For the
        /// lookup they are unrelated keys.
        /// </summary>
        public static string MdasPranesimai {
            get {
                return ResourceManager.GetString("MdasPranesimai", resourceCulture);
            }
        }
        
        public static string MDASPranesimams {
            get {
                return ResourceManager.GetString("MDASPranesimams", resourceCulture);
            }
        }
        
        public static string MdasPranesimuParametrai {
            get {
                return ResourceManager.GetString("MdasPranesimuParametrai", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter only returns text. It reads no certificate store and has no side effects
        /// beyond the resource lookup.
        /// </summary>
        public static string MdasPriskirtiSertifikataIsSaugyklos {
            get {
                return ResourceManager.GetString("MdasPriskirtiSertifikataIsSaugyklos", resourceCulture);
            }
        }
        
        public static string MdasSertifikatu {
            get {
                return ResourceManager.GetString("MdasSertifikatu", resourceCulture);
            }
        }
        
        /// <summary>
        /// The raw entry is returned, and the getter takes no arguments. If a file path belongs in
        /// the message, the caller must append or format it.
        /// </summary>
        public static string MdasXmlSuccessfullySavedIn {
            get {
                return ResourceManager.GetString("MdasXmlSuccessfullySavedIn", resourceCulture);
            }
        }
        
        /// <summary>
        /// MDescription and NDescription further down are separate entries that only share a tail.
        /// Neither getter reads the other's key.
        /// </summary>
        public static string MDescription {
            get {
                return ResourceManager.GetString("MDescription", resourceCulture);
            }
        }
        
        public static string MdfPpm {
            get {
                return ResourceManager.GetString("MdfPpm", resourceCulture);
            }
        }
        
        public static string MeasUnitList {
            get {
                return ResourceManager.GetString("MeasUnitList", resourceCulture);
            }
        }
        
        public static string MeasUnits {
            get {
                return ResourceManager.GetString("MeasUnits", resourceCulture);
            }
        }
        
        public static string MenesioDiena {
            get {
                return ResourceManager.GetString("MenesioDiena", resourceCulture);
            }
        }
        
        /// <summary>
        /// MessageDataNotDefined and MessageTypeIsNotDefined are two distinct keys with no shared
        /// fallback. A caller has to pick the one whose text it wants.
        /// </summary>
        public static string MessageDataNotDefined {
            get {
                return ResourceManager.GetString("MessageDataNotDefined", resourceCulture);
            }
        }
        
        public static string MessagesSynchronization {
            get {
                return ResourceManager.GetString("MessagesSynchronization", resourceCulture);
            }
        }
        
        public static string MessageTypeIsNotDefined {
            get {
                return ResourceManager.GetString("MessageTypeIsNotDefined", resourceCulture);
            }
        }
        
        public static string MessId {
            get {
                return ResourceManager.GetString("MessId", resourceCulture);
            }
        }
        
        public static string MetaiMenuoDiena {
            get {
                return ResourceManager.GetString("MetaiMenuoDiena", resourceCulture);
            }
        }
        
        public static string MForma {
            get {
                return ResourceManager.GetString("MForma", resourceCulture);
            }
        }
        
        public static string Miestas {
            get {
                return ResourceManager.GetString("Miestas", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mif and the MIF-prefixed keys that follow differ in case. A lookup for Mif matches only
        /// the entry with that exact casing.
        /// </summary>
        public static string Mif {
            get {
                return ResourceManager.GetString("Mif", resourceCulture);
            }
        }
        
        public static string MIFBasicDataNotChecked {
            get {
                return ResourceManager.GetString("MIFBasicDataNotChecked", resourceCulture);
            }
        }
        
        public static string MIFCalculation {
            get {
                return ResourceManager.GetString("MIFCalculation", resourceCulture);
            }
        }
        
        public static string MIFClassificationDontHaveCostMethods {
            get {
                return ResourceManager.GetString("MIFClassificationDontHaveCostMethods", resourceCulture);
            }
        }
        
        public static string MIFDataDividedHaveToCalcSums {
            get {
                return ResourceManager.GetString("MIFDataDividedHaveToCalcSums", resourceCulture);
            }
        }
        
        public static string MIFFailedToOpenInputsTable {
            get {
                return ResourceManager.GetString("MIFFailedToOpenInputsTable", resourceCulture);
            }
        }
        
        public static string MIFForeignFreightNotValid {
            get {
                return ResourceManager.GetString("MIFForeignFreightNotValid", resourceCulture);
            }
        }
        
        public static string MIFFormIsNotAvailable {
            get {
                return ResourceManager.GetString("MIFFormIsNotAvailable", resourceCulture);
            }
        }
        
        public static string MIFFormIsNotAvailableForTemporaryStorage {
            get {
                return ResourceManager.GetString("MIFFormIsNotAvailableForTemporaryStorage", resourceCulture);
            }
        }
        
        public static string MIFIndexNotFound {
            get {
                return ResourceManager.GetString("MIFIndexNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digits 20 and the letters EorF stay as they stand in the key. The getter attaches no
        /// logic to them and only forwards the literal.
        /// </summary>
        public static string MIFInput20DeliveryConditionsEorFNoTransportExpenses {
            get {
                return ResourceManager.GetString("MIFInput20DeliveryConditionsEorFNoTransportExpenses", resourceCulture);
            }
        }
        
        public static string MIFInsuranceNotValid {
            get {
                return ResourceManager.GetString("MIFInsuranceNotValid", resourceCulture);
            }
        }
        
        public static string MIFItemNotFountInWorkingData {
            get {
                return ResourceManager.GetString("MIFItemNotFountInWorkingData", resourceCulture);
            }
        }
        
        public static string MIFOtherExpensesNotValid {
            get {
                return ResourceManager.GetString("MIFOtherExpensesNotValid", resourceCulture);
            }
        }
        
        public static string MIFTakenExpensesNotValid {
            get {
                return ResourceManager.GetString("MIFTakenExpensesNotValid", resourceCulture);
            }
        }
        
        public static string MIFUsedOnlyInImportAndExport {
            get {
                return ResourceManager.GetString("MIFUsedOnlyInImportAndExport", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numbers in this key are part of its name only. Nothing in the getter compares or
        /// computes with them.
        /// </summary>
        public static string MIFWithd3711And3712NotMarkedDivideForGoods {
            get {
                return ResourceManager.GetString("MIFWithd3711And3712NotMarkedDivideForGoods", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text is returned as stored. Any sum or count that goes with it has to be added by
        /// the code that reads the property.
        /// </summary>
        public static string MinimalTaxSumAndNumber {
            get {
                return ResourceManager.GetString("MinimalTaxSumAndNumber", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore at the end is part of the key, as it is for mat_vnt_ and MB_ above.
        /// </summary>
        public static string Model_ {
            get {
                return ResourceManager.GetString("Model_", resourceCulture);
            }
        }
        
        public static string ModuliuAkt {
            get {
                return ResourceManager.GetString("ModuliuAkt", resourceCulture);
            }
        }
        
        public static string MokejimoBudai {
            get {
                return ResourceManager.GetString("MokejimoBudai", resourceCulture);
            }
        }
        
        public static string Mokesciai {
            get {
                return ResourceManager.GetString("Mokesciai", resourceCulture);
            }
        }
        
        public static string MokesciaiGarantija {
            get {
                return ResourceManager.GetString("MokesciaiGarantija", resourceCulture);
            }
        }
        
        /// <summary>
        /// MokesciaiNeperskaiciuoti shares its prefix with MokesciaiGarantija and Mokesciai. There
        /// is no prefix matching, so each of the three reads its own entry.
        /// </summary>
        public static string MokesciaiNeperskaiciuoti {
            get {
                return ResourceManager.GetString("MokesciaiNeperskaiciuoti", resourceCulture);
            }
        }
        
        public static string MokesciamsApskaiciuotiTrukstaDuomenu {
            get {
                return ResourceManager.GetString("MokesciamsApskaiciuotiTrukstaDuomenu", resourceCulture);
            }
        }
        
        public static string MokescioNormaNeteisinga {
            get {
                return ResourceManager.GetString("MokescioNormaNeteisinga", resourceCulture);
            }
        }
        
        public static string MokescioPagrindasNeteisingas {
            get {
                return ResourceManager.GetString("MokescioPagrindasNeteisingas", resourceCulture);
            }
        }
        
        public static string MokescioPasirinkimas {
            get {
                return ResourceManager.GetString("MokescioPasirinkimas", resourceCulture);
            }
        }
        
        public static string MokescioSumaNeteisinga {
            get {
                return ResourceManager.GetString("MokescioSumaNeteisinga", resourceCulture);
            }
        }
        
        public static string MokesciuApskaiciavimas {
            get {
                return ResourceManager.GetString("MokesciuApskaiciavimas", resourceCulture);
            }
        }
        
        public static string MokesciuLenteles {
            get {
                return ResourceManager.GetString("MokesciuLenteles", resourceCulture);
            }
        }
        
        public static string MokesciuPavadinimai {
            get {
                return ResourceManager.GetString("MokesciuPavadinimai", resourceCulture);
            }
        }
        
        /// <summary>
        /// MokestisNeapskaiciuotas, MokestisNeiskaiciuotas and Neisskaiciuotas further down are
        /// three separate keys despite their similar spelling. A one-letter change to a literal
        /// does not fall back to a close match; it returns null.
        /// </summary>
        public static string MokestisNeapskaiciuotas {
            get {
                return ResourceManager.GetString("MokestisNeapskaiciuotas", resourceCulture);
            }
        }
        
        public static string MokestisNeiskaiciuotas {
            get {
                return ResourceManager.GetString("MokestisNeiskaiciuotas", resourceCulture);
            }
        }
        
        public static string MokestisNeturetuButiSkaiciuojamas {
            get {
                return ResourceManager.GetString("MokestisNeturetuButiSkaiciuojamas", resourceCulture);
            }
        }
        
        /// <summary>
        /// MRN, MrnData, MrnIlgis, MRNLabel and MrnPirminisDok mix upper- and lower-case forms of
        /// the same letters. Each literal has to keep its own casing for its lookup to succeed.
        /// </summary>
        public static string MRN {
            get {
                return ResourceManager.GetString("MRN", resourceCulture);
            }
        }
        
        public static string MrnData {
            get {
                return ResourceManager.GetString("MrnData", resourceCulture);
            }
        }
        
        public static string MrnIlgis {
            get {
                return ResourceManager.GetString("MrnIlgis", resourceCulture);
            }
        }
        
        public static string MRNLabel {
            get {
                return ResourceManager.GetString("MRNLabel", resourceCulture);
            }
        }
        
        public static string MrnPirminisDok {
            get {
                return ResourceManager.GetString("MrnPirminisDok", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key contains the non-ASCII letter ė, compiled as a single UTF-16 code point. The
        /// resource entry must use that same code point; neither a plain e nor an e followed by a
        /// combining dot would match.
        /// </summary>
        public static string MSandėlis49 {
            get {
                return ResourceManager.GetString("MSandėlis49", resourceCulture);
            }
        }
        
        public static string MtVeiklosAts {
            get {
                return ResourceManager.GetString("MtVeiklosAts", resourceCulture);
            }
        }
        
        public static string MuitinesDuomenys {
            get {
                return ResourceManager.GetString("MuitinesDuomenys", resourceCulture);
            }
        }
        
        public static string MuitinesIstaiga {
            get {
                return ResourceManager.GetString("MuitinesIstaiga", resourceCulture);
            }
        }
        
        public static string MuitinesIstaigosES {
            get {
                return ResourceManager.GetString("MuitinesIstaigosES", resourceCulture);
            }
        }
        
        public static string MuitinesIstaigosLT {
            get {
                return ResourceManager.GetString("MuitinesIstaigosLT", resourceCulture);
            }
        }
        
        public static string MuitinesProcedura {
            get {
                return ResourceManager.GetString("MuitinesProcedura", resourceCulture);
            }
        }
        
        public static string MuitinesSandeliai {
            get {
                return ResourceManager.GetString("MuitinesSandeliai", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key uses ė, while MuitinesSandeliai and MuitinesSandelis use a plain e. The three
        /// are distinct keys, and each must match its resource entry exactly.
        /// </summary>
        public static string MuitinesSandėliPriziurintiIstaiga {
            get {
                return ResourceManager.GetString("MuitinesSandėliPriziurintiIstaiga", resourceCulture);
            }
        }
        
        public static string MuitinesSandelis {
            get {
                return ResourceManager.GetString("MuitinesSandelis", resourceCulture);
            }
        }
        
        public static string MuitinesTarpininku {
            get {
                return ResourceManager.GetString("MuitinesTarpininku", resourceCulture);
            }
        }
        
        public static string MuitinesUzklausos {
            get {
                return ResourceManager.GetString("MuitinesUzklausos", resourceCulture);
            }
        }
        
        public static string MuitinesVersija {
            get {
                return ResourceManager.GetString("MuitinesVersija", resourceCulture);
            }
        }
        
        public static string MuitinesZymos {
            get {
                return ResourceManager.GetString("MuitinesZymos", resourceCulture);
            }
        }
        
        /// <summary>
        /// MuitininkoIvertinimoForma and MuitinioIvertinimoForma differ in only a few middle
        /// letters. They are separate entries and can carry different text.
        /// </summary>
        public static string MuitininkoIvertinimoForma {
            get {
                return ResourceManager.GetString("MuitininkoIvertinimoForma", resourceCulture);
            }
        }
        
        public static string MuitinioIvertinimoForma {
            get {
                return ResourceManager.GetString("MuitinioIvertinimoForma", resourceCulture);
            }
        }
        
        public static string MuitinioTikrinimoVietos {
            get {
                return ResourceManager.GetString("MuitinioTikrinimoVietos", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with the rest, there is one GetString call per read, and the result is passed
        /// straight back with no trimming or checking.
        /// </summary>
        public static string MuitinisSandeliavimas {
            get {
                return ResourceManager.GetString("MuitinisSandeliavimas", resourceCulture);
            }
        }
        
        public static string MuitoSkaiciavimas {
            get {
                return ResourceManager.GetString("MuitoSkaiciavimas", resourceCulture);
            }
        }
        
        public static string MuitVieta {
            get {
                return ResourceManager.GetString("MuitVieta", resourceCulture);
            }
        }
        
        /// <summary>
        /// NacDot and Nacionalinis read different entries. The shorter key is not derived from the
        /// longer one.
        /// </summary>
        public static string NacDot {
            get {
                return ResourceManager.GetString("NacDot", resourceCulture);
            }
        }
        
        public static string Nacionalinis {
            get {
                return ResourceManager.GetString("Nacionalinis", resourceCulture);
            }
        }
        
        /// <summary>
        /// NationalProcedureMark and NationalProcedureMarkMustBeEmpty are independent. The
        /// MustBeEmpty getter checks nothing about the mark and only supplies text.
        /// </summary>
        public static string NationalProcedureMark {
            get {
                return ResourceManager.GetString("NationalProcedureMark", resourceCulture);
            }
        }
        
        public static string NationalProcedureMarkMustBeEmpty {
            get {
                return ResourceManager.GetString("NationalProcedureMarkMustBeEmpty", resourceCulture);
            }
        }
        
        public static string NatureAndQuantityOfGoods {
            get {
                return ResourceManager.GetString("NatureAndQuantityOfGoods", resourceCulture);
            }
        }
        
        public static string NaudajamasMdas {
            get {
                return ResourceManager.GetString("NaudajamasMdas", resourceCulture);
            }
        }
        
        /// <summary>
        /// NaudojamasNtks and NaudojamosNTKS below differ both in a vowel and in the case of Ntks.
        /// They are two resource entries, not one.
        /// </summary>
        public static string NaudojamasNtks {
            get {
                return ResourceManager.GetString("NaudojamasNtks", resourceCulture);
            }
        }
        
        public static string NaudojamasProxy {
            get {
                return ResourceManager.GetString("NaudojamasProxy", resourceCulture);
            }
        }
        
        public static string NaudojamasSertifikatas {
            get {
                return ResourceManager.GetString("NaudojamasSertifikatas", resourceCulture);
            }
        }
        
        public static string NaudojamosNCTSPr {
            get {
                return ResourceManager.GetString("NaudojamosNCTSPr", resourceCulture);
            }
        }
        
        public static string NaudojamosNTKS {
            get {
                return ResourceManager.GetString("NaudojamosNTKS", resourceCulture);
            }
        }
        
        public static string NaudotiBlankus {
            get {
                return ResourceManager.GetString("NaudotiBlankus", resourceCulture);
            }
        }
        
        public static string NaudotiProxyServeri {
            get {
                return ResourceManager.GetString("NaudotiProxyServeri", resourceCulture);
            }
        }
        
        public static string NaudotiSaugu {
            get {
                return ResourceManager.GetString("NaudotiSaugu", resourceCulture);
            }
        }
        
        public static string NaudotojasRegistruotasAtstovas {
            get {
                return ResourceManager.GetString("NaudotojasRegistruotasAtstovas", resourceCulture);
            }
        }
        
        /// <summary>
        /// NaujaBDK and NaujaBDKLaikina are separate keys; the longer one is not built from the
        /// shorter key plus a suffix. Each needs its own entry in every culture that translates it.
        /// </summary>
        public static string NaujaBDK {
            get {
                return ResourceManager.GetString("NaujaBDK", resourceCulture);
            }
        }
        
        public static string NaujaBDKLaikina {
            get {
                return ResourceManager.GetString("NaujaBDKLaikina", resourceCulture);
            }
        }
        
        public static string NaujaBendrojiDeklaracija {
            get {
                return ResourceManager.GetString("NaujaBendrojiDeklaracija", resourceCulture);
            }
        }
        
        public static string NaujaDeklaracija {
            get {
                return ResourceManager.GetString("NaujaDeklaracija", resourceCulture);
            }
        }
        
        public static string NaujaMTAtask {
            get {
                return ResourceManager.GetString("NaujaMTAtask", resourceCulture);
            }
        }
        
        public static string NaujaPazyma {
            get {
                return ResourceManager.GetString("NaujaPazyma", resourceCulture);
            }
        }
        
        /// <summary>
        /// Naujas is a prefix of many keys below, but ResourceManager compares whole names. This
        /// getter reads only the entry named exactly Naujas.
        /// </summary>
        public static string Naujas {
            get {
                return ResourceManager.GetString("Naujas", resourceCulture);
            }
        }
        
        public static string NaujasAdEkva {
            get {
                return ResourceManager.GetString("NaujasAdEkva", resourceCulture);
            }
        }
        
        public static string NaujaSaskaita {
            get {
                return ResourceManager.GetString("NaujaSaskaita", resourceCulture);
            }
        }
        
        public static string NaujasATR {
            get {
                return ResourceManager.GetString("NaujasATR", resourceCulture);
            }
        }
        
        public static string NaujasAtvykimoPranesimas {
            get {
                return ResourceManager.GetString("NaujasAtvykimoPranesimas", resourceCulture);
            }
        }
        
        public static string NaujasBendrasisDokumentas {
            get {
                return ResourceManager.GetString("NaujasBendrasisDokumentas", resourceCulture);
            }
        }
        
        public static string NaujasCARNET {
            get {
                return ResourceManager.GetString("NaujasCARNET", resourceCulture);
            }
        }
        
        public static string NaujasCMR {
            get {
                return ResourceManager.GetString("NaujasCMR", resourceCulture);
            }
        }
        
        public static string NaujasCMRVazt {
            get {
                return ResourceManager.GetString("NaujasCMRVazt", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key stands apart from the NaujoDokumento…SukurtiNegalima keys further down. The two
        /// groups share no entries.
        /// </summary>
        public static string NaujasDokumentasPagalKitaNegaliButiSukurtas {
            get {
                return ResourceManager.GetString("NaujasDokumentasPagalKitaNegaliButiSukurtas", resourceCulture);
            }
        }
        
        public static string NaujasEUR1 {
            get {
                return ResourceManager.GetString("NaujasEUR1", resourceCulture);
            }
        }
        
        public static string NaujasIgaliojimas {
            get {
                return ResourceManager.GetString("NaujasIgaliojimas", resourceCulture);
            }
        }
        
        public static string NaujasNtksAtvykimoPranesimas {
            get {
                return ResourceManager.GetString("NaujasNtksAtvykimoPranesimas", resourceCulture);
            }
        }
        
        public static string NaujasOrlaivio {
            get {
                return ResourceManager.GetString("NaujasOrlaivio", resourceCulture);
            }
        }
        
        public static string NaujasOrlaivis {
            get {
                return ResourceManager.GetString("NaujasOrlaivis", resourceCulture);
            }
        }
        
        public static string NaujasPagalEinamaji {
            get {
                return ResourceManager.GetString("NaujasPagalEinamaji", resourceCulture);
            }
        }
        
        public static string NaujasRinkinys {
            get {
                return ResourceManager.GetString("NaujasRinkinys", resourceCulture);
            }
        }
        
        public static string NaujasSertifikatas {
            get {
                return ResourceManager.GetString("NaujasSertifikatas", resourceCulture);
            }
        }
        
        public static string NaujasSMGS {
            get {
                return ResourceManager.GetString("NaujasSMGS", resourceCulture);
            }
        }
        
        public static string NaujasT5 {
            get {
                return ResourceManager.GetString("NaujasT5", resourceCulture);
            }
        }
        
        public static string NaujasVokiskas {
            get {
                return ResourceManager.GetString("NaujasVokiskas", resourceCulture);
            }
        }
        
        public static string NaujausiKlasifikatoriai {
            get {
                return ResourceManager.GetString("NaujausiKlasifikatoriai", resourceCulture);
            }
        }
        
        public static string NaujausiPranesimai {
            get {
                return ResourceManager.GetString("NaujausiPranesimai", resourceCulture);
            }
        }
        
        public static string Naujienos {
            get {
                return ResourceManager.GetString("Naujienos", resourceCulture);
            }
        }
        
        /// <summary>
        /// This starts a group of five keys that differ only in the letters after NaujoDokumento.
        /// No getter here takes a parameter, so supporting another such name needs both a new
        /// resource entry and a new property.
        /// </summary>
        public static string NaujoDokumentoAIRSukurtiNegalima {
            get {
                return ResourceManager.GetString("NaujoDokumentoAIRSukurtiNegalima", resourceCulture);
            }
        }
        
        public static string NaujoDokumentoBDKSukurtiNegalima {
            get {
                return ResourceManager.GetString("NaujoDokumentoBDKSukurtiNegalima", resourceCulture);
            }
        }
        
        public static string NaujoDokumentoCMRSukurtiNegalima {
            get {
                return ResourceManager.GetString("NaujoDokumentoCMRSukurtiNegalima", resourceCulture);
            }
        }
        
        public static string NaujoDokumentoSMGSSukurtiNegalima {
            get {
                return ResourceManager.GetString("NaujoDokumentoSMGSSukurtiNegalima", resourceCulture);
            }
        }
        
        public static string NaujoDokumentoTIRSukurtiNegalima {
            get {
                return ResourceManager.GetString("NaujoDokumentoTIRSukurtiNegalima", resourceCulture);
            }
        }
        
        /// <summary>
        /// NCTSData and NCTSItemData are read independently. If one entry is absent, the other is
        /// unaffected.
        /// </summary>
        public static string NCTSData {
            get {
                return ResourceManager.GetString("NCTSData", resourceCulture);
            }
        }
        
        public static string NCTSItemData {
            get {
                return ResourceManager.GetString("NCTSItemData", resourceCulture);
            }
        }
        
        public static string NCTSItemData15A {
            get {
                return ResourceManager.GetString("NCTSItemData15A", resourceCulture);
            }
        }
        
        public static string NCTSItemData17A {
            get {
                return ResourceManager.GetString("NCTSItemData17A", resourceCulture);
            }
        }
        
        /// <summary>
        /// NctsPranesimai uses lower-case tcs, while the keys just above use NCTS. Under
        /// case-sensitive matching, these spellings name different entries.
        /// </summary>
        public static string NctsPranesimai {
            get {
                return ResourceManager.GetString("NctsPranesimai", resourceCulture);
            }
        }
        
        public static string NDescription {
            get {
                return ResourceManager.GetString("NDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// CC043 inside the key is kept as literal text. The getter treats the whole name as an
        /// opaque string.
        /// </summary>
        public static string NeatsiustasCC043Pranesimas {
            get {
                return ResourceManager.GetString("NeatsiustasCC043Pranesimas", resourceCulture);
            }
        }
        
        public static string NegalimaKopijuotiIArchyvoKataloga {
            get {
                return ResourceManager.GetString("NegalimaKopijuotiIArchyvoKataloga", resourceCulture);
            }
        }
        
        public static string NegalimaSukurtiAtsaukimo {
            get {
                return ResourceManager.GetString("NegalimaSukurtiAtsaukimo", resourceCulture);
            }
        }
        
        public static string NeimanomaPaleistiDemo {
            get {
                return ResourceManager.GetString("NeimanomaPaleistiDemo", resourceCulture);
            }
        }
        
        public static string NeimanomaPasalintiPapildomuIslaidu {
            get {
                return ResourceManager.GetString("NeimanomaPasalintiPapildomuIslaidu", resourceCulture);
            }
        }
        
        public static string NeimanomaUzsrakintiDb {
            get {
                return ResourceManager.GetString("NeimanomaUzsrakintiDb", resourceCulture);
            }
        }
        
        public static string NeisleistaTranzitui {
            get {
                return ResourceManager.GetString("NeisleistaTranzitui", resourceCulture);
            }
        }
        
        public static string Neisskaiciuotas {
            get {
                return ResourceManager.GetString("Neisskaiciuotas", resourceCulture);
            }
        }
        
        /// <summary>
        /// This opens a run of Neivest… keys, each resolving one entry. A caller that reports on
        /// several fields reads several properties, one lookup each.
        /// </summary>
        public static string NeivestaAtstovoPavarde {
            get {
                return ResourceManager.GetString("NeivestaAtstovoPavarde", resourceCulture);
            }
        }
        
        public static string NeivestasAtstovoAdresas {
            get {
                return ResourceManager.GetString("NeivestasAtstovoAdresas", resourceCulture);
            }
        }
        
        public static string NeivestasAtstovoKodas {
            get {
                return ResourceManager.GetString("NeivestasAtstovoKodas", resourceCulture);
            }
        }
        
        public static string NeivestasAtstovoVardas {
            get {
                return ResourceManager.GetString("NeivestasAtstovoVardas", resourceCulture);
            }
        }
        
        public static string NeivestasMiestoPavadinimas {
            get {
                return ResourceManager.GetString("NeivestasMiestoPavadinimas", resourceCulture);
            }
        }
        
        public static string NeivestasPastoKodas {
            get {
                return ResourceManager.GetString("NeivestasPastoKodas", resourceCulture);
            }
        }
        
        public static string NeivestasSaliesKodas {
            get {
                return ResourceManager.GetString("NeivestasSaliesKodas", resourceCulture);
            }
        }
        
        /// <summary>
        /// This begins the Nenurodyt… keys, which are unrelated to each other at lookup time.
        /// Fallback happens per key, so one message can appear translated while its neighbour shows
        /// neutral text.
        /// </summary>
        public static string NenurodytaAtvykimoVieta {
            get {
                return ResourceManager.GetString("NenurodytaAtvykimoVieta", resourceCulture);
            }
        }
        
        /// <summary>
        /// NenurodytaMaseNeto and MassNetoIsEmpty above are two different entries. The code does
        /// not link them, so keeping their texts consistent is left to the resource files.
        /// </summary>
        public static string NenurodytaMaseNeto {
            get {
                return ResourceManager.GetString("NenurodytaMaseNeto", resourceCulture);
            }
        }
        
        public static string NenurodytaMrnData {
            get {
                return ResourceManager.GetString("NenurodytaMrnData", resourceCulture);
            }
        }
        
        public static string NenurodytaPranesimoSudarymoVieta {
            get {
                return ResourceManager.GetString("NenurodytaPranesimoSudarymoVieta", resourceCulture);
            }
        }
        
        public static string NenurodytaProcedura {
            get {
                return ResourceManager.GetString("NenurodytaProcedura", resourceCulture);
            }
        }
        
        public static string NenurodytasDarbinisKatalogas {
            get {
                return ResourceManager.GetString("NenurodytasDarbinisKatalogas", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter only returns text. It does not stop or interrupt any calculation.
        /// </summary>
        public static string NenurodytasKiekisSkaiciavimasNutrauktas {
            get {
                return ResourceManager.GetString("NenurodytasKiekisSkaiciavimasNutrauktas", resourceCulture);
            }
        }
        
        public static string NenurodytasMokejimoBudas {
            get {
                return ResourceManager.GetString("NenurodytasMokejimoBudas", resourceCulture);
            }
        }
        
        public static string NenurodytasPapildomasMatavimoVienetas {
            get {
                return ResourceManager.GetString("NenurodytasPapildomasMatavimoVienetas", resourceCulture);
            }
        }
        
        public static string NenurodytasPpmKatalogas {
            get {
                return ResourceManager.GetString("NenurodytasPpmKatalogas", resourceCulture);
            }
        }
        
        public static string NenurodytasRezimas {
            get {
                return ResourceManager.GetString("NenurodytasRezimas", resourceCulture);
            }
        }
        
        public static string NenurodytasSupaprastinimoTipas {
            get {
                return ResourceManager.GetString("NenurodytasSupaprastinimoTipas", resourceCulture);
            }
        }
        
        /// <summary>
        /// NenurodytaStatistineVerte and NenurodytaSuma use the Nenurodyta prefix, while
        /// NenurodytasVagonoNumeris below adds an s. That extra letter is part of the key, so each
        /// literal has to keep its own form.
        /// </summary>
        public static string NenurodytaStatistineVerte {
            get {
                return ResourceManager.GetString("NenurodytaStatistineVerte", resourceCulture);
            }
        }
        
        public static string NenurodytaSuma {
            get {
                return ResourceManager.GetString("NenurodytaSuma", resourceCulture);
            }
        }
        
        public static string NenurodytasVagonoNumeris {
            get {
                return ResourceManager.GetString("NenurodytasVagonoNumeris", resourceCulture);
            }
        }
        
        /// <summary>
        /// NenurodytasVartotojoKodas and NenurodytasVartotojoVardas differ by only a few letters.
        /// They are separate keys, and a swap between them would compile unnoticed.
        /// </summary>
        public static string NenurodytasVartotojoKodas {
            get {
                return ResourceManager.GetString("NenurodytasVartotojoKodas", resourceCulture);
            }
        }
        
        public static string NenurodytasVartotojoVardas {
            get {
                return ResourceManager.GetString("NenurodytasVartotojoVardas", resourceCulture);
            }
        }
        
        public static string NenurodytasVertesPatikslintojoKodas {
            get {
                return ResourceManager.GetString("NenurodytasVertesPatikslintojoKodas", resourceCulture);
            }
        }
        
        public static string NenurodytiBalansavimoIrasai {
            get {
                return ResourceManager.GetString("NenurodytiBalansavimoIrasai", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nepavyko is also a word inside the MdasNepavyko… keys above. Names are compared whole,
        /// so this getter reads only the entry called Nepavyko.
        /// </summary>
        public static string Nepavyko {
            get {
                return ResourceManager.GetString("Nepavyko", resourceCulture);
            }
        }
    }
}
