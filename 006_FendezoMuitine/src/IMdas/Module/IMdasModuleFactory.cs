/*
 * Adds the IMDAS module's menu entries and query templates to the application. DefineMenuCommands
 * keeps the base entries, then adds new-document commands for H6 and H7 and archive commands that
 * open the H6 and H7 archives. GetQueryTemplatesList extends the base list with classification
 * queries over three Hx tables.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.IMdas.Hx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.IMdas.Module
{
    public class IMdasModuleFactory : ModelCommandsFactory
    {
        public IMdasModuleFactory(ModulesControllerCore modules) : base(modules)
        {
        }

        #region Menu
        /// <summary>
        /// Menu keys for the new H6 and H7 document commands, placed under the Dokumentas.Naujas
        /// path.
        /// </summary>
        public const string NewBarNaujasH6DokumentasBar = "Dokumentas.Naujas.NaujasH6Dokumentas";
        public const string NewBarNaujasH7DokumentasBar = "Dokumentas.Naujas.NaujasH7Dokumentas";
        

        public override void DefineMenuCommands(MenuDescriptorCore menu)
        {
            base.DefineMenuCommands(menu);
            DefineNewDocumentCommands(menu);
            DefineArchiveCommands(menu);
        }


        private void DefineArchiveCommands(MenuDescriptorCore menu)
        {
            // Both archive commands open an MDI archive window showing all entries and differ only
            // in archive kind. Each passes MuitineDocumentType.Hx1.
            menu.AddCommand("Archyvas", "H6Archyvas", Lang.GetString("H6Archyvas"), () => 
                Fendezo.Muitine.Core.Archive.ArchiveLauncher.ShowMdiForm(ArchiveKind.H6, ArchiveMode.All, MuitineDocumentType.Hx1));
            menu.AddCommand("Archyvas", "H7Archyvas", Lang.GetString("H7Archyvas"), () =>
                ArchiveLauncher.ShowMdiForm(ArchiveKind.H7, ArchiveMode.All, MuitineDocumentType.Hx1));

        }

        private void DefineNewDocumentCommands(MenuDescriptorCore menu)
        {
            // The customs module must be loaded, and its factory must be a CustomsModuleFactory,
            // for these commands to be added.
            var customsFactory = MuitineApplication.Environment?.CustomsModule?.Factory as CustomsModuleFactory;
            customsFactory.AddNewDocumentCommands(menu, "Dokumentas.Naujas", NewBarNaujasH6DokumentasBar, Lang.GetString("NaujasH6Dokumentas"), 
                MuitineDocumentType.H6, "", ArchiveKind.H6);
            customsFactory.AddNewDocumentCommands(menu, "Dokumentas.Naujas", NewBarNaujasH7DokumentasBar, Lang.GetString("NaujasH7Dokumentas"), 
                MuitineDocumentType.H7, "", ArchiveKind.H7);
        }

        #endregion

        /// <summary>
        /// Appends to the base templates rather than replacing them.
        /// </summary>
        public override List<QueryTemplateCore> GetQueryTemplatesList()
        {
            var retVal = base.GetQueryTemplatesList();

            retVal.Add(new QueryClassificationTemplate<hxinfo>());
            retVal.Add(new QueryClassificationTemplate<hxarch1>());
            retVal.Add(new QueryClassificationTemplate<hxarch2>());

            return retVal;
        }
    }
}
