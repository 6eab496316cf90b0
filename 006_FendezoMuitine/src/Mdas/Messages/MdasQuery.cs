/*
 * MdasQuery defines a grid query over TraderLog records, with its preset views, a per-row cell of
 * action buttons, and rules that color rows by message status. DefineSettings registers the
 * presets. Each preset method starts from DefaultSetting and then changes the sort or adds one
 * filter. SetOptions attaches DrawButtons to the CLASTNAME column, and each button click is passed
 * on through ButtonClickAction with a one-letter action name and the row. The coloring rules come
 * from the static GetQueryFormatters, which takes the query and its fields as arguments, so it
 * does not depend on this instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using ComboBoxControl = Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Messages;

namespace Fendezo.Muitine.Mdas.Messages
{
    public class MdasQuery : QueryViewTemplate<TraderLog>
    {
        /// <summary>
        /// These colors are public and static so that other code can share them. SendingColor is
        /// passed in the second CellFormat slot, while the other three colors are passed in the
        /// third.
        /// </summary>
        public static readonly Color SendingColor = Color.LightYellow;
        public static readonly Color WarningColor = Color.DarkMagenta;
        public static readonly Color CompletedColor = Color.Teal;
        public static readonly Color ErrorColor = Color.Red;

        /// <summary>
        /// These are fixed identifiers handed to QuerySettingCore.CreateSystem for the built-in
        /// presets; the first default preset gets SystemFilterGuid or SystemGuid depending on
        /// UseDefaultFilter.
        /// </summary>
        protected override string SystemPickerGuid => "{E6D72072-2C11-4E11-9CC3-773B52BEF10B}";
        protected override string SystemFilterGuid => "{714C8D99-CCDE-440D-9FA6-AFE3BAE7285D}";
        protected override string SystemGuid => "{4C81ADAA-51C8-40EB-A380-5A2E6BE43DA9}";
        /// <summary>
        /// These are identifiers for the four extra presets created in DefineSettings, one per
        /// preset.
        /// </summary>
        public string NtksGuid { get { return "{8868E3BC-14D3-4EAF-BE86-96B11209561C}"; } }
        public string UserGuid { get { return "{74EFD09F-974A-45A5-A503-43794A7A9EF1}"; } }
        public string MdasGuid { get { return "{0BE28D0A-E73A-47D3-9049-A9F9C9050F7E}"; } }
        public string DeclarationDateGuid { get { return "{071393C6-1CE0-4E30-87BD-9C865B87422D}"; } }

        /// <summary>
        /// QueryId is assigned before the base call, so it is already set when the base method
        /// runs.
        /// </summary>
        protected override void SetKeyInfo()
        {
            QueryId = "TraderLog";
            base.SetKeyInfo();
        }
        /// <summary>
        /// The event starts with an empty handler, so raising it never needs a null check.
        /// </summary>
        public event EventHandler UpdateRowValues = (a, b) => { };

        public MdasQuery()
        {
        }
        /// <summary>
        /// This constructor hands the parent query, prefix, caption and join expression straight to
        /// the base template.
        /// </summary>
        public MdasQuery(QueryTemplateCore parent, string prefix, string caption, string joinExpression) :
            base(parent, prefix, caption, joinExpression)
        {
        }

        protected override void DefaultItems()
        {
            base.DefaultItems();
        }
        /// <summary>
        /// The first preset is keyed "DEFAULT" and is only added when no setting with that key
        /// exists yet. The four later presets are added without that check.
        /// </summary>
        protected override void DefineSettings()
        {
            try
            {
                QuerySettingCore defaultFilter = null;
                // When UseDefaultFilter is on, the default preset is built by DefaultFilterSetting
                // under SystemFilterGuid; otherwise it is built by DefaultSetting under
                // SystemGuid.
                if (UseDefaultFilter)
                    defaultFilter = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("Bendras"), DefaultFilterSetting, SystemFilterGuid);
                else
                    defaultFilter = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("Bendras"), DefaultSetting, SystemGuid);
                if (!Settings.Contains(defaultFilter.Key))
                    Settings.Add(defaultFilter);                
                // Every extra preset uses the same localized string for both its key and its
                // caption.
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("RusiuotiPagalDeklaracijosData"), Lang.GetString("RusiuotiPagalDeklaracijosData"), SortByDeclarationDateSetting, DeclarationDateGuid));
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("MDAS"), Lang.GetString("MDAS"), MdasFilterSetting, MdasGuid));
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("NTKS"), Lang.GetString("NTKS"), NtksFilterSetting, NtksGuid));
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("VartotojoPranesimai"), Lang.GetString("VartotojoPranesimai"), UserFilterSetting, UserGuid));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// This is the base of every preset in this class: after the template defaults, it sorts
        /// descending by TLASTSTAT and hides the quick filter.
        /// </summary>
        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            setting.Sort.Add(new SortItem(null, Fields["TLASTSTAT"], QuerySortType.Desc));
            setting.IsQuickFilterHidden = true;
        }

        /// <summary>
        /// The preset used instead of the default one when UseDefaultFilter is on; the program
        /// names no filter of its own for it, so it is the default preset.
        /// </summary>
        void DefaultFilterSetting(QuerySettingCore setting)
        {
            DefaultSetting(setting);
        }

        /// <summary>
        /// DefaultSetting runs first so the hidden quick filter carries over; its TLASTSTAT sort is
        /// then cleared, which leaves DDEKL ascending as the only sort key.
        /// </summary>
        void SortByDeclarationDateSetting(QuerySettingCore setting)
        {
            DefaultSetting(setting);
            setting.Sort.Clear();
            setting.Sort.Add(new SortItem(null, Fields["DDEKL"], QuerySortType.Asc));
            setting.LoadRecordsOrder = 2;
        }

            /// <summary>
            /// This preset keeps the default preset and adds one filter: USER_CODE must equal the
            /// user name of the current MuitineApplication environment.
            /// </summary>
            void UserFilterSetting(QuerySettingCore setting)
            {
                DefaultSetting(setting);
                var userCodeFilter = new FilterExpression(setting, Fields["USER_CODE"], "=", new FilterValue(MuitineApplication.Environment.UserName));
                setting.Filters.Add(userCodeFilter);
            }

            /// <summary>
            /// The NTKS preset filters EXTSYST to the string that CustomsSystem.SystemNameToString
            /// returns for CustomsSystemName.SystemUrm.
            /// </summary>
            void NtksFilterSetting(QuerySettingCore setting)
            {
                DefaultSetting(setting);
                var extsystFilter = new FilterExpression(setting, Fields["EXTSYST"], "=", new FilterValue(CustomsSystem.SystemNameToString(CustomsSystemName.SystemUrm)));
                setting.Filters.Add(extsystFilter);
            }

            /// <summary>
            /// The MDAS preset filters EXTSYST the same way, using the string for
            /// CustomsSystemName.SystemMdas.
            /// </summary>
            void MdasFilterSetting(QuerySettingCore setting)
            {
                DefaultSetting(setting);
                var extsystFilter = new FilterExpression(setting, Fields["EXTSYST"], "=", new FilterValue(CustomsSystem.SystemNameToString(CustomsSystemName.SystemMdas)));
                setting.Filters.Add(extsystFilter);
            }

            /// <summary>
            /// Subscribers receive the action letter ("D", "R", "I" and so on) and the grid row the
            /// button belongs to; if there are no subscribers, a click does nothing.
            /// </summary>
            public event Action<string, UiGridDataRow> ButtonClickAction;

            private void OnButtonClickAction(String actionName, UiGridDataRow row)
            {
                ButtonClickAction?.Invoke(actionName, row);
            }
            /// <summary>
            /// This builds the button cell for one grid row. Which buttons appear depends on the
            /// row's cbuttons text, and the tooltip lists one localized line per button shown.
            /// </summary>
            private IUiControl DrawButtons(UiGridCell item)
            {
                var row = item.Row as UiGridDataRow;
                IUiButtonContainerControl container = UiSystem.Instance.Factory.UserInterface.Lists.GridButtonsContainerCell;
                container.ToolTipText = Lang.GetString("MdasMessagesDescription");
                // If the cell's row is not a UiGridDataRow, the container is returned with no
                // buttons and the generic tooltip.
                if (row == null)
                    return container;

                var data = (System.Data.DataRow)row.Data;

                string buttonsStr = null;
                // A database NULL arrives as DBNull rather than null; its ToString gives an empty
                // string, so no letter test matches and only the "D" button appears.
                if (data["cbuttons"] != null)
                    buttonsStr = data["cbuttons"].ToString().Trim();

                var stringBuilder = new System.Text.StringBuilder();

                // "D" is added for every row, whatever cbuttons holds. Each lambda captures this
                // row, so a click reports the row it was drawn for.
                container.AddButton("D", (sender, e) => OnButtonClickAction("D", row), null);
                stringBuilder.AppendLine(Lang.GetString("DDescription"));
                // These are substring tests, so the order of letters in cbuttons does not matter.
                // For example, "IR" and "R I" both give the buttons D, R, I, in that order,
                // because the checks follow a fixed sequence.
                if (buttonsStr.Contains("R"))
                {
                    container.AddButton("R", (sender, e) => OnButtonClickAction("R", row), null);
                    stringBuilder.AppendLine(Lang.GetString("RDescription"));
                }
                if (buttonsStr.Contains("I"))
                {
                    container.AddButton("I", (sender, e) => OnButtonClickAction("I", row), null);
                    stringBuilder.AppendLine(Lang.GetString("IDescription"));
                }
                if (buttonsStr.Contains("N"))
                {
                    container.AddButton("N", (sender, e) => OnButtonClickAction("N", row), null);
                    stringBuilder.AppendLine(Lang.GetString("NDescription"));
                }
                if (buttonsStr.Contains("M"))
                {
                    container.AddButton("M", (sender, e) => OnButtonClickAction("M", row), null);
                    stringBuilder.AppendLine(Lang.GetString("MDescription"));
                }
                if (buttonsStr.Contains("A"))
                {
                    container.AddButton("A", (sender, e) => OnButtonClickAction("A", row), null);
                    stringBuilder.AppendLine(Lang.GetString("ADescription"));
                }
                if (buttonsStr.Contains("O"))
                {
                    container.AddButton("O", (sender, e) => OnButtonClickAction("O", row), null);
                    stringBuilder.AppendLine(Lang.GetString("ODescription"));
                }
                if (buttonsStr.Contains("P"))
                {
                    container.AddButton("P", (sender, e) => OnButtonClickAction("P", row), null);
                    stringBuilder.AppendLine(Lang.GetString("PDescription"));
                }
                if (buttonsStr.Contains("B"))
                {
                    container.AddButton("B", (sender, e) => OnButtonClickAction("B", row), null);
                    stringBuilder.AppendLine(Lang.GetString("BDescription"));
                }
                if (buttonsStr.Contains("G"))
                {
                    container.AddButton("G", (sender, e) => OnButtonClickAction("G", row), null);
                    stringBuilder.AppendLine(Lang.GetString("GDescription"));
                }
                if (buttonsStr.Contains("S"))
                {
                    container.AddButton("S", (sender, e) => OnButtonClickAction("S", row), null);
                    stringBuilder.AppendLine(Lang.GetString("AtsakymasIPrasymaPdf"));
                }
                if (buttonsStr.Contains("E"))
                {
                    container.AddButton("E", (sender, e) => OnButtonClickAction("E", row), null);
                    stringBuilder.AppendLine(Lang.GetString("EDescription"));
                }

                // The tooltip built from the buttons replaces the generic
                // "MdasMessagesDescription" tooltip set at the start.
                container.ToolTipText = stringBuilder.ToString();

                return container;
            }

            protected override void SetOptions()
            {
                base.SetOptions();
                // CLASTNAME cells show the button container instead of their value, and the column
                // is kept out of printing.
                Fields["CLASTNAME"].CustomCellGetterFunction = DrawButtons;
                Fields["CLASTNAME"].IsPrintable = false;

                // EXTSYST is edited with a combo box offering "MDAS" and "NTKS", where each item's
                // value and display text are the same string. A new picker is built each time the
                // getter is called.
                Fields["EXTSYST"].BindableControlGetter = cellInfo =>
                {
                    var items = new List<EnumerationItem>()
                    {
                        new EnumerationItem((object)"MDAS", sender => "MDAS"),
                        new EnumerationItem((object)"NTKS", sender => "NTKS"),
                    };

                    var picker = new ComboBoxControl.EnumComboBoxUiModelPicker(items);
                    picker.Initialize(UiSystem.Instance.Factory);
                    return picker.GetControl() as IUiBindableControl;
                };
            }

            /// <summary>
            /// This returns the same type as the generic argument of the base template.
            /// </summary>
            public override Type GetOrmType()
            {
                return typeof(TraderLog);
            }

            protected override void DefineFormatters()
            {
                base.DefineFormatters();

                // The base formatters are defined first and these status rules are appended after
                // them, using this query's own fields.
                var formatters = GetQueryFormatters(this, Fields["LRECEIVE"], Fields["CLASTSTAT"], Fields["LACTIVE"], Fields["CORIGSTAT"], Fields["DLSTERM"]);
                CellFormatter.AddRange(formatters);
            }

            /// <summary>
            /// This builds the status coloring rules in a fixed order. Each FormatExpression pairs
            /// a localized caption and a CellFormat with the conditions added to it. The first five
            /// rules require LRECEIVE to be YES and test CLASTSTAT. The next five require LRECEIVE
            /// to be NO and mostly test CORIGSTAT, except the W rule, which tests CLASTSTAT. The
            /// last rule ignores LRECEIVE.
            /// </summary>
            public static List<FormatExpression> GetQueryFormatters(QueryTemplateCore parent, TemplateField lReceiveField = null, TemplateField cLastStatField = null, TemplateField lActiveField = null, TemplateField cOrigStatField = null, TemplateField dLsTermField = null)
            {
                var expressions = new List<FormatExpression>();

                // The cutoff is computed once, when the list is built, not each time a row is
                // drawn. For example, if the list is built on the 10th, the cutoff is the 14th at
                // the same time of day.
                var days = DateTime.Now.AddDays(4);

                FormatExpression formatter;

                // The three fonts built here are bold 8-point GenericSansSerif, used for the rules
                // where LRECEIVE is YES.
                formatter = new FormatExpression(parent, Lang.GetString("Ispejimas"), new CellFormat(new Font(new Font(FontFamily.GenericSansSerif, 8f), FontStyle.Bold), null, WarningColor));
                formatter.Add(new FilterExpression(null, lReceiveField, "YES", null));
                formatter.Add(new FilterExpression(null, cLastStatField, "=", new FilterValue("W")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("SiunciamiNeperziureti"), new CellFormat(null, SendingColor, null));
                formatter.Add(new FilterExpression(null, lReceiveField, "YES", null));
                formatter.Add(new FilterExpression(null, cLastStatField, "=", new FilterValue("O")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("Error"), new CellFormat(new Font(new Font(FontFamily.GenericSansSerif, 8f), FontStyle.Bold), null, ErrorColor));
                formatter.Add(new FilterExpression(null, lReceiveField, "YES", null));
                formatter.Add(new FilterExpression(null, cLastStatField, "=", new FilterValue("E")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("GeriNeperziureti"), new CellFormat(new Font(new Font(FontFamily.GenericSansSerif, 8f), FontStyle.Bold), null, CompletedColor));
                formatter.Add(new FilterExpression(null, lReceiveField, "YES", null));
                formatter.Add(new FilterExpression(null, lActiveField, "NO", null));
                formatter.Add(new FilterExpression(null, cLastStatField, "=", new FilterValue("I")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("GeriNeperziureti"), new CellFormat(new Font(new Font(FontFamily.GenericSansSerif, 8f), FontStyle.Bold)));
                formatter.Add(new FilterExpression(null, lReceiveField, "YES", null));
                formatter.Add(new FilterExpression(null, lActiveField, "YES", null));
                formatter.Add(new FilterExpression(null, cLastStatField, "=", new FilterValue("I")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("Geri"), new CellFormat());
                formatter.Add(new FilterExpression(null, lReceiveField, "NO", null));
                formatter.Add(new FilterExpression(null, lActiveField, "YES", null));
                formatter.Add(new FilterExpression(null, cOrigStatField, "=", new FilterValue("I")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("Uzbaigti"), new CellFormat(null, null, CompletedColor));
                formatter.Add(new FilterExpression(null, lReceiveField, "NO", null));
                formatter.Add(new FilterExpression(null, lActiveField, "NO", null));
                formatter.Add(new FilterExpression(null, cOrigStatField, "=", new FilterValue("I")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("KlaidaPerziureti"), new CellFormat(null, null, ErrorColor));
                formatter.Add(new FilterExpression(null, lReceiveField, "NO", null));
                formatter.Add(new FilterExpression(null, cOrigStatField, "=", new FilterValue("E")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("Ispejimas"), new CellFormat(null, null, WarningColor));
                formatter.Add(new FilterExpression(null, lReceiveField, "NO", null));
                formatter.Add(new FilterExpression(null, cLastStatField, "=", new FilterValue("W")));
                expressions.Add(formatter);

                formatter = new FormatExpression(parent, Lang.GetString("Siunciami"), new CellFormat(null, SendingColor, null));
                formatter.Add(new FilterExpression(null, lReceiveField, "NO", null));
                formatter.Add(new FilterExpression(null, cOrigStatField, "=", new FilterValue("O")));
                expressions.Add(formatter);

                // This rule applies to active rows whose DLSTERM is set and earlier than the
                // cutoff. With the cutoff on the 14th, a term on the 13th matches, and so does any
                // date already past.
                formatter = new FormatExpression(parent, Lang.GetString("BesibaigiantisTerminas"), new CellFormat(null, null, WarningColor));
                formatter.Add(new FilterExpression(null, lActiveField, "YES", null));
                formatter.Add(new FilterExpression(null, dLsTermField, "NOTEMPTY", null));
                formatter.Add(new FilterExpression(null, dLsTermField, "<", new FilterValue(days)));
                expressions.Add(formatter);

                return expressions;
            }
        }
}
