/*
 * Builds the on-screen controls for an ATR document's header fields, each bound to one field of
 * the data source. Every control sits in a Lazy, so it is created only when its property is first
 * read. InitializeControls assigns all of these factories, and a property read before it has run
 * hits a null field. The A07 and A08 boxes form two chains that move focus to the next box once a
 * non-empty value arrives. UpdateScreenElements refreshes the base elements and then the two
 * company input groups.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core;
using System;

namespace Fendezo.Muitine.Customs.ATR
{
  public class AtrDocumentUiModelController : MuitineDocumentUiModelController<AtrDocument>
  {
    public AtrDocumentUiModelController()
      : base()
    {
    }
    /// <summary>
    /// The data source must be a DocumentGroup: otherwise the as-cast yields null and setting
    /// IsValidationMode throws.
    /// </summary>
    public AtrDocumentUiModelController(Factory factory, IOrmDataRow dataEngine)
      : base(factory, dataEngine)
    {
      (dataSource as DocumentGroup).IsValidationMode = true;
    }

    #region Controls

    #region A1One
    /// <summary>
    /// Every Lazy field here stays null until InitializeControls assigns it. After that, the first
    /// read of the matching property runs the factory once, and later reads return the same
    /// control.
    /// </summary>
    private Lazy<IUiControl> atrNrTextBox;
    public IUiControl AtrNrTextBox { get { return atrNrTextBox.Value; } }
    #endregion A1One

    #region A1Two

    /// <summary>
    /// Groups the inputs for the A01 section. It is built lazily from that section and this
    /// controller, like the single text boxes.
    /// </summary>
    private Lazy<CompanyInputControls<AtrDocument>> a01Controls;
    public CompanyInputControls<AtrDocument> A01Controls => a01Controls.Value;

    private Lazy<IUiControl> a01STextBox;
    public IUiControl A01STextBox { get { return a01STextBox.Value; } }

    private Lazy<IUiControl> a02d1TextBox;
    public IUiControl A02d1TextBox { get { return a02d1TextBox.Value; } }

    private Lazy<IUiControl> a02dnTextBox;
    public IUiControl A02dNTextBox { get { return a02dnTextBox.Value; } }

    private Lazy<IUiControl> a02ddTextBox;
    public IUiControl A02dDTextBox { get { return a02ddTextBox.Value; } }


    /// <summary>
    /// Same construction as A01Controls, but over the A03 section.
    /// </summary>
    private Lazy<CompanyInputControls<AtrDocument>> a03Controls;
    public CompanyInputControls<AtrDocument> A03Controls => a03Controls.Value;

    private Lazy<IUiControl> a03STextBox;
    public IUiControl A03STextBox { get { return a03STextBox.Value; } }
    #endregion A1Two

    #region A2
    private Lazy<IUiControl> a05STextBox;
    public IUiControl A05STextBox { get { return a05STextBox.Value; } }

    private Lazy<IUiControl> a06STextBox;
    public IUiControl A06STextBox { get { return a06STextBox.Value; } }

    /// <summary>
    /// A07T1 to A07T6 are linked in the order listed: each box's handler focuses the next one.
    /// </summary>
    private Lazy<IUiControl> a07T1TextBox;
    public IUiControl A07T1TextBox { get { return a07T1TextBox.Value; } }

    private Lazy<IUiControl> a07T2TextBox;
    public IUiControl A07T2TextBox { get { return a07T2TextBox.Value; } }

    private Lazy<IUiControl> a07T3TextBox;
    public IUiControl A07T3TextBox { get { return a07T3TextBox.Value; } }

    private Lazy<IUiControl> a07T4TextBox;
    public IUiControl A07T4TextBox { get { return a07T4TextBox.Value; } }

    private Lazy<IUiControl> a07T5TextBox;
    public IUiControl A07T5TextBox { get { return a07T5TextBox.Value; } }

    private Lazy<IUiControl> a07T6TextBox;
    public IUiControl A07T6TextBox { get { return a07T6TextBox.Value; } }

    /// <summary>
    /// A08P1 to A08P6 follow the same focus chain as the A07 boxes.
    /// </summary>
    private Lazy<IUiControl> a08P1TextBox;
    public IUiControl A08P1TextBox { get { return a08P1TextBox.Value; } }

    private Lazy<IUiControl> a08P2TextBox;
    public IUiControl A08P2TextBox { get { return a08P2TextBox.Value; } }

    private Lazy<IUiControl> a08P3TextBox;
    public IUiControl A08P3TextBox { get { return a08P3TextBox.Value; } }

    private Lazy<IUiControl> a08P4TextBox;
    public IUiControl A08P4TextBox { get { return a08P4TextBox.Value; } }

    private Lazy<IUiControl> a08P5TextBox;
    public IUiControl A08P5TextBox { get { return a08P5TextBox.Value; } }

    private Lazy<IUiControl> a08P6TextBox;
    public IUiControl A08P6TextBox { get { return a08P6TextBox.Value; } }

    private Lazy<IUiControl> a12FTextBox;
    public IUiControl A12FTextBox { get { return a12FTextBox.Value; } }

    private Lazy<IUiControl> a12NTextBox;
    public IUiControl A12NTextBox { get { return a12NTextBox.Value; } }

    private Lazy<IUiControl> a12MTextBox;
    public IUiControl A12MTextBox { get { return a12MTextBox.Value; } }

    private Lazy<IUiControl> a12sTextBox;
    public IUiControl A12STextBox { get { return a12sTextBox.Value; } }

    private Lazy<IUiControl> a12v1TextBox;
    public IUiControl A12V1TextBox { get { return a12v1TextBox.Value; } }

    private Lazy<IUiControl> a12V2TextBox;
    public IUiControl A12V2TextBox { get { return a12V2TextBox.Value; } }

    private Lazy<IUiControl> a12DTextBox;
    public IUiControl A12DTextBox { get { return a12DTextBox.Value; } }

    private Lazy<IUiControl> a12PTextBox;
    public IUiControl A12PTextBox { get { return a12PTextBox.Value; } }

    private Lazy<IUiControl> a13VTextBox;
    public IUiControl A13VTextBox { get { return a13VTextBox.Value; } }

    private Lazy<IUiControl> a13DTextBox;
    public IUiControl A13DTextBox { get { return a13DTextBox.Value; } }

    private Lazy<IUiControl> a13P1TextBox;
    public IUiControl A13P1TextBox { get { return a13P1TextBox.Value; } }

    private Lazy<IUiControl> a13P2TextBox;
    public IUiControl A13P2TextBox { get { return a13P2TextBox.Value; } }

    #endregion A2



    #endregion Controls

    #region Initialization
    protected override void InitializeControls()
    {
      // The base controls are initialized before the ATR-specific factories are assigned.
      base.InitializeControls();

      // The lambdas capture this local, so every control binds to the data source present when
      // this method runs, even if the field changes later.
      var atr = dataSource;

      // Unlike the other boxes, this one uses GetDocumentTextBox with two explicit numeric
      // arguments.
      atrNrTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(atr.Header.Atr_nr, 10, 174));


      a01STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A01.A01S));

      a02d1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A02.A02D1));
      a02dnTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A02.A02DN));
      // A02DD gets a date box rather than a text box. A12D and A13D are handled the same way
      // below.
      a02ddTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(atr.Header.A02.A02DD));


      // Both company groups are created lazily. UpdateScreenElements forces them into existence by
      // reading A01Controls and A03Controls.
      a01Controls = new Lazy<CompanyInputControls<AtrDocument>>(() => new CompanyInputControls<AtrDocument>(atr.Header.A01, this));
      a03Controls = new Lazy<CompanyInputControls<AtrDocument>>(() => new CompanyInputControls<AtrDocument>(atr.Header.A03, this));

       
      a03STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A03.A03S));

      a05STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A05S));

      a06STextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A06S));

      // When the bound A07T1 value changes to anything other than the empty string, focus jumps to
      // A07T2. Reading a07T2TextBox.Value inside the handler creates that control if it does not
      // exist yet. Clearing the field to "" leaves focus where it is.
      a07T1TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A07.A07T1);
        ctrl.ValueChangedEvent += delegate (object sender)
          {
            // The test reads the bound field, not the control. A null value also differs from ""
            // and so also moves focus.
            if (atr.Header.A07.A07T1.Value != "")
              a07T2TextBox.Value.Focus();
          };

        return ctrl;
      });
      // The chain repeats for each box: T2 advances to T3, T3 to T4, T4 to T5 and T5 to T6. For
      // example, a value typed into T3 moves focus to T4.
      a07T2TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A07.A07T2);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A07.A07T2.Value != "")
            a07T3TextBox.Value.Focus();
        };

        return ctrl;
      });

      a07T3TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A07.A07T3);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A07.A07T3.Value != "")
            a07T4TextBox.Value.Focus();
        };

        return ctrl;
      });

      a07T4TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A07.A07T4);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A07.A07T4.Value != "")
            a07T5TextBox.Value.Focus();
        };

        return ctrl;
      });

      a07T5TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A07.A07T5);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A07.A07T5.Value != "")
            a07T6TextBox.Value.Focus();
        };

        return ctrl;
      });

      // A07T6 closes the chain, so it has no focus handler.
      a07T6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A07.A07T6));

      // The A08 chain works like A07: each non-empty value moves focus from P1 to P2, and so on
      // through P5 to P6.
      a08P1TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A08.A08P1);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A08.A08P1.Value != "")
            a08P2TextBox.Value.Focus();
        };

        return ctrl;
      });

      a08P2TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A08.A08P2);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A08.A08P2.Value != "")
            a08P3TextBox.Value.Focus();
        };

        return ctrl;
      });

      a08P3TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A08.A08P3);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A08.A08P3.Value != "")
            a08P4TextBox.Value.Focus();
        };

        return ctrl;
      });

      a08P4TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A08.A08P4);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A08.A08P4.Value != "")
            a08P5TextBox.Value.Focus();
        };

        return ctrl;
      });

      a08P5TextBox = new Lazy<IUiControl>(() =>
      {
        var ctrl = GetDocumentDisplayLengthTextBox(atr.Header.A08.A08P5);
        ctrl.ValueChangedEvent += delegate (object sender)
        {
          if (atr.Header.A08.A08P5.Value != "")
            a08P6TextBox.Value.Focus();
        };

        return ctrl;
      });

      // A08P6 closes the A08 chain and has no focus handler.
      a08P6TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A08.A08P6));


      // The A12 and A13 fields get plain bindings with no focus chaining.
      a12FTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A12.A12F));
      a12NTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A12.A12N));
      a12MTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A12.A12M));
      a12sTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A12.A12S));
      a12v1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A12.A12V1));
      a12V2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A12.A12V2));
      a12DTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(atr.Header.A12.A12D));
      a12PTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A12.A12P));
      a13VTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A13.A13V));
      a13DTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(atr.Header.A13.A13D));
      a13P1TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A13.A13P1));
      a13P2TextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(atr.Header.A13.A13P2));

    }

    /// <summary>
    /// Re-runs validation of the A01 section. Its signature matches the handlers attached to
    /// ValueChangedEvent above.
    /// </summary>
    private void CountryChange(object sender)
    {
      dataSource.Header.A01.Validate();
    }

    /// <summary>
    /// Builds a text box for any given document item. The first numeric argument is fixed at 10,
    /// and the caller supplies the width as wigth.
    /// </summary>
    public IUiControl GetGoodsTextBox(IDocument dataSources, int wigth)
    {
      IUiControl textBox;
      textBox = GetDocumentDisplayLengthTextBox(dataSources, 10, wigth);
      return textBox;
    }

    #endregion Initialization

    /// <summary>
    /// Base elements are refreshed first, then the two company groups. Reading A01Controls and
    /// A03Controls creates those groups if needed, so InitializeControls must already have run.
    /// </summary>
    public override void UpdateScreenElements()
    {
      base.UpdateScreenElements();
      A01Controls.UpdateScreenElements();
      A03Controls.UpdateScreenElements();
    }

  }
}
