/*
 * Exercises the GUI library's controls on live Windows Forms windows: a RoundForm dialog carrying
 * the Flex controls, the MenuControl's commands, the Indicator's scrolling caption and the tab
 * control's page switching. Each test shows a form and lets its message queue run through Pump. It
 * then drives the control through public members, or by invoking the protected OnClick or
 * OnMouseDown handlers through reflection as a user's click would, and checks the resulting state.
 * Every test builds its own form inside a using block, so nothing is shared between tests.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Menus;
using GallaRia.DotNet.Safari.SafariGUILib;
using Xunit;
using DnmTabControl = Crownwood.DotNetMagic.Controls.TabControl;
using DnmTabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace Tests
{
    public class GuiLibTests
    {
        /// <summary>A dialog as the GUI builds them: a RoundForm with the Flex controls on it.</summary>
        class FlexDialog : RoundForm
        {
            /// <summary>
            /// Public so the tests can reach the controls directly after the dialog is shown.
            /// </summary>
            public FlexComboBox Combo = new FlexComboBox();
            public FlexButton Button = new FlexButton();
            public FlexPanel Panel = new FlexPanel();

            public FlexDialog()
            {
                Text = "Flex dialog";
                Size = new Size(300, 200);
                Combo.Location = new Point(10, 30);
                Combo.Items.AddRange(new FlexListItem[] { new FlexListItem("One", "1"), new FlexListItem("Two", "2") });
                Button.Caption = "Go";
                Button.Location = new Point(10, 60);
                Panel.PanelShape = FlexPanelShape.RoundedBorder;
                Panel.Bounds = new Rectangle(150, 30, 120, 100);
                Controls.AddRange(new Control[] { Combo, Button, Panel });
            }

            /// <summary>A left press on the free part of the title bar, which starts a window drag.</summary>
            public void PressTitleBar()
            {
                // Calls the protected handler directly, so no real pointer or window manager is
                // needed; (60, 10) is the press position in client coordinates.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 60, 10, 0));
            }
        }

        /// <summary>
        /// Runs the message loop for about 200 ms (20 rounds of DoEvents with 10 ms sleeps), so
        /// that painting, layout and timer ticks queued by Show or a state change are handled
        /// before the next assertion.
        /// </summary>
        static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static void Click(Control control)
        {
            // OnClick is protected, so it is reached by reflection; it raises the control's Click
            // handlers without the control having to sit under a pointer.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void RoundFormResizesCollapsesMinimisesAndCloses()
        {
            using (var dialog = new FlexDialog())
            {
                bool closed = false;
                dialog.FormClosed += (s, e) => closed = true;
                dialog.Show();
                Pump();

                dialog.Width = 400;
                dialog.Refresh();
                // The close label follows a resize: at width 400 its left edge must be 400 - 21 =
                // 379.
                Assert.Equal(400 - 21, dialog.Controls["lblClose"].Left);

                // No assertion follows; the press only has to complete without throwing.
                dialog.PressTitleBar();

                dialog.setFormState(RoundFormState.SemiMinimized);
                Pump();
                // SemiMinimized leaves a 24-pixel strip, and going back to Normal gives back the
                // 200-pixel height set in the constructor.
                Assert.Equal(24, dialog.Height);
                Assert.Equal(RoundFormState.SemiMinimized, dialog.StateOfForm);
                dialog.setFormState(RoundFormState.Normal);
                Assert.Equal(200, dialog.Height);

                // Without a window manager X does not iconify, so the state is seen as reported.
                RoundFormState reported = RoundFormState.Normal;
                dialog.WindowStateChanged += s => reported = s;
                Click(dialog.Controls["lblMin"]);
                Assert.Equal(RoundFormState.Minimized, reported);
                // Back to normal from minimised restores the window rather than collapsing it.
                dialog.setFormState(RoundFormState.Normal);
                Assert.Equal(200, dialog.Height);
                // The window state is put back to Normal before the close click.
                dialog.WindowState = FormWindowState.Normal;
                Pump();

                Click(dialog.Controls["lblClose"]);
                Pump();
                Assert.True(closed);
            }
        }

        [Fact]
        public void MenuControlCommandClickReachesItsHandler()
        {
            using (var form = new Form())
            {
                var menu = new MenuControl();
                var file = new MenuCommand("&File");
                var exit = new MenuCommand("E&xit");
                var disabled = new MenuCommand("&Disabled");
                int clicks = 0, popups = 0, disabledClicks = 0;
                file.PopupStart += c => popups++;
                exit.Click += (s, e) => clicks++;
                disabled.Click += (s, e) => disabledClicks++;
                disabled.Enabled = false;
                file.MenuCommands.Add(exit);
                file.MenuCommands.Add(disabled);
                menu.MenuCommands.AddRange(new MenuCommand[] { file });
                form.Controls.Add(menu);
                form.Show();
                Pump();

                // The cast requires MenuControl's first item to be a ToolStripMenuItem, here the
                // File command.
                var item = (ToolStripMenuItem)menu.Items[0];
                item.ShowDropDown();
                Pump();
                // Showing the drop-down must raise PopupStart exactly once.
                Assert.Equal(1, popups);
                item.DropDownItems[0].PerformClick();
                // ToolStripItem.PerformClick raises nothing on a disabled item, so only Exit
                // counts a click.
                item.DropDownItems[1].PerformClick();
                Assert.Equal(1, clicks);
                Assert.Equal(0, disabledClicks);
            }
        }

        [Fact]
        public void IndicatorScrollsItsCaptionEvenFromAnEmptyOne()
        {
            using (var form = new Form())
            {
                var indicator = new Indicator { Size = new Size(100, 150), ScrollInterval = 20 };
                form.Controls.Add(indicator);
                form.Show();
                // Scrolling is started while the caption is still empty; this start must not fail,
                // and a caption set later must still scroll.
                indicator.beginScroll();        // the caption is still empty
                Pump();
                indicator.Caption = "GPRS";
                var shown = new System.Collections.Generic.HashSet<string>();
                // Samples the caption every 10 ms over about 200 ms; with a 20 ms ScrollInterval,
                // more than one distinct text is expected in the set.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                    shown.Add(indicator.Caption);
                }
                Assert.True(shown.Count > 1, "the caption does not scroll");
                indicator.endScroll();
                // Ending the scroll must leave the full caption again, not one of its scrolled
                // forms.
                Assert.Equal("GPRS", indicator.Caption);
            }
        }

        [Fact]
        public void TabControlSwitchesPages()
        {
            using (var form = new Form())
            {
                var tabs = new DnmTabControl { PositionTop = true, Size = new Size(300, 200) };
                var general = new DnmTabPage { Title = "General" };
                var security = new DnmTabPage { Title = "Security" };
                DnmTabPage oldPage = null, newPage = null;
                // The index is set before any page exists, and the first page is still expected to
                // be visible once the form is shown.
                tabs.SelectedIndex = 0;
                tabs.TabPages.AddRange(new DnmTabPage[] { general, security });
                tabs.SelectionChanged += (t, o, n) => { oldPage = o; newPage = n; };
                form.Controls.Add(tabs);
                form.Show();
                Pump();
                Assert.True(general.Visible);

                // The assertions follow with no Pump, so assigning SelectedTab must raise
                // SelectionChanged and switch visibility synchronously.
                tabs.SelectedTab = security;
                Assert.Same(general, oldPage);
                Assert.Same(security, newPage);
                Assert.True(security.Visible);
                Assert.False(general.Visible);

                // A click on the first tab brings its page back.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tabs, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0) });
                // With tabs on top, the point (10, 5) falls on the first tab's header, so the
                // selection returns to index 0.
                Assert.Equal(0, tabs.SelectedIndex);
                Assert.True(general.Visible);
            }
        }
    }
}
