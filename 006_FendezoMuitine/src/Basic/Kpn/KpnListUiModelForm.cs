/*
 * Hierarchy browser for KpnBase records T, opened as an MDI child or, when DataSourceEventArgs are
 * given, as a picker dialog. The constructor finds a starting head from up to eight leading
 * characters of the search text and navigates a KpnManager to it. GetControl then builds a
 * navigator over that manager and a ribbon with level-down, level-up, expand/collapse buttons and
 * a quick-search box. Navigator events come back here: row changes refresh the button states, find
 * and continue requests drive the quick search, and cancel marks the args as cancelled. Navigator,
 * the buttons and quickSearch exist only after GetControl has run.
 */
using System;
using Fendezo.Framework.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Basic.Kpn
{
    public abstract partial class KpnListUiModelForm<T> : UiModelForm where T : KpnBase, new()
    {
        readonly bool isPickerMode;

        IUiRibbonButton downButton;
        IUiRibbonButton hierarchyButton;

        // children/listing
        KpnManager<T> manager;
        KpnListNavigatorUiModelUserControl<T> navigator;

        IUiDataLoader quickSearch;

        private string quickSearchText = "";

        IUiRibbonButton upButton;
        /// <summary>
        /// Null for a standalone form; in picker mode it supplies the search text and receives
        /// Cancel.
        /// </summary>
        private DataSourceEventArgs eventArgs;

        protected abstract string GetFormCaption();
        public KpnListUiModelForm(DataSourceEventArgs eventArgs = null)
        {
            this.eventArgs = null;
            isPickerMode = (eventArgs != null);
            this.eventArgs = eventArgs;

            if (isPickerMode == true)
                UiFormStyle = UiFormStyle.Dialog;
            else
                UiFormStyle = UiFormStyle.MdiChild;

            PickedRecord = null;
            CloseOnEscape = false;
            // The abstract caption method is called from this constructor, so a derived override
            // runs before the derived constructor's body.
            Text = GetFormCaption();
            manager = new KpnManager<T>();
            T head = null;
            // Without search text, head stays null and Navigate is called with null.
            if (string.IsNullOrEmpty(eventArgs?.SearchText) == false)
            {
                head = FindClosestHead(eventArgs?.SearchText?.SubstringOrEmpty(0, 8));
            }

            manager.Navigate(head);

        }

        public bool IsPickerMode => isPickerMode;

        public string QuickSearchText
        {
            get => quickSearchText;
            set { quickSearchText = value; }
        }

        public override IUiControl GetControl()
        {
            IUiForm form = base.GetControl() as IUiForm;

            // The navigator shares the manager that the constructor has already navigated.
            navigator = new KpnListNavigatorUiModelUserControl<T>(manager, eventArgs);
            navigator.Initialize(Factory);

            navigator.RecordPick += OnRecordPick;
            navigator.FindRequest += FocusFind;
            navigator.ContinueRequest += ContinueFind;
            // Cancel from the navigator goes through OnCancelClick so that the event args are
            // marked cancelled before the base handling.
            navigator.CancelRequest += () => OnCancelClick(this, new EventArgs());
            // Each selection change re-evaluates which toolbar buttons are enabled.
            navigator.SelectedRowChanged += RefreshControls;

            IUiControl container = navigator.GetControl();
            container.UiDockStyle = UiDockStyle.Fill;
            IUiRibbon toolbar = GetToolbar();

            form.AddControl(container);
            form.AddControl(toolbar);

            // The size is the main window's client area less 100 in each dimension but at least
            // 800x600, so a 1920x1080 client area gives 1820x980 and 850x640 gives 800x600.
            if (Klevas.Core.Application.UiSystem.MainForm != null)
            {
                int width = Klevas.Core.Application.UiSystem.MainForm.ClientSize.Width - 100;
                int height = Klevas.Core.Application.UiSystem.MainForm.ClientSize.Height - 100;
                width = width < 800 ? 800 : width;
                height = height < 600 ? 600 : height;
                form.Size = new System.Drawing.Size(width, height);
            }
            else
            {
                form.Size = new System.Drawing.Size(800, 600);
            }

            form.IsSaveLocationMode = false;

            return form;
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            navigator.OnFormShown();
        }

        public T PickedRecord { get; set; }

        public override void OnCancelClick(object sender, EventArgs e)
        {
            // In picker mode the caller's args record that the pick was cancelled.
            if (eventArgs != null)
                eventArgs.Cancel = true;
            base.OnCancelClick(sender, e);
        }

        protected virtual void SetActiveRow()
        {
        }

        void ContinueFind()
        {
            // Continue searches again with the current text, whereas FocusFind clears the text
            // first.
            Klevas.Core.Application.UiSystem.StartNew(() =>
            {
                PerformSearchData();
            });
        }

        void FocusFind()
        {
            Klevas.Core.Application.UiSystem.StartNew(() =>
            {
                // The empty text is pushed to the bound quick-search box before it takes focus.
                QuickSearchText = "";
                quickSearch.UpdateBinding();
                quickSearch.Focus();
            });
        }

        /// <summary>
        /// Builds a large ribbon button; a null bitmap leaves it without images, and a null action
        /// leaves it without a click handler.
        /// </summary>
        IUiRibbonButton GetButton(System.Drawing.Bitmap bitmap, string caption, string tooltip, Action action = null)
        {
            IUiRibbonButton button = Factory.UserInterface.Toolbars.RibbonButton;
            button.UiMinSizeMode = UiRibbonElementSizeMode.Large;
            button.UiMaxSizeMode = UiRibbonElementSizeMode.Large;

            if (bitmap != null)
            {
                // White is made transparent on the passed bitmap itself, and then 24- and 16-pixel
                // thumbnails become the large and small images.
                bitmap.MakeTransparent(System.Drawing.Color.White);
                button.Image = bitmap.GetThumbnailImage(24, 24, null, IntPtr.Zero);
                button.SmallImage = bitmap.GetThumbnailImage(16, 16, null, IntPtr.Zero);
            }

            if (action != null)
                button.Click += (sender, e) => action();

            button.ToolTipText = tooltip;
            button.Text = caption;
            return button;
        }

        IUiRibbon GetToolbar()
        {
            IUiRibbon toolbar = Factory.UserInterface.Toolbars.Ribbon;

            // Any failure while building the ribbon is shown to the user, and the partly built
            // toolbar is still returned.
            try
            {
                toolbar.Size = new System.Drawing.Size(500, 75);

                toolbar.UiDockStyle = UiDockStyle.Top;
                toolbar.CaptionBarVisible = false;

                IUiRibbonTab tab = Factory.UserInterface.Toolbars.RibbonTab;
                tab.Text = Lang.GetString("Tab");
                toolbar.UiTabs.Add(tab);

                IUiRibbonPanel panel = Factory.UserInterface.Toolbars.RibbonPanel;
                panel.Text = Lang.GetString("Hierarchija");
                tab.UiPanels.Add(panel);

                // The lambdas read navigator when clicked, by which point GetControl has assigned
                // it.
                downButton = GetButton(BitmapResources.LevelDown, Lang.GetString("Gilyn"), Lang.GetString("EitiVienuLygiuGilyn"), () => navigator.GoLevelDown());
                upButton = GetButton(BitmapResources.LevelUp, Lang.GetString("Aukstyn"), Lang.GetString("EitiVienuLygiuAukstyn"), () => navigator.GoLevelUp());

                // full list
                hierarchyButton = GetButton(BitmapResources.HierarchyView, Lang.GetString("Isskleisti"), Lang.GetString("PakeistiAtvaizdavimoStruktura"), () => ShowFullList());

                quickSearch = Factory.UserInterface.Lists.QuickSearch;
                // The box is bound to QuickSearchText by name, and its load request searches with
                // the current value of that property.
                quickSearch.LoadData += (item, e) => PerformSearchData();
                quickSearch.SetBinding(this, "QuickSearchText");

                IUiRibbonHost host = Factory.UserInterface.Toolbars.RibbonHost;
                host.UiControl = quickSearch;
                host.AutoSize = true;


                panel.UiItems.Add(downButton);
                panel.UiItems.Add(upButton);
                panel.UiItems.Add(hierarchyButton);
                
                panel.UiItems.Add(host);

            }
            catch (Exception e)
            {
                UiExceptionBox.Show(e);
            }

            return toolbar;
        }

        void PerformSearchData()
        {
            navigator.PerformSearchData(quickSearchText);
        }

        private async void RefreshControls()
        {
            // Awaiting a completed task continues at once, so the method runs to the end
            // synchronously when called.
            await Task.CompletedTask;

            if (manager.HeadHierarchy.Count > 0)
                upButton.Enabled = true;
            else
                upButton.Enabled = false;

            // Down is disabled when nothing is selected or when the selected record's IsGood is
            // true.
            if (navigator.SelectedRecord == null || navigator.SelectedRecord.IsGood == true)
                downButton.Enabled = false;
            else
                downButton.Enabled = true;

            System.Drawing.Bitmap img;
            // In full-hierarchy mode the button shows the list icon and 'Suskleisti', and
            // otherwise the hierarchy icon and 'Isskleisti'; the bitmap is made transparent and
            // re-thumbnailed on every refresh.
            if (navigator.IsFullHierarchyMode == true)
            {
                img = Fendezo.Muitine.Resources.BitmapResources.list;
                hierarchyButton.Text = Lang.GetString("Suskleisti");
            }
            else
            {
                img = BitmapResources.HierarchyView;
                hierarchyButton.Text = Lang.GetString("Isskleisti");
            }

            img.MakeTransparent(System.Drawing.Color.White);
            hierarchyButton.Image = img.GetThumbnailImage(24, 24, null, IntPtr.Zero);
        }

        private void ShowFullList()
        {
            // Toggles the mode, rebuilds the children container for it, and then updates the
            // button caption and icon to match.
            navigator.IsFullHierarchyMode = !navigator.IsFullHierarchyMode;
            navigator.ConfigureChildrenContainer();
            RefreshControls();
        }

        /// <summary>
        /// Returns either a record whose IsGood is not true or null: when nothing matches or the
        /// match has IsGood true, the code is shortened and the search recurses.
        /// </summary>
        T FindClosestHead(string code)
        {
            T td = null;

            if (string.IsNullOrEmpty(code))
                return null;

            // The trailing % makes a prefix match, so '8471' matches any ident beginning with
            // 8471.
            Expression expression = new Expression().Like("ident", $"{code}%");
            // Only the first record of the list that GetList returns is considered.
            var records = new OrmEntityRow().GetList<T>(MuitineApplication.Environment, expression);
            td = records.FirstOrDefault();

            if(td == null || td.IsGood == true)
            {
                if (string.IsNullOrEmpty(code))
                    return null;

                // Even lengths above two drop two characters and other lengths drop one, so
                // '84713000' becomes '847130', then '8471', '84', '8' and finally the empty
                // string, which returns null.
                code = code.Length > 2 && (code.Length % 2) == 0 ? code.SubstringOrEmpty(0, code.Length - 2) : code.SubstringOrEmpty(0, code.Length - 1);
                td = FindClosestHead(code);
            }

            return td;
        }
    }
}
