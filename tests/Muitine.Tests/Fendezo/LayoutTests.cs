/*
 * Checks, on windows that are really shown through the one WinFormsFactory, several layout and
 * input behaviours: docked bars and auto-sized panels setting a window's size, a picker keeping
 * its button beside its input, focus coming back after a modal dialog, a failed progress run
 * reaching its caller, and the results of question and warning boxes. Further tests cover a
 * toolbar overflow leaving no capture behind and a click reaching a window that lost the focus.
 * Every test runs its body through UiThread.Run and builds its controls from the shared factory.
 * It shows the form with Show, so pending layout messages are handled before any bounds are read.
 * It closes its windows in finally blocks, so a failed assertion leaves nothing open for the next
 * test.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Muitine.Core.View;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.Fendezo
{
    /// <summary>
    /// Layout rules of the framework's windows under Mono, checked on shown windows.
    /// </summary>
    public class LayoutTests
    {
        /// <summary>
        /// The tests read properties such as Containers.Panel several times and treat each read as
        /// a separate new control; list, status and request below depend on that.
        /// </summary>
        private readonly WinFormsFactory factory = new WinFormsFactory();

        /// <summary>
        /// UiShow alone leaves layout and paint messages queued; DoEvents handles them, so the
        /// sizes and bounds read afterwards are the ones after layout.
        /// </summary>
        private static void Show(WinFormsForm form)
        {
            form.UiShow();
            System.Windows.Forms.Application.DoEvents();
        }

        [Fact]
        public void WindowGrowsToItsDockedBarsAndAutoSizedPanelsToTheirFilledChildren()
        {
            UiThread.Run(() =>
            {
                // The PPM list: a fill-docked list under a top bar holding a 600 wide picker.
                var form = new WinFormsForm { Caption = "PPM" };
                var list = factory.UserInterface.Containers.Panel;
                list.UiDockStyle = UiDockStyle.Fill;
                var bar = factory.UserInterface.Containers.GradientGroupSeparator;
                bar.UiDockStyle = UiDockStyle.Top;
                var folder = factory.UserInterface.TextBoxes.TextBox;
                // The 600 wide box is docked left inside the top bar, so the bar, and with it the
                // window, can only show it whole if the client area is at least 600 wide.
                folder.Width = 600;
                folder.UiDockStyle = UiDockStyle.Left;
                bar.AddControl(folder);
                // The archive's clone request: an auto-sized bottom panel holding a filled panel with the buttons.
                var status = factory.UserInterface.Containers.Panel;
                // An auto-sized panel takes its height from its children; here its only child is
                // fill-docked, so the height must come from that child's content, the button at y
                // 10.
                status.AutoSize = true;
                status.UiDockStyle = UiDockStyle.Bottom;
                var request = factory.UserInterface.Containers.Panel;
                request.UiDockStyle = UiDockStyle.Fill;
                var create = factory.UserInterface.Buttons.Button;
                create.Caption = "Sukurti";
                create.Location = new Point(10, 10);
                request.AddControl(create);
                status.AddControl(request);
                // All three docked children go straight onto the form: the list fills what the top
                // bar and the bottom panel leave over.
                form.AddControl(list);
                form.AddControl(bar);
                form.AddControl(status);
                Show(form);
                try
                {
                    // The window must have grown to its widest docked bar and not kept a default
                    // width narrower than the 600 wide picker.
                    Assert.True(((Form)form.NativeControl).ClientSize.Width >= 600, "width " + ((Form)form.NativeControl).ClientSize.Width);
                    // The bottom panel must cover the button placed at y 10; for example, a 23
                    // high button needs a panel at least 33 high.
                    Assert.True(status.Height >= create.Height + 10, "status height " + status.Height);
                    // Caption set on the framework button must reach the native control's Text.
                    Assert.Equal("Sukurti", ((Control)create.NativeControl).Text);
                }
                finally
                {
                    form.UiClose();
                }
            });
        }

        [Fact]
        public void PickerKeepsItsButtonBesideTheInputWithinTheWidthGiven()
        {
            UiThread.Run(() =>
            {
                var form = new WinFormsForm { Caption = "Picker" };
                var picker = new UiPickerBox();
                var input = factory.UserInterface.TextBoxes.TextBox;
                var button = factory.UserInterface.Buttons.Button;
                // AutoSize off and an empty minimum size keep the 24 by 21 size as set, so the
                // bounds checks below compare against a button of known size.
                button.AutoSize = false;
                button.MinimumSize = Size.Empty;
                button.Size = new Size(24, 21);
                // The input and the button are handed to the picker; the second part is passed as
                // null.
                picker.SetParts(input, null, button);
                // 80 is the width the button's right edge must stay within, checked below.
                picker.Width = 80;
                var panel = factory.UserInterface.Containers.Panel;
                panel.UiDockStyle = UiDockStyle.Fill;
                panel.AddControl(picker);
                form.AddControl(panel);
                // A written binding clears the input's error; no error icon may take a cell of the picker.
                input.ClearError();
                Show(form);
                try
                {
                    var inputBounds = ((Control)input.NativeControl).Bounds;
                    var buttonBounds = ((Control)button.NativeControl).Bounds;
                    Assert.Equal(inputBounds.Top, buttonBounds.Top);
                    // The button must start at or after the input's right edge and end within the
                    // 80 given; for example, an input ending at 56 leaves the 24 wide button the
                    // span 56 to 80.
                    Assert.True(buttonBounds.Left >= inputBounds.Right && buttonBounds.Right <= 80, inputBounds + " " + buttonBounds);
                    // Less than twice the button height means the button stayed on the input's row
                    // and was not wrapped below it.
                    Assert.True(picker.Height < 2 * buttonBounds.Height, "picker height " + picker.Height);
                }
                finally
                {
                    form.UiClose();
                }
            });
        }

        [Fact]
        public void TheControlThatHadTheKeyboardHasItAgainAfterADialogCloses()
        {
            UiThread.Run(() =>
            {
                var form = new WinFormsForm { Caption = "Sandeliai" };
                var list = new UiGridList();
                form.AddControl(list);
                // The list is given the keyboard once the form is shown, so there is a focused
                // control for the dialog to take the focus from.
                Show(form);
                try
                {
                    ((Control)list.NativeControl).Focus();
                    var dialog = new WinFormsForm { Caption = "Sandelis" };
                    dialog.AddControl(factory.UserInterface.TextBoxes.TextBox);
                    ((Form)dialog.NativeControl).Shown += (sender, e) => dialog.UiClose();
                    // The dialog closes itself from its own Shown handler, so UiShowDialog returns
                    // without any user input; the handler is attached before the dialog is shown
                    // for that reason.
                    dialog.UiShowDialog();
                    // DoEvents lets the owner window handle its reactivation before the focus is
                    // checked.
                    System.Windows.Forms.Application.DoEvents();
                    Assert.True(list.Focused);
                }
                finally
                {
                    form.UiClose();
                }
            });
        }

        /// <summary>
        /// A runner whose action always throws DirectoryNotFoundException, so every run through
        /// RunDataTaskForm ends in that failure.
        /// </summary>
        private class FailingImport : SimpleDataTaskRunner
        {
            public FailingImport() : base(null)
            {
            }

            protected override void RunAction()
            {
                throw new System.IO.DirectoryNotFoundException("senos");
            }
        }

        [Fact]
        public void AFailedRunOfTheProgressWindowIsThrownOnToItsCallerOnceTheWindowClosedItself()
        {
            UiThread.Run(() =>
            {
                // UiSystem is set up with the factory before RunDataTaskForm is called, since that
                // call shows the progress window.
                UiSystem.Initialize(factory);
                var runner = new FailingImport();
                // With ThrowsException as the runner starts, the exception raised inside the
                // progress window's run comes out of RunDataTaskForm to this caller.
                Assert.Throws<System.IO.DirectoryNotFoundException>(() => UiSystem.RunDataTaskForm(new DataTaskEventArgs("Importas", runner), true));
                // The runner also records the failure in IsError.
                Assert.True(runner.IsError);
                // With ThrowsException turned off, the same failing run must return to the caller
                // without throwing.
                runner.ThrowsException = false;
                UiSystem.RunDataTaskForm(new DataTaskEventArgs("Importas", runner), true);
            });
        }

        [Fact]
        public void QuestionBoxByKeyShowsEachButtonAndGivesTheOneClicked()
        {
            UiThread.Run(() =>
            {
                // UiModelDataForm's "Issaugoti?" passes its button list by key; no text is held for it.
                var box = new WinFormsWarnBox { PlaySound = false };
                // The buttons are given by the key Yesnocancel, not by their texts; the box turns
                // that key into three buttons.
                box.Initialize("Issaugoti?", "Yesnocancel", "MSG_DEMESIO", UiMessageBoxIcon.Question);
                Show(box);
                var form = (Form)box.NativeControl;
                // Ordering by Left checks the buttons in their on-screen order, not in the order
                // of the controls collection.
                var buttons = All(form).OfType<Button>().OrderBy(b => b.Left).ToList();
                Assert.Equal(new[] { "&Yes", "&No", "&Cancel" }, buttons.Select(b => b.Text));
                buttons[1].PerformClick();
                // The second button, No, gives 2, and closing below gives Cancel's 3, so the
                // result counts the buttons from 1, left to right.
                Assert.Equal(2, box.UiDialogResult);

                // A new box is made because the first one has already closed with its result.
                box = new WinFormsWarnBox { PlaySound = false };
                box.Initialize("Issaugoti?", "Yesnocancel", "MSG_DEMESIO", UiMessageBoxIcon.Question);
                Show(box);
                // Closed without a button: the Escape (cancel) button's number, which keeps the document open.
                box.UiClose();
                Assert.Equal(3, box.UiDialogResult);
            });
        }

        [Fact]
        public void AWarningBoxLeavesNoCoreBusyOnceItIsClosed()
        {
            UiThread.Run(() =>
            {
                // Its sound, on a machine without a sound device, kept a core busy for ever (the tests after it then timed out).
                var box = new WinFormsWarnBox();
                // PlaySound is left as the box starts, so the box's sound is part of what the CPU
                // measurement below covers.
                box.Initialize("NeteisingasSlaptazodis", "\\?\\!&Ok", "", UiMessageBoxIcon.Exclamation);
                Show(box);
                box.UiClose();
                // The whole process's CPU time is sampled across a 2 second sleep; under 1 second
                // shows that no thread kept running after the box closed, since one busy core
                // would add about 2 seconds.
                var process = System.Diagnostics.Process.GetCurrentProcess();
                var before = process.TotalProcessorTime;
                System.Threading.Thread.Sleep(2000);
                // Process keeps the values it read earlier; without Refresh, TotalProcessorTime
                // would give the first reading again and the difference would always be zero.
                process.Refresh();
                Assert.True(process.TotalProcessorTime - before < System.TimeSpan.FromSeconds(1));
            });
        }

        [Fact]
        public void AListClosedAfterItsToolbarsOverflowWasShownLeavesNoCaptureOnIt()
        {
            UiThread.Run(() =>
            {
                // Mono's message loop hands the next click to the capture, which ended the program once it was disposed.
                var header = new UiGridHeaderStrip { ToolbarControls = (QueryToolbarControls)(-1) };
                // Casting -1 to the flags enum sets every bit, so the header shows all its toolbar
                // controls; a 120 wide form then pushes some of them into the overflow.
                var form = new Form { Width = 120 };
                form.Controls.Add((Control)header.NativeControl);
                form.Show();
                var strip = All(form).OfType<ToolStrip>().Single();
                // The overflow drop-down is opened and closed before the form closes, which is the
                // sequence that leads to the capture checked below.
                strip.OverflowButton.ShowDropDown();
                strip.OverflowButton.HideDropDown();
                form.Close();
                // DoEvents handles the close, so the disposal has taken place before the capture
                // is read.
                System.Windows.Forms.Application.DoEvents();
                // keyboard_capture is a non-public static field of Application, read by
                // reflection; null means no disposed control is still holding the capture.
                var capture = typeof(System.Windows.Forms.Application).GetField("keyboard_capture", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                Assert.Null(capture.GetValue(null));
            });
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Depth first: each child comes before its own descendants, and the parent itself is
            // left out.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    

        [Fact]
        public void AButtonOfAWindowLeftWithoutTheFocusByAClosedDialogTakesItsClick()
        {
            UiThread.Run(() =>
            {
                // After the certificate choice (a dialog) the representative's window is left without the focus.
                var form = new WinFormsForm { Caption = "Atstovas" };
                var save = factory.UserInterface.Buttons.Button;
                save.Text = "Issaugoti";
                var clicks = 0;
                // The click count shows whether the simulated press and release below become
                // exactly one Click.
                save.Click += (sender, e) => clicks++;
                form.AddControl(save);
                Show(form);
                // A second window whose text box takes the focus leaves the form's button in a
                // window that is no longer active.
                var other = new Form();
                other.Controls.Add(new TextBox());
                other.Show();
                other.Controls[0].Focus();
                System.Windows.Forms.Application.DoEvents();
                // The mouse's press and release on the button, as Mono's message loop hands them on.
                var button = (Control)save.NativeControl;
                var wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // WndProc is called by reflection on the button, so the press and the release
                // reach it as the message loop would hand them, without a real mouse.
                foreach (var message in new[] { 0x201, 0x202 })
                    wndProc.Invoke(button, new object[] { Message.Create(button.Handle, message, (System.IntPtr)(message == 0x201 ? 1 : 0), (System.IntPtr)(5 << 16 | 5)) });
                other.Close();
                form.UiClose();
                // Exactly one click is expected: the press and release must not be swallowed by
                // the window's activation, and must not be counted twice.
                Assert.Equal(1, clicks);
            });
        }
    }
}
