/*
 * Builds the warehouses parameters page. Its only content is an embedded warehouse list editor at
 * user level; the server and supervisor levels show nothing.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Parameters;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Warehouse.Module
{
    public class WarehousesParametersPageData : ParametersPageData
    {
        private WarehouseModule module;

        public WarehousesParametersPageData() : base()
        {

        }

        public WarehousesParametersPageData(ParametersModuleTree rootNode)
              : base(rootNode, Fendezo.Klevas.Core.Application.UiSystem.Instance.Factory, MuitineApplication.Environment.WarehouseModule,
                     "MSParametrai", Klevas.Lang.GetString("Sandeliai"))
        {
            module = Module as WarehouseModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageCustomControl(() =>
            {
                UiModelBaseListDescriptor control = new WarehousesListUiModelDescriptor();
                control.Initialize(Factory);
                // After any edit in the list, the page asks for a restart and clears the
                // MsWarehouses cache, which the archive lists count when they show their
                // no-warehouses warning.
                control.EditModeFinished += (form) =>
                {
                    MustRestart = true;
                    MsWarehouses.ClearCache();
                };                
                var c = control.GetControl();
                // The list loads its data only once the control has a window handle, so loading
                // waits until the page is actually created.
                c.HandleCreated += (sender, e) => control.PerformListDataLoad();
                // The size only sets the starting dimensions; Fill docking then makes the control
                // take the whole parent area.
                c.Size = new Size(600, 400);
                c.UiDockStyle = UiDockStyle.Fill;
                return c;
            }));
        }

        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
            // Nera ko parodyti
        }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
            // Nera ko parodyti
        }
    }
}
