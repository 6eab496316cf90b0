/*
 * Adds a document-code picker for the "kodas" field to the classification controller and returns
 * it whenever the base class has no control for that field.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class DokumentuNumeriaiUiModelController : ClassificationUiModelController
    {
        private Lazy<UiModelControl> documentPicker;

        public DokumentuNumeriaiUiModelController() : base() { }

        public DokumentuNumeriaiUiModelController(Factory factory, ClassificationOrmEntityRow dataSource) : base(factory, dataSource) { }

        /// <summary>
        /// Reading this before InitializeControls has run fails, because the Lazy is only assigned
        /// there; later reads return the same picker.
        /// </summary>
        public UiModelControl DocumentCodePicker => documentPicker.Value;
        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The picker is built on first access, not at initialization. The data source is
            // expected to be a doknumer row.
            documentPicker = new Lazy<UiModelControl>(() => GetModelControl("kodas", () => GetDocumentPicker((IDocumentWithReference)(dataSource as Classification.Dokumentai.doknumer)
                .DokPavadReference), 45, 0, true, true));
        }

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            IUiModelControl control = base.GetControlByDataSource(dataSource);
            // Base-class controls take priority. Only "kodas", matched case-insensitively, falls
            // through to the picker, and any other unmatched name returns null.
            if (control != null) return control;
            if (dataSource.Equals("kodas", StringComparison.OrdinalIgnoreCase)) control = DocumentCodePicker;
            return control;
        }
    }
}
