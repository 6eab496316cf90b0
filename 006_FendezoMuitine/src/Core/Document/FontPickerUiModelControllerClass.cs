using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Controls;
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Controller of the font dialog: a list of the installed font families bound to FontName.
    /// </summary>
    public class FontPickerUiModelController : MuitineUiModelController<FontDataSource>
    {
        private Lazy<UiModelControl> fontPicker;

        public FontPickerUiModelController()
        {
        }

        public FontPickerUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
            // The chosen font goes back to the document; it is no table row to save.
            IsDatabaseRowEditMode = false;
        }

        public UiModelControl FontPicker => fontPicker.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            fontPicker = new Lazy<UiModelControl>(() =>
            {
                var picker = new EnumComboBoxUiModelPicker(GetFontList());
                picker.Initialize(Factory);
                var control = picker.GetControl() as IUiBindableControl;
                control.SetBinding(dataSource, nameof(FontDataSource.FontName));
                return GetControl(nameof(FontDataSource.FontName), "", control, control);
            });
        }

        private static List<EnumerationItem> GetFontList()
        {
            using (var fonts = new InstalledFontCollection())
            {
                // Mono's font collection can name a family more than once.
                return fonts.Families
                    .Select(family => family.Name)
                    .Distinct()
                    .OrderBy(name => name)
                    .Select(name => new EnumerationItem(name, sender => name))
                    .ToList();
            }
        }
    }
}
