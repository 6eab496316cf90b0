/*
 * Base form for editing one customs document that is hosted by a package manager dispatcher item.
 * The dispatcher item supplies the document, the main form and navigation. GetControl builds the
 * form shell and its key navigation. After the form loads, ReloadControls asks the subclass for a
 * controller and a descriptor (or a custom container), swaps the old UI container for the new one
 * and adds an optional read-only warning label. It then rebuilds the controls dispatcher and runs
 * the subclass hooks and a one-shot focus action. Reload wraps ReloadControls with validation mode
 * switched off. The helper methods marshal dialogs to the main form's thread and block the caller
 * until they finish.
 */
using Fendezo.Framework.Resources;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Bd.Taxes;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas;
using Fendezo.Muitine.Customs.Bd;

using Fendezo.Klevas.Core;
using IUiControl = Fendezo.Klevas.Core.Controls.IUiControl;
using IUiForm = Fendezo.Klevas.Core.Controls.IUiForm;
using IUiItemsControl = Fendezo.Klevas.Core.Controls.IUiItemsControl;
using IUiModelListDescriptor = Fendezo.Klevas.Core.Controls.IUiModelListDescriptor;
using UiDockStyle = Fendezo.Klevas.Core.Controls.UiDockStyle;
using UiPictureSizeMode = Fendezo.Klevas.Core.Controls.UiPictureSizeMode;


using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Visų dokumentų su validatoriumi bendros savybės
    /// </summary>
    public abstract class MuitineDocumentUiModelForm : UiModelForm, IMuitineDocumentForm, IMuitineDocumentHolder, IDocumentUiModelForm
    {
        /// <summary>
        /// Set up by InitializeActivityIndicator during GetControl as a picture box docked to fill.
        /// It shows the activity image centered over light gray with alpha 100.
        /// </summary>
        private IUiPictureControl activityIndicator;
        /// <summary>
        /// Formos controlleris
        /// </summary>
        private IUiModelController controller;

        /// <summary>
        /// Called on every ReloadControls, replacing the previous controller. Its OrmDataRow is
        /// read by ChangeFont, Reload and OpenTransitTaxesCalculationWindow, and
        /// SetControlsDispatcher casts it to IMuitineControlsFactory.
        /// </summary>
        protected abstract IUiModelController GetController(Factory factory, MuitineDocumentHead document);

        /// <summary>
        /// May return null. ReloadControls then takes the container from GetCustomContainer and
        /// docks it differently when a read-only label is shown.
        /// </summary>
        protected abstract IUiModelDescriptor GetDescriptor(IUiModelController controller);

        /// <summary>
        /// Source of the document, the main form and Previous/Next navigation. Set in the
        /// constructor and cleared in Dispose.
        /// </summary>
        private PackageManagerUiDispacherItem dispacherItem = null;

        /// <summary>
        /// Current UI container. On each reload it is removed from the form and disposed before a
        /// new one is built.
        /// </summary>
        private IUiContainer container = null;

        /// <summary>
        /// Warning label from GetReadOnlyIndicator. On each reload it is removed and created again,
        /// or stays null when no warning applies.
        /// </summary>
        private IUiControl readonlyIndicator = null;

        /// <summary>
        /// Null until the first ReloadControls finishes. Until then GetControlByDocumentItem
        /// returns null and OnFormActivated skips its update.
        /// </summary>
        private MuitineControlsDispatcher controlsDispatcher = null;

        /// <summary>
        /// Starts with an empty handler, so it is non-null before anyone subscribes. Dispose sets
        /// it to null, after which ShowValidationErrorMessage's null check skips raising it.
        /// </summary>
        public event EventHandler ShowValidationErrorMessageEvent = (a, b) => { };

        /// <summary>
        /// Ar forma buvo įkrauta
        /// </summary>
        protected bool IsFormLoaded { get; set; } = false;

        /// <summary>
        /// Veiksmas, kvieiamas iškart po formos užkrovimo (formos nieko nelaukiant)
        /// </summary>
        private Action<MuitineDocumentUiModelForm> focusOnceAction = null;
        /// <summary>
        /// Makes the managed cleanup in Dispose run only on the first call.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Ar forma maksimizuota...
        /// </summary>
        public virtual bool IsControlsContainerMaximized { get => false; }

        /// <summary>
        /// The dispatcher item is stored before the virtual SetFormCaption runs, so an override can
        /// read DispacherItem and Document. That override runs before any subclass constructor
        /// body, so it may rely only on what this constructor has already set.
        /// </summary>
        public MuitineDocumentUiModelForm(PackageManagerUiDispacherItem dispacherItem)
        {
            // Gives the form the package style that all document forms of this kind share.
            UiFormStyle = UiFormStyle.Package;

            this.dispacherItem = dispacherItem;

            SetFormCaption();
        }

        #region ### Events ###

        /// <summary>
        /// Raised through OnLogicValidateFinished; Dispose drops all subscribers.
        /// </summary>
        public event Action<MuitineDocument> LogicValidateFinished;

        /// <summary>
        /// Clears event subscriptions and the dispatcher item reference so the form no longer holds
        /// handlers or the document. base.Dispose is still called on repeated calls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    LogicValidateFinished = null;
                    focusOnceAction = null;
                    ShowValidationErrorMessageEvent = null;
                    // dispose managed state (managed objects).
                    dispacherItem = null;
                }

                disposedValue = true;
            }

            base.Dispose(disposing);
        }



        #endregion

        #region ### Properties ###

        /// <summary>
        /// Rebuilt by SetControlsDispatcher at the end of each successful ReloadControls.
        /// </summary>
        public MuitineControlsDispatcher ControlsDispatcher { get { return controlsDispatcher; } }

        /// <summary>
        /// Dispečerio elementas (dokumentas)
        /// </summary>
        public PackageManagerUiDispacherItem DispacherItem { get { return this.dispacherItem; } }

        /// <summary>
        /// Dokumento duomenys
        /// </summary>
        public MuitineDocumentHead Document
        {
            get { return this.dispacherItem.DataSource; }
        }

        /// <summary>
        /// Pagrindinė dokumento forma
        /// </summary>
        public MuitineDocumentCollectionUiModelForm MainForm
        {
            // ReloadControls suspends and resumes drawing on this main form around the rebuild.
            get { return dispacherItem.UiDispatcher.MainForm; }
        }

        /// <summary>
        /// Dokumentas
        /// </summary>
        public MuitineDocument MuitineDocument
        {
            // Returns the same DataSource object as Document, under a different type.
            get { return this.dispacherItem.DataSource; }
        }

        /// <summary>
        /// Tik palikta, saderinimui su senom versijom bei Hermesu.
        /// </summary>
        public virtual string Title { get { return ""; } }

        /// <summary>
        /// Kontaineris, laikantis dokumento UI elementus
        /// </summary>
        protected virtual IUiContainer Container { get { return this.container; } }

        /// <summary>
        /// Formos validatorius
        /// </summary>
        protected IUiModelController Controller { get { return controller; } }

        /// <summary>
        /// Ar forma visada turi būti pieštama atnaujinta wMultiDocuemtFormoje nuo pat pradžių..
        /// Nustato, ar prisieytejus ant formos bus privalomai atnaujinami valdikliai iš objketo (db)...
        /// </summary>
        public bool MustUpdate { get; internal set; }

        #endregion

        #region ### Virtual methods ###

        /// <summary>
        /// Refreshes the main menu through UiSystem.StartNew. When MustUpdate was set and a
        /// controls dispatcher exists, it pushes data into the controls once. It then clears the
        /// flag so later activations skip the update.
        /// </summary>
        public override void OnFormActivated()
        {
            base.OnFormActivated();
            // The menu refresh goes through UiSystem.StartNew instead of being called directly
            // from the activation handler.
            UiSystem.StartNew(() => UiSystem.MainForm.RefreshMenu());
            if (MustUpdate && ControlsDispatcher != null)
            {
                ControlsDispatcher.Update(false);
                MustUpdate = false;
            }
        }

        public async void ChangeFont()
        {
            // The controller's row is taken as the document whose print font name is read and
            // changed.
            var document = Controller.OrmDataRow as MuitineDocumentHead;

            var dataSource = new FontDataSource() { FontName = document.PrintFontName };

            // The picker is seeded with the current print font name. Cancel returns before the
            // document is touched.
            if (UiSystem.ShowDialog(() =>
            {
                var fontPicker = new FontPickerUiModelForm();
                fontPicker.Initialize(Factory, dataSource);
                return fontPicker.GetControl() as IUiForm;
            }) == DialogResult.Cancel) return;
            // Any result other than Cancel stores the picked name, then asks the document to
            // reload its form.
            document.PrintFontName = dataSource.FontName;
            await document.ReloadForm();
        }


        public virtual async Task Reload()
        {
            // Does nothing until OnAfterFormLoad has set IsFormLoaded, so reload requests that
            // arrive during loading are ignored.
            if (IsFormLoaded)
            {
                var document = Controller.OrmDataRow as MuitineDocumentHead;
                // Remembers the current validation mode; a null document counts as false.
                var validationMode = document?.IsValidationMode ?? false;
                try
                {
                    // Validation mode is off while the controls are rebuilt. The finally block
                    // restores the saved value even if ReloadControls throws.
                    if (document != null) document.IsValidationMode = false;
                    // Read before ReloadControls, because ReloadControls ends with OnFocusOnce,
                    // which runs and clears the pending action. The first control gets focus only
                    // when no focus-once action was pending.
                    var focusFirstControl = focusOnceAction == null;
                    await ReloadControls();
                    if (focusFirstControl) UiForm.FirstControl?.Focus();
                }
                finally
                {
                    if (document != null) document.IsValidationMode = validationMode;
                }
            }
        }

        /// <summary>
        /// Prisegtis prie duomenų kolekcijos įvykių kurie atsiranda ignoruojant trigerius..
        /// </summary>
        /// <param name="sender"></param>
        public virtual void AttachFormEvents(MuitineDocumentHead sender)
        {
            // Each call subscribes one more handler. Every ReloadFormRequest starts Reload through
            // UiSystem.StartNew.
            sender.ReloadFormRequest += () => UiSystem.StartNew(async () => await Reload());
        }

        /// <summary>
        /// Nustatome veiksmą, kuris biegtelės iškart po to, kai bus parodyta forma (neprarud aktyvumo)
        /// </summary>
        /// <param name="action"></param>
        public void SetFocusOnceAction(Action<MuitineDocumentUiModelForm> action)
        {
            // Replaces any action still pending. It runs at the end of the next ReloadControls
            // that gets past building the controls.
            focusOnceAction = action;
        }

        /// <summary>
        /// Vykdomas tuomet, kai forma jau parodyta ekrane (tik vieną kartą)
        /// </summary>
        internal void OnFocusOnce()
        {
            // The field is cleared only after the action returns. If the action throws, it stays
            // set, and the exception is shown by ReloadControls' error handler.
            if (focusOnceAction != null)
            {
                focusOnceAction(this);
                focusOnceAction = null;
            }
        }

        /// <summary>
        /// IsInitialized is false while the shell is configured and true once it is done. Any
        /// exception is shown in an exception box and null is returned, so callers must handle a
        /// null control.
        /// </summary>
        public override IUiControl GetControl()
        {
            IUiForm ret = base.GetControl() as IUiForm;
            try
            {
                IsInitialized = false;
                ret.BackColor = Color.White;

                InitializeActivityIndicator();


                ret.AutoScroll = true;

                // A Point built from a Size takes the width as X and the height as Y. For example,
                // a document area of 800x600 places the form at (800, 600).
                ret.Location = new Point(dispacherItem.UiDispatcher.MainForm.DocumentArea.Size);
                ret.KeyUpped += delegate (object sender, EventArgs e)
                {
                    KeyPressedEventArgs args = e as KeyPressedEventArgs;

                    // The key name "Next" moves forward and "PageUp" moves back. With Control
                    // held, the page-sized step (true) is used instead of the single step.
                    if (args != null && !args.Control && args.KeyPressedChar == "Next") this.Next();
                    else if (args != null && args.Control && args.KeyPressedChar == "Next") this.Next(true);
                    else if (args != null && !args.Control && args.KeyPressedChar == "PageUp") this.Previous();
                    else if (args != null && args.Control && args.KeyPressedChar == "PageUp") this.Previous(true);
                };


                IsInitialized = true;
            }
            catch (Exception x)
            {
                UiExceptionBox.Show(x);
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Persokame atgal, yra dvi galimybės 1) losta 2) PageUp(puslapiu)
        /// </summary>
        /// <param name="page"></param>
        public void Previous(bool page = false)
        {
            // Both directions delegate to the dispatcher item, which decides what a step or a page
            // means.
            DispacherItem.Previous(page);
        }

        /// <summary>
        /// Persokame į priekį, yra dvi galimybės 1) losta 2) PageDown(puslapiu)
        /// </summary>
        /// <param name="page"></param>
        public void Next(bool page = false)
        {
            DispacherItem.Next(page);
        }

        /// <summary>
        /// Gali grąžinti NULL jeigu formas ar jos kontroleris nepaskyrė
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public IUiBindableControl GetControlByBinding(IDocument document)
        {
            // Returns null before the form exists. Otherwise it compares each bindable control's
            // BindingObject with the given document by reference and returns the first match.
            if (UiForm == null) return null;

            return UiForm.GetIUiControls(true).Where(item => item is IUiBindableControl).Cast<IUiBindableControl>().ToList().FirstOrDefault(item => item.BindingObject == document);
        }

        /// <summary>
        /// Gali grąžinti NULL
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public IUiBindableControl GetControlByDocumentItem(IDocument dataSource)
        {
            // Null before the controls dispatcher is created, or when the dispatcher finds no
            // control.
            return controlsDispatcher?.GetControlByDocumentItem(dataSource);
        }

        public IUiBindableControl GetControlByDocumentItemAndTabIndex(IDocument dataSource, int tabIndex)
        {
            // Only document groups are looked up with the tab index. For any other item the
            // tabIndex argument is ignored.
            if (dataSource is DocumentGroup)
                return controlsDispatcher.GetControlByDocumentItemAndTabIndex(dataSource, tabIndex);
            return controlsDispatcher.GetControlByDocumentItem(dataSource);
        }

        /// <summary>
        /// Empty rectangle if control for document item doesn't exist..
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public Rectangle GetControlScreenLocation(IDocument dataSource)
        {
            // A default Rectangle is all zeros, and that is what is returned when no control is
            // bound to the item.
            Rectangle sr = new Rectangle();

            var control = this.GetControlByBinding(dataSource);

            // Combines the control's on-screen location with its size.
            if (control != null) sr = new Rectangle(control.ScreenRectangle.Location, control.Size);

            return sr;
        }

        /// <summary>
        /// The base form is always available; subclasses override this to restrict it.
        /// </summary>
        public virtual bool IsFormAvailable()
        {
            return true;
        }

        /// <summary>
        /// Formai pabaigus krautis, perkraunami jos valdikliai
        /// </summary>
        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            // Set before the rebuild is posted, so Reload calls made from now on go ahead.
            IsFormLoaded = true;
            // Posting to the UI synchronization context runs ReloadControls after the current load
            // handling returns instead of inside it.
            UiSystem.Context.Post(async state => await ReloadControls(), null);
        }

        /// <summary>
        /// Perkraunam formą, kad atsinaujintų duomenys... Pirmiausia reikia išvalyti formą, o tada atnaujinti...
        /// </summary>
        public async Task ReloadControls()
        {
            // Steps run in order: remove the old UI, build the controller, build the container,
            // lay it out, add the warning label, position the form, rebuild the dispatcher, run
            // the hooks and then the focus action. Any failure shows a formatted error and is not
            // rethrown.
            try
            {
                var dataSource = dispacherItem.DataSource as MuitineDocumentHead;

                // Drawing of the main form is suspended for the whole rebuild. The finally block
                // resumes it even after an error.
                MainForm.UiForm?.SuspendDrawing();

                dispacherItem.Refresh();

                //Prieš tai reikįtų pašalinti jau esamą kontrolę..
                if (container != null)
                {
                    // The old container is taken off the form and disposed before the new
                    // controller and container are built.
                    UiForm.RemoveControl(container);
                    //Pašaliname seną.. atlaisviname senam zingsniui skirtą atmintį
                    (container as IDisposable).Dispose();
                }
                // The old label is only removed; a new one is created below if still needed.
                if (readonlyIndicator != null) UiForm.RemoveControl(readonlyIndicator);

                //Pritaikom
                controller = GetController(Factory, dataSource);

                // A descriptor is preferred. When it is null, the subclass's GetCustomContainer
                // supplies the container and isCustomContainer records that choice.
                var descriptor = GetDescriptor(this.controller);
                //Pirmiausia bandom rasti descriptorių...
                var isCustomContainer = false;
                if (descriptor != null)
                {
                    descriptor.Initialize(Factory);
                    this.container = descriptor.GetControl() as IUiContainer;
                }
                else
                {
                    container = GetCustomContainer(controller);
                    isCustomContainer = true;
                }

                UiForm.AddControl(container);
                container.BringToFront();

                // A maximized container fills the form. Otherwise it is anchored at the origin and
                // the form width is fixed to the container width plus 30. For example, a 600-wide
                // container gives a minimum width and width of 630, with no height minimum.
                if (IsControlsContainerMaximized)
                {
                    container.UiDockStyle = UiDockStyle.Fill;
                }
                else
                {
                    container.UiAnchorStyle = UiAnchorStyle.All;

                    container.Location = new Point(0, 0);
                    UiForm.MinimumSize = new Size(container.Width + 30,0);
                    UiForm.Width = UiForm.MinimumSize.Width;
                }

                // When a warning label exists, its Top docking overrides the layout above. A
                // custom container switches to Fill and a descriptor container to Top.
                readonlyIndicator = GetReadOnlyIndicator(dataSource, isCustomContainer);
                if (readonlyIndicator != null)
                {
                    if (isCustomContainer) container.UiDockStyle = UiDockStyle.Fill;
                    else container.UiDockStyle = UiDockStyle.Top;
                    UiForm.AddControl(readonlyIndicator);
                }

                // The form is positioned only after the container and label are in place.
                dispacherItem.AdjustFormLocation();

                // The dispatcher is rebuilt after the new controls exist, so it wraps the current
                // container and controller.
                SetControlsDispatcher();

                // The synchronous hook runs first, then the asynchronous one. The focus-once
                // action runs last so it sees the finished form.
                AfterReloadControls();
                await AfterReloadControlsAsync();

                OnFocusOnce();
            }
            catch (Exception ex)
            {
                //Jeigu bus kažkas fatalaus, kad negalim uzkrauti formos toliau, parodom klaidą ir rodom errorą nuo ankstesnio steipo...
                //Šiurkštu, bet greita.
                var sb = new StringBuilder();
                // The message puts the form title in a heading, the exception message in bold and
                // the stack trace in a left-aligned block. The base Title is empty unless a
                // subclass overrides it.
                sb.AppendLine($"# Formos \"{Title}\" inicializacijos metu įvyko klaida, todėl formos parodyti nepavyks")
                .AppendLine()
                .AppendLine()
                  .AppendLine("**" + ex.Message + "**")
                  .AppendLine()
                 .AppendLine()
                  .Append("{.markdown-body-left}").AppendLine(ex.StackTrace ?? "");

                // The error is shown with a single OK button and an error icon; the exception goes
                // no further.
                MuitineMarkupWarning.Show(sb.ToString(), "\\?\\!&Ok", "", UiMessageBoxIcon.Error);
            }
            finally
            {
                MainForm.UiForm?.ResumeDrawing(true);
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// Ar rodyti elementą priklausoma nuo dokumento status'o..
        /// </summary>
        /// <returns></returns>
        public virtual IUiControl GetReadOnlyIndicator(Fendezo.Muitine.Customs.BD.MuitineDocumentHead dataSource, bool isCustomContainer = false)
        {
            // Checks run in order: XML conversion, then PMF conversion, then a save blocked under
            // an active locking mode with a lock owner. Otherwise a blocked save gets the
            // user-permission text. When none applies, null means no label. For example, CanSave
            // false with LockingMode None gives CanUserSaveWarningText even if a lock user is set.
            string lbText = null;

            if(dataSource.IsConvertedFromXML) lbText = dataSource.CanSaveFromXmlWarningText;
            else if(dataSource.IsConvertedFromPmf) lbText = dataSource.CanSaveFromPmfWarningText;
            else if (!dataSource.CanSave && MuitineApplication.Environment.CoreModule.LockingMode != MuitineDocumentLockingMode.None && !string.IsNullOrEmpty(dataSource?.LockInfo?.User))
            {
                lbText = dataSource.OtherUserLockedWarningText;
            }
            else if (!dataSource.CanSave && (MuitineApplication.Environment.CoreModule.LockingMode == MuitineDocumentLockingMode.None || string.IsNullOrEmpty(dataSource?.LockInfo?.User)))
            {
                lbText = dataSource.CanUserSaveWarningText;
            }
            else
            {
                return null;
            }

            //Sukuriam ir papuosiam...
            var lb = Factory.UserInterface.TextBoxes.MultilineLabel;
            // The label text comes from the document's warning text for whichever check matched.
            lb.Text = lbText;
            lb.UiDockStyle = UiDockStyle.Top;
            lb.ForeColor = Color.Brown;
            lb.UiBorderStyle = UiBorderStyle.Solid;
            // The warning is shown as brown text with a solid border, in a 10-point regular
            // sans-serif font.
            lb.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

            return lb;
        }

        protected void ShowValidationErrorMessage(object sender, EventArgs e)
        {
            // Passes sender and arguments straight through to the public event.
            if (ShowValidationErrorMessageEvent != null) ShowValidationErrorMessageEvent(sender, e);
        }

        /// <summary>
        /// In favor of using UiForm in place of these stupid containers
        /// </summary>
        /// <returns></returns>
        protected virtual IUiContainer GetCustomContainer(IUiModelController controller)
        {
            // The base returns null. A subclass whose GetDescriptor can return null must override
            // this to supply the container.
            return null;
        }

        /// <summary>
        /// Forma perkrauta, iškviečiama iš ReloudControls() metodo
        /// </summary>
        protected virtual void AfterReloadControls()
        {
        }
        /// <summary>
        /// Asinchroninis ReloudedControls, naujai pagalba čia galėsime kalbėti ir rungia ajax operacijas. 
        ///  Tikriausiai reiks pakeisti visus formų API į async, kad naudojant sinchronizcaiją WhenAll..
        /// </summary>
        /// <returns></returns>
        protected virtual async Task AfterReloadControlsAsync()
        {
            // Awaited in ReloadControls after AfterReloadControls and before the focus-once
            // action.
            await Task.CompletedTask;
        }

        protected void OnLogicValidateFinished(MuitineDocument sender)
        {
            // Raises LogicValidateFinished only when it has subscribers.
            if (LogicValidateFinished != null) LogicValidateFinished(sender);
        }

        /// <summary>
        /// Pagalbinis UI metodas
        /// </summary>
        /// <param name="eventArgs"></param>
        protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
        {
            UiSystem.RunDataTaskForm(eventArgs, true);
        }

        protected void SetControlsDispatcher()
        {
            // The controller is passed with an as-cast, so a controller that does not implement
            // IMuitineControlsFactory reaches the dispatcher as null.
            controlsDispatcher = new MuitineControlsDispatcher(UiForm, this.controller as IMuitineControlsFactory);
        }

        /// <summary>
        /// Called from the constructor; the base sets no caption.
        /// </summary>
        protected virtual void SetFormCaption()
        { }

        /// <summary>
        /// Apimti metodai, kurie naudojami iš CustomsBD srities...
        /// </summary>
        /// <param name="ex"></param>
        protected void ShowException(Exception ex)
        {
            // When called off the main form's thread, it re-invokes itself there and blocks the
            // caller until the box is closed. With no main form it shows the box on the current
            // thread.
            if (UiSystem.MainForm != null && UiSystem.MainForm.InvokeRequired)
            {
                var result = UiSystem.MainForm.BeginInvoke(new Action<Exception>(ShowException), ex);
                result.AsyncWaitHandle.WaitOne();
            }
            else
                UiExceptionBox.Show(ex);
        }

        protected void ShowPickerForm(Func<UiModelForm> formGetter, DataSourceEventArgs eventArgs)
        {
            // Off the UI thread it marshals to ShowRequestForm, which runs the same dialog logic.
            // On the UI thread the form comes from formGetter. OK clears eventArgs.Cancel and any
            // other result sets it.
            if (UiSystem.MainForm != null && UiSystem.MainForm.InvokeRequired)
            {
                var result = UiSystem.MainForm.BeginInvoke(new Action<Func<UiModelForm>, DataSourceEventArgs>(ShowRequestForm), formGetter, eventArgs);
                result.AsyncWaitHandle.WaitOne();
            }
            else
            if (UiSystem.ShowDialog(() =>
            {
                var dataforGerForm = formGetter();
                IUiForm outControl = dataforGerForm.GetControl() as IUiForm;
                return outControl;
            } ) == DialogResult.OK)
            {
                eventArgs.Cancel = false;
            }
            else
                eventArgs.Cancel = true;
        }

        /// <summary>
        /// Same marshalling and result rule as ShowPickerForm: the caller reads the outcome from
        /// eventArgs.Cancel after this returns.
        /// </summary>
        protected void ShowRequestForm(Func<UiModelForm> formGetter, DataSourceEventArgs eventArgs)
        {
            if (UiSystem.MainForm != null && UiSystem.MainForm.InvokeRequired)
            {
                var result = UiSystem.MainForm.BeginInvoke(new Action<Func<UiModelForm>, DataSourceEventArgs>(ShowRequestForm), formGetter, eventArgs);
                result.AsyncWaitHandle.WaitOne();
            }
            else
            if (UiSystem.ShowDialog(() =>
            {
                var dataforGerForm = formGetter();
                IUiForm outControl = dataforGerForm.GetControl() as IUiForm;
                return outControl;
            } ) == DialogResult.OK)
                eventArgs.Cancel = false;
            else
                eventArgs.Cancel = true;
        }

        protected void ShowWarning(string message, string caption, UiMessageBoxIcon icon)
        {
            // Marshals like ShowException. The box uses the localized OK label as its button text.
            if (UiSystem.MainForm != null && UiSystem.MainForm.InvokeRequired)
            {
                var result = UiSystem.MainForm.BeginInvoke(new Action<string, string, UiMessageBoxIcon>(ShowWarning), message, caption, icon);
                result.AsyncWaitHandle.WaitOne();
            }
            else
                UiWarnBox.Show(message, Lang.GetString("DDS_CMD_OK"), caption, icon);
        }

        /// <summary>
        /// The indicator is only built here.
        /// </summary>
        private void InitializeActivityIndicator()
        {
            activityIndicator = Factory.UserInterface.Pictures.PictureBox;
            activityIndicator.UiPictureSizeMode = UiPictureSizeMode.Center;
            activityIndicator.Image = BitmapResources.ActivityIndicator;
            activityIndicator.BackColor = System.Drawing.Color.FromArgb(100, Color.LightGray);
            activityIndicator.UiDockStyle = UiDockStyle.Fill;
        }

        /// <summary>
        /// Opens a modal transit tax window for the document behind the controller's row. The row
        /// is either the document itself or a good whose parent document is used. The result is
        /// ignored.
        /// </summary>
        public void OpenTransitTaxesCalculationWindow()
        {
            UiSystem.ShowDialog(() =>
            {
                // Taken as the BD document when the row is one; otherwise the row is cast to a
                // good and its parent document is used.
                var doc = (this.Controller.OrmDataRow is BDDocument) ? this.Controller.OrmDataRow as BDDocument : (this.Controller.OrmDataRow as BDGood).Document as BDDocument;
                var goodsList = (new TransitGoodsList(doc.Goods)) ;
                // The same goodsList instance is handed both to the descriptor factory and to the
                // form, so both work on one list.
                var trudViewForm = new TransitTaxesListUiModelForm<TransitGoodItem>(doc, Lang.GetString("MokesciaiGarantija"), _document => new TransitTaxesUiModelListDescriptor(_document, goodsList), null , goodsList );
                trudViewForm.Initialize(Factory);
                return trudViewForm.GetControl() as IUiForm;
            });
        }

        /// <summary>
        /// Sinchronizuoja papildomus dokumentus ir aktyvuoja dabartinį dokumentą, o jeigu jo nėra - nurodyto tipo dokumentą.
        /// </summary>
        /// <param name="existingDocuments"></param>
        /// <param name="activeDocument"></param>
        protected async Task OpenAdditionalDocuments(IEnumerable<MuitineDocumentEditArgs> existingDocuments = null, MuitineDocumentType activeDocument = MuitineDocumentType.General)
        {
            // Builds the additional documents from the current document's edit args and lets the
            // dispatcher reconcile them with existingDocuments.
            var dataSource = DispacherItem?.DataSource as MuitineDocumentHead;

            var muitineDocuments = dataSource?.GetAdditionalDocuments(dataSource?.GetMuitineDocumentEditArgs());

            // Synchronization and data preparation finish before the documents list is read below,
            // so the lookup sees the reconciled list.
            await DispacherItem.UiDispatcher.SynchronizeDocuments(muitineDocuments, existingDocuments);
            await DispacherItem.AfterPrepareDataAsync();

            //Ieškanti papildomo dokumento ir jeigu nėra, nustatoma į pradinį dokumento tipą..
            var docs = DispacherItem?.UiDispatcher?.Documents;

            // The current document is matched by its identity string first (one not saved yet, with
            // no identity, by itself); otherwise the first document of the requested kind is taken.
            var item = docs?.FirstOrDefault(it => it?.EditArgs?.Identity == null ? it == DispacherItem : it.EditArgs.Identity.ToString() == dataSource?.IdentityString) 
                ?? docs?.FirstOrDefault(it => it.EditArgs.DocumentKind == activeDocument);

            //2017-04-26 - Tikroji grupė visad yra 0...
            PackegeManagerDispatcherItemButton pBtn = item?.Buttons?.FirstOrDefault();

            // Activates the first button of the matched document, passing this form. When nothing
            // matched or it has no buttons, nothing is activated.
            if (pBtn != null) 
                await pBtn.ActivateFormAsync(this);
                
        }
        /// <summary>
        /// Empty hook in the base, given the document before a goods function runs; subclasses
        /// override it.
        /// </summary>
        public virtual void BeforeGoodFunctionRun(MuitineDocumentHead document)
        {
            
        }

        #endregion
    }
}
