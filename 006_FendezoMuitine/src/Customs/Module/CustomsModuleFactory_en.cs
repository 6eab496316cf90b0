/*
 * Builds the customs module's menu bars, toolbar and commands on a MenuDescriptorCore, then
 * reorders them once all are added. Each command pairs an action with an optional enabled
 * predicate, and both look up the active customs document or its collection form at the moment
 * they run. DefineMenuBars adds the Pildymas bar, DefineMenuCommands fills every bar, and
 * AfterDefineMenu moves items by the same keys the define methods used, so key properties must
 * stay shared between adding and moving. Most actions hand a task to UiSystem (progress form,
 * dialog or StartNew) and then refresh the active document. Package mode
 * (CoreModule.IsPackageMode) decides whether some commands exist and turns new-document commands
 * into sub-bars.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using BD;
    using Fendezo.Klevas;
    using Fendezo.Framework.Core;
    using Fendezo.Klevas.Core.Query;
    using Fendezo.Klevas.Core.Orm;
    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Controls.ProgressForm;
    using Fendezo.Klevas.Core.Parameters;
    using Fendezo.Klevas.Core.Menu;
    using Alranix.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Orm;
    using Fendezo.Muitine.Core.Messages;
    using Fendezo.Muitine.Core.Support;
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Core.Document.Validation;
    using Fendezo.Muitine.Core.Parameters;
    using Fendezo.Muitine.Basic.Module;
    using Fendezo.Muitine.Basic.Kpn;
    using Fendezo.Muitine.Customs.BD.Goods;
    using Fendezo.Muitine.Customs.BD.Summary;
    using Fendezo.Muitine.Customs.PPMExchange;
    using Fendezo.Muitine.Customs.Bd;
    using Fendezo.Muitine.Customs.Tir;
    using Fendezo.Muitine.Customs.EUR1;
    using Fendezo.Muitine.Customs.Smgs;
    using Fendezo.Muitine.Customs.Vd;
    using Fendezo.Muitine.Core.Archive;
    using Fendezo.Muitine.IMdas;
    using Fendezo.Muitine.IMdas.Hx;
    using Fendezo.Muitine.IMdas.Summary;
    using Fendezo.Muitine.Customs.AirWay;
    using Fendezo.Muitine.Customs.ATR;
    using Fendezo.Muitine.Basic.Classification;
    using Customs.Cmr.PpmFormat;
    using Smgs.PpmFormat;
    using Tir.PpmFormat;
    using System.IO;
    using Fendezo.Muitine.ExternalOrder;
    using Fendezo.Muitine.Emv;
    using Fendezo.Muitine.Resources;
    using Fendezo.Muitine.Customs.Bd.BdPildymasForms;
    using Fendezo.Muitine.Customs.BD.Archive;
    using Fendezo.Muitine.Customs.AirWay.PpmFormat;

    /// <summary>
    /// Customs Module Factory for UI
    /// </summary>
    public partial class CustomsModuleFactory : ModelCommandsFactory
    {
        #region Fields

        /// <summary>
        /// Archyvų bar
        /// </summary>
        public const string ArchyvasBar = "Archyvas";

        /// <summary>
        /// Pildymo Bar
        /// </summary>
        public const string PildymasBar = "Pildymas";

        /// <summary>
        /// Pildymo Funkcijų Bar
        /// </summary>
        public const string PildymasFunkcijosBar = "Pildymas.FunkcijosSu";

        /// <summary>
        /// Pn Bar
        /// </summary>
        public const string PnBar = "Pn";

        /// <summary>
        /// Naujas Bar dokumentų kūrimui iš su-0
        /// </summary>
        public const string NewBar = "Dokumentas.Naujas";

        /// <summary>
        /// Naujas Bar dokumentų kūrimui iš su-0
        /// </summary>
        public const string DokumentasBar = "Dokumentas";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujasBendrasisDokumentasBar = "Dokumentas.Naujas.NaujasBendrasisDokumentas";

        /// <summary>
        /// Naujas deklaracijos Bar
        /// </summary>
        public const string NewBarNaujaDeklaracijaBar = "Dokumentas.Naujas.NaujaBendrojiDeklaracija";

        /// <summary>
        /// Naujas VD pagrindu sukurtas IM Bar
        /// </summary>
        public const string NewBarIvezimoBDBar = NewBarNaujaDeklaracijaBar + ".IvezimoBD";

        /// <summary>
        /// Naujas VD pagrindu sukurtas EX Bar
        /// </summary>
        public const string NewBarIsvezimoBDBar = NewBarNaujaDeklaracijaBar + ".IsvezimoBD";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarBDKLaikinaBar = "Dokumentas.Naujas.NaujaBDKLaikina";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujaBDeklaracijaBar = "Dokumentas.Naujas.NaujaDeklaracija";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujasCARNETBar = "Dokumentas.Naujas.NaujasCARNET";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujasCMRBar = "Dokumentas.Naujas.NaujasCMR";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujasEUR1Bar = "Dokumentas.Naujas.NaujasEUR1";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujasATRBar = "Dokumentas.Naujas.NaujasATR";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujasIgaliojimasBar = "Dokumentas.Naujas.NaujasIgaliojimas";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujasOrlaivioBar = "Dokumentas.Naujas.NaujasOrlaivio";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujasAdEkvaBar = "Dokumentas.Naujas.NaujasAdEkva";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujaApsBar = "Dokumentas.Naujas.NaujaAps";

        /// <summary>
        /// Naujas Bar
        /// </summary>
        public const string NewBarNaujaSaskaitaBar = "Dokumentas.Naujas.NaujaSaskaita";

        /// <summary>
        /// Naujas SMGS Bar
        /// </summary>
        public const string NewBarNaujasSMGSBar = "Dokumentas.Naujas.NaujasSMGS";

        /// <summary>
        /// Naujas T5 Bar
        /// </summary>
        public const string NewBarNaujasT5Bar = "Dokumentas.Naujas.NaujasT5";

        /// <summary>
        /// Naujas vokiškas EZT
        /// </summary>
        public const string NewBarNaujasVokiskasBar = "Dokumentas.Naujas.NaujasVokiskas";

        /// <summary>
        /// Dokumento redagavimas
        /// </summary>
        public const string NewBarRedagavimasBar = "Dokumentas.Naujas.Redagavimas";

        /// <summary>
        /// Bd,Hx funkcijos pasiekiamos iš QuickAccess Bar
        /// </summary>
        public const string QuickAccessFunkcijosMenuName = "QuickAccess.FunkcijosSuBd";

        /// <summary>
        /// Pirminis faktūros dokumentas
        /// </summary>
        public const string MdfPpmBar = "MdfPpm";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates new Customs factory
        /// </summary>
        /// <param name="modules"></param>
        public CustomsModuleFactory(MuitineModulesController modules) : base(modules)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Define menu Bars
        /// Should not use methods or properties that depends on SimpleModuleFactoryCore.Instance
        /// </summary>
        public override void DefineMenuBars(MenuDescriptorCore menu)
        {
            // Base bars come first. The enabled check is passed as a lambda rather than a value,
            // so it follows whichever document is active when the menu asks, not the one active
            // while the menu is built.
            base.DefineMenuBars(menu);
            menu.AddBar(string.Empty, PildymasBar, Lang.GetString(PildymasBar), null, false,
                () => IsMuitineDocumentActive());
        }

        /// <summary>
        /// Define commands for menu
        /// </summary>
        public override void DefineMenuCommands(MenuDescriptorCore menu)
        {
            // The toolbar is filled first. Every later call adds to bar keys that exist by now:
            // PildymasBar from DefineMenuBars and the shared Dokumentas and MdfPpm keys. The send
            // command from DefineLamantinasCommands also goes into MdfPpmBar when the export
            // licence skips the other MdfPpm commands.
            base.DefineMenuCommands(menu);
            DefineToolbarItems(menu);
            // The licence is read once, here, so these commands exist only if export was allowed
            // when the menu was built.
            if (IsExportAllowed)
                DefineMdfPpmCommands(menu);
            DefineLamantinasCommands(menu);
            DefinePnCommands(menu);
            DefineDocumentCommands(menu);
            DefineNewDocumentCommands(menu);
            DefineArchiveCommands(menu);
            DefinePildymasCommands(menu);
        }

        private void DefinePnCommands(MenuDescriptorCore menu)
        {
            // Each click passes ShowMdiForm a lambda that builds a new classification form. The
            // separator sits between the two entries.
            menu.AddCommand(PnBar, "Nomenklatura", Lang.GetString("Nomenklatura"),
                () => ShowMdiForm(() => new Kpn8UiModelForm(null)));
            menu.AddSeparator(PnBar, null, null);
            menu.AddCommand(PnBar, "TARICNom", Lang.GetString("TARICNom"),
                () => ShowMdiForm(() => new Kpn10UiModelForm(null)));
        }

        private void DefineMdfPpmCommands(MenuDescriptorCore menu)
        {
            // Saving to XML and mailing are enabled only for BD or Hx documents. The PPM copy
            // follows IsDocumentLegitForPPM, and the PPM list form has no predicate, so it is
            // always enabled.
            menu.AddCommand(MdfPpmBar, MdfPpmBarIssaugotiIFaila, Lang.GetString("IssaugotiFaila"), () => SaveEmvMessage(),
                BitmapResources.emvsave, false, () => IsBdOrHxDocumentActive());
            menu.AddSeparator(MdfPpmBar, null, null);
            menu.AddCommand(MdfPpmBar, "SiustiPastu", Lang.GetString("SiustiPastu"),
                () => SendCurrentBdToFendezo(), BitmapResources.envelope1, false, () => IsBdOrHxDocumentActive());
            menu.AddCommand(MdfPpmBar, "KopijuotiIPPM", Lang.GetString("KopijuotiIPPM"),
                () => ExportCurrentBDToPPM(), BitmapResources.ppm, false, () => IsDocumentLegitForPPM());
            menu.AddCommand(MdfPpmBar, "SarasaIPPM", Lang.GetString("SarasaIPPM"),
                () => ShowMdiForm(() => new PPMExchangeUiModelForm()), BitmapResources.mdf_sar);
        }

        /// <summary>
        /// Returns true for BD, Hx, TIR, CMR, EUR1, ATR, Air and SMGS documents. A null document
        /// fails every `is` test and falls through to false, as does any other document type.
        /// </summary>
        private bool IsDocumentLegitForPPM()
        {
            var document = GetActiveMuitineDocument();

            if (document is BDDocument || document is Fendezo.Muitine.IMdas.Hx.HxDocument || document is Fendezo.Muitine.Customs.Tir.TirDocument || document is Fendezo.Muitine.Customs.Cmr.CmrDocument || document is Eur1Document || document is AtrDocument || document is Fendezo.Muitine.Customs.AirWay.AirDocument)
            {
                return true;

            }

            if (document is Fendezo.Muitine.Customs.Smgs.SmgsDocument)
            {
                return true;
            }
            return false;
        }

        private void DefineLamantinasCommands(MenuDescriptorCore menu)
        {
            // Shift+F10 runs SendToLamantinas. The command is enabled for Hx documents too, but
            // that method returns at once unless the active document is a BD.
            menu.AddSeparator(MdfPpmBar, null, null);
            menu.AddCommand(MdfPpmBar, "SendToLamantinas", Lang.GetString("SendToLamantinas"),
                () => SendToLamantinas(), BitmapResources.internet, false, () => IsBdOrHxDocumentActive(), UiKeys.F10 | UiKeys.Shift);
        }

        /// <summary>
        /// IssaugotiFaila
        /// </summary>
        public static string MdfPpmBarIssaugotiIFaila => GetFullKey(DokumentasBar, "IssaugotiFaila");

        /// <summary>
        /// GetFullKey joins the Dokumentas bar with the item name. These keys are used both when
        /// the items are added and when AfterDefineMenu moves them, so a key changed in one place
        /// must match the other.
        /// </summary>
        private string DokumentasIssaugotiIArchyva => GetFullKey(DokumentasBar, "IssaugotiIArchyva");

        private string DokumentasPasalintiDokumenta => GetFullKey(DokumentasBar, "PasalintiDokumenta");

        private string DokumentasSpausdinimas => GetFullKey(DokumentasBar, "Spausdinimas");

        private string DokumentasOperationsSeparator => GetFullKey(DokumentasBar, "OperationsSeparator");

        private string DokumentasSpausdinimasSeparator => GetFullKey(DokumentasBar, "SpausdinimasSeparator");

        private void DefineDocumentCommands(MenuDescriptorCore menu)
        {
            // Saving is enabled only while the active document reports CanSaveDirect, so read-only
            // or absent documents grey it out.
            menu.AddCommand(DokumentasBar, DokumentasIssaugotiIArchyva, Lang.GetString("IssaugotiIArchyva"), () => SaveToArchive(),
                BitmapResources.SaveToArchive, false, () => CanSaveMuitineDocument);

            // Removing a document from its package exists only in package mode. AfterDefineMenu
            // still places this key right after the archive-save item.
            if (Fendezo.Muitine.Core.Application.MuitineApplication.Environment.CoreModule.IsPackageMode)
            {
                menu.AddCommand(DokumentasBar, DokumentasPasalintiDokumenta, Lang.GetString("RemoveDocumentFromPackage"), () => RemoveFromPackage(),
                    null, false, () => IsMuitineDocumentActive());
            }

            menu.AddSeparator(DokumentasBar, DokumentasOperationsSeparator, null);
            // Printing has no enabled predicate. PrintDocument returns without action when there
            // is no main form or active child form.
            menu.AddCommand(DokumentasBar, DokumentasSpausdinimas, Lang.GetString("Spausdinimas"), () => PrintDocument(), MenuIcons.CorePrint32, false);
            menu.AddSeparator(DokumentasBar, DokumentasSpausdinimasSeparator, null);
        }

        /// <summary>
        /// Read on every access. Only the definition-time reads in DefineMenuCommands and
        /// DefineToolbarItems decide whether export commands are added.
        /// </summary>
        private bool IsExportAllowed => Fendezo.Muitine.Core.Application.MuitineApplication.Environment.LicenceManager.IsExportAllowed;

        private void DefineToolbarItems(MenuDescriptorCore menu)
        {
            // The toolbar save uses the same CanSaveMuitineDocument check and SaveToArchive action
            // as the Dokumentas menu item. It is a second entry point to the same save.
            menu.AddCommand("QuickAccess", "IssaugotiIArchyva", Lang.GetString("IssaugotiIArchyva"), () => SaveToArchive(),
                BitmapResources.Save, false, () => CanSaveMuitineDocument);
            menu.AddSeparator("QuickAccess", null, null);
            menu.AddCommand("QuickAccess", "Spausdinti", LangSys.GetString("MNU_SPAUSDINTI"), () => PrintDocument(), BitmapResources.Print, false,
                () => IsMuitineDocumentActive());
            menu.AddSeparator("QuickAccess", null, null);

            // The parent "QuickAccess" plus key "FunkcijosSuBd" gives the path
            // "QuickAccess.FunkcijosSuBd", which equals QuickAccessFunkcijosMenuName, so the items
            // added next land inside this bar. It is enabled only for a BD with an active good
            // item that can be saved.
            menu.AddBar("QuickAccess", "FunkcijosSuBd", Lang.GetString("FunkcijosSu"), BitmapResources.coprdata, false,
                () => IsBdGoodActive() && !IsMuitineDocumentReadOnly);

            // isFromToolbar is true, so AddFunctionsItems leaves out its separators in the toolbar
            // drop-down.
            AddFunctionsItems(menu, QuickAccessFunkcijosMenuName, true);

            menu.AddSeparator("QuickAccess", null, null);
            menu.AddCommand("QuickAccess", "LogineKontrole", Lang.GetString("LogineKontrole"),
                () => RunValidate(), BitmapResources.spellck, false, () => IsMuitineDocumentActive());
            menu.AddCommand("QuickAccess", "LoginesKontrolesKlaidos", Lang.GetString("LoginesKontrolesKlaidos"), () => ShowValidateResults(),
                BitmapResources.spellshw, false, () => IsMuitineDocumentActive());

            // Unlike the MdfPpm bar entry, this toolbar PPM copy is enabled for any active
            // document rather than only the types IsDocumentLegitForPPM accepts.
            if (IsExportAllowed)
            {
                menu.AddSeparator("QuickAccess", null, null);
                menu.AddCommand("QuickAccess", "KopijuotiPpm", Lang.GetString("KopijuotiIPPM"), () => ExportCurrentBDToPPM(), BitmapResources.ppm, false,
                    () => IsMuitineDocumentActive());
                menu.AddCommand("QuickAccess", "KopijavimasMdfXml", Lang.GetString("SarasaIPPM"), () => ShowMdiForm(() => new PPMExchangeUiModelForm()), BitmapResources.mdf_sar);
                menu.AddSeparator("QuickAccess", null, null);
                menu.AddCommand("QuickAccess", "SiustiPastu", Lang.GetString("SiustiPastu"), () => SendCurrentBdToFendezo(),
                    BitmapResources.envelope1, false, () => IsBdOrHxDocumentActive());
            }
        }

        /// <summary>
        /// Adds the good-item functions under the given path. Shift+F5 to Shift+F9 map in order to
        /// ImportFirst, ImportFirstTemplate, ImportLast, ImportLastTemplate and
        /// ImportTemplateForAll. Tax removal needs a BD or Hx document. Packing deletion
        /// (Ctrl+Delete) and insertion (Ctrl+Insert) need a BD good or any CMR document.
        /// </summary>
        private void AddFunctionsItems(MenuDescriptorCore menu, string path, bool isFromToolbar = false)
        {
            menu.AddCommand(path, "IsPirmosPrekes", Lang.GetString("IsPirmosPrekes"),
                () => RunBdFunction(BdGoodOperationMode.ImportFirst), null, false, () => IsBdGoodActive(), UiKeys.F5 | UiKeys.Shift);
            menu.AddCommand(path, "IsPirmosSablonas", Lang.GetString("IsPirmosSablonas"),
                () => RunBdFunction(BdGoodOperationMode.ImportFirstTemplate), null, false, () => IsBdGoodActive(), UiKeys.F6 | UiKeys.Shift);
            menu.AddCommand(path, "IsAnkstesnesPrekes", Lang.GetString("IsAnkstesnesPrekes"),
                () => RunBdFunction(BdGoodOperationMode.ImportLast), null, false, () => IsBdGoodActive(), UiKeys.F7 | UiKeys.Shift);
            menu.AddCommand(path, "IsAnkstesnesSablonas", Lang.GetString("IsAnkstesnesSablonas"),
                () => RunBdFunction(BdGoodOperationMode.ImportLastTemplate), null, false, () => IsBdGoodActive(), UiKeys.F8 | UiKeys.Shift);
            menu.AddCommand(path, "VisomsPrekemsSablonas", Lang.GetString("VisomsPrekemsSablonas"),
                () => RunBdFunction(BdGoodOperationMode.ImportTemplateForAll), null, false, () => IsBdGoodActive(), UiKeys.F9 | UiKeys.Shift);
            // Separators are added only in the menu version; the toolbar call passes true and gets
            // a flat list.
            if (!isFromToolbar)
                menu.AddSeparator(path, null, null);
            menu.AddCommand(path, "SablonoNustatymai", Lang.GetString("SablonoNustatymai"),
                () => RunSablonasParameters(), null, false, () => IsBdGoodActive());
            if (!isFromToolbar)
                menu.AddSeparator(path, null, null);
            menu.AddCommand(path, "PasalintiMokescius", Lang.GetString("PasalintiMokescius"),
                   () => RunBdFunction(BdGoodOperationMode.DeleteTaxes), null, false, () => IsBdOrHxDocumentActive());
            if (!isFromToolbar)
                menu.AddSeparator(path, null, null);
            menu.AddCommand(path, "PasalintiEin", Lang.GetString("PasalintiEinDel"),
                  () => RunBdFunction(BdGoodOperationMode.DeletePacking), null, false, () => IsBdOrCmrGoodActive(), UiKeys.Delete | UiKeys.Control);
            menu.AddCommand(path, "IterptiPreke", Lang.GetString("IterptiPreke"),
                  () => RunBdFunction(BdGoodOperationMode.Insert), null, false, () => IsBdOrCmrGoodActive(), UiKeys.Insert | UiKeys.Control);
        }

        /// <summary>
        /// Clone supported
        /// </summary>
        /// <param name="documentType"></param>
        /// <returns></returns>
        public bool IsCloneSupported(MuitineDocumentType documentType)
        {
            // Returns false with no active document and true when documentType equals the active
            // document's kind. Otherwise it asks the document which new types it can produce from
            // its own. Example: an active BD with documentType BD returns true without calling
            // SupportedNewByOldTypes.
            var document = GetActiveMuitineDocument();
            if (document == null) return false;

            if (document.DocumentKind == documentType) return true;

            return document.SupportedNewByOldTypes().Any(item => item == documentType);
        }

        /// <summary>
        /// False when no document is active, so the save commands are disabled on an empty
        /// workspace.
        /// </summary>
        private bool CanSaveMuitineDocument
        {
            get
            {
                var document = GetActiveMuitineDocument();
                if (document == null) return false;
                return document.CanSaveDirect;
            }
        }

        /// <summary>
        /// Passed as a method group to the font command, so its check runs each time the menu asks.
        /// </summary>
        private bool IsDocumentWithCustomFont() => GetActiveMuitineDocument() is IDocumentWithCustomFont;

        /// <summary>
        /// Returns false when no document is active. Predicates of the form
        /// !IsMuitineDocumentReadOnly therefore pass on an empty workspace, as the Pildymas
        /// FunkcijosSu bar does.
        /// </summary>
        private bool IsMuitineDocumentReadOnly
        {
            get
            {
                var doc = GetActiveMuitineDocument();
                if (doc == null) return false;
                return !doc.CanSave;
            }
        }

        private bool IsMuitineDocumentActive()
        {
            return GetActiveMuitineDocument() != null;
        }

        /// <summary>
        /// The null test is implied by `is`; true only for a BDDocument instance.
        /// </summary>
        private bool IsBDdocumentActive()
        {
            var document = GetActiveMuitineDocument();
            if (document != null && document is BDDocument) return true;

            return false;
        }

        /// <summary>
        /// IsBdOrHxDocumentActive
        /// </summary>
        /// <returns></returns>
        public bool IsBdOrHxDocumentActive() => IsBDdocumentActive() || IsHxDocumentActive();

        /// <summary>
        /// Is CMR document active
        /// </summary>
        /// <returns></returns>
        public bool IsCmrDocumentActive()
        {
            // A failed `as` cast gives null, so any document that is not a CMR, or no document at
            // all, returns false.
            var document = GetActiveMuitineDocument() as Fendezo.Muitine.Customs.Cmr.CmrDocument;

            if (document == null) return false;

            return true;
        }

        /// <summary>
        /// Is HX document active
        /// </summary>
        /// <returns></returns>
        public bool IsHxDocumentActive()
        {
            // Same pattern as the CMR check, for Hx documents.
            var document = GetActiveMuitineDocument() as Fendezo.Muitine.IMdas.Hx.HxDocument;

            if (document == null) return false;

            return true;
        }

        /// <summary>
        /// Requires both a BD document and a selected good item. A BD with no active good item
        /// returns false, which disables navigation and template functions.
        /// </summary>
        private bool IsBdGoodActive()
        {
            var document = GetActiveMuitineDocument() as BDDocument;

            if (document == null) return false;

            if (document.ActiveGoodItem == null) return false;

            return true;
        }

        /// <summary>
        /// Is Bd or cmr good active
        /// </summary>
        /// <returns></returns>
        public bool IsBdOrCmrGoodActive() => IsBdGoodActive() || IsCmrDocumentActive();

        /// <summary>
        /// Is Hx or Muitine document active
        /// </summary>
        /// <returns></returns>
        public bool IsHxORMuitineDocumentActive() => IsMuitineDocumentActive() || IsHxDocumentActive();

        /// <summary>
        /// Each call passes the parent bar, the full key, the caption, the document type, an extra
        /// string and the archive kind. Most pass an empty string as the extra value.
        /// </summary>
        private void DefineNewDocumentCommands(MenuDescriptorCore menu)
        {
            AddNewDocumentCommands(menu, NewBar,
               NewBarNaujasBendrasisDokumentasBar, Lang.GetString("NaujasBendrasisDokumentas"),
               MuitineDocumentType.BD, string.Empty, ArchiveKind.Bd);
            // The sub-bar key is the last segment of NewBarNaujaDeklaracijaBar,
            // "NaujaBendrojiDeklaracija". Added under NewBar, its full path equals
            // NewBarNaujaDeklaracijaBar, which the next two calls use as their parent.
            menu.AddBar(NewBar, NewBarNaujaDeklaracijaBar.Split('.').LastOrDefault(), Lang.GetString("NaujaBendrojiDeklaracija"));

            // Import and export declarations share the DKR type and the Bdk archive. Only the "IM"
            // or "EK" argument tells them apart.
            AddNewDocumentCommands(menu, NewBarNaujaDeklaracijaBar,
               NewBarIvezimoBDBar, Lang.GetString("IvezimoBD"),
               MuitineDocumentType.DKR, "IM", ArchiveKind.Bdk);
            AddNewDocumentCommands(menu, NewBarNaujaDeklaracijaBar,
               NewBarIsvezimoBDBar, Lang.GetString("IsvezimoBD"),
               MuitineDocumentType.DKR, "EK", ArchiveKind.Bdk);
            AddNewDocumentCommands(menu, NewBar,
               NewBarBDKLaikinaBar, Lang.GetString("NaujaBDKLaikina"),
               MuitineDocumentType.PDKT, string.Empty, ArchiveKind.BdkLaikina);
            AddNewDocumentCommands(menu, NewBar,
                NewBarNaujasCARNETBar, Lang.GetString("NaujasCARNET"),
                MuitineDocumentType.TRN, string.Empty, ArchiveKind.Tir);
            AddNewDocumentCommands(menu, NewBar,
                NewBarNaujasCMRBar, Lang.GetString("NaujasCMRVazt"),
                MuitineDocumentType.CRN, string.Empty, ArchiveKind.Cmr);
            AddNewDocumentCommands(menu, NewBar,
             NewBarNaujasEUR1Bar, Lang.GetString("NaujasEUR1"),
                MuitineDocumentType.EUR1, string.Empty, ArchiveKind.Eur1);
            AddNewDocumentCommands(menu, NewBar,
             NewBarNaujasATRBar, Lang.GetString("NaujasATR"),
                MuitineDocumentType.ATR, string.Empty, ArchiveKind.Atr);
            AddNewDocumentCommands(menu, NewBar,
               NewBarNaujasOrlaivioBar, Lang.GetString("NaujasOrlaivio"),
               MuitineDocumentType.AwDG, string.Empty, ArchiveKind.Air);
            AddNewDocumentCommands(menu, NewBar,
               NewBarNaujaApsBar, Lang.GetString("NaujaPazyma"),
               MuitineDocumentType.AD, string.Empty, ArchiveKind.Aps);

            AddNewDocumentCommands(menu, NewBar,
               NewBarNaujasSMGSBar, Lang.GetString("NaujasSMGS"),
               MuitineDocumentType.SmgRN1, string.Empty, ArchiveKind.Smgs);

            // Only in package mode does the new-document bar offer starting a package from the
            // current document.
            if (Fendezo.Muitine.Core.Application.MuitineApplication.Environment.CoreModule.IsPackageMode)
            {
                menu.AddCommand(NewBar, "RinkinysEinamaji", Lang.GetString("RinkinysEinamaji"), () => AddDokumentRinkinys(), null, false, () => IsMuitineDocumentActive());
            }
        }

        /// <summary>
        /// Saves the active package to the archive first, then builds Copy-mode arguments from the
        /// active document's kind and identity with Archive as location. It creates a
        /// PackageManager, forces its first document to Copy, fills the source through
        /// PrepareRinkinysArgs and opens or activates the collection form. The menu enables this
        /// only with an active document, and DocumentKind is read from it without a null test.
        /// </summary>
        private void AddDokumentRinkinys()
        {
            var document = GetActiveMuitineDocument();
            var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;

            form?.UiDispatcher?.SavePackagesToArchive();

            var editArgs = new MuitineDocumentEditArgs() { DocumentKind = document.DocumentKind, DocumentLocation = MuitineDocumentLocation.Archive, Mode = DocumentEngineMode.Copy, Identity = document.IdentityString };

            var packageMan = new PackageManager(editArgs, false);
            // The PackageManager's first document is set to Copy explicitly, on top of the Copy
            // mode already in editArgs.
            packageMan.Documents[0].EditArgs.Mode = DocumentEngineMode.Copy;
            PrepareRinkinysArgs(editArgs);
            MuitineDocumentCollectionUiModelForm.OpenOrActivate(editArgs);
        }

        /// <summary>
        /// Acts only on Copy requests from the Archive that have no Source yet. The arguments built
        /// by AddDokumentRinkinys meet all three, so the active document itself becomes the
        /// DataSource of the new Source args. Any other combination is left unchanged.
        /// </summary>
        private void PrepareRinkinysArgs(MuitineDocumentEditArgs editArgs)
        {
            if (editArgs.Mode == DocumentEngineMode.Copy && editArgs.Source == null && editArgs.DocumentLocation == MuitineDocumentLocation.Archive)
            {
                var document = GetActiveMuitineDocument();

                if (document == null)
                {
                    // Reaching this point with no active document is an error: a copy without a
                    // source has nothing to copy, so it throws instead of opening an empty
                    // package.
                    throw new FendezoException(Lang.GetString("CurrentDocumentIsNotFound"));

                }

                editArgs.Source = new MuitineDocumentEditArgs()
                {
                    DocumentKind = document.DocumentKind,
                    DataSource = document
                };
            }
        }

        /// <summary>
        /// Alt+PageUp/PageDown move by page (Previous/Next with true), and Ctrl+PageUp/PageDown
        /// move by good item (false). All four need an active BD good item.
        /// </summary>
        private void DefinePildymasCommands(MenuDescriptorCore menu)
        {
            menu.AddCommand(PildymasBar, "AnkstesneDalis", Lang.GetString("AnkstesneDalis"),
                () => RunGoPreviousPage(), null, false, () => IsBdGoodActive(), UiKeys.PageUp | UiKeys.Alt);
            menu.AddCommand(PildymasBar, "AnkstesnePreke", Lang.GetString("AnkstesnePreke"),
                () => RunGoPrevious(), null, false, () => IsBdGoodActive(), UiKeys.PageUp | UiKeys.Control);
            menu.AddCommand(PildymasBar, "SekantiDalis", Lang.GetString("SekantiDalis"),
                () => RunGoNextPage(), null, false, () => IsBdGoodActive(), UiKeys.PageDown | UiKeys.Alt);
            menu.AddCommand(PildymasBar, "SekantiPreke", Lang.GetString("SekantiPreke"),
                 () => RunGoNext(), null, false, () => IsBdGoodActive(), UiKeys.PageDown | UiKeys.Control);

            menu.AddSeparator(PildymasBar, null, null);

            menu.AddCommand(PildymasBar, "MokesciaiGarantija", Lang.GetString("MokesciaiGarantija"), () => RunTransitTaxes(),
                null, false, () => IsMuitineDocumentActive(), UiKeys.Q | UiKeys.Control);
            menu.AddCommand(PildymasBar, "Suvestines", Lang.GetString("Suvestines"), () => ShowSummaryPrint(),
                null, false, () => IsMuitineDocumentActive());
            menu.AddCommand(PildymasBar, "PrekiuSuvestine", Lang.GetString("PrekiuSuvestine"), () => ShowBdHxSummary(),
                null, false, () => IsMuitineDocumentActive() || IsHxDocumentActive(), UiKeys.U | UiKeys.Control);

            menu.AddSeparator(PildymasBar, null, null);

            menu.AddCommand(PildymasBar, "SumuPerskaiciavimas", Lang.GetString("SumuPerskaiciavimas"),
                () => RunTaxesCalculateForAll(), null, false, () => IsMuitineDocumentActive());
            // Registered with a null action, so it shows as an entry that has no handler here.
            menu.AddCommand(PildymasBar, "PerskaiciavimoEiga", Lang.GetString("PerskaiciavimoEiga"), null, null, false,
                () => IsMuitineDocumentActive());
            menu.AddSeparator(PildymasBar, null, null);

            menu.AddCommand(PildymasBar, "LogineKontrole", Lang.GetString("LogineKontrole"),
                () => RunValidate(), BitmapResources.spellck, false, () => IsHxORMuitineDocumentActive(),
                UiKeys.K | UiKeys.Control);
            menu.AddCommand(PildymasBar, "Klaidos", Lang.GetString("Klaidos"), () => ShowValidateResults(),
                BitmapResources.spellshw, false, () => IsHxORMuitineDocumentActive());
            menu.AddSeparator(PildymasBar, null, null);

            // The parent plus key "FunkcijosSu" gives "Pildymas.FunkcijosSu", which equals
            // PildymasFunkcijosBar, the path AddFunctionsItems uses next. Because this call passes
            // no toolbar flag, separators are included.
            menu.AddBar(PildymasBar, "FunkcijosSu", Lang.GetString("FunkcijosSu"), null, false,
                () => !IsMuitineDocumentReadOnly);

            AddFunctionsItems(menu, PildymasFunkcijosBar);
            menu.AddSeparator(PildymasBar, null, null);
            menu.AddCommand(PildymasBar, "IsNaujoVd", Lang.GetString("IsNaujoVd"), () => RunNewVD(),
                null, false, () => IsBDdocumentActive());
            menu.AddCommand(PildymasBar, "AtnaujintiVd", Lang.GetString("AtnaujintiVd"), () => UpdateVDbyBD(),
                null, false, () => IsBDdocumentActive());
            menu.AddCommand(PildymasBar, "PasalintiVd", Lang.GetString("PasalintiVd"), () => DeleteVD(),
                null, false, () => IsBDdocumentActive());
            menu.AddSeparator(PildymasBar, null, null);
            // Both note-related commands also require the BD to be savable. F12 opens the notes
            // form.
            menu.AddCommand(PildymasBar, "PasalintiPapildomaInfo", Lang.GetString("PasalintiPapildomaInfo"), () => RunDelPapInfoForm(),
                null, false, () => IsBDdocumentActive() && !IsMuitineDocumentReadOnly);
            menu.AddCommand(PildymasBar, "Pastabos", Lang.GetString("Pastabos"), () => RunPastabosForm(),
                null, false, () => IsBDdocumentActive() && !IsMuitineDocumentReadOnly, UiKeys.F12);
            menu.AddSeparator(PildymasBar, null, null);
            // The font command uses the method group rather than a lambda; the effect is the same.
            menu.AddCommand(PildymasBar, "PakeistiSrifta", Lang.GetString("PakeistiSrifta"), () => RunChangeFont(),
                null, false, IsDocumentWithCustomFont);
            menu.AddCommand(PildymasBar, "PakeistiRegNr", Lang.GetString("PakeistiRegNr"), () => RunChangeRegistrationNumber(),
                null, false, () => IsBDdocumentActive());
            menu.AddCommand(PildymasBar, "PakeistiBd", Lang.GetString("PakeistiBd"), () => RunChangeMrnNumber(),
                null, false, () => IsBDdocumentActive());
            menu.AddSeparator(PildymasBar, null, null);
            menu.AddCommand(PildymasBar, "PasalintiVisuPrekiu", Lang.GetString("PasalintiVisuPrekiu"), () => RunBdFunction(BdGoodOperationMode.DeleteAll),
                null, false, () => IsBDdocumentActive());
        }

        private void DefinePildymasOtherCommands(MenuDescriptorCore menu)
        {
        }

        /// <summary>
        /// The confirmation text includes the BD registration number. Additional info is deleted
        /// only when the box returns 1; any other answer leaves the document untouched.
        /// </summary>
        private void RunDelPapInfoForm()
        {
            var document = GetActiveMuitineDocument() as BDDocument;
            if (document == null) return;

            if (UiWarnBox.Show(Lang.GetString("ArTikraiIsvalytiPapInfo", document.Header.D07.RegistrationNumber), LangSys.GetString("CMD_TESTI_NUTRAUKTI"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Exclamation) == 1)
            {
                RunBdFunction(BdGoodOperationMode.DeleteAdditionalInfo);
            }
        }

        /// <summary>
        /// Runs the form for adding goods to the VD as a modal dialog in edit mode. Only a result
        /// of 1 reloads the document (true) and opens the VD form for Goods[0], so the BD must have
        /// at least one good by then.
        /// </summary>
        private void RunNewVD()
        {
            var document = GetActiveMuitineDocument() as BDDocument;
            if (document == null) return;

            var formLayout = new AddBissToVdUiModelForm(document);
            var controller = new AddBisToVdUiModelController(UiSystem.Instance.Factory, document);
            formLayout.Initialize(controller, false);
            var form = formLayout.GetControl();
            form.IsEditMode = true;
            if (form.UiShowDialog() == 1)
            {
                UpdateActiveDocument(true);
                document.ShowVdForm(document.Goods[0], new EventArgs());
            }
        }

        private void UpdateVDbyBD()
        {
            var document = GetActiveMuitineDocument() as BDDocument;
            if (document == null) return;
            // `!` is lifted over the nullable VDWAS value, and `?? false` covers a null first
            // good. So the warning appears only when the first good exists and its VDWAS is false.
            // After the warning the VD header is still refilled from the BD header.
            if (!document.Goods[0]?.VDWAS.Value ?? false)
            {
                UiWarnBox.Show(Lang.GetString("VDNesukurta"), Lang.GetString("DDS_CMD_OK"), Lang.GetString("Attention"), UiMessageBoxIcon.Warning);
            }
            document.VDHeader.FillByBD(document.Header, true);

            UpdateActiveDocument(false);
        }

        /// <summary>
        /// Short-circuit order matters here: when V10A1 is 0 no prompt appears and nothing is
        /// deleted. Otherwise deletion and a reloading refresh happen only on a result of 1.
        /// </summary>
        private void DeleteVD()
        {
            var document = GetActiveMuitineDocument() as BDDocument;
            if (document == null) return;
            if (document.VDHeader.V10A1.Value != 0 && UiWarnBox.Show(Lang.GetString("ArPasalintiVD"), LangSys.GetString("CMD_TESTI_NUTRAUKTI"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Exclamation) == 1)
            {
                document.VdDeleteAll();
                UpdateActiveDocument(true);
            }
        }

        private void RunPastabosForm()
        {
            // Only BD documents have this notes form. It edits document.Header directly in a modal
            // dialog, with no refresh afterwards.
            var document = GetActiveMuitineDocument() as BDDocument;
            if (document == null) return;

            var formLayout =
                new PastabosUiModelForm();

            formLayout.Initialize(UiSystem.Instance.Factory, document.Header);
            UiSystem.ShowDialog(() => formLayout.GetControl());
        }

        private async void RunReloadForm()
        {
            await GetActiveMuitineDocument()?.ReloadForm();
        }

        private void RunChangeMrnNumber()
        {
            TriggerFormActionByName("MrnChange");
        }

        private void RunChangeRegistrationNumber()
        {
            // Checks that the BD is not of type "TR", keeps the old Drn2Original, and opens the
            // registration-number dialog. Afterwards the window caption and document view are
            // refreshed whatever the result.
            var document = GetActiveMuitineDocument() as BDDocument;
            if (document == null) return;

            // Registration numbers cannot be changed for a "TR" BD; the user is warned and nothing
            // opens.
            if (document.Header.D001.Value == "TR")
            {
                UiWarnBox.Show(Lang.GetString("CantChangeRegNoInTR"), Lang.GetString("DDS_CMD_OK"),
                    Lang.GetString("Attention"), UiMessageBoxIcon.Warning);
                return;
            }

            string originalDrn2 = document.Header.D07.Drn2Original.Value;

            var formLayout = new RegistrationNoUiModelForm();
            formLayout.Initialize(UiSystem.Instance.Factory, document.Header);

            var form = formLayout.GetControl() as IUiForm;
            // On save, looks up arch_01 for a record with the same drn1 and drn2 but a different
            // d07. Example: drn1 A and drn2 B already stored under another d07 makes the lookup
            // non-null, and the OrmIntegrityException blocks the duplicate number. The record's
            // own d07 is excluded so saving unchanged values passes.
            form.SaveEvent += () =>
            {
                arch_01 arch01Record = new OrmEntityRow().GetRecord<arch_01>(FendezoApplication.EnvironmentCore,
                    new Expression().Eq("drn1", document.Header.D07.Drn1).And()
                        .Eq("drn2", document.Header.D07.Drn2).And()
                        .Ne("d07", document.Header.D07.D07.Value));
                if (arch01Record != null)
                {
                    throw new OrmIntegrityException(Lang.GetString("Err_ToksRegistracijosYra"));
                }
            };

            // Any result other than 1 counts as cancel and restores Drn2Original to the value
            // captured before the dialog.
            if (form.UiShowDialog() != 1)
                document.Header.D07.Drn2Original.Value = originalDrn2;

            var muForm = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
            muForm?.SetFormCaption();

            UpdateActiveDocument(false);
        }

        private async void RunChangeBdType()
        {
            // ChangeBdType runs on a thread-pool thread through Task.Run, and the active document
            // is also looked up on that thread.
            await Task.Run(() =>
            {
                var document = GetActiveMuitineDocument() as BDDocument;
                if (document != null) document.ChangeBdType();
            });
        }

        private void RunChangeFont()
        {
            GetActiveDocumentUiModelForm()?.ChangeFont();
        }

        /// <summary>
        /// The four navigation handlers differ only in direction and in the flag: false moves one
        /// good item, true moves one page. Each does nothing when no document form is active.
        /// </summary>
        private void RunGoPrevious()
        {
            var form = GetActiveDocumentUiModelForm();
            if (form == null) return;
            form.Previous(false);
        }

        private void RunGoNext()
        {
            var form = GetActiveDocumentUiModelForm();
            if (form == null) return;
            form.Next(false);
        }

        private void RunGoPreviousPage()
        {
            var form = GetActiveDocumentUiModelForm();
            if (form == null) return;
            form.Previous(true);
        }

        private void RunGoNextPage()
        {
            var form = GetActiveDocumentUiModelForm();
            if (form == null) return;
            form.Next(true);
        }

        private void DefineArchiveCommands(MenuDescriptorCore menu)
        {
            // Every archive entry opens the launcher for its own ArchiveKind with ArchiveMode.All
            // and no document-type filter. The reindex entry has a null action.
            menu.AddCommand(ArchyvasBar, "BdArchyvas", Lang.GetString("BdArchyvas"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Bd, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "IvBdkArchyvas", Lang.GetString("IvBdkArchyvas"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Bdk, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "BdkLaikinasArchyvas", Lang.GetString("BdkLaikinasArchyvas"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.BdkLaikina, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "CarnetArchyvas", Lang.GetString("CarnetArchyvas"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Tir, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "CmrArchyvas", Lang.GetString("CmrArchyvas"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Cmr, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "Eur1Archyvas", Lang.GetString("EurArchyvas"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Eur1, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "ATRArchyvas", Lang.GetString("ATRArchyvas"),
               () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Atr, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "OrlaivioArchyvas", Lang.GetString("OrlaivioArchyvas"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Air, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "PazymuSaskaituArchyvas", Lang.GetString("PazymuSaskaituArchyvas"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Aps, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddCommand(ArchyvasBar, "SmgsArchyvas", Lang.GetString("SmgsArchyvas"),
               () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Smgs, ArchiveMode.All, MuitineDocumentType.Undefined));
            menu.AddSeparator(ArchyvasBar, null, null);
            menu.AddCommand(ArchyvasBar, "Perindeksavimas", Lang.GetString("Perindeksavimas"), null);
        }

        /// <summary>
        /// Run transit taxes
        /// </summary>
        public void RunTransitTaxes()
        {
            // Returns early without a document. Inside StartNew, the active window's model is cast
            // straight to the collection form, and the transit window opens only when the
            // dispatcher's active form is a MuitineDocumentUiModelForm.
            if (!IsMuitineDocumentActive())
                return;
            UiSystem.StartNew(() =>
            {
                var form = ((MuitineDocumentCollectionUiModelForm)UiSystem.Instance.WindowsManager.ActiveWindow.Model).UiDispatcher.ActiveForm as MuitineDocumentUiModelForm;
                if (form != null) form.OpenTransitTaxesCalculationWindow();
            });
        }

        /// <summary>
        /// Show summary print
        /// </summary>
        public void ShowSummaryPrint()
        {
            // Sets ShowSummaryTabWhenPrintingStarted just for this Print call and clears it
            // afterwards, so an ordinary print does not open the summary tab. Without a collection
            // form nothing is printed.
            UiSystem.StartNew(() =>
            {
                var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
                if (form == null) return;

                var document = GetActiveMuitineDocument();
                document.ShowSummaryTabWhenPrintingStarted = true;

                form.Print();

                document.ShowSummaryTabWhenPrintingStarted = false;
            });
        }

        /// <summary>
        /// Show summary
        /// </summary>
        public void ShowBdHxSummary()
        {
            // The dialog factory picks the H7 summary layout for Hx documents and the BD summary
            // layout for every other document. Both get the same data-source args and a fixed
            // 1000×500 size, set as InitialSize and then as Size.
            UiSystem.ShowDialog(() =>
            {
                var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
                var document = GetActiveMuitineDocument();

                var args = new DataSourceEventArgs(document, default(System.Drawing.Rectangle));
                args.DataSource = document;
                IUiForm result;

                if (document is HxDocument)
                {
                    var layout = new H7SummaryUiModelForm();
                    layout.Initialize(UiSystem.Instance.Factory, args);

                    result = layout.GetControl() as IUiForm;
                }
                else
                {
                    var layout = new BdSummaryUiModelForm();
                    layout.Initialize(UiSystem.Instance.Factory, args);
                    result = layout.GetControl() as IUiForm;
                }

                result.InitialSize = new System.Drawing.Size(1000, 500);
                result.Size = result.InitialSize;

                return result;
            });
        }

        /// <summary>
        /// Show validate results
        /// </summary>
        public void ShowValidateResults()
        {
            // Expands the notification bar and switches it to the logic-validation tab, where the
            // results of RunValidate are listed. Without a collection form it returns.
            UiSystem.StartNew(() =>
            {
                var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
                if (form == default(MuitineDocumentCollectionUiModelForm)) return;

                form.IsNotificationBarCollapsed = false;
                form.NotificationBarDescriptor?.ActivateTab(NotificationType.LogicValidation);
            });
        }

        /// <summary>
        /// Returns active document form
        /// </summary>
        /// <returns></returns>
        public MuitineDocumentUiModelForm GetActiveDocumentUiModelForm()
        {
            // Null when the active form is not a collection form, when its dispatcher is null, or
            // when the dispatcher's active form is not a document form. Callers test for null
            // before use.
            var form = ((GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm)?.UiDispatcher
                ?.ActiveForm as MuitineDocumentUiModelForm);

            return form;
        }

        private void RunTaxesCalculateForAll()
        {
            // BD only. The tax calculator runs in Post mode with ThrowsException set, inside a
            // progress form. The document is refreshed without reload afterwards, whatever the
            // outcome.
            var document = GetActiveMuitineDocument() as BDDocument;
            if (document == null) return;

            var task = new Fendezo.Muitine.Customs.BD.Taxes.TaxesCalculator(document, Fendezo.Muitine.Customs.BD.Taxes.TaxesCalculatorMode.Post)
            {
                ThrowsException = true
            };

            var data = new Fendezo.Klevas.Core.Controls.DataTaskEventArgs(Lang.GetString("SumuPerskaiciavimas"),
                task, true);

            UiSystem.RunDataTaskForm(data, true);

            UpdateActiveDocument(false);
        }

        private void RunValidate()
        {
            // The document supplies its own validation runner, so every document type runs its own
            // checks in the shared progress form.
            var document = GetActiveMuitineDocument();
            if (document == null) return;

            var task = document.GetLogicValidateRunner();

            var data = new DataTaskEventArgs(Lang.GetString("LogineKontrole"),
                task, true);

            UiSystem.RunDataTaskForm(data, true);
        }

        /// <summary>
        /// Lets the active form prepare, then runs the mode. DeletePacking first needs a
        /// confirmation returning 1, and a cancel skips only the run. Whatever happened, a BD
        /// document is refreshed afterwards, reloading only when mustReload is true; every caller
        /// here leaves it false.
        /// </summary>
        private async void RunBdFunction(BdGoodOperationMode mode, bool mustReload = false)
        {
            var document = GetActiveMuitineDocument();
            var form = GetActiveDocumentUiModelForm();

            form?.BeforeGoodFunctionRun(document);

            if (mode == BdGoodOperationMode.DeletePacking && UiWarnBox.Show(Lang.GetString("WarningDeleteGood", 1), LangSys.GetString("CMD_TESTI_NUTRAUKTI"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Exclamation) == 1)
            {
                await RunAllFunction(mode, document);
            }
            else if (mode != BdGoodOperationMode.DeletePacking)
                await RunAllFunction(mode, document);

            if (document as BDDocument != null)
                UpdateActiveDocument(mustReload);
        }

        /// <summary>
        /// The active document item is passed on as an IDocument, or null when it is not one.
        /// </summary>
        private async Task RunAllFunction(BdGoodOperationMode mode, Fendezo.Muitine.Customs.BD.MuitineDocumentHead document)
        {
            Fendezo.Muitine.Core.Document.IDocument documentAct = document.ActiveDocumentItem as Fendezo.Muitine.Core.Document.IDocument;

            // For documents other than BD, focus moves to the second control of the active form's
            // dispatcher before the good function runs.
            if ((document as BDDocument) == null)
            {
                MuitineDocumentUiModelForm form = GetActiveDocumentUiModelForm();
                form.ControlsDispatcher.List[1].Focus();
            }
            await document?.GoodFunctionRunAsync(null, mode, documentAct);
        }

        private void RunSablonasParameters()
        {
            // formText is filled inside the ShowForm factory, so it holds the new form's caption
            // only once that lambda has run.
            string formText = null;

            UiSystem.ShowForm(() =>
            {
                var formLayout = new Fendezo.Muitine.Core.Parameters.ParametersFormUiModelListWithPreviewForm();
                formLayout.Initialize(UiSystem.Instance.Factory);
                formText = formLayout.Text;
                return formLayout.GetControl() as IUiForm;
            });

            // The lookup is queued with Post on the UI context, so it runs after this call
            // returns. It finds the child form by the captured caption and switches it to the
            // SablonasParametersPageData page. With formText still null the lookup is skipped.
            UiSystem.Context.Post((state) =>
            {
                if (formText != null)
                {
                    var form = UiSystem.MainForm.GetChildFormByCaption(formText);
                    var formModel = form?.Model as Fendezo.Muitine.Core.Parameters.ParametersFormUiModelListWithPreviewForm;

                    formModel.ActivatePageData(typeof(SablonasParametersPageData));
                }
            }, null);
        }

        /// <summary>
        /// Send current bd to fendezo
        /// </summary>
        private void SendCurrentBdToFendezo()
        {
            // Prepares the BD's PPM format and saves it to the temp location, then runs the
            // documents manager in AttachCurrentBd mode. It fills a support mail message from that
            // PPM format and shows the mail dialog. Every failure, including the
            // InvalidDataException for a non-BD document, is shown in UiExceptionBox instead of
            // propagating.
            try
            {
                var document = GetActiveMuitineDocument() as BDDocument;
                document?.PreparePpmFormat();
                document?.PpmFormat.Save(PPMDocumentLocation.Temp, null, false);

                if (document == null)
                    throw new InvalidDataException(Lang.GetString("CanSendOnlyBd"));

                var readTask = new Fendezo.Muitine.Core.Document.CurrentMuitineDocumentsManager(MuitineApplication.Environment, null);
                readTask.Mode = CurrentMuitineDocumentsManagerMode.AttachCurrentBd;

                readTask.Run();

                SupportMailMessage message = new SupportMailMessage();

                message.FillFromActiveBd(document?.PpmFormat as Fendezo.Muitine.Customs.BD.BdPPMFormat);

                // The subject is set in BeforeSend so it uses sender.UserMail as it stands when
                // the message is sent, after the user has filled the dialog.
                message.BeforeSend += (SupportMailMessage sender) =>
                {
                    sender.Subject = $"Einamojo BD failai PPM formatu {sender.UserMail}";
                };

                UiSystem.ShowDialog(() =>
                {
                    var formLayout = new SupportMailMessageUiModelForm(null);
                    formLayout.Initialize(UiSystem.Instance.Factory, message);
                    var form = formLayout.GetControl() as IUiForm;
                    return form;
                });

            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// Send external order to fendezo
        /// </summary>
        private void SendExtOrder()
        {
            // The runner is given its mode and run synchronously; it receives only the environment
            // core, not the order read from the active child form.
            var task = new ExternalOrderOperationsRunner(FendezoApplication.EnvironmentCore);

            IUiForm child = UiSystem.MainForm.GetActiveChildForm();
            ExternalOrderDescriptor order = (child.Model as ExternalOrderUiModelForm)?.DataSource;

            task.Mode = ExternalOrderOperationMode.SendToFendezo;
            task.Run();
        }

        /// <summary>
        /// Include current documento to copy list for PPM exporter
        /// </summary>
        public void IncludeCurrentDocumentToCopyList()
        {
            // The exporter class is chosen by the active document's type and given a one-item
            // HeadDocument list in Head mode. It runs in a progress form with CeasableProgress.
            // Exceptions, including one for a document type GetPPMExporter does not cover, end in
            // UiExceptionBox.
            try
            {
                PPMExporter exporter = GetPPMExporter();

                exporter.HeadDocument = new List<MuitineDocumentHead>() { GetActiveMuitineDocument() };
                exporter.Mode = PPMExporterMode.Head;

                var data = new DataTaskEventArgs(Lang.GetString("BdCopyToPPM"),
                               exporter, true) { Mode = ProgressUiModelFormMode.CeasableProgress };

                UiSystem.RunDataTaskForm(data, true);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// Export currnet bd to PPM
        /// </summary>
        public void ExportCurrentBDToPPM()
        {
            try
            {
                var document = GetActiveMuitineDocument();
                if (document == null) return;

                // A PPMExchangeEngine in Write mode handles the active document of any type,
                // unlike the type-specific exporters from GetPPMExporter.
                var exporter = new PPMExchangeEngine()
                {
                    Mode = PPMExchangeMode.Write,
                    Document = document
                };

                // ForbidCancel keeps the user from stopping the write while it is in progress.
                var data = new DataTaskEventArgs(Lang.GetString("BdCopyToPPM"), exporter, true) { ForbidCancel = true };
                UiSystem.RunDataTaskForm(data, true);
                // A new document was saved first: its caption shows the number it got.
                (GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm)?.SetFormCaption();

                // The success box appears only when the engine reports no error. Backslashes in
                // the target folder are shown as forward slashes, so C:\Exp\Out is shown as
                // C:/Exp/Out.
                if (!exporter.IsError)
                    UiWarnBox.Show(Lang.GetString("SuccessPmfCurrent", $"{document.DocumentKind} {document.RegistrationNumber}", $"{exporter?.Folder?.Replace(@"\", @"/")}"),
                        Lang.GetString("DDS_CMD_TESTI"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it sends itself to the main form with
        /// BeginInvoke and blocks on the async wait handle until that call finishes. Because args
        /// is a shared reference, the caller sees the Cancel value the UI thread set.
        /// </summary>
        private void ShowConfirmRequest(string text, System.ComponentModel.CancelEventArgs args)
        {
            if (UiSystem.MainForm != null && UiSystem.MainForm.InvokeRequired)
            {
                var result = UiSystem.MainForm.BeginInvoke(new Action<string, System.ComponentModel.CancelEventArgs>(ShowConfirmRequest), text, args);
                var @event = result.AsyncWaitHandle;
                @event.WaitOne();
            }
            else
            {
                // Cancel is reset first, so only a result of 2 from the box cancels; any other
                // answer lets the operation continue.
                args.Cancel = false;
                if (UiWarnBox.Show(text, Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Exclamation) == 2)
                    args.Cancel = true;
            }
        }

        /// <summary>
        /// Saves emv message to xml
        /// </summary>
        public async void SaveEmvMessage()
        {
            // Suggests <XmlExportFolder>\<RegistrationNumber>.xml in the save dialog, so folder
            // D:\Xml and number 123 give D:\Xml\123.xml. An empty or blank choice ends the method.
            // The chosen directory is stored as the new export folder before saving starts, so it
            // is kept even if the save fails.
            var document = GetActiveMuitineDocument();
            if (document == null) return;

            string folder = MuitineApplication.Environment.CustomsModule.XmlExportFolder.Value;
            string fileName = System.IO.Path.Combine(folder, $"{document.RegistrationNumber}.xml");

            fileName = UiSystem.Instance.Factory.UserInterface.FilePickers.SaveFileNameDialog(fileName, "Xml files|*.xml");

            if (string.IsNullOrWhiteSpace(fileName)) return;

            MuitineApplication.Environment.CustomsModule.XmlExportFolder.Value = System.IO.Path.GetDirectoryName(fileName);

            try
            {
                // OnlySave2Xml is set only for the length of this save. The finally block clears
                // it even when the communicator task throws.
                if (document is BDDocument)
                    (document as BDDocument).OnlySave2Xml = true;

                await RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller.Undefined,
                    TraderApplicationMode.Saving, document, null, null, fileName, null, true,
                    document.DocumentKind);

                UiWarnBox.Show(Lang.GetString("SekmingaiIssaugota"), Lang.GetString("DDS_CMD_TESTI"),
                        Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
            finally
            {
                if (document is BDDocument)
                    (document as BDDocument).OnlySave2Xml = false;
            }
        }

        private void SendToLamantinas()
        {
            // Only BD documents of kind Import or Transit can be sent; any other BD kind throws
            // with a localized message. A collection form is also required, since the forms are
            // refreshed through it after the send.
            var document = GetActiveMuitineDocument() as BDDocument;

            if (document == null) return;

            if (document.BdKind != Fendezo.Muitine.Customs.Messages.CustomsDocumentKind.Import && document.BdKind != Fendezo.Muitine.Customs.Messages.CustomsDocumentKind.Transit) throw new FendezoException(Lang.GetString("LamantinasOnlyImportAndTransit"));

            var uiDispatcher = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;

            if (uiDispatcher == null) return;

            // The client runs in send mode inside a progress form. Afterwards every form of the
            // package is updated without reload, so values returned by the client become visible.
            var task = new LamantinasClient(MuitineApplication.Environment);
            task.BD = document;
            task.Send = true;

            var data = new DataTaskEventArgs(Lang.GetString("SendToLamantinasServer"), task, false);
            UiSystem.RunDataTaskForm(data, true);

            uiDispatcher.UpdateForms(false);
        }

        /// <summary>
        /// After define menu
        /// </summary>
        /// <param name="menu"></param>
        public override void AfterDefineMenu(MenuDescriptorCore menu)
        {
            // Bar moves leave the order Dokumentas, MdfPpm, Pildymas, with Archyvas after
            // Parametrai. In the Dokumentas bar the items end up as archive save, package removal,
            // the base close item, operations separator, and later print, its separator, then the
            // base finish item. Each move uses keys added by the define methods, so the moves
            // depend on those methods having run first.
            base.AfterDefineMenu(menu);
            menu.MoveItemAfter(MdfPpmBar, DokumentasBar);
            menu.MoveItemAfter(PildymasBar, MdfPpmBar);
            menu.MoveItemAfter(ArchyvasBar, "Parametrai");

            menu.MoveItemBefore(DokumentasIssaugotiIArchyva, BasicModuleFactory.DokumentasUzdarytiDokumenta);
            menu.MoveItemAfter(DokumentasOperationsSeparator, BasicModuleFactory.DokumentasUzdarytiDokumenta);
            menu.MoveItemAfter(DokumentasPasalintiDokumenta, DokumentasIssaugotiIArchyva);

            menu.MoveItemBefore(DokumentasSpausdinimas, BasicModuleFactory.DokumentasBaigtiDarba);
            menu.MoveItemAfter(DokumentasSpausdinimasSeparator, DokumentasSpausdinimas);
        }

        /// <summary>
        /// Returns query templates list for panel
        /// </summary>
        /// <returns></returns>
        public override List<QueryTemplateCore> GetQueryTemplatesList()
        {
            // The base list is extended with query templates for seven entity types; the base
            // templates keep their place at the front.
            var list = base.GetQueryTemplatesList();

            list.Add(new QueryClassificationTemplate<arch_01>());
            list.Add(new QueryClassificationTemplate<arch_02>());
            list.Add(new QueryClassificationTemplate<BdSeals>());
            list.Add(new QueryClassificationTemplate<PHMArch>());
            list.Add(new QueryClassificationTemplate<PHMPrev>());
            list.Add(new QueryClassificationTemplate<BdData>());
            list.Add(new QueryClassificationTemplate<BdGoodsData>());

            return list;
        }

        /// <summary>
        /// Add document to menu
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="parentKey"></param>
        /// <param name="key"></param>
        /// <param name="caption"></param>
        /// <param name="editArgsGetter"></param>
        /// <param name="icon"></param>
        /// <param name="isMediumSize"></param>
        /// <param name="isEnabledGetter"></param>
        public void AddDocumentCommand(MenuDescriptorCore menu, string parentKey, string key, string caption, Func<MuitineDocumentEditArgs> editArgsGetter, System.Drawing.Bitmap icon = null,
            bool isMediumSize = false, Func<bool> isEnabledGetter = null)
        {
            // editArgsGetter is called on every click, so each click gets fresh args, filled from
            // the active document. In package mode the first command opens or activates a
            // collection form, and the second attaches the document to the current package
            // instead.
            AddDocumentWithPackagesCommand(menu, parentKey, key, caption, () => {
                var editArgs = editArgsGetter.Invoke();
                PrepareEditArgsByActiveDocument(editArgs);
                MuitineDocumentCollectionUiModelForm.OpenOrActivate(editArgs);
            }, () => {
                var editArgs = editArgsGetter.Invoke();
                PrepareEditArgsByActiveDocument(editArgs);
                AttachToCurrentPackage(editArgs);
            }, icon, isMediumSize, isEnabledGetter);
        }

        /// <summary>
        /// Add document commands with packages
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="parentKey"></param>
        /// <param name="key"></param>
        /// <param name="caption"></param>
        /// <param name="defaultAction"></param>
        /// <param name="packagesAction"></param>
        /// <param name="icon"></param>
        /// <param name="isMediumSize"></param>
        /// <param name="isEnabledGetter"></param>
        public void AddDocumentWithPackagesCommand(MenuDescriptorCore menu, string parentKey, string key, string caption, Action defaultAction, Action packagesAction, System.Drawing.Bitmap icon = null,
            bool isMediumSize = false, Func<bool> isEnabledGetter = null)
        {
            // In package mode the key becomes a sub-bar with two commands under "parentKey.key",
            // for example "Dokumentas.Naujas.X.NaujasRinkinys", and icon and isMediumSize are not
            // used. A null defaultAction gives both commands null actions, even if packagesAction
            // is set. Outside package mode a single command runs defaultAction, and packagesAction
            // is not used.
            if (Fendezo.Muitine.Core.Application.MuitineApplication.Environment.CoreModule.IsPackageMode)
            {
                menu.AddBar(parentKey, key, Lang.GetString(caption), null, false, isEnabledGetter);

                if (defaultAction == null)
                {
                    menu.AddCommand($"{parentKey}.{key}", "NaujasRinkinys", Lang.GetString("NaujasRinkinys"), null, null, false, isEnabledGetter);
                    menu.AddCommand($"{parentKey}.{key}", "PrijungtiPrie", Lang.GetString("PrijungtiPrie"), null, null, false, isEnabledGetter);
                }
                else
                {
                    menu.AddCommand($"{parentKey}.{key}", "NaujasRinkinys", Lang.GetString("NaujasRinkinys"), defaultAction, null, false, isEnabledGetter);
                    menu.AddCommand($"{parentKey}.{key}", "PrijungtiPrie", Lang.GetString("PrijungtiPrie"), packagesAction, null, false, isEnabledGetter);
                }
            }
            else
                menu.AddCommand(parentKey, key, Lang.GetString(caption), defaultAction, icon, isMediumSize, isEnabledGetter);
        }

        /// <summary>
        /// Gets PPM Exporter
        /// </summary>
        /// <returns></returns>
        public PPMExporter GetPPMExporter()
        {
            // Type tests run in order and the first match wins. Hx, ATR, any other type and a null
            // document get null.
            var document = GetActiveMuitineDocument();

            if (document is Fendezo.Muitine.Customs.AirWay.AirDocument)
                return new AirPPMExporter();
            else if (document is Fendezo.Muitine.Customs.BD.BDDocument)
                return new BdPPMExporter();
            else if (document is Fendezo.Muitine.Customs.Cmr.CmrDocument)
                return new Fendezo.Muitine.Customs.Cmr.PpmFormat.CmrPPMExporter();
            else if (document is Fendezo.Muitine.Customs.EUR1.Eur1Document)
                return new Eur1PPMExporter();
            else if (document is SmgsDocument)
                return new SmgsPPMExporter();
            else if (document is Fendezo.Muitine.Customs.Tir.TirDocument)
                return new TirPPMExporter();

            return null;
        }

        /// <summary>
        /// After main form was shown
        /// </summary>
        public override void AfterMainFormShown()
        {
            base.AfterMainFormShown();
        }

        private async void RemoveFromPackage()
        {
            // The warning names the package by its dispatcher caption, or an empty string when
            // there is none. A result of 2 aborts; anything else closes the dispatcher's active
            // document.
            var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
            var uiDispatcher = form?.UiDispatcher;

            if (UiWarnBox.Show(Lang.GetString("RemoveDocumentFromPackageWarning", uiDispatcher?.Caption ?? ""), LangSys.GetString("CMD_TESTI_NUTRAUKTI"),
                                  LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Exclamation) == 2)
            {
                return;
            }

            await uiDispatcher?.CloseDocumentOrForm(uiDispatcher?.GetActiveDocument());
        }

        private async void SaveToArchive()
        {
            try
            {
                // Null entries and documents that cannot be saved directly are filtered out first.
                // The rest are archived one after another. An exception stops the loop, leaves
                // earlier documents saved, and is shown instead of the success box.
                var documents = GetActivePackageDocuments().Where(item => item?.CanSaveDirect ?? false).ToList();

                foreach (var document in documents)
                    await document.ToArchiveAsync();
                // A new document's caption shows the number it was saved under.
                (GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm)?.SetFormCaption();

                // The success box is shown even when no document passed the filter and nothing was
                // saved.
                UiWarnBox.Show(Lang.GetString("DocumentSavedInStorage"), @"\?\!&Ok", Lang.GetString("Information"), UiMessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        private IEnumerable<MuitineDocumentHead> GetActivePackageDocuments()
        {
            var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;

            // An empty array instead of null lets SaveToArchive filter and loop without a null
            // test.
            if (form == null) return new MuitineDocumentHead[0];

            // Select runs lazily, so DataSource values are read when the caller enumerates, not
            // when this method returns.
            return form.UiDispatcher.Documents.Select(item => item.DataSource);
        }

        private void PrintDocument()
        {
            // Prints the main form's active child form, whichever form it is, inside StartNew.
            // With no main form or no child form nothing happens.
            UiSystem.StartNew(() =>
            {
                if (UiSystem.MainForm == null) return;

                var form = UiSystem.MainForm.GetActiveChildForm();
                if (form == null) return;

                form.Print();
            });
        }

        #endregion Methods
    }
}
