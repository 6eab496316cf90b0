/*
 * Exposes a fixed set of localized strings as read-only static string properties, each of which
 * fetches one named entry on every read. Every getter passes a string literal identical to its own
 * property name, together with the shared resourceCulture value, to ResourceManager.GetString and
 * returns the result unchanged. No getter caches, checks, formats or transforms what comes back,
 * so whatever GetString yields for an absent or empty entry reaches the caller as it is. Both
 * ResourceManager and resourceCulture are read at call time, so a change to either affects only
 * later reads, not strings that callers already hold.
 */
namespace Fendezo.Muitine.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class muitine_resources {
        
        /// <summary>
        /// The property has only a getter, so callers can read the text but never assign it. The
        /// value comes from a new ResourceManager.GetString call on each access, keyed by the
        /// literal ProcedureMarkFormCaption and the current resourceCulture.
        /// </summary>
        public static string ProcedureMarkFormCaption {
            // The getter has no backing field, so there is nothing to initialize or reset and no
            // stored copy that could go out of date. Each access repeats the lookup.
            get {
                // The key is a plain literal and is not derived from the property name. Renaming
                // the property leaves the lookup intact, while editing only the literal points
                // this getter at a different entry.
                return ResourceManager.GetString("ProcedureMarkFormCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Proformos is looked up by its full literal. It shares a leading run of letters with
        /// ProcedureMarkFormCaption and the Programos keys, but nothing ties these lookups
        /// together.
        /// </summary>
        public static string Proceduros {
            get {
                return ResourceManager.GetString("Proceduros", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProceduruPozymiai is one key passed whole to GetString. The getter does not split it
        /// into parts or combine it with other keys.
        /// </summary>
        public static string ProceduruPozymiai {
            get {
                return ResourceManager.GetString("ProceduruPozymiai", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like its neighbours, this getter hands back exactly what GetString returns for
        /// Proformos, with no fallback text of its own.
        /// </summary>
        public static string Proformos {
            get {
                return ResourceManager.GetString("Proformos", resourceCulture);
            }
        }
        
        /// <summary>
        /// The result of the ProgramaJauPaleista lookup is returned as it comes. A caller that puts
        /// it into a message gets whatever the lookup produced for the current resourceCulture.
        /// </summary>
        public static string ProgramaJauPaleista {
            get {
                return ResourceManager.GetString("ProgramaJauPaleista", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unlike most keys in this class, this one starts with a lowercase letter. The literal
        /// keeps that casing, so programMuitine and a capitalized spelling are two different
        /// strings to the lookup.
        /// </summary>
        public static string programMuitine {
            get {
                return ResourceManager.GetString("programMuitine", resourceCulture);
            }
        }
        
        /// <summary>
        /// Programos, ProgramosAtst, ProgramosParuosimas, ProgramosPergen, ProgramosVersija and
        /// ProgramosVersijosKeitimas share a prefix but are separate keys. Each getter passes its
        /// own full name, and no lookup is built from another.
        /// </summary>
        public static string Programos {
            get {
                return ResourceManager.GetString("Programos", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProgramosAtst is looked up as that exact string. A getter reading Programos never
        /// returns this entry, even though one name begins with the other.
        /// </summary>
        public static string ProgramosAtst {
            get {
                return ResourceManager.GetString("ProgramosAtst", resourceCulture);
            }
        }
        
        public static string ProgramosParuosimas {
            get {
                return ResourceManager.GetString("ProgramosParuosimas", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProgramosPergen is a complete key in its own right. The getter adds nothing to it and
        /// removes nothing from it before the call.
        /// </summary>
        public static string ProgramosPergen {
            get {
                return ResourceManager.GetString("ProgramosPergen", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Description suffix is part of the key. GetString receives the whole literal
        /// ProgramosTipasDescription, not a base key with a suffix added at run time.
        /// </summary>
        public static string ProgramosTipasDescription {
            get {
                return ResourceManager.GetString("ProgramosTipasDescription", resourceCulture);
            }
        }
        
        public static string ProgramosVersija {
            get {
                return ResourceManager.GetString("ProgramosVersija", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProgramosVersijosKeitimas and ProgramosVersija are independent. A change to the entry
        /// behind one has no effect on the text the other returns.
        /// </summary>
        public static string ProgramosVersijosKeitimas {
            get {
                return ResourceManager.GetString("ProgramosVersijosKeitimas", resourceCulture);
            }
        }
        
        /// <summary>
        /// The entry text is handed out unmodified. If it contains placeholders, the caller must
        /// fill them, because nothing in this getter calls string.Format or substitutes values.
        /// </summary>
        public static string PropertyAttributeIsNotCorrect {
            get {
                return ResourceManager.GetString("PropertyAttributeIsNotCorrect", resourceCulture);
            }
        }
        
        /// <summary>
        /// Proxy, ProxyAdresas, ProxyPassword, ProxyPortas and ProxyUser are five independent
        /// lookups. The Proxy getter does not combine or feed the others.
        /// </summary>
        public static string Proxy {
            get {
                return ResourceManager.GetString("Proxy", resourceCulture);
            }
        }
        
        public static string ProxyAdresas {
            get {
                return ResourceManager.GetString("ProxyAdresas", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter returns only the resource entry keyed ProxyPassword, read like any other
        /// localized string. It reads and writes no setting; it makes the same GetString call as
        /// its neighbours.
        /// </summary>
        public static string ProxyPassword {
            get {
                return ResourceManager.GetString("ProxyPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProxyPortas returns a string like every property here. Converting its content to any
        /// other type is left to the caller, which must handle text that does not convert.
        /// </summary>
        public static string ProxyPortas {
            get {
                return ResourceManager.GetString("ProxyPortas", resourceCulture);
            }
        }
        
        public static string ProxyUser {
            get {
                return ResourceManager.GetString("ProxyUser", resourceCulture);
            }
        }
        
        /// <summary>
        /// PushDownMM and PushRightMM are typed as string regardless of what their entries contain.
        /// Each returns the raw looked-up text for its own key.
        /// </summary>
        public static string PushDownMM {
            get {
                return ResourceManager.GetString("PushDownMM", resourceCulture);
            }
        }
        
        public static string PushRightMM {
            get {
                return ResourceManager.GetString("PushRightMM", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing underscore belongs to the key, so the literal PV_ and the entry's key must
        /// agree on it. This key is unrelated to PVM and PVieta54 despite the shared start.
        /// </summary>
        public static string PV_ {
            get {
                return ResourceManager.GetString("PV_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Digits in a name are part of the key string. GetString is called with PVieta54 in full,
        /// not with a prefix and a number passed separately.
        /// </summary>
        public static string PVieta54 {
            get {
                return ResourceManager.GetString("PVieta54", resourceCulture);
            }
        }
        
        /// <summary>
        /// PVM, PvmKod, PVMMokKod and PVMsumosApskaiciavimas mix PVM and Pvm casing. Each literal
        /// reproduces its own property's casing, so PvmKod is looked up as PvmKod and not as
        /// PVMKod.
        /// </summary>
        public static string PVM {
            get {
                return ResourceManager.GetString("PVM", resourceCulture);
            }
        }
        
        public static string PvmKod {
            get {
                return ResourceManager.GetString("PvmKod", resourceCulture);
            }
        }
        
        /// <summary>
        /// PVMMokKod keeps the uppercase PVM seen in PVM itself. Its literal matches that casing
        /// exactly, unlike the mixed-case PvmKod just above.
        /// </summary>
        public static string PVMMokKod {
            get {
                return ResourceManager.GetString("PVMMokKod", resourceCulture);
            }
        }
        
        public static string PVMsumosApskaiciavimas {
            get {
                return ResourceManager.GetString("PVMsumosApskaiciavimas", resourceCulture);
            }
        }
        
        /// <summary>
        /// QuantityAndNumber and QuantityUnits are separate lookups that happen to share a word.
        /// Each returns only its own entry's text.
        /// </summary>
        public static string QuantityAndNumber {
            get {
                return ResourceManager.GetString("QuantityAndNumber", resourceCulture);
            }
        }
        
        public static string QuantityUnits {
            get {
                return ResourceManager.GetString("QuantityUnits", resourceCulture);
            }
        }
        
        /// <summary>
        /// QuickFilter follows the same pattern: a fresh lookup on every access, with
        /// resourceCulture taken at that moment.
        /// </summary>
        public static string QuickFilter {
            get {
                return ResourceManager.GetString("QuickFilter", resourceCulture);
            }
        }
        
        /// <summary>
        /// RABDescription, RAODescription, RDescription, RIADescription, RIDescription and
        /// RMODescription are six distinct keys. The lookup compares whole keys, so RDescription
        /// never yields the text stored under RIDescription or RIADescription.
        /// </summary>
        public static string RABDescription {
            get {
                return ResourceManager.GetString("RABDescription", resourceCulture);
            }
        }
        
        public static string RAODescription {
            get {
                return ResourceManager.GetString("RAODescription", resourceCulture);
            }
        }
        
        public static string RastasBapSertifikatas {
            get {
                return ResourceManager.GetString("RastasBapSertifikatas", resourceCulture);
            }
        }
        
        public static string RateCharge {
            get {
                return ResourceManager.GetString("RateCharge", resourceCulture);
            }
        }
        
        public static string RateClass {
            get {
                return ResourceManager.GetString("RateClass", resourceCulture);
            }
        }
        
        /// <summary>
        /// RDescription is the shortest of the Description keys in this run. Being a prefix-like
        /// form of the others gives it no fallback role; it names exactly one entry.
        /// </summary>
        public static string RDescription {
            get {
                return ResourceManager.GetString("RDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReadingData and ReadingFileData differ only by the word File. Because each getter passes
        /// its own literal, the two can hold unrelated text.
        /// </summary>
        public static string ReadingData {
            get {
                return ResourceManager.GetString("ReadingData", resourceCulture);
            }
        }
        
        public static string ReadingFileData {
            get {
                return ResourceManager.GetString("ReadingFileData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Redag, Redagavimas, RedagavimasNeimanomas, RedaguotaVartotojo, Redaguoti,
        /// RedaguotiPranesima and Redak are all distinct keys. The getter for Redag does not fall
        /// back to any longer entry that starts the same way.
        /// </summary>
        public static string Redag {
            get {
                return ResourceManager.GetString("Redag", resourceCulture);
            }
        }
        
        public static string Redagavimas {
            get {
                return ResourceManager.GetString("Redagavimas", resourceCulture);
            }
        }
        
        public static string RedagavimasNeimanomas {
            get {
                return ResourceManager.GetString("RedagavimasNeimanomas", resourceCulture);
            }
        }
        
        public static string RedaguotaVartotojo {
            get {
                return ResourceManager.GetString("RedaguotaVartotojo", resourceCulture);
            }
        }
        
        public static string Redaguoti {
            get {
                return ResourceManager.GetString("Redaguoti", resourceCulture);
            }
        }
        
        public static string RedaguotiPranesima {
            get {
                return ResourceManager.GetString("RedaguotiPranesima", resourceCulture);
            }
        }
        
        /// <summary>
        /// Redak and Redag differ by one letter. Since the key is only a string, a typo in either
        /// literal still compiles; the lookup simply names another entry or none, and the result is
        /// whatever GetString returns for that name.
        /// </summary>
        public static string Redak {
            get {
                return ResourceManager.GetString("Redak", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReEksporto and ReImporto keep a capital letter after the Re prefix. The literals carry
        /// that casing unchanged.
        /// </summary>
        public static string ReEksporto {
            get {
                return ResourceManager.GetString("ReEksporto", resourceCulture);
            }
        }
        
        /// <summary>
        /// Registras, RegistruojamiPranesimai and RegistruotiEsama share a stem but are looked up
        /// independently, each by its own literal.
        /// </summary>
        public static string Registras {
            get {
                return ResourceManager.GetString("Registras", resourceCulture);
            }
        }
        
        public static string RegistruojamiPranesimai {
            get {
                return ResourceManager.GetString("RegistruojamiPranesimai", resourceCulture);
            }
        }
        
        public static string RegistruotiEsama {
            get {
                return ResourceManager.GetString("RegistruotiEsama", resourceCulture);
            }
        }
        
        public static string Reikalavimai {
            get {
                return ResourceManager.GetString("Reikalavimai", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reikalingas, Reikalavimai, Reiksme and ReiksmesNutylejima each pass their own complete
        /// name. No two of these getters share a lookup.
        /// </summary>
        public static string Reikalingas {
            get {
                return ResourceManager.GetString("Reikalingas", resourceCulture);
            }
        }
        
        public static string Reiksme {
            get {
                return ResourceManager.GetString("Reiksme", resourceCulture);
            }
        }
        
        public static string ReiksmesNutylejima {
            get {
                return ResourceManager.GetString("ReiksmesNutylejima", resourceCulture);
            }
        }
        
        public static string ReImporto {
            get {
                return ResourceManager.GetString("ReImporto", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with PV_, the trailing underscore is kept in the literal, so ReleaseYear_ and
        /// ReleaseYear would be two different keys to GetString.
        /// </summary>
        public static string ReleaseYear_ {
            get {
                return ResourceManager.GetString("ReleaseYear_", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReloadOpenDocuments only returns text. Reading the property reloads nothing; it performs
        /// the same GetString call as every other getter.
        /// </summary>
        public static string ReloadOpenDocuments {
            get {
                return ResourceManager.GetString("ReloadOpenDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        /// RequiredInMDASSystem is passed as a single literal, with the uppercase run inside the
        /// name kept as it stands.
        /// </summary>
        public static string RequiredInMDASSystem {
            get {
                return ResourceManager.GetString("RequiredInMDASSystem", resourceCulture);
            }
        }
        
        /// <summary>
        /// RESOIM and RESOTM are all-capital keys that differ in one letter. Each literal
        /// reproduces its property name exactly.
        /// </summary>
        public static string RESOIM {
            get {
                return ResourceManager.GetString("RESOIM", resourceCulture);
            }
        }
        
        public static string RESOTM {
            get {
                return ResourceManager.GetString("RESOTM", resourceCulture);
            }
        }
        
        /// <summary>
        /// ResponseTypeMore returns the raw entry text, with nothing added or trimmed.
        /// </summary>
        public static string ResponseTypeMore {
            get {
                return ResourceManager.GetString("ResponseTypeMore", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the longest key in the run. The literal must be kept in full, because GetString
        /// receives no shortened or hashed form of it.
        /// </summary>
        public static string RestrictionsAreValidIfAdditionalTaricCodeIsNotUsed {
            get {
                return ResourceManager.GetString("RestrictionsAreValidIfAdditionalTaricCodeIsNotUsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// RestrictionValueIsGreaterThan and SmallerThanRestrictionValue are separate entries. If
        /// either contains placeholders, the caller supplies the values, since this getter formats
        /// nothing.
        /// </summary>
        public static string RestrictionValueIsGreaterThan {
            get {
                return ResourceManager.GetString("RestrictionValueIsGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReviewButton returns only the text for its key. Binding it to any control is the
        /// caller's concern.
        /// </summary>
        public static string ReviewButton {
            get {
                return ResourceManager.GetString("ReviewButton", resourceCulture);
            }
        }
        
        public static string RIADescription {
            get {
                return ResourceManager.GetString("RIADescription", resourceCulture);
            }
        }
        
        public static string RIDescription {
            get {
                return ResourceManager.GetString("RIDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Rinkinys and Rinkinys001 are two keys. The leading zeros in Rinkinys001 stay in the
        /// literal, and a lookup for it does not fall back to Rinkinys.
        /// </summary>
        public static string Rinkinys {
            get {
                return ResourceManager.GetString("Rinkinys", resourceCulture);
            }
        }
        
        public static string Rinkinys001 {
            get {
                return ResourceManager.GetString("Rinkinys001", resourceCulture);
            }
        }
        
        /// <summary>
        /// RKopija is looked up by its full literal. The leading R is part of the key and not a
        /// separate argument.
        /// </summary>
        public static string RKopija {
            get {
                return ResourceManager.GetString("RKopija", resourceCulture);
            }
        }
        
        public static string RMODescription {
            get {
                return ResourceManager.GetString("RMODescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// RodytiPranesimuLanga is a plain localized string lookup with no side effects beyond the
        /// GetString call.
        /// </summary>
        public static string RodytiPranesimuLanga {
            get {
                return ResourceManager.GetString("RodytiPranesimuLanga", resourceCulture);
            }
        }
        
        /// <summary>
        /// RuosiamasDokumentas, RuosiamasDokumentuSarasas and RuosiamiAlgoritmai share a stem but
        /// stay independent lookups.
        /// </summary>
        public static string RuosiamasDokumentas {
            get {
                return ResourceManager.GetString("RuosiamasDokumentas", resourceCulture);
            }
        }
        
        public static string RuosiamasDokumentuSarasas {
            get {
                return ResourceManager.GetString("RuosiamasDokumentuSarasas", resourceCulture);
            }
        }
        
        public static string RuosiamiAlgoritmai {
            get {
                return ResourceManager.GetString("RuosiamiAlgoritmai", resourceCulture);
            }
        }
        
        public static string RuostiDuomenis {
            get {
                return ResourceManager.GetString("RuostiDuomenis", resourceCulture);
            }
        }
        
        public static string Rusis {
            get {
                return ResourceManager.GetString("Rusis", resourceCulture);
            }
        }
        
        /// <summary>
        /// RusiuotiPagalData and RusiuotiPagalDeklaracijosData are distinct keys. The shorter name
        /// is not matched as a prefix of the longer one.
        /// </summary>
        public static string RusiuotiPagalData {
            get {
                return ResourceManager.GetString("RusiuotiPagalData", resourceCulture);
            }
        }
        
        public static string RusiuotiPagalDeklaracijosData {
            get {
                return ResourceManager.GetString("RusiuotiPagalDeklaracijosData", resourceCulture);
            }
        }
        
        /// <summary>
        /// RysioSuEmvKlaida returns whatever text the entry holds for the current culture. The
        /// getter raises no error of its own.
        /// </summary>
        public static string RysioSuEmvKlaida {
            get {
                return ResourceManager.GetString("RysioSuEmvKlaida", resourceCulture);
            }
        }
        
        /// <summary>
        /// S29TransportoIslaiduApmokejimoBudas, S2nd and S32SCI begin with S followed by digits,
        /// and their literals begin the same way. The lookup string therefore starts with that S
        /// too.
        /// </summary>
        public static string S29TransportoIslaiduApmokejimoBudas {
            get {
                return ResourceManager.GetString("S29TransportoIslaiduApmokejimoBudas", resourceCulture);
            }
        }
        
        public static string S2nd {
            get {
                return ResourceManager.GetString("S2nd", resourceCulture);
            }
        }
        
        public static string S32SCI {
            get {
                return ResourceManager.GetString("S32SCI", resourceCulture);
            }
        }

        /// <summary>
        /// Sablonas and SablonoNustatymai are two separate keys, each passed whole.
        /// </summary>
        public static string Sablonas {
            get {
                return ResourceManager.GetString("Sablonas", resourceCulture);
            }
        }
        
        public static string SablonoNustatymai {
            get {
                return ResourceManager.GetString("SablonoNustatymai", resourceCulture);
            }
        }
        
        /// <summary>
        /// SalDot mixes cases inside the name. The literal preserves that mix, so SalDot and a
        /// differently cased spelling are different lookup strings.
        /// </summary>
        public static string SalDot {
            get {
                return ResourceManager.GetString("SalDot", resourceCulture);
            }
        }
        
        /// <summary>
        /// SaliesKodas, Salis, SalisI17, SaliuGrupes, SaliuTeritorijaVezamosPrekes and Salys are
        /// independent. Each getter queries only its own key.
        /// </summary>
        public static string SaliesKodas {
            get {
                return ResourceManager.GetString("SaliesKodas", resourceCulture);
            }
        }
        
        public static string SalinamiDokumentai {
            get {
                return ResourceManager.GetString("SalinamiDokumentai", resourceCulture);
            }
        }
        
        public static string Salinti {
            get {
                return ResourceManager.GetString("Salinti", resourceCulture);
            }
        }
        
        public static string Salis {
            get {
                return ResourceManager.GetString("Salis", resourceCulture);
            }
        }
        
        public static string SalisI17 {
            get {
                return ResourceManager.GetString("SalisI17", resourceCulture);
            }
        }
        
        public static string SaliuGrupes {
            get {
                return ResourceManager.GetString("SaliuGrupes", resourceCulture);
            }
        }
        
        public static string SaliuTeritorijaVezamosPrekes {
            get {
                return ResourceManager.GetString("SaliuTeritorijaVezamosPrekes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Salyga is a single-word key read the same way as the rest, on demand and with the
        /// current resourceCulture.
        /// </summary>
        public static string Salyga {
            get {
                return ResourceManager.GetString("Salyga", resourceCulture);
            }
        }
        
        public static string Salys {
            get {
                return ResourceManager.GetString("Salys", resourceCulture);
            }
        }
        
        /// <summary>
        /// Sandeliai, SandelioKodas, SandelioParam and SandelioTipas share a stem. SandKodas,
        /// Sandoriai and SandPrek are further separate keys, even though SandKodas and
        /// SandelioKodas may read alike to a maintainer.
        /// </summary>
        public static string Sandeliai {
            get {
                return ResourceManager.GetString("Sandeliai", resourceCulture);
            }
        }
        
        public static string SandelioKodas {
            get {
                return ResourceManager.GetString("SandelioKodas", resourceCulture);
            }
        }
        
        public static string SandelioParam {
            get {
                return ResourceManager.GetString("SandelioParam", resourceCulture);
            }
        }
        
        public static string SandelioTipas {
            get {
                return ResourceManager.GetString("SandelioTipas", resourceCulture);
            }
        }
        
        /// <summary>
        /// SandKodas is not an alias of SandelioKodas. The two literals differ, so their entries
        /// can hold different text.
        /// </summary>
        public static string SandKodas {
            get {
                return ResourceManager.GetString("SandKodas", resourceCulture);
            }
        }
        
        public static string Sandoriai {
            get {
                return ResourceManager.GetString("Sandoriai", resourceCulture);
            }
        }
        
        public static string SandPrek {
            get {
                return ResourceManager.GetString("SandPrek", resourceCulture);
            }
        }
        
        /// <summary>
        /// Santrumpa returns its entry unmodified, like every getter in this class.
        /// </summary>
        public static string Santrumpa {
            get {
                return ResourceManager.GetString("Santrumpa", resourceCulture);
            }
        }
        
        /// <summary>
        /// SantykisDidesnisNei and SantykisMazesnisNei are a pair of separate lookups. Neither
        /// getter builds its text from the other.
        /// </summary>
        public static string SantykisDidesnisNei {
            get {
                return ResourceManager.GetString("SantykisDidesnisNei", resourceCulture);
            }
        }
        
        public static string SantykisMazesnisNei {
            get {
                return ResourceManager.GetString("SantykisMazesnisNei", resourceCulture);
            }
        }
        
        /// <summary>
        /// Sarasai, SarasaIPPM, Sarasas and Sarasas0 are four keys. The digit in Sarasas0 belongs
        /// to the literal, and reading Sarasas never returns the Sarasas0 text.
        /// </summary>
        public static string Sarasai {
            get {
                return ResourceManager.GetString("Sarasai", resourceCulture);
            }
        }
        
        /// <summary>
        /// SarasaIPPM keeps its internal capitals as written. An exact match of this spelling is
        /// what the lookup relies on.
        /// </summary>
        public static string SarasaIPPM {
            get {
                return ResourceManager.GetString("SarasaIPPM", resourceCulture);
            }
        }
        
        public static string Sarasas {
            get {
                return ResourceManager.GetString("Sarasas", resourceCulture);
            }
        }
        
        public static string Sarasas0 {
            get {
                return ResourceManager.GetString("Sarasas0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Sask, Saskait, Saskaita, SaskaitaInvoice, Saskaitos, SaskaitosPavyzdziai and
        /// SaskaituArchyvas each name one entry. Shorter names such as Sask are not used as
        /// fallbacks for the longer ones.
        /// </summary>
        public static string Sask {
            get {
                return ResourceManager.GetString("Sask", resourceCulture);
            }
        }
        
        public static string Saskait {
            get {
                return ResourceManager.GetString("Saskait", resourceCulture);
            }
        }
        
        public static string Saskaita {
            get {
                return ResourceManager.GetString("Saskaita", resourceCulture);
            }
        }
        
        public static string SaskaitaInvoice {
            get {
                return ResourceManager.GetString("SaskaitaInvoice", resourceCulture);
            }
        }
        
        public static string Saskaitos {
            get {
                return ResourceManager.GetString("Saskaitos", resourceCulture);
            }
        }
        
        public static string SaskaitosPavyzdziai {
            get {
                return ResourceManager.GetString("SaskaitosPavyzdziai", resourceCulture);
            }
        }
        
        public static string SaskaituArchyvas {
            get {
                return ResourceManager.GetString("SaskaituArchyvas", resourceCulture);
            }
        }
        
        /// <summary>
        /// SaugojimoPozymis and SaugumoElementai are unrelated keys despite their similar spelling.
        /// </summary>
        public static string SaugojimoPozymis {
            get {
                return ResourceManager.GetString("SaugojimoPozymis", resourceCulture);
            }
        }
        
        public static string SaugumoElementai {
            get {
                return ResourceManager.GetString("SaugumoElementai", resourceCulture);
            }
        }
        
        /// <summary>
        /// SavingMessageResponse only returns text. Reading it saves nothing.
        /// </summary>
        public static string SavingMessageResponse {
            get {
                return ResourceManager.GetString("SavingMessageResponse", resourceCulture);
            }
        }
        
        /// <summary>
        /// Seals, SealsList and SealsNumbers are three independent lookups, with Seals being one
        /// complete key and not a shared prefix.
        /// </summary>
        public static string Seals {
            get {
                return ResourceManager.GetString("Seals", resourceCulture);
            }
        }
        
        public static string SealsList {
            get {
                return ResourceManager.GetString("SealsList", resourceCulture);
            }
        }
        
        public static string SealsNumbers {
            get {
                return ResourceManager.GetString("SealsNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        /// SecondDeclarant follows the common pattern: the literal equals the property name, and
        /// the result comes straight from GetString.
        /// </summary>
        public static string SecondDeclarant {
            get {
                return ResourceManager.GetString("SecondDeclarant", resourceCulture);
            }
        }
        
        public static string SekantiDalis {
            get {
                return ResourceManager.GetString("SekantiDalis", resourceCulture);
            }
        }
        
        public static string SellingPoliticsLPSItems {
            get {
                return ResourceManager.GetString("SellingPoliticsLPSItems", resourceCulture);
            }
        }
        
        /// <summary>
        /// SendEmail, SendingEmail, SendingMessage and SendingPPMFiles are plain text lookups.
        /// Reading them sends nothing.
        /// </summary>
        public static string SendEmail {
            get {
                return ResourceManager.GetString("SendEmail", resourceCulture);
            }
        }
        
        public static string SenderInformation {
            get {
                return ResourceManager.GetString("SenderInformation", resourceCulture);
            }
        }
        
        public static string SendingEmail {
            get {
                return ResourceManager.GetString("SendingEmail", resourceCulture);
            }
        }
        
        public static string SendingMessage {
            get {
                return ResourceManager.GetString("SendingMessage", resourceCulture);
            }
        }
        
        public static string SendingPPMFiles {
            get {
                return ResourceManager.GetString("SendingPPMFiles", resourceCulture);
            }
        }
        
        public static string SeriesInCultureLicense {
            get {
                return ResourceManager.GetString("SeriesInCultureLicense", resourceCulture);
            }
        }
        
        /// <summary>
        /// Serija and SerNr are separate keys. SerNr keeps its mixed casing in the literal.
        /// </summary>
        public static string Serija {
            get {
                return ResourceManager.GetString("Serija", resourceCulture);
            }
        }
        
        public static string SerNr {
            get {
                return ResourceManager.GetString("SerNr", resourceCulture);
            }
        }
        
        /// <summary>
        /// Sertifikatas, SertifikatasIssaugotas, SertifikatoFailas, SertifikatoFailasIssaugotas,
        /// SertifikatoGeneravimas, SertifikatoRegistravimas and SertifikatuSaugykla are seven
        /// distinct entries. Each getter reads one of them and touches no certificate data.
        /// </summary>
        public static string Sertifikatas {
            get {
                return ResourceManager.GetString("Sertifikatas", resourceCulture);
            }
        }
        
        public static string SertifikatasIssaugotas {
            get {
                return ResourceManager.GetString("SertifikatasIssaugotas", resourceCulture);
            }
        }
        
        public static string SertifikatoFailas {
            get {
                return ResourceManager.GetString("SertifikatoFailas", resourceCulture);
            }
        }
        
        public static string SertifikatoFailasIssaugotas {
            get {
                return ResourceManager.GetString("SertifikatoFailasIssaugotas", resourceCulture);
            }
        }
        
        public static string SertifikatoGeneravimas {
            get {
                return ResourceManager.GetString("SertifikatoGeneravimas", resourceCulture);
            }
        }
        
        public static string SertifikatoRegistravimas {
            get {
                return ResourceManager.GetString("SertifikatoRegistravimas", resourceCulture);
            }
        }
        
        public static string SertifikatuSaugykla {
            get {
                return ResourceManager.GetString("SertifikatuSaugykla", resourceCulture);
            }
        }
        
        /// <summary>
        /// Serveris returns localized text only. It holds no server setting of its own.
        /// </summary>
        public static string Serveris {
            get {
                return ResourceManager.GetString("Serveris", resourceCulture);
            }
        }
        
        public static string ServiceMark {
            get {
                return ResourceManager.GetString("ServiceMark", resourceCulture);
            }
        }
        
        /// <summary>
        /// Set is an ordinary property name here, not an accessor keyword. The property still has
        /// only a get accessor, and its key is the literal Set.
        /// </summary>
        public static string Set {
            get {
                return ResourceManager.GetString("Set", resourceCulture);
            }
        }
        
        /// <summary>
        /// SetItemNameTo2RowsLabel and SetItemPlacesDescriptionTo2Rows keep the digit inside their
        /// literals, so each is looked up in full.
        /// </summary>
        public static string SetItemNameTo2RowsLabel {
            get {
                return ResourceManager.GetString("SetItemNameTo2RowsLabel", resourceCulture);
            }
        }
        
        public static string SetItemPlacesDescriptionTo2Rows {
            get {
                return ResourceManager.GetString("SetItemPlacesDescriptionTo2Rows", resourceCulture);
            }
        }
        
        public static string ShipperNameAndAddress {
            get {
                return ResourceManager.GetString("ShipperNameAndAddress", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShortGoodName_ ends in an underscore that belongs to the key, as with ReleaseYear_ and
        /// PV_.
        /// </summary>
        public static string ShortGoodName_ {
            get {
                return ResourceManager.GetString("ShortGoodName_", resourceCulture);
            }
        }
        
        public static string ShowHideAdditionalOptions {
            get {
                return ResourceManager.GetString("ShowHideAdditionalOptions", resourceCulture);
            }
        }
        
        /// <summary>
        /// SiaPrekeDraudziamaImportuoti is returned as text. The getter enforces no rule about any
        /// goods.
        /// </summary>
        public static string SiaPrekeDraudziamaImportuoti {
            get {
                return ResourceManager.GetString("SiaPrekeDraudziamaImportuoti", resourceCulture);
            }
        }
        
        public static string SignatureOfIssuing {
            get {
                return ResourceManager.GetString("SignatureOfIssuing", resourceCulture);
            }
        }
        
        public static string SignatureOfShipper {
            get {
                return ResourceManager.GetString("SignatureOfShipper", resourceCulture);
            }
        }
        
        public static string SignDate {
            get {
                return ResourceManager.GetString("SignDate", resourceCulture);
            }
        }
        
        public static string SignPlace {
            get {
                return ResourceManager.GetString("SignPlace", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is entirely lowercase. The literal simple must keep that casing to name the
        /// same entry.
        /// </summary>
        public static string simple {
            get {
                return ResourceManager.GetString("simple", resourceCulture);
            }
        }
        
        public static string SimplePermission {
            get {
                return ResourceManager.GetString("SimplePermission", resourceCulture);
            }
        }
        
        public static string SimplifyExport {
            get {
                return ResourceManager.GetString("SimplifyExport", resourceCulture);
            }
        }
        
        /// <summary>
        /// SinchrButton and SinchrButtonTip are two entries. The Tip variant is not composed from
        /// the button text.
        /// </summary>
        public static string SinchrButton {
            get {
                return ResourceManager.GetString("SinchrButton", resourceCulture);
            }
        }
        
        public static string SinchrButtonTip {
            get {
                return ResourceManager.GetString("SinchrButtonTip", resourceCulture);
            }
        }
        
        public static string SinchronizuotiSuMdas {
            get {
                return ResourceManager.GetString("SinchronizuotiSuMdas", resourceCulture);
            }
        }
        
        public static string SisteminisRezimas {
            get {
                return ResourceManager.GetString("SisteminisRezimas", resourceCulture);
            }
        }
        
        public static string SistemosTvarkymoDarbai {
            get {
                return ResourceManager.GetString("SistemosTvarkymoDarbai", resourceCulture);
            }
        }
        
        /// <summary>
        /// Siunciami, SiunciamiKlaida and SiunciamiNeperziureti share a stem and are read
        /// separately.
        /// </summary>
        public static string Siunciami {
            get {
                return ResourceManager.GetString("Siunciami", resourceCulture);
            }
        }
        
        public static string SiunciamiKlaida {
            get {
                return ResourceManager.GetString("SiunciamiKlaida", resourceCulture);
            }
        }
        
        public static string SiunciamiNeperziureti {
            get {
                return ResourceManager.GetString("SiunciamiNeperziureti", resourceCulture);
            }
        }
        
        public static string Siuntejas {
            get {
                return ResourceManager.GetString("Siuntejas", resourceCulture);
            }
        }
        
        /// <summary>
        /// Siuntejas00300 keeps its leading zeros in the literal. It is a distinct key from
        /// Siuntejas, and neither falls back to the other.
        /// </summary>
        public static string Siuntejas00300 {
            get {
                return ResourceManager.GetString("Siuntejas00300", resourceCulture);
            }
        }
        
        public static string Siuntejui {
            get {
                return ResourceManager.GetString("Siuntejui", resourceCulture);
            }
        }
        
        /// <summary>
        /// SiuntejuL02Sarasas carries the L02 fragment inside the key. The getter passes the whole
        /// string without splitting it.
        /// </summary>
        public static string SiuntejuL02Sarasas {
            get {
                return ResourceManager.GetString("SiuntejuL02Sarasas", resourceCulture);
            }
        }
        
        public static string Siuntnust {
            get {
                return ResourceManager.GetString("Siuntnust", resourceCulture);
            }
        }
        
        /// <summary>
        /// Siusti and the longer Siusti keys below, such as SiustiBDKPastu, SiustiPastu and
        /// SiustiPranesima, are all separate lookups. Siusti returns only its own entry.
        /// </summary>
        public static string Siusti {
            get {
                return ResourceManager.GetString("Siusti", resourceCulture);
            }
        }
        
        public static string SiustiBDKPastu {
            get {
                return ResourceManager.GetString("SiustiBDKPastu", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal SiustiIFendezo must match the entry casing exactly, including the capital
        /// I, under the default case-sensitive lookup.
        /// </summary>
        public static string SiustiIFendezo {
            get {
                return ResourceManager.GetString("SiustiIFendezo", resourceCulture);
            }
        }
        
        public static string SiustiPastu {
            get {
                return ResourceManager.GetString("SiustiPastu", resourceCulture);
            }
        }
        
        public static string SiustiPranesima {
            get {
                return ResourceManager.GetString("SiustiPranesima", resourceCulture);
            }
        }
        
        /// <summary>
        /// SiustiPranesimaMdas, SiustiPranesimaNcts and SiustiPranesimaNTKS differ in the casing of
        /// their endings, and each literal keeps its own casing exactly.
        /// </summary>
        public static string SiustiPranesimaMdas {
            get {
                return ResourceManager.GetString("SiustiPranesimaMdas", resourceCulture);
            }
        }
        
        public static string SiustiPranesimaNcts {
            get {
                return ResourceManager.GetString("SiustiPranesimaNcts", resourceCulture);
            }
        }
        
        public static string SiustiPranesimaNTKS {
            get {
                return ResourceManager.GetString("SiustiPranesimaNTKS", resourceCulture);
            }
        }
        
        /// <summary>
        /// SiustiSUPA and SiustiSVS are plain text lookups. Reading either performs no sending.
        /// </summary>
        public static string SiustiSUPA {
            get {
                return ResourceManager.GetString("SiustiSUPA", resourceCulture);
            }
        }
        
        public static string SiustiSVS {
            get {
                return ResourceManager.GetString("SiustiSVS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Skaiciavimas, SkaiciuojamasPagrindas, SkaiciuojamosNormos, SkaiciuotiMokescius and
        /// SkaiciuotiPvm return text only. None of these getters computes anything.
        /// </summary>
        public static string Skaiciavimas {
            get {
                return ResourceManager.GetString("Skaiciavimas", resourceCulture);
            }
        }
        
        public static string SkaiciuojamasPagrindas {
            get {
                return ResourceManager.GetString("SkaiciuojamasPagrindas", resourceCulture);
            }
        }
        
        public static string SkaiciuojamosNormos {
            get {
                return ResourceManager.GetString("SkaiciuojamosNormos", resourceCulture);
            }
        }
        
        public static string SkaiciuotiMokescius {
            get {
                return ResourceManager.GetString("SkaiciuotiMokescius", resourceCulture);
            }
        }
        
        public static string SkaiciuotiPvm {
            get {
                return ResourceManager.GetString("SkaiciuotiPvm", resourceCulture);
            }
        }
        
        /// <summary>
        /// Skaicius returns a string, not a number. Any numeric use of its content is up to the
        /// caller.
        /// </summary>
        public static string Skaicius {
            get {
                return ResourceManager.GetString("Skaicius", resourceCulture);
            }
        }
        
        public static string Skirsnio {
            get {
                return ResourceManager.GetString("Skirsnio", resourceCulture);
            }
        }
        
        public static string SkolosMuitineiData {
            get {
                return ResourceManager.GetString("SkolosMuitineiData", resourceCulture);
            }
        }
        
        public static string Skyriaus {
            get {
                return ResourceManager.GetString("Skyriaus", resourceCulture);
            }
        }
        
        /// <summary>
        /// Slaptaz and Slaptazodis are two keys, with the shorter one not being a fallback for the
        /// longer. Each returns ordinary resource text.
        /// </summary>
        public static string Slaptaz {
            get {
                return ResourceManager.GetString("Slaptaz", resourceCulture);
            }
        }
        
        public static string Slaptazodis {
            get {
                return ResourceManager.GetString("Slaptazodis", resourceCulture);
            }
        }
        
        public static string SmallerThanRestrictionValue {
            get {
                return ResourceManager.GetString("SmallerThanRestrictionValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// SMGS, SMGSVaz, Smgs2aPuse, SmgsArchyvas, SmgsDescriptionForMultiline, SmgsIdNr and
        /// SmgsPavyzdziai mix SMGS and Smgs casing. Each literal matches its own property's casing.
        /// </summary>
        public static string SMGS {
            get {
                return ResourceManager.GetString("SMGS", resourceCulture);
            }
        }
        
        public static string Smgs2aPuse {
            get {
                return ResourceManager.GetString("Smgs2aPuse", resourceCulture);
            }
        }
        
        public static string SmgsArchyvas {
            get {
                return ResourceManager.GetString("SmgsArchyvas", resourceCulture);
            }
        }
        
        public static string SmgsDescriptionForMultiline {
            get {
                return ResourceManager.GetString("SmgsDescriptionForMultiline", resourceCulture);
            }
        }
        
        public static string SmgsIdNr {
            get {
                return ResourceManager.GetString("SmgsIdNr", resourceCulture);
            }
        }
        
        public static string SmgsPavyzdziai {
            get {
                return ResourceManager.GetString("SmgsPavyzdziai", resourceCulture);
            }
        }
        
        public static string SMGSVaz {
            get {
                return ResourceManager.GetString("SMGSVaz", resourceCulture);
            }
        }
        
        /// <summary>
        /// SndMuitSandeliav is passed whole as one key string.
        /// </summary>
        public static string SndMuitSandeliav {
            get {
                return ResourceManager.GetString("SndMuitSandeliav", resourceCulture);
            }
        }
        
        /// <summary>
        /// Sng and SngVersionDescription are independent. The Description suffix is part of the
        /// second key.
        /// </summary>
        public static string Sng {
            get {
                return ResourceManager.GetString("Sng", resourceCulture);
            }
        }
        
        public static string SngVersionDescription {
            get {
                return ResourceManager.GetString("SngVersionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// SP_ keeps its trailing underscore in the key. The getter calls GetString with exactly
        /// SP_.
        /// </summary>
        public static string SP_ {
            get {
                return ResourceManager.GetString("SP_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Spa is a three-letter key looked up like the rest, with no special handling.
        /// </summary>
        public static string Spa {
            get {
                return ResourceManager.GetString("Spa", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase literal spausdinamas differs from the capitalized keys nearby, such as
        /// SpausdinamasRezultatas. The two are separate entries.
        /// </summary>
        public static string spausdinamas {
            get {
                return ResourceManager.GetString("spausdinamas", resourceCulture);
            }
        }
        
        public static string SpausdinamasRezultatas {
            get {
                return ResourceManager.GetString("SpausdinamasRezultatas", resourceCulture);
            }
        }
        
        public static string Spausdinami {
            get {
                return ResourceManager.GetString("Spausdinami", resourceCulture);
            }
        }
        
        /// <summary>
        /// SpausdinamuZenkluSk returns the entry's text as it stands, with nothing counted or
        /// measured.
        /// </summary>
        public static string SpausdinamuZenkluSk {
            get {
                return ResourceManager.GetString("SpausdinamuZenkluSk", resourceCulture);
            }
        }
        
        public static string Spausdinimas {
            get {
                return ResourceManager.GetString("Spausdinimas", resourceCulture);
            }
        }
        
        /// <summary>
        /// SpausdinimoParametrai and SpausdinimoParametrai2 are two entries. The trailing digit is
        /// part of the second key, and neither lookup falls back to the other.
        /// </summary>
        public static string SpausdinimoParametrai {
            get {
                return ResourceManager.GetString("SpausdinimoParametrai", resourceCulture);
            }
        }
        
        public static string SpausdinimoParametrai2 {
            get {
                return ResourceManager.GetString("SpausdinimoParametrai2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Spausdinti and its longer variants, such as Spausdinti2Puse, Spausdinti35, SpausdintiATR
        /// and SpausdintiB through SpausdintiSMGS, each read one key. None of these getters prints
        /// anything.
        /// </summary>
        public static string Spausdinti {
            get {
                return ResourceManager.GetString("Spausdinti", resourceCulture);
            }
        }
        
        public static string Spausdinti2Puse {
            get {
                return ResourceManager.GetString("Spausdinti2Puse", resourceCulture);
            }
        }
        
        /// <summary>
        /// Spausdinti35 keeps its digits in the literal, so the lookup string is Spausdinti35
        /// exactly.
        /// </summary>
        public static string Spausdinti35 {
            get {
                return ResourceManager.GetString("Spausdinti35", resourceCulture);
            }
        }
        
        public static string SpausdintiATR {
            get {
                return ResourceManager.GetString("SpausdintiATR", resourceCulture);
            }
        }
        
        public static string SpausdintiB {
            get {
                return ResourceManager.GetString("SpausdintiB", resourceCulture);
            }
        }
        
        public static string SpausdintiCMRNr {
            get {
                return ResourceManager.GetString("SpausdintiCMRNr", resourceCulture);
            }
        }
        
        public static string SpausdintiDatas {
            get {
                return ResourceManager.GetString("SpausdintiDatas", resourceCulture);
            }
        }
        
        public static string SpausdintiEUR {
            get {
                return ResourceManager.GetString("SpausdintiEUR", resourceCulture);
            }
        }
        
        public static string SpausdintiPranesimus {
            get {
                return ResourceManager.GetString("SpausdintiPranesimus", resourceCulture);
            }
        }
        
        public static string SpausdintiRegNr {
            get {
                return ResourceManager.GetString("SpausdintiRegNr", resourceCulture);
            }
        }
        
        public static string SpausdintiRekvizitus {
            get {
                return ResourceManager.GetString("SpausdintiRekvizitus", resourceCulture);
            }
        }
        
        public static string SpausdintiSMGS {
            get {
                return ResourceManager.GetString("SpausdintiSMGS", resourceCulture);
            }
        }
        
        /// <summary>
        /// SpecFunkcijos is passed unchanged to GetString and its result is returned as it is.
        /// </summary>
        public static string SpecFunkcijos {
            get {
                return ResourceManager.GetString("SpecFunkcijos", resourceCulture);
            }
        }
        
        /// <summary>
        /// SpecialConditionNotFoundInClassification and SpecialConditionsRateIsNotValid are message
        /// texts looked up by key. Neither getter checks any condition itself.
        /// </summary>
        public static string SpecialConditionNotFoundInClassification {
            get {
                return ResourceManager.GetString("SpecialConditionNotFoundInClassification", resourceCulture);
            }
        }
        
        public static string SpecialConditionsRateIsNotValid {
            get {
                return ResourceManager.GetString("SpecialConditionsRateIsNotValid", resourceCulture);
            }
        }
        
        public static string Specify {
            get {
                return ResourceManager.GetString("Specify", resourceCulture);
            }
        }
        
        /// <summary>
        /// Sriftas, SriftasRusu and SriftasTituliniameLape return strings. None of them creates or
        /// selects a font object.
        /// </summary>
        public static string Sriftas {
            get {
                return ResourceManager.GetString("Sriftas", resourceCulture);
            }
        }
        
        public static string SriftasRusu {
            get {
                return ResourceManager.GetString("SriftasRusu", resourceCulture);
            }
        }
        
        public static string SriftasTituliniameLape {
            get {
                return ResourceManager.GetString("SriftasTituliniameLape", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ST property returns the result of GetString for the literal ST with the current
        /// resourceCulture, and nothing more.
        /// </summary>
        public static string ST {
            get {
                return ResourceManager.GetString("ST", resourceCulture);
            }
        }
        
        /// <summary>
        /// Standart is looked up with the spelling it has, which matches its property name.
        /// </summary>
        public static string Standart {
            get {
                return ResourceManager.GetString("Standart", resourceCulture);
            }
        }

        /// <summary>
        /// StartingMIFCalculation only returns text. Reading it starts no calculation.
        /// </summary>
        public static string StartingMIFCalculation {
            get {
                return ResourceManager.GetString("StartingMIFCalculation", resourceCulture);
            }
        }
        
        /// <summary>
        /// StateMustBeFilledOnlyIfCountryLT names a message entry. The rule in its name is not
        /// checked by this getter.
        /// </summary>
        public static string StateMustBeFilledOnlyIfCountryLT {
            get {
                return ResourceManager.GetString("StateMustBeFilledOnlyIfCountryLT", resourceCulture);
            }
        }
        
        public static string StationCodeNotFoundInClassification {
            get {
                return ResourceManager.GetString("StationCodeNotFoundInClassification", resourceCulture);
            }
        }
        
        /// <summary>
        /// StatisticalCostDoesNotMatchMIF and StatisticalValue are independent lookups with no
        /// comparison done here.
        /// </summary>
        public static string StatisticalCostDoesNotMatchMIF {
            get {
                return ResourceManager.GetString("StatisticalCostDoesNotMatchMIF", resourceCulture);
            }
        }
        
        public static string StatisticalValue {
            get {
                return ResourceManager.GetString("StatisticalValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// Status and Statusas are separate keys. Reading one never returns the other's text, even
        /// where both exist.
        /// </summary>
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string Statusas {
            get {
                return ResourceManager.GetString("Statusas", resourceCulture);
            }
        }
        
        /// <summary>
        /// StorageDoesNotExistInClassification returns message text only. No storage is checked by
        /// this getter.
        /// </summary>
        public static string StorageDoesNotExistInClassification {
            get {
                return ResourceManager.GetString("StorageDoesNotExistInClassification", resourceCulture);
            }
        }
        
        /// <summary>
        /// StringNotFitsToD311 returns the entry text. Any length check its name refers to happens
        /// outside this getter.
        /// </summary>
        public static string StringNotFitsToD311 {
            get {
                return ResourceManager.GetString("StringNotFitsToD311", resourceCulture);
            }
        }
        
        /// <summary>
        /// SuderintaVieta and SuderintosPrekiuBuvimoVietos are two keys read separately, each with
        /// the current resourceCulture.
        /// </summary>
        public static string SuderintaVieta {
            get {
                return ResourceManager.GetString("SuderintaVieta", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last getter follows the same pattern as all the others: a fresh GetString call with
        /// its own name as the key, returning the result with no caching or checks.
        /// </summary>
        public static string SuderintosPrekiuBuvimoVietos {
            get {
                return ResourceManager.GetString("SuderintosPrekiuBuvimoVietos", resourceCulture);
            }
        }
    }
}
