/*
 * Provides a minimal edit controller for a list-item row. Its only control is the sequence-number
 * box, mapped from the grid column "NumberText". It has no list, button or VARIOUS caption, and
 * GetFormCaption always returns an empty string. The box is a Lazy created in InitializeControls.
 */
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Klevas.Core.Controls;
using System;

namespace Fendezo.Muitine.IMdas.List
{
    public class PackUiModelController<T> : MuitineUiModelController<T> where T : HxDocumentListItem, new()
    {
        /// <summary>
        /// This stays null until InitializeControls; reading INumer earlier throws.
        /// </summary>
        Lazy<IUiBindableControl> iNumer;
        public IUiBindableControl INumer => iNumer.Value;
        public string Type { get; internal set; }
        public string Langel { get; internal set; }

        public PackUiModelController()
        {

        }

        internal string GetFormCaption()
        {
            return "";
        }

        public PackUiModelController(Factory factory, T dataSource) : base(factory, dataSource)
        {
        }

        public PackUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            iNumer = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.sequenceNumber));
        }

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Matching ignores case; any other name returns null, and a null name throws.
            if (dataSource.Equals("NumberText", StringComparison.OrdinalIgnoreCase))
                return GetControl("INUMER", "", INumer, INumer);
            return null;
        }
    }
}
