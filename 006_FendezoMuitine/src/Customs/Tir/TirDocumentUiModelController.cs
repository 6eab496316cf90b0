/*
 * Builds the input controls for a TIR document form, each bound to one field of the TirDocument
 * given to the two-argument constructor. The constructor only registers a Lazy factory per
 * control, so a control is created the first time its property is read and then reused for every
 * later read. The T12 group wires value-changed handlers that recompute tab stops, revalidate
 * T12VB, raise a document-state change and push focus along a fixed chain of boxes. The GetGoods
 * helpers create per-item goods controls, and quantity edits mark Goods.T11Sum for recalculation.
 * UpdateScreenElements refreshes the base screen and then the T04 company controls.
 */
using System;

using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;

using System.Drawing;

using Fendezo.Muitine.Core.Application;

using System.ComponentModel;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirDocumentUiModelController : MuitineDocumentUiModelController<TirDocument>
    {
        #region Header
        /// <summary>
        /// Each control pairs a private Lazy field with a public property that returns Value, so
        /// the factory set in the constructor runs on the first read only. Reading any property
        /// after the parameterless constructor finds the field unset, because only the two-argument
        /// constructor assigns these fields.
        /// </summary>
        private Lazy<IUiControl> tirNrTextBox;
        public IUiControl TirNrTextBox => tirNrTextBox.Value;


        private Lazy<IUiControl> t00F1TextBox;
        public IUiControl T00F1TextBox => t00F1TextBox.Value;

        private Lazy<IUiControl> t00F2TextBox;
        public IUiControl T00F2TextBox => t00F2TextBox.Value;

        private Lazy<IUiControl> t00F3TextBox;
        public IUiControl T00F3TextBox => t00F3TextBox.Value;

        private Lazy<IUiControl> t00F4TextBox;
        public IUiControl T00F4TextBox => t00F4TextBox.Value;

        private Lazy<IUiControl> t00F5TextBox;
        public IUiControl T00F5TextBox => t00F5TextBox.Value;

        private Lazy<IUiControl> t00F6TextBox;
        public IUiControl T00F6TextBox => t00F6TextBox.Value;


        private Lazy<IUiControl> t02M1TextBox;
        public IUiControl T02M1TextBox => t02M1TextBox.Value;

        private Lazy<IUiControl> t02M2TextBox;
        public IUiControl T02M2TextBox => t02M2TextBox.Value;

        private Lazy<IUiControl> t02M3TextBox;
        public IUiControl T02M3TextBox => t02M3TextBox.Value;

        private Lazy<IUiControl> t02M4TextBox;
        public IUiControl T02M4TextBox => t02M4TextBox.Value;


        /// <summary>
        /// Company block for header group T04, built as a whole control set around tir.Header.T04
        /// rather than as a single text box; UpdateScreenElements refreshes it explicitly.
        /// </summary>
        private Lazy<CompanyInputControls<TirDocument>> t04Controls;
        public CompanyInputControls<TirDocument> T04Controls => t04Controls.Value;


        private Lazy<IUiControl> t04STextBox;
        public IUiControl T04STextBox => t04STextBox.Value;


        private Lazy<IUiControl> t05STextBox;
        public IUiControl T05STextBox => t05STextBox.Value;


        private Lazy<IUiControl> t06STextBox;
        public IUiControl T06STextBox => t06STextBox.Value;


        private Lazy<IUiControl> t07T1TextBox;
        public IUiControl T07T1TextBox => t07T1TextBox.Value;

        private Lazy<IUiControl> t07T2TextBox;
        public IUiControl T07T2TextBox => t07T2TextBox.Value;

        private Lazy<IUiControl> t07T3TextBox;
        public IUiControl T07T3TextBox => t07T3TextBox.Value;

        /// <summary>
        /// Boxes T08D1 to T08D5 map in order to AddDocument entries 0 to 4.
        /// </summary>
        private Lazy<IUiControl> t08D1TextBox;
        public IUiControl T08D1TextBox => t08D1TextBox.Value;


        private Lazy<IUiControl> t08D2TextBox;
        public IUiControl T08D2TextBox => t08D2TextBox.Value;

        private Lazy<IUiControl> t08D3TextBox;
        public IUiControl T08D3TextBox => t08D3TextBox.Value;

        private Lazy<IUiControl> t08D4TextBox;
        public IUiControl T08D4TextBox => t08D4TextBox.Value;

        private Lazy<IUiControl> t08D5TextBox;
        public IUiControl T08D5TextBox => t08D5TextBox.Value;




        
        private Lazy<IUiControl> t12PSTextBox;
        public IUiControl T12PSTextBox => t12PSTextBox.Value;

        private Lazy<IUiControl> t12VBTextBox;
        public IUiControl T12VBTextBox => t12VBTextBox.Value;


        /// <summary>
        /// Police identifikator
        /// </summary>
        private Lazy<IUiControl> t12M1TextBox;
        public IUiControl T12M1TextBox => t12M1TextBox.Value;

        /// <summary>
        /// Valsts, kas izsniedza ekipāžas sastāva dokumentu, kodss
        /// </summary>
        private Lazy<IUiControl> t12M12TextBox;
        public IUiControl T12M12TextBox => t12M12TextBox.Value;

        /// <summary>
        /// Ekipāžas dokumenta kods
        /// </summary>
        private Lazy<IUiControl> t12V1TextBox;
        public IUiControl T12V1TextBox => t12V1TextBox.Value;

        /// <summary>
        /// Ekipāžas dokuments
        /// </summary>
        private Lazy<IUiControl> t12V12TextBox;
        public IUiControl T12V12TextBox => t12V12TextBox.Value;


        /// <summary>
        /// Vadītāja karte, nodaļa 1 vai manuālā šoferēšanas žurnāla pirmā loksne
        /// </summary>
        private Lazy<IUiControl> t12M2TextBox;


        public IUiControl T12M2TextBox => t12M2TextBox.Value;

        private Lazy<IUiControl> t12M22TextBox;
        public IUiControl T12M22TextBox => t12M22TextBox.Value;


        private Lazy<IUiControl> t12V2TextBox;
        public IUiControl T12V2TextBox => t12V2TextBox.Value;

        private Lazy<IUiControl> t12V22TextBox;
        public IUiControl T12V22TextBox => t12V22TextBox.Value;


        /// <summary>
        /// Vadītāja karte, nodaļa 1 vai manuālā šoferēšanas žurnāla pēdējā loksne
        /// </summary>
        private Lazy<IUiControl> t12M3TextBox;

        public IUiControl T12M3TextBox => t12M3TextBox.Value;

        private Lazy<IUiControl> t12M32TextBox;
        public IUiControl T12M32TextBox => t12M32TextBox.Value;


        private Lazy<IUiControl> t12V3TextBox;
        public IUiControl T12V3TextBox => t12V3TextBox.Value;

        private Lazy<IUiControl> t12V32TextBox;
        public IUiControl T12V32TextBox => t12V32TextBox.Value;





        private Lazy<IUiControl> t14VTextBox;
        public IUiControl T14VTextBox => t14VTextBox.Value;

        private Lazy<IUiControl> t14DTextBox;
        public IUiControl T14DTextBox => t14DTextBox.Value;



        /// <summary>
        /// Preču pavadzīmes vai pievienotā dokumenta Nr
        /// </summary>
        private Lazy<IUiControl> t15PTextBox;
        public IUiControl T15PTextBox => t15PTextBox.Value;




        /// <summary>
        /// Aprēķinātais svars
        /// </summary>
        private Lazy<IUiControl> t11SumTextBox;
        public IUiControl T11SumTextBox => t11SumTextBox.Value;
        #endregion

        /// <summary>
        /// Unlike the text boxes, this and TirTypePicker are kept as UiModelControl wrappers, which
        /// expose the inner control through Control.
        /// </summary>
        private Lazy<UiModelControl> askTemplateCheckBox;
        public UiModelControl AskTemplateCheckBox => askTemplateCheckBox.Value;



        private Lazy<UiModelControl> tirTypePicker;
        public UiModelControl TirTypePicker => tirTypePicker.Value;

        public TirDocumentUiModelController() : base() { }
        /// <summary>
        /// The factories below close over tir and this, so every control edits the same document
        /// instance that was passed in here.
        /// </summary>
        public TirDocumentUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
            // dataSource must be a TirDocument: with any other type tir is null, and the
            // ConfigurateTabStop call further down dereferences it while the constructor is still
            // running.
            TirDocument tir = dataSource as TirDocument;
            #region Header

            tirNrTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(tir.Header.Tir_Nr, wigth: 174));
            // The T00 lines use the display-length variant at width 355, while the document number
            // and T02 fields use the plain text box.
            t00F1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T00.T00OF1, wigth: 355));

            t00F2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T00.T00OF2, wigth:355));

            t00F3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T00.T00OF3, wigth: 355));

            t00F4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T00.T00OF4, wigth: 355));

            t00F5TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T00.T00OF5, wigth: 355));

            t00F6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T00.T00OF6, wigth:355));

            t02M1TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(tir.Header.T02.T02M1, wigth: 163));
            t02M2TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(tir.Header.T02.T02M2, wigth: 163));
            t02M3TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(tir.Header.T02.T02M3, wigth: 163));
            t02M4TextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(tir.Header.T02.T02M4, wigth: 163));

            // The company controls receive this controller as well as the T04 header group.
            t04Controls = new Lazy<CompanyInputControls<TirDocument>>(() =>
            {
                CompanyInputControls<TirDocument> companyInputControls = new CompanyInputControls<TirDocument>(tir.Header.T04, this);
                return companyInputControls;
            });

            t04STextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(tir.Header.T04.T04S, wigth: 100));
            t05STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T05S, wigth: 100));
            t06STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T06S, wigth: 100));

            t07T1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T07.T07T1, wigth: 355));

            t07T2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T07.T07T2, wigth: 355));

            t07T3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T07.T07T3, wigth:355));


            // Creating one of these boxes indexes AddDocument directly, so the list must already
            // hold at least index+1 entries, five for T08D5, when the property is first read.
            t08D1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.AddDocument[0].T08D, wigth: 367));
            t08D2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.AddDocument[1].T08D, wigth: 367));
            t08D3TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.AddDocument[2].T08D, wigth: 367));
            t08D4TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.AddDocument[3].T08D, wigth: 367));
            t08D5TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.AddDocument[4].T08D, wigth: 367));




            t12PSTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T12.T12PS, wigth: 143));
            // T12VB is an integer box; the V1, V2 and V3 handlers below call Validate on it
            // whenever one of them changes.
            t12VBTextBox = new Lazy<IUiControl>(() => GetDocumentIntegerTextBox(tir.Header.T12.T12VB, wigth: 61));
            // Runs once at construction, before any T12 box exists, so tab stops match the loaded
            // values; every T12 handler repeats it after an edit.
            tir.Header.T12.ConfigurateTabStop();
            t12M1TextBox = new Lazy<IUiControl>(() =>
            {
                // The handler is attached inside the factory, so it exists only once the box has
                // been created through its property.
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12M1, wigth: 215);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                };
                return control;
            });
            t12M12TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12M12, wigth: 215);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                };
                return control;
            });
            t12V1TextBox = new Lazy<IUiControl>(() =>
            {
                // V1, V2 and V3 are integer boxes: besides tab stops, a change revalidates T12VB
                // and raises OnDocumentStateChanged so listeners see the new state.
                IUiBindableControl control = GetDocumentIntegerTextBox(tir.Header.T12.T12V1);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    tir.Header.T12.T12VB.Validate();
                    OnDocumentStateChanged(this);
                };
                return control;
            });
            t12V12TextBox = new Lazy<IUiControl>(() =>
            {
                // The handlers from here on form a focus chain V12, M2, M22, V2, V22, M3, M32, V3,
                // V32: a non-empty entry moves focus to the next box. Reading the next field's
                // Value inside the handler creates that box if it has not been built yet.
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12V12);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    if (!string.IsNullOrEmpty(tir.Header.T12.T12V12.Value))
                        t12M2TextBox.Value.Focus();
                };
                return control;
            });
            t12M2TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12M2, wigth: 215);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    if (!string.IsNullOrEmpty(tir.Header.T12.T12M2.Value))
                        t12M22TextBox.Value.Focus();
                };
                return control;
            });
            t12M22TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12M22, wigth: 215);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    if (!string.IsNullOrEmpty(tir.Header.T12.T12M22.Value))
                        t12V2TextBox.Value.Focus();
                };
                return control;
            });
            t12V2TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = GetDocumentIntegerTextBox(tir.Header.T12.T12V2);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    tir.Header.T12.T12VB.Validate();
                    OnDocumentStateChanged(this);
                    // For the integer boxes the advance test is a non-zero value instead of a
                    // non-empty string, so entering 0 keeps focus in place.
                    if (tir.Header.T12.T12V2.Value != 0)
                        t12V22TextBox.Value.Focus();
                };
                return control;
            });
            t12V22TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12V22);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    if (!string.IsNullOrEmpty(tir.Header.T12.T12V22.Value))
                        t12M3TextBox.Value.Focus();
                };
                return control;
            });
            t12M3TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12M3, wigth: 215);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    if (!string.IsNullOrEmpty(tir.Header.T12.T12M3.Value))
                        t12M32TextBox.Value.Focus();
                };
                return control;
            });
            t12M32TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12M32, wigth: 215);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    if (!string.IsNullOrEmpty(tir.Header.T12.T12M32.Value))
                        t12V3TextBox.Value.Focus();
                };
                return control;
            });
            t12V3TextBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = GetDocumentIntegerTextBox(tir.Header.T12.T12V3);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                    tir.Header.T12.T12VB.Validate();
                    OnDocumentStateChanged(this);
                    if (tir.Header.T12.T12V3.Value != 0)
                        t12V32TextBox.Value.Focus();
                };
                return control;
            });
            t12V32TextBox = new Lazy<IUiControl>(() =>
            {
                // Last link of the chain: only tab stops are recomputed and focus does not move.
                IUiBindableControl control = GetDocumentDisplayLengthTextBox(tir.Header.T12.T12V32);
                control.ValueChangedEvent += (sender) =>
                {
                    tir.Header.T12.ConfigurateTabStop();
                };
                return control;
            });




            t14VTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T14.T14V, wigth: 170));
            // T14D is bound through a date box rather than a text box.
            t14DTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(tir.Header.T14.T14D, wigth: 80));


            t15PTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(tir.Header.T15P, wigth: 170));


            // The total weight is shown but not editable: the model item is disabled and the text
            // is blue. Both are set inside the factory, so they take effect only when
            // T11SumTextBox is first read. The numeric arguments 8 and 14 are passed unchanged to
            // GetDocumentNumberTextBox.
            t11SumTextBox = new Lazy<IUiControl>(() =>
            {
                IUiControl control = GetDocumentNumberTextBox(tir.Goods.T11Sum, 8, 14);
                tir.Goods.T11Sum.IsEnabled = false;
                control.ForeColor = Color.Blue;
                return control;
            });


            tirTypePicker = new Lazy<UiModelControl>(() =>
            {
                // The picker binds to the header property named "TirType" by string. Each enum
                // value is shown by its blank-info description, and ?. yields null when
                // GetBlankInfo returns null.
                UiModelControl uiModelControl = GetEnumPicker<TirDocumentType>("", tir.Header, "TirType", getEnumText: (type) => type.GetBlankInfo()?.Description, wigth: 384);
                return uiModelControl;
            });

            askTemplateCheckBox = new Lazy<UiModelControl>(() =>
            {
                // The checkbox is wrapped by GetModelControlEx under the key
                // "AskEachTimeCreatingTir"; the font is then rebuilt at 8 points with the same
                // family.
                UiModelControl control = GetModelControlEx("AskEachTimeCreatingTir", () => GetDocumentCheckBox(tir.Header.AskTemplate, rowTop: 9, wigth: 384));
                control.Control.Font = new System.Drawing.Font(control.Control.Font.FontFamily, 8F);
                return control;
            });

            #endregion
        }

        /// <summary>
        /// Creates a display-length box for one goods field, passing 10 and the caller's width to
        /// GetDocumentDisplayLengthTextBox; nothing else is attached.
        /// </summary>
        public IUiControl GetGoodsTextBox(IDocument dataSources, int wigth)
        {
            var doc_goods = GetDocumentDisplayLengthTextBox(dataSources, 10, wigth: wigth);
            return doc_goods;

        }
        /// <summary>
        /// The box is built from the dataSources argument, but ReturnT10Line is called on the
        /// controller's own dataSource member with T10, not on dataSources.
        /// </summary>
        public IUiControl GetGoods10TextBox(IDocument dataSources, DocumentItem<string> T10, int wigth)
        {
            var doc_goods = GetDocumentDisplayLengthTextBox(dataSources, 8, wigth: wigth);
            dataSource.ReturnT10Line(dataSource, T10);
            return doc_goods;
        }
        /// <summary>
        /// dataSources must be a DocumentItem&lt;decimal&gt;: the cast uses as, so any other type
        /// gives null and subscribing the handler throws. Each call adds another handler, so
        /// building two boxes for one item makes every change run the handler twice.
        /// </summary>
        public IUiControl GetGoodsIntegerBox(IDocument dataSources, int width)
        {
            (dataSources as DocumentItem<decimal>).ValueChangedBeforeValidation += new EventHandler((object sender, EventArgs e) =>
            {
                // Runs before validation so the total is flagged stale as soon as a quantity
                // changes; MustUpdate only sets the flag, and the recalculation itself is left to
                // T11Sum.
                dataSource.Goods.T11Sum.MustUpdate = true;
                OnDocumentStateChanged(this);
            });

            IUiControl integerControl;
            // The Tir_11_Float setting picks the box: when it is false a number box with 3 decimal
            // digits is used, for example showing 12.500; when it is true an integer box with 0
            // decimal digits is used. Both branches pass 10 and the given width, and both cast the
            // result to IUiBindableNumberTextBox to set DecimalDigits.
            if (!MuitineApplication.Environment.CustomsModule.Tir_11_Float)
            {
                integerControl = GetDocumentNumberTextBox(dataSources, 10, wigth: width);
                (integerControl as IUiBindableNumberTextBox).DecimalDigits = 3;
            }
            else
            {
                integerControl = GetDocumentIntegerTextBox(dataSources, 10, wigth: width);
                (integerControl as IUiBindableNumberTextBox).DecimalDigits = 0;
            }
            return integerControl;
        }

        /// <summary>
        /// Base elements are refreshed first, then the T04 company block, which is not covered by
        /// the base call. Reading T04Controls here creates the company controls if nothing has read
        /// them yet.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            T04Controls.UpdateScreenElements();
        }
    }
}
