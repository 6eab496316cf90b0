/*
 * Supplies the edit controls for an orgadok row: a name picker and text or date boxes for number,
 * date and note. Each control is created lazily on its first read. The constructor maps the field
 * names "cpavad", "cnumer", "ddata" and "cpastab" to those properties, so GetControlByDataSource
 * can return a control by field name. InitializeControls must run before any property is read,
 * because the Lazy fields are null until then.
 */
using System;
using System.Collections.Generic;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.Dokumentai;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgaDokUiModelController : ClassificationUiModelController
    {
        Lazy<UiModelControl> pavadPicker, numerTextBox, dataTextBox, pastabTextBox;
        
        public UiModelControl PavadPicker => pavadPicker.Value;
        public UiModelControl NumerTextBox => numerTextBox.Value;
        public UiModelControl DataTextBox => dataTextBox.Value;
        public UiModelControl PastabTextBox => pastabTextBox.Value;

        Dictionary<string, Func<IUiModelControl>> controls;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The cast to orgadok is evaluated only when the picker is first read, so dataSource
            // must be an orgadok by then. The picker is built from the row's PavReference together
            // with an upper-case "cpavad" text box.
            pavadPicker = new Lazy<UiModelControl>(() => GetPicker((dataSource as Classification.Dokumentai.orgadok).PavReference, () => GetUpperCaseTextBox("cpavad", 2), 50));
            numerTextBox = new Lazy<UiModelControl>(() => GetTextBox("cnumer", 300, true));
            dataTextBox = new Lazy<UiModelControl>(() => GetDateBox("ddata", 70, true));
            pastabTextBox = new Lazy<UiModelControl>(() => GetTextBox("cpastab", 300, true));

        }

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Returns null for a field name that is not mapped. Calling the stored delegate
            // creates the control on the first request and returns the same Lazy value afterwards.
            if (controls.ContainsKey(dataSource))
                return controls[dataSource]();
            else
                return null;
        }

        public OrgaDokUiModelController(Factory factory, Fendezo.Muitine.Basic.Classification.Dokumentai.orgadok dataSource)
            : base(factory, dataSource)
        {
            controls = new Dictionary<string, Func<IUiModelControl>>()
            {
                {"cpavad", () => PavadPicker },
                {"cnumer", () => NumerTextBox },
                {"ddata", () => DataTextBox },
                {"cpastab", () => PastabTextBox }
            };
        }

    }
}
