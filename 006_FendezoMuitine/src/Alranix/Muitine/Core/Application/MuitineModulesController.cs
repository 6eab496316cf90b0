/*
 * The constructor builds the fixed set of Muitine modules. Each module is created with the shared
 * environment and this controller, then added to the base List through Register. A typed property
 * also keeps each module, so other code can reach a particular module without searching List. The
 * order of the Register calls alone decides the order of List, and the order of the property
 * declarations has no effect on it.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application;

namespace Alranix.Muitine.Core.Application
{
    /// <summary>
    /// The Muitine modules in menu order. Each module's factory adds its bars and commands to the
    /// menu built from this list.
    /// </summary>
    public class MuitineModulesController : ModulesControllerCore
    {
        public MuitineModulesController(MuitineEnvironment environment) : base(environment)
        {
            // This typed environment is set before any module is created, so it is already in
            // place when the modules below receive this controller.
            Environment = environment;

            // Each module receives this controller while the constructor is still running. Modules
            // registered earlier are already in List and in their properties, but the properties
            // of modules registered later are still null at that point.
            CoreModule = Register(new Fendezo.Muitine.Core.Module.CoreModule(environment, this));
            BasicModule = Register(new Fendezo.Muitine.Core.Module.BasicModule(environment, this));
            CustomsModule = Register(new Fendezo.Muitine.Customs.Module.CustomsModule(environment, this));
            EmvModule = Register(new Fendezo.Muitine.Emv.EmvModule(environment, this));
            MdasModule = Register(new Fendezo.Muitine.Emv.MdasModule(environment, this));
            IMdasModule = Register(new Fendezo.Muitine.IMdas.Module.IMdasModule(environment, this));
            DtarModule = Register(new Fendezo.Muitine.Dtar.DtarModule(environment, this));
            WarehouseModule = Register(new Fendezo.Muitine.Warehouse.WarehouseModule(environment, this));
            TraderModule = Register(new Fendezo.Muitine.TraderRegister.TraderModule(environment, this));
            CleModule = Register(new Fendezo.Muitine.Cle.Module.CleModule(environment, this));
            // SVS adds its PagalSVS commands to the new-document bars of the warehouse and CLE modules,
            // so its menu is defined after theirs.
            SVSModule = Register(new Fendezo.Muitine.SVS.SVSModule(environment, this));
            ExternalOrderModule = Register(new Fendezo.Muitine.ExternalOrder.ExternalOrderModule(environment, this));
        }

        /// <summary>
        /// new hides the base Environment with a MuitineEnvironment-typed property. Code that holds
        /// this object as ModulesControllerCore reads the base property instead.
        /// </summary>
        public new MuitineEnvironment Environment { get; }

        public Fendezo.Muitine.Core.Module.CoreModule CoreModule { get; }
        public Fendezo.Muitine.Core.Module.BasicModule BasicModule { get; }
        public Fendezo.Muitine.Customs.Module.CustomsModule CustomsModule { get; }
        public Fendezo.Muitine.Emv.EmvModule EmvModule { get; }
        public Fendezo.Muitine.Emv.MdasModule MdasModule { get; }
        public Fendezo.Muitine.IMdas.Module.IMdasModule IMdasModule { get; }
        public Fendezo.Muitine.Dtar.DtarModule DtarModule { get; }
        public Fendezo.Muitine.SVS.SVSModule SVSModule { get; }
        public Fendezo.Muitine.Warehouse.WarehouseModule WarehouseModule { get; }
        public Fendezo.Muitine.TraderRegister.TraderModule TraderModule { get; }
        public Fendezo.Muitine.Cle.Module.CleModule CleModule { get; }
        public Fendezo.Muitine.ExternalOrder.ExternalOrderModule ExternalOrderModule { get; }

        /// <summary>
        /// Adds the module to List and returns the same instance, so each assignment above both
        /// registers a module and stores its typed reference.
        /// </summary>
        private T Register<T>(T module) where T : ModuleEngineCore
        {
            List.Add(module);
            return module;
        }
    }
}
