/*
 * Adds the Cle module's menu entries and query templates on top of those from the base factory.
 * Menu setup runs in a fixed order: base commands, then new-document commands, then archive
 * commands. Creating new documents is passed on to the customs module's factory, which is looked
 * up from the application environment. Archive browsing opens the shared archive form filtered to
 * Cle.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Customs.Air;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.Module;
using System.Collections.Generic;

namespace Fendezo.Muitine.Cle.Module
{
    public class CleModuleFactory : ModelCommandsFactory
    {
        public const string NewBarNaujasCleDokumentasBar = "Dokumentas.Naujas.NewCleDocument";

        public CleModuleFactory(ModulesControllerCore modules) : base(modules)
        {
        }

        public override void DefineMenuCommands(MenuDescriptorCore menu)
        {
            base.DefineMenuCommands(menu);
            DefineNewDocumentCommands(menu);
            DefineArchiveCommands(menu);
        }

        private void DefineArchiveCommands(MenuDescriptorCore menu)
        {
            // The "CleArchyve" command goes in the "Archyvas" group and opens the archive as an
            // MDI form showing every Cle entry.
            menu.AddCommand("Archyvas", "CleArchyve", Lang.GetString("CleArchyve"), () => ArchiveLauncher.ShowMdiForm(ArchiveKind.Cle, ArchiveMode.All, MuitineDocumentType.Cle));
        }

        private void DefineNewDocumentCommands(MenuDescriptorCore menu)
        {
            // The factory is found through the environment's customs module and must be a
            // CustomsModuleFactory.
            var customsFactory = MuitineApplication.Environment?.CustomsModule?.Factory as CustomsModuleFactory;
            // New documents are created with type CleRekvizitas but filed under the Cle archive
            // kind.
            customsFactory.AddNewDocumentCommands(menu, "Dokumentas.Naujas", NewBarNaujasCleDokumentasBar, Lang.GetString("NewCleDocument"), MuitineDocumentType.CleRekvizitas, "", ArchiveKind.Cle);
        }
        public override List<QueryTemplateCore> GetQueryTemplatesList()
        {
            // The base list is extended in place, adding five classification templates to it.
            var l = base.GetQueryTemplatesList();
            l.Add(new QueryClassificationTemplate<arch_01>());
            l.Add(new QueryClassificationTemplate<arch_02>());
            l.Add(new QueryClassificationTemplate<BdSeals>());
            l.Add(new QueryClassificationTemplate<BdData>());
            l.Add(new QueryClassificationTemplate<BdGoodsData>());
            return l;
        }
    }
}
