using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Utilities;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Picks one of the fonts installed on the machine; the bound value is the font's name.
    /// </summary>
    public class FontUiModelPicker : EnumComboBoxUiModelPicker
    {
        public FontUiModelPicker() : base(GetInstalledFonts())
        {
        }

        private static IEnumerable<EnumerationItem> GetInstalledFonts()
        {
            using (var fonts = new InstalledFontCollection())
                return fonts.Families.Select(family => family.Name).Distinct().OrderBy(name => name)
                    .Select(name => new EnumerationItem(name, item => name)).ToList();
        }
    }
}
