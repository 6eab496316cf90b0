/*
 * Builds and drives an editing screen for an ie07_1 record: every field is a Lazy control created
 * on first read of its property, bound by column name to the data source, and several controls
 * call UpdateScreenElements from their change events. UpdateScreenElements then recomputes tab
 * availability, the status text colour, and which boxes are enabled or visible from flags on the
 * data source and the edit mode. Three async methods talk to the EMV communicator: UpdateStatus
 * asks for new messages and refreshes the record, and SendIE07Message and SendIE44Message save the
 * record and send a clean database copy of it as a CC007A or CC044A message.
 */
#pragma warning disable IDE1006
#pragma warning disable FORMS1001
#pragma warning disable FORMS1006

using System;
using System.Drawing;

using System.Threading.Tasks;
using System.Windows.Forms;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Emv;
using Fendezo.Muitine.ExternalOrder;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.TraderRegister.IE07
{
    public class IE07UiModelController : MuitineUiModelController<ie07_1>
    {
        /// <summary>
        /// Each Lazy field is assigned in InitializeControls and builds its control on the first
        /// read of its property, so a property must not be read before InitializeControls has run.
        /// </summary>
        private Lazy<UiModelControl> mrnTextBox;
        private Lazy<UiModelControl> mrnDataTextBox;
        private Lazy<UiModelControl> psudVietaTextBox;
        private Lazy<UiModelControl> pDataTextBox;
        private Lazy<UiModelControl> sutBuvVietaTextBox;
        private Lazy<UiModelControl> sutBuvVietosKodTextBox;
        private Lazy<UiModelControl> muitSandTextBox;
        private Lazy<UiModelControl> igaliotaVietaTextBox;
        private Lazy<UiModelControl> transportasTextBox;
        private Lazy<UiModelControl> transportasOriginalTextBox;
        private Lazy<UiModelControl> supProcButton;
        private Lazy<UiModelControl> muitIstaigaTextBox;
        private Lazy<UiModelControl> bukleTextBox;
        private Lazy<UiModelControl> plombNepazeistChk;
        private Lazy<UiModelControl> atitinkaChk;
        private Lazy<UiModelControl> iskrovimoPabaigaChk;
        private Lazy<UiModelControl> iskrovimoDataTextBox;
        private Lazy<UiModelControl> prekiuTextBox;
        private Lazy<UiModelControl> prekiuOriginalTextBox;
        private Lazy<UiModelControl> brutoTextBox;
        private Lazy<UiModelControl> brutoOriginalTextBox;
        private Lazy<UiModelControl> vietuSkTextBox;
        private Lazy<UiModelControl> vietuSkOriginalTextBox;
        private Lazy<UiModelControl> plombaNrTextBox;
        private Lazy<UiModelControl> iskrRezTextBox;
        private Lazy<UiModelControl> tikrRezTextBox;
        private Lazy<UiModelControl> routeEventChk;
        private Lazy<UiModelControl> eventPlaceTextBox;
        private Lazy<UiModelControl> eventCountryTextBox;
        private Lazy<UiModelControl> eventRegisteredNtksChk;
        private Lazy<UiModelControl> eventIsIncidentChk;
        private Lazy<UiModelControl> eventIncidentInfoTextBox;
        private Lazy<UiModelControl> eventIncidentDateTextBox;
        private Lazy<UiModelControl> eventIncidentPlaceTextBox;
        private Lazy<UiModelControl> eventIncidentCountryTextBox;
        private Lazy<UiModelControl> eventIncidentInstitutionTextBox;
        private Lazy<UiModelControl> eventReloadDateTextBox;
        private Lazy<UiModelControl> eventReloadPlaceTextBox;
        private Lazy<UiModelControl> eventReloadCountryTextBox;
        private Lazy<UiModelControl> eventReloadInstitutionTextBox;
        private Lazy<UiModelControl> eventReloadTransportTextBox;
        private Lazy<UiModelControl> eventReloadTransportCountryTextBox;
        private Lazy<UiModelControl> eventContainerTextBox;
        private Lazy<UiModelControl> eventSealNoTextBox;
        private Lazy<UiModelControl> sheetNoTextBox;
        private Lazy<UiModelControl> pinTextBox;
        /// <summary>
        /// The remarks control starts hidden, and UpdateScreenElements shows it only in edit mode
        /// while l44atitink is false.
        /// </summary>
        private Lazy<IUiControl> labelPastaba;
        private Lazy<IUiControl> goodsContainer;
        private Lazy<IUiControl> baseInfoContainer;
        /// <summary>
        /// Set only when BaseInfoContainer is first read; the descriptor receives this controller
        /// rather than the data source.
        /// </summary>
        private IE0744PreviewUiModelDescriptor descriptor;
        private Lazy<IUiControl> pageFrameControl;
        private Lazy<UiModelControl> unloadTypePicker;
        /// <summary>
        /// Stays null until PageFrameControl is first read, which is why UpdateScreenElements
        /// reaches it only through null-conditional calls.
        /// </summary>
        private UiModelPageFrameDescriptor pageFrameDescriptor;
        /// <summary>
        /// Created once inside the page frame factory, and the RouteEvent tab's factory returns
        /// this same instance each time it is asked.
        /// </summary>
        private IE07PreviewEventUiModelDescriptor routeEventDescriptor;
        /// <summary>
        /// Keeps the first-row selection and focus in the goods list to one run after the first
        /// finished load of a saved record; it is cleared inside the queued UI task.
        /// </summary>
        private bool isFirstTime = true;
        /// <summary>
        /// Remains null until GoodsContainer is first read, so Ie072descriptor also returns null
        /// before that.
        /// </summary>
        IE072ListUiModelDescriptor ie072descriptor = null;

        public IE07UiModelController() { }
        /// <summary>
        /// Uses an existing ie07_1 record as the data source.
        /// </summary>
        public IE07UiModelController(Factory factory, ie07_1 dataSource) : base(factory, dataSource) { }

        /// <summary>
        /// Passes a new empty SimpleDataRow to the base instead of a loaded record.
        /// </summary>
        public IE07UiModelController(Factory factory) : base(factory, new Klevas.Core.Orm.SimpleDataRow())
        {
        }

        /// <summary>
        /// Lets any IOrmDataRow serve as the data engine.
        /// </summary>
        public IE07UiModelController(Factory factory, Klevas.Core.Orm.IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
        }

        /// <summary>
        /// Reading this property creates the MRN box on first access, together with its change
        /// handler.
        /// </summary>
        public UiModelControl MrnTextBox
        {
            get
            {
                return mrnTextBox.Value;
            }
        }


        public UiModelControl MrnDataTextBox
        {
            get
            {
                return mrnDataTextBox.Value;
            }
        }


        public UiModelControl PsudVietaTextBox
        {
            get
            {
                return psudVietaTextBox.Value;
            }
        }


        public UiModelControl PDataTextBox
        {
            get
            {
                return pDataTextBox.Value;
            }
        }


        public UiModelControl SutBuvVietaTextBox
        {
            get
            {
                return sutBuvVietaTextBox.Value;
            }
        }


        public UiModelControl SutBuvVietosKodTextBox
        {
            get
            {
                return sutBuvVietosKodTextBox.Value;
            }
        }


        public UiModelControl MuitSandTextBox
        {
            get
            {
                return muitSandTextBox.Value;
            }
        }


        public UiModelControl IgaliotaVietaTextBox
        {
            get
            {
                return igaliotaVietaTextBox.Value;
            }
        }


        public UiModelControl TransportasTextBox
        {
            get
            {
                return transportasTextBox.Value;
            }
        }


        public UiModelControl TransportasOriginalTextBox
        {
            get
            {
                return transportasOriginalTextBox.Value;
            }
        }


        public UiModelControl SupProcButton
        {
            get
            {
                return supProcButton.Value;
            }
        }


        public UiModelControl PlombNepazeistChk
        {
            get
            {
                return plombNepazeistChk.Value;
            }
        }


        public UiModelControl AtitinkaChk
        {
            get
            {
                return atitinkaChk.Value;
            }
        }


        public UiModelControl IskrovimoPabaigaChk
        {
            get
            {
                return iskrovimoPabaigaChk.Value;
            }
        }


        public UiModelControl IskrovimoDataTextBox
        {
            get
            {
                return iskrovimoDataTextBox.Value;
            }
        }


        public UiModelControl BukleTextBox
        {
            get
            {
                return bukleTextBox.Value;
            }
        }


        public UiModelControl MuitIstaigaTextBox
        {
            get
            {
                return muitIstaigaTextBox.Value;
            }
        }


        public UiModelControl PrekiuTextBox
        {
            get
            {
                return prekiuTextBox.Value;
            }
        }


        public UiModelControl PrekiuOriginalTextBox
        {
            get
            {
                return prekiuOriginalTextBox.Value;
            }
        }


        public UiModelControl BrutoTextBox
        {
            get
            {
                return brutoTextBox.Value;
            }
        }


        public UiModelControl BrutoOriginalTextBox
        {
            get
            {
                return brutoOriginalTextBox.Value;
            }
        }


        public UiModelControl VietuSkTextBox
        {
            get
            {
                return vietuSkTextBox.Value;
            }
        }


        public UiModelControl VietuSkOriginalTextBox
        {
            get
            {
                return vietuSkOriginalTextBox.Value;
            }
        }


        public UiModelControl PlombaNrTextBox
        {
            get
            {
                return plombaNrTextBox.Value;
            }
        }


        public UiModelControl IskrRezTextBox
        {
            get
            {
                return iskrRezTextBox.Value;
            }
        }


        public UiModelControl TikrRezTextBox
        {
            get
            {
                return tikrRezTextBox.Value;
            }
        }

        public UiModelControl RouteEventChk
        {
            get => routeEventChk.Value;
        }

        public UiModelControl EventPlaceTextBox
        {
            get => eventPlaceTextBox.Value;
        }

        public UiModelControl EventCountryTextBox
        {
            get => eventCountryTextBox.Value;
        }

        public UiModelControl EventRegisteredNtksChk
        {
            get => eventRegisteredNtksChk.Value;
        }

        public UiModelControl EventIsIncidentChk
        {
            get => eventIsIncidentChk.Value;
        }

        public UiModelControl EventIncidentInfoTextBox
        {
            get => eventIncidentInfoTextBox.Value;
        }

        public UiModelControl EventIncidentDateTextBox
        {
            get => eventIncidentDateTextBox.Value;
        }

        public UiModelControl EventIncidentPlaceTextBox
        {
            get => eventIncidentPlaceTextBox.Value;
        }

        public UiModelControl EventIncidentCountryTextBox
        {
            get => eventIncidentCountryTextBox.Value;
        }

        public UiModelControl EventIncidentInstitutionTextBox
        {
            get => eventIncidentInstitutionTextBox.Value;
        }

        public UiModelControl EventReloadDateTextBox
        {
            get => eventReloadDateTextBox.Value;
        }
        public UiModelControl EventReloadPlaceTextBox
        {
            get => eventReloadPlaceTextBox.Value;
        }
        public UiModelControl EventReloadCountryTextBox
        {
            get => eventReloadCountryTextBox.Value;
        }
        public UiModelControl EventReloadInstitutionTextBox
        {
            get => eventReloadInstitutionTextBox.Value;
        }
        public UiModelControl EventReloadTransportTextBox
        {
            get => eventReloadTransportTextBox.Value;
        }
        public UiModelControl EventReloadTransportCountryTextBox
        {
            get => eventReloadTransportCountryTextBox.Value;
        }
        public UiModelControl EventContainerTextBox
        {
            get => eventContainerTextBox.Value;
        }

        public UiModelControl EventSealNoTextBox
        {
            get => eventSealNoTextBox.Value;
        }

        public UiModelControl SheetNoTextBox
        {
            get => sheetNoTextBox.Value;
        }

        /// <summary>
        /// Exposes the control stored in pinTextBox; UpdateScreenElements sets its visibility.
        /// </summary>
        public UiModelControl CCCPinTextBox
        {
            get => pinTextBox.Value;
        }

        public IUiControl LabelPastaba
        {
            get
            {
                return labelPastaba.Value;
            }
        }

        public IUiControl GoodsContainer
        {
            get
            {
                return goodsContainer.Value;
            }
        }

        public IUiControl BaseInfoContainer
        {
            get
            {
                return baseInfoContainer.Value;
            }
        }

        /// <summary>
        /// Plain field read with no lazy creation behind it; read GoodsContainer first if a
        /// descriptor is needed.
        /// </summary>
        public IE072ListUiModelDescriptor Ie072descriptor
        {
            get
            {
                return ie072descriptor;
            }
        }

        /// <summary>
        /// Reading this builds the whole page frame, including its HandleCreated and
        /// SelectedTabChanged hooks.
        /// </summary>
        public IUiControl PageFrameControl { get => pageFrameControl.Value; }
        public UiModelControl UnloadTypePicker { get => unloadTypePicker.Value; }

        /// <summary>
        /// The base controls are initialised first, and then each field gets a factory delegate; no
        /// control is created in this method.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();

            // When the MRN changes, the data source updates itself from it before the screen is
            // recomputed, so UpdateScreenElements sees the updated flags; input is upper-cased and
            // capped at 18 characters.
            mrnTextBox = new Lazy<UiModelControl>(() =>
            {
                var result = GetUpperCaseTextBox("cmrn", 135, true);
                result.ValueChanged += (s) =>
                {
                    DataSource.UpdateByMrn();
                    UpdateScreenElements();
                };
                result.MaxLength = 18;
                return result;
            });

            mrnDataTextBox = new Lazy<UiModelControl>(() => GetDateBox("dmrndata", 80, true));

            psudVietaTextBox = new Lazy<UiModelControl>(() => GetTextBox("cpranvieta", 135, true, true));

            // Besides the helper's binding, the date box is bound to dprandata again, put into
            // edit mode on the control itself, and refreshed so it shows the current value at
            // once.
            pDataTextBox = new Lazy<UiModelControl>(() =>
            {
                var result = GetDateBox("dprandata", 80, true);
                result.SetBinding(dataSource, "dprandata");
                result.IsEditMode = true;
                result.UpdateBinding();
                return result;
            });

            sutBuvVietaTextBox = new Lazy<UiModelControl>(() => GetTextBox("csutbuvvt", 135, true, true));

            // Each picker pairs a lookup reference on the data source with a factory for its inner
            // upper-case text box bound to the named column.
            sutBuvVietosKodTextBox = new Lazy<UiModelControl>(() =>
                GetPicker(
                    dataSource.BuvVietosKodasReference,
                    () => GetUpperCaseTextBox("csutbuvkod", 10), 135, false, false));

            muitSandTextBox = new Lazy<UiModelControl>(() =>
                GetPicker(
                    dataSource.MuitSandReference,
                    () => GetUpperCaseTextBox("csandkod", 10), 135, false, false));

            igaliotaVietaTextBox = new Lazy<UiModelControl>(() =>
                GetPicker(
                    dataSource.PrbuvvieReference,
                    () => GetUpperCaseTextBox("cigalbuvkd", 10), 135, false, false));

            supProcButton = new Lazy<UiModelControl>(() => GetCheckBox("lsupproc", 20, 20, false));

            muitIstaigaTextBox = new Lazy<UiModelControl>(() =>
                GetPicker(
                    dataSource.MuitIstaigaReference,
                    () => GetUpperCaseTextBox("cmuitist", 10), 135, true, true));

            // Uses a read-only view box bound to NtksStatusDescription in bold; its text colour is
            // not fixed here and is set on each UpdateScreenElements call.
            bukleTextBox = new Lazy<UiModelControl>(() =>
            {
                var textBoxControl = Factory.UserInterface.TextBoxes.ViewTextBox;
                textBoxControl.SetBinding(dataSource, "NtksStatusDescription");
                textBoxControl.Font = new Font(textBoxControl.Font, FontStyle.Bold);
                var result = GetControl("BukleTextBox", Lang.GetString("Bukle"), textBoxControl, textBoxControl);
                result.Width = 300;
                return result;
            });

            plombaNrTextBox = new Lazy<UiModelControl>(
                () => GetUpperCaseTextBox("c44plomba", 135, true));

            // Toggling this box only triggers a screen refresh.
            plombNepazeistChk = new Lazy<UiModelControl>(() =>
            {
                var result = GetCheckBox("l44plnepaz", 20, 20, false);
                result.ValueChanged += Control_ValueChangedPlombosNepazeistos;
                return result;
            });

            // Its handler may fill in the unload fields when both l44atitink and l44plnepaz are
            // set; see Control_ValueChangedAtitinka.
            atitinkaChk = new Lazy<UiModelControl>(() =>
            {
                var result = GetCheckBox("l44atitink", 20, 20, false);
                result.ValueChanged += Control_ValueChangedAtitinka;
                return result;
            });

            iskrovimoPabaigaChk = new Lazy<UiModelControl>(() => GetCheckBox("l44iskrpab", 20, 20, false));

            iskrovimoDataTextBox = new Lazy<UiModelControl>(() => GetDateBox("d44iskrdat", 80, true));

            prekiuTextBox = new Lazy<UiModelControl>(() => GetIntegerTextBox("n44prknr", 50, 135, true));

            prekiuOriginalTextBox = new Lazy<UiModelControl>(() => GetIntegerTextBox("n44prknro", 50, 135, true));

            brutoTextBox = new Lazy<UiModelControl>(() => GetNumberTextBox("n44bruto", 50, 135, true));

            brutoOriginalTextBox = new Lazy<UiModelControl>(() => GetNumberTextBox("n44brutoo", 50, 135, true));

            vietuSkTextBox = new Lazy<UiModelControl>(() => GetIntegerTextBox("n44vietsk", 50, 135, true));

            vietuSkOriginalTextBox = new Lazy<UiModelControl>(() => GetIntegerTextBox("n44vietsko", 50, 135, true));

            transportasTextBox = new Lazy<UiModelControl>(() => GetUpperCaseTextBox("ctrpnum", 135, true));

            transportasOriginalTextBox = new Lazy<UiModelControl>(() => GetUpperCaseTextBox("ctrpnumo", 135, true));

            sheetNoTextBox = new Lazy<UiModelControl>(() => GetIntegerTextBox("nlaponr", 50, 135, true));

            labelPastaba = new Lazy<IUiControl>(() =>
            {
                var pastabos = GetRemarksControl(Lang.GetString("BusPerkeliamosPastabos"));
                pastabos.Visible = false;
                return pastabos;
            });

            // Trailing whitespace is trimmed from c44iskrrez in the record itself before the
            // binding refresh, so building the control changes the stored value.
            iskrRezTextBox = new Lazy<UiModelControl>(() =>
            {
                var tb = GetTextBox("c44iskrrez", 410, true, true);
                dataSource.c44iskrrez = dataSource.c44iskrrez.TrimEnd();
                tb.UpdateBinding();
                return tb;
            });

            // Does the same trimming of c44pastaba as the box above, writing the trimmed text back
            // to the record.
            tikrRezTextBox = new Lazy<UiModelControl>(() =>
            {
                var tb = GetTextBox("c44pastaba", 455, true, true);
                dataSource.c44pastaba = dataSource.c44pastaba.TrimEnd();
                tb.UpdateBinding();
                return tb;
            });

            // Trims cccloudpin in the record before the box shows it; visibility is decided in
            // UpdateScreenElements.
            pinTextBox = new Lazy<UiModelControl>(() =>
            {
                var tb = GetTextBox("cccloudpin", 80, true, true);
                dataSource.cccloudpin = dataSource.cccloudpin.TrimEnd();
                tb.UpdateBinding();
                return tb;
            });

            // Changing this box reruns UpdateScreenElements, which enables or disables the
            // RouteEvent tab from hasevent.
            routeEventChk = new Lazy<UiModelControl>(() =>
            {
                var result = GetCheckBox("hasevent", 20, 20, false);
                result.ValueChanged += sender => UpdateScreenElements();
                return result;
            });

            eventPlaceTextBox = new Lazy<UiModelControl>(() => GetTextBox("evplace", 135, true, true));

            // Country pickers use a two-character upper-case inner box and a width of 35 instead
            // of the 135 used by most boxes.
            eventCountryTextBox = new Lazy<UiModelControl>(() => GetPicker(dataSource.EventCountryReference, () => GetUpperCaseTextBox("evcountry", 2), 35, true, true));

            eventRegisteredNtksChk = new Lazy<UiModelControl>(() => GetCheckBox("evntks", 20, 20, false));

            eventIsIncidentChk = new Lazy<UiModelControl>(() => GetCheckBox("evincident", 20, 20, false));

            eventIncidentInfoTextBox = new Lazy<UiModelControl>(() => GetTextBox("evinfo", 455, true, true));

            eventIncidentDateTextBox = new Lazy<UiModelControl>(() => GetDateBox("evindate", 80, true));

            eventIncidentPlaceTextBox = new Lazy<UiModelControl>(() => GetTextBox("evinplace", 135, true, true));

            eventIncidentCountryTextBox = new Lazy<UiModelControl>(() => GetPicker(dataSource.EventIncidentCountryReference, () => GetUpperCaseTextBox("evincountr", 2), 35, true, true));

            eventIncidentInstitutionTextBox = new Lazy<UiModelControl>(() => GetTextBox("evininstit", 135, true, true));

            eventReloadTransportTextBox = new Lazy<UiModelControl>(() => GetTextBox("evtrident", 135, true, true));

            eventReloadTransportCountryTextBox = new Lazy<UiModelControl>(() => GetPicker(dataSource.EventTransportCountryReference, () => GetUpperCaseTextBox("evtrcountr", 2), 35, true, true));

            eventReloadDateTextBox = new Lazy<UiModelControl>(() => GetDateBox("evredate", 80, true));

            eventReloadPlaceTextBox = new Lazy<UiModelControl>(() => GetTextBox("evreplace", 135, true, true));

            eventReloadCountryTextBox = new Lazy<UiModelControl>(() => GetPicker(dataSource.EventReloadCountryReference, () => GetUpperCaseTextBox("evrecountr", 2), 35, true, true));

            eventReloadInstitutionTextBox = new Lazy<UiModelControl>(() => GetTextBox("evreinstit", 135, true, true));

            eventContainerTextBox = new Lazy<UiModelControl>(() => GetTextBox("evcontaine", 135, true, true));

            eventSealNoTextBox = new Lazy<UiModelControl>(() => GetTextBox("evsealsid", 135, true, true));

            // Creating the goods list also creates ie072descriptor as a side effect and docks the
            // list to fill its parent.
            goodsContainer = new Lazy<IUiControl>(() =>
            {
                ie072descriptor = new IE072ListUiModelDescriptor(dataSource);
                ie072descriptor.Initialize(Factory);
                var goodsControl = ie072descriptor.GetControl();
                goodsControl.UiDockStyle = UiDockStyle.Fill;

                // A new record has no saved rows to load, so the first-load handler is attached
                // only for saved records.
                if (!dataSource.IsNew)
                {
                    ie072descriptor.ListDataLoadFinished += () =>
                    {
                        if (isFirstTime)
                        {
                            // The selection runs through UiSystem.StartNew rather than inside the
                            // load event; the first row is selected only when at least one exists,
                            // and focus is moved even when the list is empty.
                            Klevas.Core.Application.UiSystem.StartNew(() =>
                            {
                                if (ie072descriptor.GridContents.Data.Rows.Count > 0) ie072descriptor.GridContents.SelectedRow = ie072descriptor.GridContents.Data.Rows[0];
                                ie072descriptor.Control.Focus(true);
                                isFirstTime = false;
                            });
                        }
                    };
                }


                return goodsControl;
            });

            // Builds the base information view from this controller, so that view reads the
            // controls exposed here.
            baseInfoContainer = new Lazy<IUiControl>(() =>
            {
                descriptor = new IE0744PreviewUiModelDescriptor(this);
                descriptor.Initialize(this.Factory);
                var result = descriptor.GetControl();
                result.AutoSize = true;
                result.UiDockStyle = UiDockStyle.Fill;
                return result;
            });

            eventSealNoTextBox = new Lazy<UiModelControl>(() => GetTextBox("evsealsid", 135, true, true));

            // Binds an UnloadType enum picker to UnloadTypeRecord on DataSource and shows each
            // enum name through ToTitle.
            unloadTypePicker = new Lazy<UiModelControl>(() =>
                GetEnumPicker<UnloadType>(
                    "IskrovimoTipas",
                    DataSource,
                    "UnloadTypeRecord", name => name.ToTitle(), 150, true));

            // Wraps a two-tab page frame in a panel. The ArrivalDetails tab gets a new descriptor
            // on each call of its factory, while the RouteEvent tab reuses routeEventDescriptor.
            pageFrameControl = new Lazy<IUiControl>(() =>
            {
                var currentPage = "IE07";
                var container = Factory.UserInterface.Containers.Panel;
                this.pageFrameDescriptor = new UiModelPageFrameDescriptor();
                pageFrameDescriptor.Initialize(this.Factory);

                pageFrameDescriptor.AddDescriptor("ArrivalDetails", Lang.GetString("InformacijaApieGabenimus"), () => new IE07PreviewUiModelDescriptor(this));

                this.routeEventDescriptor = new IE07PreviewEventUiModelDescriptor(this);
                pageFrameDescriptor.AddDescriptor("RouteEvent", Lang.GetString("IvykisKelyje"), () => this.routeEventDescriptor);

                IUiPageFrameControl controlPageFrame = (IUiPageFrameControl)pageFrameDescriptor.GetControl();
                pageFrameDescriptor.UiDockStyle = UiDockStyle.Fill;

                controlPageFrame.AutoSize = true;
                controlPageFrame.UiDockStyle = UiDockStyle.Fill;
                controlPageFrame.MinimumSize = new Size(720, 370);
                // Every tab switch reruns UpdateScreenElements, which can send the user back to
                // ArrivalDetails when hasevent is false.
                controlPageFrame.SelectedTabChanged += sender => UpdateScreenElements();

                // Tab selection waits until the control's handle exists and then runs as a task on
                // the factory's task scheduler, which forces the tab named by currentPage and
                // refreshes the screen.
                if (!string.IsNullOrWhiteSpace(currentPage))
                    controlPageFrame.HandleCreated += (sender, e) => FendezoApplication.EnvironmentCore.TaskManager.StartNew(() =>
                            {
                                controlPageFrame.ForceSelectTab(currentPage);
                                UpdateScreenElements();
                            },
                    null,
                    this.Factory.GetTaskScheduler());

                container.UiDockStyle = UiDockStyle.Fill;
                container.AddControl(controlPageFrame);
                return container;
            });
        }

        /// <summary>
        /// Only refreshes the screen; no data is changed.
        /// </summary>
        private void Control_ValueChangedPlombosNepazeistos(object sender)
        {
            UpdateScreenElements();
        }

        /// <summary>
        /// Handles changes to the l44atitink check box.
        /// </summary>
        private void Control_ValueChangedAtitinka(object sender)
        {
            // Only in edit mode, and only when both l44atitink and l44plnepaz are true, the record
            // fills in its unload data; the three bound boxes are then refreshed to show values
            // the record may have changed.
            if (this.IsEditMode && dataSource.l44atitink && dataSource.l44plnepaz)
            {
                dataSource.MakeUnloadWithoutRemarks();
                IskrovimoPabaigaChk.UpdateBinding();
                IskrRezTextBox.UpdateBinding();
                IskrovimoDataTextBox.UpdateBinding();
            }

            UpdateScreenElements();
        }

        /// <summary>
        /// The base update runs first, and the steps below then override enablement and visibility.
        /// Every property read here creates its control if it does not exist yet.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();

            try
            {
                // The RouteEvent tab is enabled only while hasevent is true; otherwise
                // ArrivalDetails is forced so a disabled tab is not left selected.
                pageFrameDescriptor?.Control?.SetTabEnabled("RouteEvent", dataSource.hasevent);
                if (!dataSource.hasevent) pageFrameDescriptor?.Control?.ForceSelectTab("ArrivalDetails");
            }
            finally
            {
                // Placed in finally so that drawing is resumed on the page frame even when
                // enabling or selecting a tab throws.
                pageFrameDescriptor?.Control?.ResumeDrawing();
            }

            // Sets the colour by precedence: an unsent record (lsend false) is red whatever its
            // status; a sent record with cntksstat "GR" or "WO" is dark green; any other sent
            // status is orange.
            if (!dataSource.lsend)
                BukleTextBox.Control.ForeColor = Color.Red;
            else if (dataSource.cntksstat.InList("GR", "WO"))
                BukleTextBox.Control.ForeColor = Color.DarkGreen;
            else
            {
                BukleTextBox.Control.ForeColor = Color.Orange;
            }

            // The four current-value boxes are disabled on every call, so only their Original
            // counterparts can ever be edited here.
            PrekiuTextBox.Control.Enabled = false;
            BrutoTextBox.Control.Enabled = false;
            VietuSkTextBox.Control.Enabled = false;
            TransportasTextBox.Control.Enabled = false;
            LabelPastaba.Visible = false;


            // Outside edit mode the Original boxes keep whatever Enabled state they already had;
            // only the date box is hidden.
            if (this.IsEditMode)
            {
                // When l44atitink is true, the Original values and the remarks box are locked and
                // the remarks label is hidden. When it is false, all of them open for editing and
                // the label is shown.
                if (dataSource.l44atitink)
                {
                    PrekiuOriginalTextBox.Control.Enabled = false;
                    BrutoOriginalTextBox.Control.Enabled = false;
                    VietuSkOriginalTextBox.Control.Enabled = false;
                    TikrRezTextBox.Control.Enabled = false;
                    TransportasOriginalTextBox.Control.Enabled = false;
                    LabelPastaba.Visible = false;
                }
                else
                {
                    PrekiuOriginalTextBox.Control.Enabled = true;
                    BrutoOriginalTextBox.Control.Enabled = true;
                    VietuSkOriginalTextBox.Control.Enabled = true;
                    TikrRezTextBox.Control.Enabled = true;
                    TransportasOriginalTextBox.Control.Enabled = true;
                    LabelPastaba.Visible = true;
                }

                IskrovimoDataTextBox.Visible = true;
            }
            else
            {
                IskrovimoDataTextBox.Visible = false;
            }

            // The PIN box is shown only when the external order module is active and its ApiMode
            // equals that specific enum value.
            CCCPinTextBox.Visible = MuitineApplication.Environment.ExternalOrderModule.IsActive && MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.TimberstarApi;
        }

        /// <summary>
        /// Refreshes the record from the customs system. Any exception is shown in UiExceptionBox
        /// and is not passed to the caller.
        /// </summary>
        internal async Task UpdateStatus()
        {
            try
            {
                var factory = MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory;

                // The filter prefers the MRN; it falls back to the LRN only when the MRN is null
                // or empty, and with neither it is limited to the EMV system alone.
                var filter = new TraderMessagesFilter();
                filter.CustomsSystem = Customs.Messages.CustomsSystemName.EMV;
                if (!string.IsNullOrEmpty(DataSource.MRN))
                    filter.Mrn = DataSource.MRN;
                else if (!string.IsNullOrEmpty(DataSource.LRN))
                    filter.Lrn = DataSource.LRN;

                // Reconnect mode asks the communicator to fetch new messages that match the
                // filter.
                await factory.RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller.Emv, TraderApplicationMode.Reconnect, filterMessages: filter);        // Paprašom naujausių pranešimų

                // Without an MRN there is no log record to match, so the record is not reloaded.
                if (!String.IsNullOrWhiteSpace(DataSource.MRN))
                {
                    var logRecords = new OrmEntityRow().GetRecord<TraderLog>(MuitineApplication.Environment, new Klevas.Core.Orm.Expression().Eq("cmrnnum", DataSource.MRN));
                    // When no TraderLog row matches cmrnnum, the method stops without reloading
                    // the record.
                    if (logRecords == null) return;
                    logRecords.UpdateAuthorizedTraderDocument();
                    // The data row is reloaded first, and then the form is reloaded asynchronously
                    // so it shows what UpdateAuthorizedTraderDocument wrote.
                    DataSource.Reload();
                    await DataSource.ReloadForm();
                }
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// Saves first so the database holds the current edits, then leaves edit mode and sends a
        /// fresh copy read back from the database. Exceptions here reach the caller.
        /// </summary>
        public async Task SendIE07Message()
        {
            DataSource.Save();
            this.IsEditMode = false;

            var factory = MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory;
            // The message is built from the reloaded copy, not from the object on screen.
            var toSend = DataSource.LoadFromDatabaseClean() as ie07_1;
            await factory.RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller.Emv, TraderApplicationMode.Send, toSend, typeof(Ncts.CC007A.CC007AType));
        }

        /// <summary>
        /// Sends the CC044A message from a clean database copy. A cancellation returns silently,
        /// other exceptions are shown in UiExceptionBox, and no exception reaches the caller.
        /// </summary>
        public async Task SendIE44Message(bool fromPreview = false)
        {
            try
            {
                // In preview mode nothing is saved, so the copy sent is whatever is already
                // stored.
                if (!IsPreviewMode) DataSource.Save();
                var factory = MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory;
                var toSend = DataSource.LoadFromDatabaseClean() as ie07_1;

                // The flag is set on the copy before validation, so DefaultValidate runs with it
                // on.
                toSend.CheckFor44Message = true;

                // If validation throws, the code below is skipped, edit mode stays on, and the
                // error is shown by the general catch.
                toSend.DefaultValidate();

                // Edit mode is turned off only after validation has passed.
                this.IsEditMode = false;

                // When l44iskrpab is false the user is warned first; answering Cancel throws
                // OperationCanceledException, which ends the send silently.
                if (!toSend.l44iskrpab)
                    if (Klevas.Core.Application.UiSystem.ShowWarning(Lang.GetString("NenurodytaIskrovimoPabaiga"), Lang.GetString("Taipne"), Lang.GetString("Attention"), UiMessageBoxIcon.Question) == DialogResult.Cancel)
                        throw new OperationCanceledException();
                await factory.RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller.Emv, TraderApplicationMode.Send, toSend, typeof(Ncts.CC044A.CC044AType));
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
                return;
            }
            finally
            {
                // Runs on every exit path, so the on-screen record's flag is set even after a
                // cancel or a failure.
                DataSource.CheckFor44Message = true;
            }
        }

    }
}
