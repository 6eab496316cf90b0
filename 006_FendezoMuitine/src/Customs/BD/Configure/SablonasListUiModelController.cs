/*
 * Builds one check box per name from BDDocument.GetSablonBoxes and keeps those boxes and the
 * current editor's SablonList in step in both directions. A user toggle adds or removes the box
 * name and flags the list as changed, while UpdateScreenElements copies list membership back into
 * the boxes. Replacing the editor through either On...Changed method refreshes the boxes at once.
 */
using System.Collections.Generic;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// Controller of the template editor: a check box for each box of a good, checked when the
    /// template copies it. The page hands it a fresh editor when the values are reset.
    /// </summary>
    public class SablonasListUiModelController : UiModelController<OrmEntityRow>
    {
        public SablonasListUiModelController()
        {
        }

        /// <summary>
        /// The base receives no data row; all state lives in the editor.
        /// </summary>
        public SablonasListUiModelController(Factory factory, SablonEditor editor)
            : base(factory, null)
        {
            Editor = editor;
        }

        public SablonEditor Editor { get; private set; }

        public List<UiModelControl> BoxControls { get; } = new List<UiModelControl>();

        protected override void InitializeControls()
        {
            // Clearing first means a repeated initialization rebuilds the boxes instead of
            // appending duplicates.
            BoxControls.Clear();
            foreach (var box in BDDocument.GetSablonBoxes())
            {
                var checkBox = Factory.UserInterface.CheckBoxes.CheckBox;
                checkBox.Caption = Lang.GetString(box);
                // Each handler keeps its own box name; a Value that is null or not exactly true
                // counts as unchecked.
                checkBox.ValueChangedEvent += (sender) => OnBoxChanged(box, Equals(checkBox.Value, true));
                BoxControls.Add(GetControl(box, null, checkBox));
            }
        }

        private void OnBoxChanged(string box, bool isCopied)
        {
            var list = Editor?.SablonList;
            // Returns when there is no editor or the list already agrees, so values pushed by
            // UpdateScreenElements don't mark the list changed.
            if (list == null || list.Contains(box) == isCopied)
                return;
            if (isCopied)
                list.Add(box);
            else
                list.Remove(box);
            list.IsChanged = true;
        }

        public override void UpdateScreenElements()
        {
            foreach (var control in BoxControls)
                control.Value = Editor != null && Editor.SablonList.Contains(control.Name);
        }

        public void OnStandartChanged(SablonEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }

        public void OnAtstatytiChanged(SablonEditor editor)
        {
            Editor = editor;
            UpdateScreenElements();
        }
    }
}
