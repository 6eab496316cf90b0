using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.View;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Muitine.Customs.Tir;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.Customs
{
    /// <summary>
    /// The transport and origin documents (CMR, TIR, EUR.1, A.TR, air waybill, APS, SMGS) saved to
    /// their archives and opened from them again, on a test database of the class's own.
    /// </summary>
    public class TransportDocumentTests : TestDatabase
    {
        public TransportDocumentTests() : base("trans")
        {
        }

        private void Connect()
        {
            var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { ShowSplashScreen = false, DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
            var environment = (MuitineEnvironment)runner.Prepare();
            var user = new muitvart { user_kod = "01", user_name = "Test 01", IsPasswordRequired = true };
            user.ChangePassword("slaptas");
            var database = environment.ConnectionData.CreateDatabase();
            database.EnsureTable(typeof(muitvart));
            database.Save(user, true);
            Assert.True(environment.ConnectUser());
        }

        private static DocumentGroup HeaderOf(MuitineDocumentHead document) => (DocumentGroup)document.GetType().GetProperty("Header").GetValue(document);

        private static BDDocument NewBd()
        {
            var bd = new BDDocument();
            bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.New }, true);
            return bd;
        }

        /// <summary>
        /// The edit arguments of a CMR made from the BD (PagalEinamaji).
        /// </summary>
        private static MuitineDocumentEditArgs FromBd(BDDocument bd) => new MuitineDocumentEditArgs { Mode = DocumentEngineMode.CloneRecord, Source = new MuitineDocumentEditArgs { DocumentKind = bd.DocumentKind, DataSource = bd } };

        /// <summary>
        /// Every text box of the header (company boxes included) comes back from the archive as
        /// it was typed.
        /// </summary>
        [Theory]
        [InlineData(typeof(global::Fendezo.Muitine.Customs.Cmr.CmrDocument), "Spec_kodas")]
        [InlineData(typeof(global::Fendezo.Muitine.Customs.Tir.TirDocument), "Tir_id")]
        [InlineData(typeof(global::Fendezo.Muitine.Customs.EUR1.Eur1Document), "Eur1_id")]
        [InlineData(typeof(global::Fendezo.Muitine.Customs.ATR.AtrDocument), "Atr_id")]
        [InlineData(typeof(global::Fendezo.Muitine.Customs.AirWay.AirDocument), "Air_id")]
        [InlineData(typeof(global::Fendezo.Muitine.Customs.APS.ApsDocument), "DokId")]
        [InlineData(typeof(global::Fendezo.Muitine.Customs.Smgs.SmgsDocument), "Smgs_id")]
        public void DocumentIsSavedAndReopenedWithItsValues(Type kind, string key)
        {
            UiThread.Run(() =>
            {
                Connect();

                var document = (MuitineDocumentHead)Activator.CreateInstance(kind);
                Assert.True(document.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.New }, true));
                var texts = DocumentRowMapper.GetColumns(HeaderOf(document)).Where(pair => pair.Value.ValueObject == null && pair.Key != key && pair.Value is DocumentItem<string>).ToList();
                foreach (var pair in texts)
                    pair.Value.ValueObject = pair.Key.Length > 12 ? pair.Key.Substring(0, 12) : pair.Key;
                document.ToArchive();

                var identity = DocumentRowMapper.GetColumns(HeaderOf(document)).Single(pair => pair.Key == key).Value.ValueObject;
                var reopened = (MuitineDocumentHead)Activator.CreateInstance(kind);
                Assert.True(reopened.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Edit, Identity = identity }, true));
                var values = DocumentRowMapper.GetColumns(HeaderOf(reopened)).ToDictionary(pair => pair.Key, pair => pair.Value.ValueObject);
                Assert.Empty(texts.Where(pair => !Equals(values[pair.Key], pair.Value.ValueObject)).Select(pair => pair.Key));
            });
        }

        [Fact]
        public void AirWaybillsCarrierPlaceBoxEndsWhereItsSignatureBoxStarts()
        {
            UiThread.Run(() =>
            {
                Connect();
                var air = new global::Fendezo.Muitine.Customs.AirWay.AirDocument();
                Assert.True(air.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.New }, true));
                // The other charges' and signatures' part, as the air waybill's form places it.
                var controller = new global::Fendezo.Muitine.Customs.AirWay.AirDocumentUiModelController(UiSystem.Instance.Factory, air);
                var part = new global::Fendezo.Muitine.Customs.AirWay.Air32UiModelDecriptor(controller);
                part.Initialize(UiSystem.Instance.Factory);
                part.GetControl();
                var place = ((System.Windows.Forms.Control)controller.PlCarrTextBox.NativeControl).Bounds;
                var signature = ((System.Windows.Forms.Control)controller.SigCarrTextBox.NativeControl).Bounds;
                Assert.False(place.IntersectsWith(signature), place + " " + signature);
            });
        }

        /// <summary>
        /// A new carnet from the active one (as the menu's PagalEinamaji asks) and from the
        /// archive (as the archive's clone asks) takes its values, and is saved as a carnet of
        /// its own: the source stays as it was.
        /// </summary>
        [Fact]
        public void NewDocumentFromCurrentOrArchiveIsACopyWithAKeyOfItsOwn()
        {
            UiThread.Run(() =>
            {
                Connect();
                var source = new TirDocument();
                source.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.TRN, Mode = DocumentEngineMode.New }, true);
                source.Header.T04.Title1.Value = "UAB Vezejas";
                source.Header.T02.T02M1.Value = "XA123";
                source.ToArchive();

                var fromCurrent = new TirDocument();
                fromCurrent.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.CloneRecord, DocumentLocation = MuitineDocumentLocation.Local,
                    Source = new MuitineDocumentEditArgs { DocumentKind = source.DocumentKind, DataSource = source } }, true);
                var fromArchive = new TirDocument();
                fromArchive.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Clone,
                    Source = new MuitineDocumentEditArgs { DocumentKind = source.DocumentKind, DocumentLocation = MuitineDocumentLocation.archive, Identity = source.Header.Tir_id.Value, Mode = DocumentEngineMode.Read } }, true);
                foreach (var copy in new[] { fromCurrent, fromArchive })
                {
                    Assert.Equal("UAB Vezejas", copy.Header.T04.Title1.Value);
                    Assert.Equal(0, copy.Header.Tir_id.Value);
                    copy.Header.T02.T02M1.Value = "XB999";
                    copy.ToArchive();
                    Assert.NotEqual(source.Header.Tir_id.Value, copy.Header.Tir_id.Value);
                }

                var reopened = new TirDocument();
                reopened.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Edit, Identity = source.Header.Tir_id.Value }, true);
                Assert.Equal("XA123", reopened.Header.T02.T02M1.Value);
                // A CMR's copy keeps the blank its form is laid out by.
                var cmr = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                cmr.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.New }, true);
                cmr.Header.CmrType = global::Fendezo.Muitine.Customs.Cmr.CmrDocumentType._1;
                cmr.Header.C13.C13P_V0.Value = "Moketojas";
                var cmrCopy = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                cmrCopy.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.CloneRecord, Source = new MuitineDocumentEditArgs { DocumentKind = cmr.DocumentKind, DataSource = cmr } }, true);
                Assert.Equal(cmr.Header.CmrType, cmrCopy.Header.CmrType);
                // With CMR_C13 box 13 is not carried over.
                MuitineApplication.Environment.CustomsModule.CMR_C13.Value = true;
                var cmrNoC13 = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                cmrNoC13.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.CloneRecord, Source = new MuitineDocumentEditArgs { DocumentKind = cmr.DocumentKind, DataSource = cmr } }, true);
                Assert.Equal(("Moketojas", null), (cmrCopy.Header.C13.C13P_V0.Value, cmrNoC13.Header.C13.C13P_V0.Value));
            });
        }
    
        /// <summary>
        /// The A.TR form always has its 18 goods rows; only those up to the last filled one are
        /// goods of the archive (the archive list shows a certificate once a goods row).
        /// </summary>
        [Fact]
        public void AtrKeepsOnlyItsFilledGoodsRows()
        {
            UiThread.Run(() =>
            {
                Connect();
                var document = new global::Fendezo.Muitine.Customs.ATR.AtrDocument();
                document.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.New }, true);
                document.Goods[1].A09.A09N.Value = "Prekes";
                document.ToArchive();

                var reopened = new global::Fendezo.Muitine.Customs.ATR.AtrDocument();
                reopened.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Edit, Identity = document.Header.Atr_id.Value }, true);
                Assert.Equal(document.MAX_GOODS_IN_FORM, reopened.Goods.Count);
                Assert.Equal("Prekes", reopened.Goods[1].A09.A09N.Value);
                Assert.Equal(2, DocumentRowMapper.ReadGoods<global::Fendezo.Muitine.Customs.ATR.atr_arc2>(MuitineApplication.Environment, "ATR_ID", document.Header.Atr_id.Value, "EIL_NR").Count);
            });
        }

        /// <summary>
        /// A new CLE document (its module licensed, as Naujas > NewCleDocument opens it) is the
        /// declaration the CLE archive keeps (ds4 = 9) and opens again.
        /// </summary>
        [Fact]
        public void CleDocumentIsSavedToTheCleArchive()
        {
            UiThread.Run(() =>
            {
                Connect();
                PassedLicence.Leave((MuitineEnvironment)MuitineApplication.Environment);
                var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.CleRekvizitas, Mode = DocumentEngineMode.New });
                Assert.True(package.Documents[0].PrepareData(null));
                var cle = (BDDocument)package.Documents[0].DataSource;
                cle.Header.Pastab.Value = "Konsoliduotas";
                cle.Header.D02.Street.Value = "Gedimino pr. 1";
                cle.ToArchive();
                Assert.Equal(9, Assert.Single(MuitineApplication.Environment.Database.Select<global::Fendezo.Muitine.Customs.BD.Archive.arch_01>(null)).ds4);
                // The CLE archive opens its rows as CLE documents.
                package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BDArchive, Mode = DocumentEngineMode.Edit, Identity = cle.Header.D07.D07.Value });
                Assert.True(package.Documents[0].PrepareData(null));
                Assert.Equal("Konsoliduotas", ((BDDocument)package.Documents[0].DataSource).Header.Pastab.Value);
                // The sender's address line the form shows holds the street typed in its editor.
                Assert.Equal("Gedimino pr. 1", ((BDDocument)package.Documents[0].DataSource).Header.D02.Address1.Value);
            });
        }

        /// <summary>
        /// A save to the archive tells the open lists of the archive's table (the archive list
        /// shows the saved document without being opened again).
        /// </summary>
        [Fact]
        public void SaveToTheArchiveTellsTheArchiveLists()
        {
            UiThread.Run(() =>
            {
                Connect();
                var notices = new List<Type>();
                MuitineApplication.Environment.DataChangeRegistrator.DataChanged += notice => notices.Add(notice.Type);
                var cmr = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                cmr.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.New }, true);
                cmr.ToArchive();
                var bd = new BDDocument();
                bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.Bd, Mode = DocumentEngineMode.New }, true);
                bd.ToArchive();
                System.Windows.Forms.Application.DoEvents();
                Assert.Equal(new[] { typeof(global::Fendezo.Muitine.Customs.Cmr.cmr_arc1), typeof(global::Fendezo.Muitine.Customs.BD.Archive.arch_01) }, notices);
            });
        }

        /// <summary>
        /// A new carnet takes the place of box 14 from the settings and keeps the blank it was
        /// filled on; the total of box 12 must be the packages of its rows; its cover page is
        /// filled from it.
        /// </summary>
        [Fact]
        public void TirKeepsItsBlankAndChecksTheTotalOfBox12()
        {
            UiThread.Run(() =>
            {
                Connect();
                MuitineApplication.Environment.CustomsModule.Tir_T14V.Value = "Vilnius";
                var tir = new TirDocument();
                tir.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.New }, true);
                Assert.Equal("Vilnius", tir.Header.T14.T14V.Value);
                tir.Header.TirType = TirDocumentType._14;
                tir.Header.T12.T12V1.Value = 3;
                tir.Header.T12.T12V2.Value = 2;
                tir.Header.T12.T12VB.Value = 6;
                Assert.True(tir.Header.T12.T12VB.Validate().HasErrors);
                tir.Header.T12.T12VB.Value = 5;
                Assert.False(tir.Header.T12.T12VB.Validate().HasErrors);
                // With Tir_12_Sum the total takes the sum of the packages.
                MuitineApplication.Environment.CustomsModule.Tir_12_Sum.Value = true;
                tir.Header.T12.T12V3.Value = 4;
                Assert.Equal(9, tir.Header.T12.T12VB.Value);
                // The cover page takes the countries and the road vehicles of the carnet (IkeltiDuomIsTIR).
                tir.Header.T05S.Value = "LT";
                tir.Header.T06S.Value = "DE";
                tir.Header.T07.T07T1.Value = "ABC123";
                tir.Header.T07.T07T2.Value = "XY45";
                Assert.Null(tir.TirHomePageParameters.IkeltiTir());
                Assert.Equal(("LT", "DE", "ABC123 XY45"), (tir.TirHomePageParameters.Tit06S.Value, tir.TirHomePageParameters.Tit07S1.Value, tir.TirHomePageParameters.Tit08N.Value));
                // The form's goods rows: only those up to the last filled one are kept.
                tir.Goods[1].T11.T11.Value = 120.5m;
                tir.ToArchive();

                var reopened = new TirDocument();
                reopened.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Edit, Identity = tir.Header.Tir_id.Value }, true);
                Assert.Equal(TirDocumentType._14, reopened.Header.TirType);
                Assert.Equal((reopened.MAX_GOODS_IN_FORM, 120.5m), (reopened.Goods.Count, reopened.Goods.T11Sum.Value));
                Assert.Equal(2, DocumentRowMapper.ReadGoods<tir_arc2>(MuitineApplication.Environment, nameof(tir_arc2.TIR_ID), tir.Header.Tir_id.Value, nameof(tir_arc2.EIL_NR)).Count);
            });
        }

        /// <summary>
        /// A new CMR takes box 21's place from its settings page, a new APS the trading company
        /// and, numbered automatically, its series and the next number.
        /// </summary>
        [Fact]
        public void NewCmrAndApsTakeTheirSettings()
        {
            UiThread.Run(() =>
            {
                Connect();
                var module = MuitineApplication.Environment.CustomsModule;
                module.CMR_C21Txt.Value = "Kaunas";
                module.CMR_C21Flg.Value = true;
                var cmr = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                cmr.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.New }, true);
                Assert.Equal("Kaunas", cmr.Header.C21.C21S.Value);

                module.PAZ_ImPav.Value = "UAB Auto";
                module.PAZ_AutoNumbSerija.Value = "AB";
                module.PAZ_AutoNumbering.Value = true;
                var numbers = Enumerable.Range(0, 2).Select(index =>
                {
                    var aps = new global::Fendezo.Muitine.Customs.APS.ApsDocument();
                    aps.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.New }, true);
                    Assert.Equal(("UAB Auto", "AB"), (aps.Header.Trader.Value, aps.Header.NotesSeries.Value));
                    return aps.Header.Number.Value;
                }).ToList();
                Assert.Equal(new[] { "1", "2" }, numbers);
            });
        }

        /// <summary>
        /// An import declaration, as the menu's IvezimoBD opens it, has IM in box 1 and is an
        /// import the Lamantinas server takes.
        /// </summary>
        [Fact]
        public void ImportDeclarationHasImInBox1()
        {
            UiThread.Run(() =>
            {
                Connect();
                var bd = new BDDocument();
                bd.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.DKR, BdkType = "IM", Mode = DocumentEngineMode.New }, true);
                Assert.Equal("IM", bd.Header.D01.D011.Value);
                Assert.Equal(global::Fendezo.Muitine.Customs.Messages.CustomsDocumentKind.Import, bd.BdKind);
            });
        }

        /// <summary>
        /// A document closed with UzdarytiDokumenta (Ctrl+W) goes to its archive, as one closed
        /// with its window's close box does.
        /// </summary>
        [Fact]
        public void DocumentClosedWithCtrlWGoesToItsArchive()
        {
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasCMRVazt"), () => Ribbon.Click("UzdarytiDokumenta"));
            Assert.Single(MuitineApplication.Environment.Database.Select<global::Fendezo.Muitine.Customs.Cmr.cmr_arc1>(null));
        }

        /// <summary>
        /// Runs the program, takes the steps a second apart in its main window, then closes it.
        /// </summary>
        private void RunMainWindow(params Action[] steps)
        {
            UiThread.Run(() =>
            {
                var runner = new MuitineApplicationRunner(new WinFormsFactory(), home, home, true) { ShowSplashScreen = false, DefaultApplicationUser = "01", DefaultApplicationPassword = "slaptas" };
                MainWindowSteps.Run(runner, ConnectUser(runner), steps);
            });
        }

        private static global::Fendezo.Muitine.Customs.Module.CustomsModuleFactory Customs => (global::Fendezo.Muitine.Customs.Module.CustomsModuleFactory)MuitineApplication.Environment.CustomsModule.Factory;

        /// <summary>
        /// The control lies inside the parts holding it, and no part above it covers it.
        /// </summary>
        private static bool Shown(System.Windows.Forms.Control control)
        {
            var place = control.RectangleToScreen(control.ClientRectangle);
            for (var child = control; !(child is System.Windows.Forms.Form); child = child.Parent)
                if (!child.Parent.RectangleToScreen(child.Parent.DisplayRectangle).Contains(place)
                    || child.Parent.Controls.Cast<System.Windows.Forms.Control>().TakeWhile(sibling => sibling != child).Any(sibling => sibling.Visible && sibling.RectangleToScreen(sibling.ClientRectangle).IntersectsWith(place)))
                    return false;
            return true;
        }

        /// <summary>
        /// A new CMR, air waybill and SMGS (Naujas > ... > Tuscias) show goods rows on their form;
        /// two rows typed into them go to the goods table of the archive and come back from it.
        /// </summary>
        [Theory]
        [InlineData("NaujasCMRVazt", "cmr_arc2")]
        [InlineData("NaujasOrlaivio", "air_arc2")]
        [InlineData("NaujasSMGS", "smgsarc2")]
        public void GoodsRowsTypedIntoTheFormAreSavedAndReopened(string menu, string goodsTable)
        {
            Func<MuitineDocumentHead, int, DocumentItem<string>> goodsText = (document, row) =>
                document is global::Fendezo.Muitine.Customs.Cmr.CmrDocument cmr ? cmr.GoodsForForm[row].C06.C06K
                : document is global::Fendezo.Muitine.Customs.AirWay.AirDocument air ? air.Goods[row].PraPras.PraPras
                : ((SmgsDocument)document).Goods[row].S12.S12;
            MuitineDocumentHead typed = null;
            var shown = new List<bool>();
            RunMainWindow(() => Ribbon.Click("Tuscias", menu), () =>
            {
                typed = Customs.GetActiveMuitineDocument();
                foreach (var row in new[] { 0, 1 })
                {
                    var box = (System.Windows.Forms.Control)Customs.GetActiveDocumentUiModelForm().GetControlByDocumentItem(goodsText(typed, row)).NativeControl;
                    shown.Add(Shown(box));
                    box.Text = "Preke " + row;
                    box.FindForm().ValidateChildren();
                }
                typed.ToArchive();
            });
            Assert.Equal(new[] { true, true }, shown);

            var reopened = (MuitineDocumentHead)Activator.CreateInstance(typed.GetType());
            Assert.True(reopened.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Edit, Identity = typed.IdentityString }, true));
            Assert.Equal(("Preke 0", "Preke 1", null), (goodsText(reopened, 0).Value, goodsText(reopened, 1).Value, goodsText(reopened, 2).Value));
            using (var connection = new MySqlConnector.MySqlConnection(Server + ";Database=" + Database))
            {
                connection.Open();
                Assert.Equal(2L, new MySqlConnector.MySqlCommand("SELECT COUNT(*) FROM " + goodsTable, connection).ExecuteScalar());
            }
        }

        /// <summary>
        /// A CMR made from a BD of two goods (PagalEinamaji) offers them in the BD's goods list,
        /// which checks the first CMR_PrSarKaiVirsSk; Testi makes the checked one its goods row
        /// (box 32 its number, 31 box 6, 33 box 10, 35 box 11), saved to cmr_arc2.
        /// </summary>
        [Fact]
        public void CmrMadeFromBdTakesThePickedGoods()
        {
            UiThread.Run(() =>
            {
                Connect();
                var bd = NewBd();
                bd.Goods.Add(new global::Fendezo.Muitine.Customs.BD.Goods.BDGood(bd.Goods));
                var first = bd.Goods[0];
                first.D321.Value = 1;
                first.D31.D312.D312P1.Value = "Spausdintuvas";
                first.D33.D33.Value = "8443321000";
                first.D35.Value = 12.5m;
                MuitineApplication.Environment.CustomsModule.CMR_PrSarKaiVirsSk.Value = 1;
                var cmr = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                var offered = 0;
                // As the CMR's dispatcher shows the list; Testi is clicked once it is shown, then
                // whatever stays open (an error box, the list) is closed.
                cmr.PresentGoodsListFormRequest += (sender, e) =>
                {
                    offered = ((BDDocument)e.DataSource).Goods.Count;
                    var form = new global::Fendezo.Muitine.Customs.Cmr.PresentGoodsListUiModelForm(e);
                    form.Initialize(UiSystem.Instance.Factory, e.DataSource);
                    var timer = new System.Windows.Forms.Timer { Interval = 500 };
                    var closer = new System.Windows.Forms.Timer { Interval = 1000 };
                    closer.Tick += (s, a) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList().ForEach(open => open.Close());
                    timer.Tick += (s, a) => { timer.Stop(); closer.Start(); form.OnAcceptClick(null, new AcceptEventArgs()); };
                    timer.Start();
                    UiSystem.ShowDialog(() => (IUiForm)form.GetControl());
                    timer.Dispose();
                    closer.Dispose();
                };
                cmr.PrepareData(FromBd(bd), false);
                cmr.ToArchive();
                var reopened = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                reopened.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Edit, Identity = cmr.IdentityString }, true);
                var good = reopened.GoodsForForm[0];
                Assert.Equal((2, "1", "Spausdintuvas", "8443321000", 12.5m, null), (offered, good.EilNr.Value, good.C06.C06K.Value, good.C10.C10S.Value, good.C11.C11BR.Value, reopened.GoodsForForm[1].C06.C06K.Value));
            });
        }

        /// <summary>
        /// A CMR made from a BD takes the BD's sender (box 2) into its box 1 and its receiver (box
        /// 8) into its box 2, kept in cmr_arc1.
        /// </summary>
        [Fact]
        public void CmrMadeFromBdTakesItsSenderAndReceiver()
        {
            UiThread.Run(() =>
            {
                Connect();
                var bd = NewBd();
                bd.Header.D02.Title1.Value = "UAB Siuntejas";
                bd.Header.D08.Title1.Value = "Gavejas GmbH";
                var cmr = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                cmr.PrepareData(FromBd(bd), true);
                cmr.ToArchive();
                var reopened = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                reopened.PrepareData(new MuitineDocumentEditArgs { Mode = DocumentEngineMode.Edit, Identity = cmr.IdentityString }, true);
                Assert.Equal(("UAB Siuntejas", "Gavejas GmbH"), (reopened.Header.C01.Title1.Value, reopened.Header.C02.Title1.Value));
            });
        }

        /// <summary>
        /// A BD whose box 2 lists two companies gives a CMR made from it the one picked in the list
        /// its dispatcher shows (SenderReceiverListUiModelForm); with CMR_SG_IV, the Ivairus00200
        /// text without a list.
        /// </summary>
        [Fact]
        public void CmrMadeFromBdOfASendersListTakesThePickedSender()
        {
            UiThread.Run(() =>
            {
                Connect();
                var bd = NewBd();
                bd.Header.D02.IsList.Value = true;
                foreach (var title in new[] { "UAB Pirmas", "UAB Antras" })
                {
                    var company = new global::Fendezo.Muitine.Customs.BD.HeaderLists.BDHeaderListItem(bd.Header.D02.List);
                    company.Company.Title1.Value = title;
                    company.UpdateFields();
                    bd.Header.D02.List.Add(company);
                }
                var args = FromBd(bd);
                var cmr = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                var shown = 0;
                cmr.SendRecListFormRequest += (sender, e, isL2) =>
                {
                    shown++;
                    var form = new global::Fendezo.Muitine.Customs.Cmr.SenderReceiverListUiModelForm(e, isL2);
                    form.Initialize(UiSystem.Instance.Factory);
                    var timer = new System.Windows.Forms.Timer { Interval = 500 };
                    timer.Tick += (s, a) => { timer.Stop(); form.OnRecordPick(null, new PickEventArgs(bd.Header.D02.List[1])); };
                    timer.Start();
                    UiSystem.ShowDialog(() => (IUiForm)form.GetControl());
                    timer.Dispose();
                };
                cmr.PrepareData(args, false);
                MuitineApplication.Environment.CustomsModule.CMR_SG_IV.Value = true;
                var various = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                various.SendRecListFormRequest += (sender, e, isL2) => shown++;
                various.PrepareData(args, false);
                Assert.Equal((1, "UAB Antras", "Ivairus00200"), (shown, cmr.Header.C01.Title1.Value, various.Header.C01.Title1.Value));
            });
        }

        /// <summary>
        /// With CMR_5_YES a CMR made from a BD takes the box 44 documents of the goods it takes into
        /// its box 5.
        /// </summary>
        [Fact]
        public void CmrMadeFromBdTakesTheGoodsDocumentsIntoBox5()
        {
            UiThread.Run(() =>
            {
                Connect();
                var bd = NewBd();
                var document = new global::Fendezo.Muitine.Customs.BD.Goods.ProducedDocument(bd.Goods[0].D44.DocumentList) { IPAVADText = "N380", ReferencePlain = "SF-1" };
                bd.Goods[0].D44.DocumentList.Add(document);
                MuitineApplication.Environment.CustomsModule.CMR_5_YES.Value = true;
                var cmr = new global::Fendezo.Muitine.Customs.Cmr.CmrDocument();
                cmr.PrepareData(FromBd(bd), true);
                Assert.Equal(("N380 SF-1", null), (cmr.AddDocument[0].C05P_D.Value, cmr.AddDocument[1].C05P_D.Value));
            });
        }

        /// <summary>
        /// LogineKontrole on a carnet whose box 12 total is not the sum of its packages lists the
        /// fault in the window's error list (the box only turned pink).
        /// </summary>
        [Fact]
        public void LogicCheckOfTirListsTheBox12Fault()
        {
            var errors = -1;
            RunMainWindow(() => Ribbon.Click("Tuscias", "NaujasCARNET"), () =>
            {
                var tir = (TirDocument)Customs.GetActiveMuitineDocument();
                tir.Header.T12.T12V1.Value = 3;
                tir.Header.T12.T12V2.Value = 2;
                tir.Header.T12.T12VB.Value = 7;
                Ribbon.Click("LogineKontrole");
            }, () => errors = ((MuitineDocumentErrorGroupsList)((MuitineDocumentCollectionUiModelForm)UiSystem.Instance.WindowsManager.ActiveWindow.Model).NotificationBarDescriptor.ErrorsListDescriptor.DataSource).ErrorCount);
            Assert.Equal(1, errors);
        }

        /// <summary>
        /// A CLE, new or opened from the CLE archive, gets the declaration's print page.
        /// </summary>
        [Fact]
        public void CleDocumentGetsItsPrintPage()
        {
            UiThread.Run(() =>
            {
                Connect();
                PassedLicence.Leave((MuitineEnvironment)MuitineApplication.Environment);
                var shown = new List<bool>();
                string number = null;
                foreach (var kind in new[] { MuitineDocumentType.CleRekvizitas, MuitineDocumentType.BDArchive })
                {
                    var package = new PackageManager(new MuitineDocumentEditArgs { DocumentKind = kind, Mode = number == null ? DocumentEngineMode.New : DocumentEngineMode.Edit, Identity = number });
                    Assert.True(package.Documents[0].PrepareData(null));
                    var cle = (BDDocument)package.Documents[0].DataSource;
                    cle.ToArchive();
                    number = cle.Header.D07.D07.Value;
                    var form = new global::Fendezo.Muitine.Customs.Bd.Print.BdPrintUiModellForm(cle);
                    form.Initialize(UiSystem.Instance.Factory);
                    var destination = (System.Windows.Forms.Control)((global::Fendezo.Muitine.Customs.Print.PrintUiModelController)form.Controller).DestinationComboBox.Control.NativeControl;
                    var timer = new System.Windows.Forms.Timer { Interval = 500 };
                    timer.Tick += (sender, e) =>
                    {
                        timer.Stop();
                        var dialog = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().Last();
                        shown.Add(destination.Visible && destination.FindForm() == dialog);
                        dialog.Close();
                    };
                    timer.Start();
                    UiSystem.ShowDialog(() => form.GetControl());
                    timer.Dispose();
                }
                Assert.Equal(new[] { true, true }, shown);
            });
        }
    }
}
