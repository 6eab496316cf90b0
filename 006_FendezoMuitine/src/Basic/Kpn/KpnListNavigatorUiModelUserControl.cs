/*
 * Builds a browser over a hierarchy of KpnBase records held by a KpnManager. A top strip lists the
 * head hierarchy, and below it one panel shows either the direct children or a full list of
 * records whose ident2 starts with the current parent's. Under a horizontal splitter sits a
 * collapsible notes area with two read-only pages. Picks in the three lists are forwarded through
 * RecordPick, and their key presses drive level-up navigation, find, continue and switching
 * between the two child lists. ConfigureControl must run before NavigateTo, OnFormShown or any key
 * handling, because those use the descriptors and controls it creates.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Framework.Resources;
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Basic.Kpn
{
    public partial class KpnListNavigatorUiModelUserControl<T> : UiModelUserControl
        where T : KpnBase, new()
    {
        /// <summary>
        /// Raised when Escape is pressed in a list while the head hierarchy is empty, so there is
        /// no level left to go up to.
        /// </summary>
        public event Action CancelRequest;

        /// <summary>
        /// Raised on Ctrl+G in any of the three lists.
        /// </summary>
        public event Action ContinueRequest;

        /// <summary>
        /// Raised on Ctrl+F in any of the three lists.
        /// </summary>
        public event Action FindRequest;

        /// <summary>
        /// Forwards Pick events from the head hierarchy list and both child lists, passing the
        /// original sender and arguments.
        /// </summary>
        public event Action<object, PickEventArgs> RecordPick;

        public event Action SelectedRowChanged;

        private readonly KpnManager<T> manager;
        private IUiContainer childrenContainer;
        private IUiControl childrenFullListControl;
        private UiModelBaseListDescriptor childrenFullListDescriptor;
        private IUiControl childrenListControl;
        private UiModelBaseListDescriptor childrenListDescriptor;
        private UiModelBaseListDescriptor headHierarchyListDescriptor;
        private IUiPageFrameControl pageFrame;
        private IUiBindableControl sectionNotesTextBox;
        private T selectedRecord;
        private IUiSplitContainer splitContainer;
        private IUiPictureControl splitterButton;
        private IUiBindableControl subSectionNotesTextBox;
        private string currentSectionNotes;
        private string currentGroupNotes;
        private readonly DataSourceEventArgs eventArgs;
        
        /// <summary>
        /// True while the full filtered list is shown in place of the direct-children list; only
        /// ConfigureChildrenContainer applies a change of this flag to the visible controls.
        /// </summary>
        private bool isFullHierarchyMode = false;
        /// <summary>
        /// Flipped by every ShowHidePreview call; ConfigureControl ends with one such call, so the
        /// notes panel starts collapsed.
        /// </summary>
        private bool isPreviewHidden = false;
        /// <summary>
        /// Height of the notes panel, taken as splitter height minus splitter distance when
        /// collapsing, and used to restore that height on expand.
        /// </summary>
        private int lastSplitterDistance = 0;
        /// <summary>
        /// Set when navigation happens while the full list is hidden, so its data refresh waits
        /// until the full list is shown.
        /// </summary>
        private bool mustUpdateFullList = false;

        public KpnListNavigatorUiModelUserControl(KpnManager<T> manager, DataSourceEventArgs eventArgs = null)
        {
            this.eventArgs = eventArgs;
            this.manager = manager;
        }

        /// <summary>
        /// Setting this only stores the flag; ConfigureChildrenContainer must be called afterwards
        /// to swap the visible list.
        /// </summary>
        public bool IsFullHierarchyMode
        {
            get => this.isFullHierarchyMode;
            set => this.isFullHierarchyMode = value;
        }

        public T SelectedRecord => this.selectedRecord;

        /// <summary>
        /// Both child lists share one Fill-docked container, and this shows one and hides the
        /// other. Drawing is suspended around the swap and resumed in finally, even if the deferred
        /// refresh throws.
        /// </summary>
        public void ConfigureChildrenContainer()
        {
            try
            {
                this.childrenContainer.SuspendDrawing();
                if (this.isFullHierarchyMode)
                {
                    this.childrenListControl.Visible = false;
                    this.childrenFullListControl.Visible = true;

                    // Applies a refresh that NavigateTo deferred, clearing the flag first so it
                    // runs once per pending navigation.
                    if (this.mustUpdateFullList)
                    {
                        this.mustUpdateFullList = false;
                        this.childrenFullListDescriptor.PerformRefreshData();
                    }
                }
                else
                {
                    this.childrenListControl.Visible = true;
                    this.childrenFullListControl.Visible = false;
                }
            }
            finally
            {
                this.childrenContainer.ResumeDrawing();
            }
        }

        /// <summary>
        /// Moves to the second-to-last head hierarchy entry and selects the last one among its
        /// children. Example: with entries A, B, C the count is 3 and level is 1, so it navigates
        /// to B and focuses C; with one or no entries level is negative and it navigates with null.
        /// </summary>
        internal void GoLevelUp()
        {
            var level = this.manager.HeadHierarchy.Count - 2;
            
            if (level >= 0)
            {
                var kpnRecord = this.manager.HeadHierarchy[level];
                var focusRecord = this.manager.HeadHierarchy[level + 1];
                this.NavigateTo(kpnRecord, focusRecord);
            }
            else this.NavigateTo(null);
        }

        internal void NavigateTo(T kpnRecord, T focusRecord = null)
        {
            try
            {
                // Population is suspended on all three grids so the collection changes made by
                // manager.Navigate reach the screen once, when the finally block resumes them.
                this.headHierarchyListDescriptor.GridContents.SuspendPopulateControl();
                this.childrenListDescriptor.GridContents.SuspendPopulateControl();
                this.childrenFullListDescriptor.GridContents.SuspendPopulateControl();



                this.manager.Navigate(kpnRecord);
                // Rebuilds the full list's ident2 prefix filter from the manager's new
                // CurrentParent, so this call must follow Navigate.
                this.childrenFullListDescriptor.DefineDefaultFilter(null);

                // A hidden full list is only flagged here; ConfigureChildrenContainer refreshes it
                // when it becomes visible.
                if (this.isFullHierarchyMode) this.childrenFullListDescriptor.PerformRefreshData();
                else this.mustUpdateFullList = true;
            }
            finally
            {
                // The key handler is detached while the child grids are resumed and notified, then
                // reattached, which leaves exactly one subscription per list.
                this.childrenListDescriptor.Control.KeyUpped -= this.Control_KeyUpped;
                this.childrenFullListDescriptor.Control.KeyUpped -= this.Control_KeyUpped;



                this.childrenListDescriptor.GridContents.ResumePopulateControl();
                this.childrenListDescriptor.GridContents.PerformNotifyListUpdated();

                this.childrenFullListDescriptor.GridContents.ResumePopulateControl();
                this.childrenFullListDescriptor.GridContents.PerformNotifyListUpdated();



                this.childrenListDescriptor.Control.KeyUpped += this.Control_KeyUpped;
                this.childrenFullListDescriptor.Control.KeyUpped += this.Control_KeyUpped;

                this.headHierarchyListDescriptor.GridContents.ResumePopulateControl();
                this.headHierarchyListDescriptor.GridContents.PerformNotifyListUpdated();

                this.FocusList();

                // The focus record is matched by ident among the manager's new children; if none
                // matches, FirstOrDefault gives null and that null becomes the selection in both
                // lists.
                if (focusRecord != null)
                {
                    var val = this.manager.Children.FirstOrDefault(item => item.ident == focusRecord.ident);
                    this.childrenListDescriptor.Control.SelectedObject = val;
                    this.childrenFullListDescriptor.Control.SetSelectedObject(val);
                }
            }
        }

        /// <summary>
        /// Focuses whichever child list is currently visible, handing the call to UiSystem.StartNew
        /// instead of calling Focus directly.
        /// </summary>
        private void FocusList()
        {
            if (this.isFullHierarchyMode) UiSystem.StartNew(new Action(() => this.childrenFullListDescriptor.Control.Focus()));
            else UiSystem.StartNew(new Action(() => this.childrenListDescriptor.Control.Focus()));
        }

        internal void OnFormShown()
        {            
            // The startup sequence is handed to UiSystem.StartNew: it applies the current list
            // mode, runs ActiveRowChanged and focuses the direct-children list.
            UiSystem.StartNew(new Action(() =>
            {
                this.ConfigureChildrenContainer();
                this.ActiveRowChanged();
                this.childrenListDescriptor.Control.Focus();

                // Atveria filtruotą KP
                if (this.eventArgs != null && !string.IsNullOrWhiteSpace(this.eventArgs.SearchText))
                {
                    // A non-blank SearchText from the constructor arguments starts a search
                    // through a further UiSystem.StartNew call, queued after the list setup above.
                    UiSystem.StartNew(new Action(() => this.PerformSearchData(this.eventArgs.SearchText)));
                }
            }));
        }

        /// <summary>
        /// Builds the control tree once: both child lists in one container with the head list above
        /// them, and the notes pages under a caption bar, joined by a horizontal splitter.
        /// </summary>
        protected override void ConfigureControl()
        {
            var mainPanel = (IUiContainer)this.Control;
            mainPanel.AutoSize = false;

            // The full list reads the manager's CurrentParent for its filter, while the direct
            // list below is bound to manager.Children.
            this.childrenFullListDescriptor = new KpnChildrenFullListUiModelDescriptor<T>(this.manager);
            this.childrenFullListDescriptor.Initialize(this.Factory);
            this.childrenFullListDescriptor.IsChooseMode = true;
            this.childrenFullListDescriptor.Behaviour = ListBehaviour.Grid;
            this.childrenFullListControl = this.childrenFullListDescriptor.GetControl();
            this.childrenFullListDescriptor.Control.Pick += this.OnRecordPick;
            this.childrenFullListDescriptor.Control.KeyUpped += this.Control_KeyUpped;
            this.childrenFullListControl.UiDockStyle = UiDockStyle.Fill;

            this.childrenListDescriptor = new KpnChildrenListUiModelDescriptor<T>(this.manager.Children);
            this.childrenListDescriptor.Initialize(this.Factory);
            this.childrenListDescriptor.IsChooseMode = true;
            this.childrenListDescriptor.Behaviour = ListBehaviour.Grid;
            this.childrenListControl = this.childrenListDescriptor.GetControl();
            this.childrenListDescriptor.Control.Pick += this.OnRecordPick;
            this.childrenListDescriptor.Control.KeyUpped += this.Control_KeyUpped;
            this.childrenListControl.UiDockStyle = UiDockStyle.Fill;

            this.childrenContainer = this.Factory.UserInterface.Containers.Panel;
            this.childrenContainer.AutoSize = false;
            this.childrenContainer.UiDockStyle = UiDockStyle.Fill;
            // Both child lists are docked Fill in the same container; ConfigureChildrenContainer
            // keeps only one of them visible.
            this.childrenContainer.AddControl(this.childrenFullListControl);
            this.childrenContainer.AddControl(this.childrenListControl);

            // Bound to manager.HeadHierarchy, the same collection GoLevelUp steps back through.
            this.headHierarchyListDescriptor = new KpnHeadListUiModelDescriptor<T>(this.manager.HeadHierarchy);
            this.headHierarchyListDescriptor.Initialize(this.Factory);
            this.headHierarchyListDescriptor.IsChooseMode = true;
            this.headHierarchyListDescriptor.Behaviour = ListBehaviour.Grid;
            this.headHierarchyListDescriptor.IsCellSelectionMode = true;
            var headHierarchy = this.headHierarchyListDescriptor.GetControl();
            this.headHierarchyListDescriptor.Control.Pick += this.OnRecordPick;
            this.headHierarchyListDescriptor.Control.KeyUpped += this.Control_KeyUpped;
            headHierarchy.UiDockStyle = UiDockStyle.Top;

            var panel1 = this.Factory.UserInterface.Containers.Panel;
            panel1.AutoSize = false;
            panel1.AddControl(this.childrenContainer);
            panel1.AddControl(headHierarchy);
            panel1.UiDockStyle = UiDockStyle.Fill;

            // Panel 2

            this.sectionNotesTextBox = this.GetNotesTextBox();
            this.subSectionNotesTextBox = this.GetNotesTextBox();

            var captionPanel = this.Factory.UserInterface.Containers.Panel;

            this.splitterButton = this.Factory.UserInterface.Pictures.PictureBox;
            this.splitterButton.Size = new Size(16, 16);
            this.splitterButton.Image = Framework.Resources.BitmapResources.collapse.GetThumbnailImage(16, 16, null, IntPtr.Zero);
            this.splitterButton.UiDockStyle = UiDockStyle.Right;
            // The button, the caption text and the caption panel all toggle the notes panel when
            // clicked.
            this.splitterButton.Click += (sender, e) => this.HidePreviewAndFocus();

            var captionTextbox = this.Factory.UserInterface.TextBoxes.CaptionTextBox;
            captionTextbox.Font = new Font(captionTextbox.Font, FontStyle.Bold);
            captionTextbox.Text = Lang.GetString("Pastabos");
            captionTextbox.UiDockStyle = UiDockStyle.Right;
            captionTextbox.Click += (sender, e) => this.HidePreviewAndFocus();
            captionPanel.AddControl(captionTextbox);

            captionPanel.AddControl(this.splitterButton);
            captionPanel.Click += (sender, e) => this.HidePreviewAndFocus();

            captionPanel.AutoSize = false;
            // The thumbnail is 16 pixels high, so the caption bar is 24; it also becomes
            // Panel2MinSize, so a collapsed notes panel still shows its caption.
            captionPanel.Height = this.splitterButton.Image.Height + 8;
            captionPanel.UiDockStyle = UiDockStyle.Top;

            var panel2 = this.Factory.UserInterface.Containers.Panel;

            var notesPageFrame = new UiModelPageFrameDescriptor();
            notesPageFrame.Initialize(this.Factory);
            notesPageFrame.AddPage("Section", Lang.GetString("Skyriaus"), () => this.sectionNotesTextBox);
            notesPageFrame.AddPage("SubSection", Lang.GetString("Skirsnio"), () => this.subSectionNotesTextBox);

            this.pageFrame = (IUiPageFrameControl)notesPageFrame.GetControl();
            this.pageFrame.UiDockStyle = UiDockStyle.Fill;

            panel2.AddControl(this.pageFrame);
            panel2.AddControl(captionPanel);
            panel2.UiDockStyle = UiDockStyle.Fill;

            this.splitContainer = this.Factory.UserInterface.Containers.SplitControl;
            this.splitContainer.UiPanel1 = panel1;
            this.splitContainer.UiPanel2 = panel2;
            this.splitContainer.IsHorizontalOrientation = true;
            this.splitContainer.UiDockStyle = UiDockStyle.Fill;
            this.splitContainer.IsFirstPanelFixed = false;
            this.splitContainer.Panel1MinSize = 0;
            this.splitContainer.Panel2MinSize = captionPanel.Height;
            // Starting height 300 with splitter distance 100 gives the notes panel 200; the
            // ShowHidePreview call below saves 200 and collapses to 300 - 24 = 276, and expanding
            // later restores 300 - 200 = 100.
            this.splitContainer.Height = 300;
            this.splitContainer.TrySetSplitterDistance(this.splitContainer.Height - 200);

            mainPanel.AddControl(this.splitContainer);

            // Row changes in either child list queue ActiveRowChanged through
            // UiSystem.Context.Post instead of running it inside the grid's event.
            this.childrenListDescriptor.GridContents.SelectedRowChanged += (sender, e) => UiSystem.Context.Post(d => this.ActiveRowChanged(), null);
            this.childrenFullListDescriptor.GridContents.SelectedRowChanged += (sender, e) => UiSystem.Context.Post(d => this.ActiveRowChanged(), null);

            this.ShowHidePreview();
        }

        /// <summary>
        /// Both notes pages use this read-only box; Escape in it toggles the notes panel, returns
        /// focus to the visible list and marks the key handled.
        /// </summary>
        private IUiBindableControl GetNotesTextBox()
        {
            var uiControl = this.Factory.UserInterface.TextBoxes.EditBox;
            uiControl.ReadOnly = true;
            uiControl.UiDockStyle = UiDockStyle.Fill;
            uiControl.KeyUpped += (sender, e) =>
            {
                var keyArgs = e as KeyPressedEventArgs;
                if (keyArgs.KeyPressedChar == "Escape" && !keyArgs.Handled)
                {
                    this.HidePreviewAndFocus();
                    keyArgs.Handled = true;
                }
            };

            return uiControl;
        }

        /// <summary>
        /// Focus moves to the visible child list before the notes panel is toggled. Awaiting an
        /// already completed task continues synchronously, so the toggle follows at once.
        /// </summary>
        private async void HidePreviewAndFocus()
        {
            if (this.isFullHierarchyMode) this.childrenFullListDescriptor.Control.Focus();
            else this.childrenListDescriptor.Control.Focus();

            await Task.CompletedTask;
            this.ShowHidePreview();
        }

        protected override IUiControl CreateControl() => this.Factory.UserInterface.Containers.Panel;

        /// <summary>
        /// Ctrl+F and Ctrl+G are checked first and raise FindRequest and ContinueRequest. An
        /// unhandled Escape goes up one level when the head hierarchy has entries, otherwise it
        /// raises CancelRequest. Ctrl+Right switches between the direct and full child lists.
        /// </summary>
        private void Control_KeyUpped(object sender, EventArgs e)
        {
            var keyPressedEventArgs = e as KeyPressedEventArgs;
            if (keyPressedEventArgs.Control && keyPressedEventArgs.KeyPressedChar == "F")
            {
                this.OnFindRequest();
            }
            else if (keyPressedEventArgs.Control && keyPressedEventArgs.KeyPressedChar == "G")
            {
                this.OnContinueRequest();
            }
            else if (keyPressedEventArgs.KeyPressedChar == "Escape" && !keyPressedEventArgs.Handled)
            {
                // GoLevelUp is queued through UiSystem.StartNew rather than run inside the key
                // event that triggered it.
                if (this.manager.HeadHierarchy.Count > 0) UiSystem.StartNew(new Action(() => this.GoLevelUp()));
                else this.OnCancelRequest();
                keyPressedEventArgs.Handled = true;
            }
            else if (keyPressedEventArgs != null && keyPressedEventArgs.Control && keyPressedEventArgs.KeyPressedChar == "Right")
            {
                keyPressedEventArgs.Handled = true;
                this.ShowFullList();
            }
        }

        /// <summary>
        /// Toggles the list mode rather than only showing the full list, so a second Ctrl+Right
        /// returns to the direct children.
        /// </summary>
        private void ShowFullList()
        {
            this.IsFullHierarchyMode = !this.IsFullHierarchyMode;
            this.ConfigureChildrenContainer();
            this.ActiveRowChanged();
            this.FocusList();
        }

        private string GetFullDescription(KpnBase kpnRecord)
        {
            var builder = new StringBuilder();
            foreach (var item in this.manager.HeadHierarchy)
            {
                var record = item as KpnBase;
                builder.Append("".PadRight(record.lygis - 1, '\t')).AppendLine(record.pavfu);
            }

            if (kpnRecord.IsGood)
            {
                builder.AppendLine("".PadLeft(10, '-')).Append((kpnRecord).Description);

            }
            else builder.Append("".PadRight(kpnRecord.lygis - 1, '\t')).AppendLine(kpnRecord.pavfu);


            return builder.ToString();
        }

        private void OnCancelRequest() => this.CancelRequest?.Invoke();

        private void OnContinueRequest() => this.ContinueRequest?.Invoke();

        private void OnFindRequest() => this.FindRequest?.Invoke();

        private void OnRecordPick(object sender, PickEventArgs args) => this.RecordPick?.Invoke(sender, args);

        /// <summary>
        /// Each call flips the notes panel between collapsed and expanded. Collapsing saves the
        /// current notes height and leaves only Panel2MinSize below the splitter; expanding puts
        /// the saved height back and swaps the button image.
        /// </summary>
        private void ShowHidePreview()
        {
            this.isPreviewHidden = !this.isPreviewHidden;
            if (this.isPreviewHidden)
            {
                this.lastSplitterDistance = this.splitContainer.Height - this.splitContainer.SplitterDistance;
                this.splitContainer.TrySetSplitterDistance(this.splitContainer.Height - this.splitContainer.Panel2MinSize);
                this.splitterButton.Image = Framework.Resources.BitmapResources.expand.GetThumbnailImage(16, 16, null, IntPtr.Zero);
            }
            else
            {
                this.splitContainer.TrySetSplitterDistance(this.splitContainer.Height - this.lastSplitterDistance);
                this.splitterButton.Image = Framework.Resources.BitmapResources.collapse.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                // ActiveRowChanged runs again once the notes panel is expanded.
                this.ActiveRowChanged();
            }
        }
    }
}
