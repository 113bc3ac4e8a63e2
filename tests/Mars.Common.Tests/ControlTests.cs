/*
 * Exercises the shared WinForms helpers and controls: lambda-based data binding, the hot-key
 * editor, two color tables painted through ToolStripProfessionalRenderer, ComboBoxEx with a
 * control hosted in its pop-up, and MenuItemAdapter building both kinds of menu. Each test builds
 * its controls in memory, drives them directly (through reflection where the member is protected)
 * and checks the visible result, so no test depends on another.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Mars.Common.Controls;
using Mars.Common.Tools;
using Xunit;

namespace Mars.Common.Tests
{
    public class ControlTests
    {
        public class Person
        {
            public string Name { get; set; }
            public Person Partner { get; set; }
        }

        [Fact]
        public void AddBindingNamesTheMembersTheLambdasRead()
        {
            var box = new TextBox();
            // The source lambda reaches through Partner, so the binding member becomes the dotted
            // path of both properties; Partner itself is left null.
            box.AddBinding(c => c.Text, new Person(), p => p.Partner.Name);

            var binding = box.DataBindings["Text"];
            Assert.Equal("Partner.Name", binding.BindingMemberInfo.BindingMember);

            // Removal is keyed by the control-side lambda alone, and the test expects it to leave
            // no binding behind.
            box.RemoveBinding(c => c.Text);
            Assert.Empty(box.DataBindings);
        }

        [Fact]
        public void HotKeyEditorShowsThePressedCombination()
        {
            var editor = new HotKeyEditor();
            // OnKeyDown is protected, so it is reached through reflection on Control; Keys.A
            // combined with Control and Shift stands for pressing A with both modifiers held.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(editor, new object[] { new KeyEventArgs(Keys.A | Keys.Control | Keys.Shift) });

            Assert.Equal("Ctrl+Shift+A", editor.Controls[0].Text);
            // HotKey.Key keeps the key without its modifiers, while the shown text lists the
            // modifiers first.
            Assert.Equal(Keys.A, editor.HotKey.Key);
        }

        [Fact]
        public void BlueSchemePaintsTheToolStrip()
        {
            using (var strip = new ToolStrip { Renderer = new ToolStripProfessionalRenderer(new BlueColorTable()), Size = new Size(200, 30) })
            using (var bitmap = new Bitmap(200, 30))
            {
                strip.Items.Add("File");
                strip.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 30));
                // Point (150, 15) lies to the right of the short File item, on the strip's empty
                // background, so its color comes from the color table rather than from an item.
                Assert.Equal(Color.FromArgb(233, 241, 250).ToArgb(), bitmap.GetPixel(150, 15).ToArgb());
            }
        }

        [Fact]
        public void GraySchemePaintsTheMenuStrip()
        {
            using (var menu = new MenuStrip { Renderer = new ToolStripProfessionalRenderer(new GrayColorTable()), Size = new Size(200, 24) })
            using (var bitmap = new Bitmap(200, 24))
            {
                menu.Items.Add("File");
                menu.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 24));
                // The same check for the menu strip: (150, 12) is empty menu background at mid
                // height.
                Assert.Equal(Color.FromArgb(240, 240, 240).ToArgb(), bitmap.GetPixel(150, 12).ToArgb());
            }
        }

        /// <summary>
        /// Gives ComboBoxEx a ListBox to host and exposes the protected OnDropDown, so the test can
        /// open the pop-up without a mouse.
        /// </summary>
        private class ListComboBox : ComboBoxEx
        {
            /// <summary>
            /// With IntegralHeight off, the list's height is not rounded to whole rows.
            /// </summary>
            public readonly ListBox List = new ListBox { IntegralHeight = false };

            protected override Control OnCreateHost() => List;

            public void Open() => OnDropDown(EventArgs.Empty);
        }

        [Fact]
        public void ComboBoxExShowsItsHostedControlInThePopUp()
        {
            using (var form = new Form())
            {
                var combo = new ListComboBox { Width = 120 };
                form.Controls.Add(combo);
                form.Show();

                var opened = 0;
                // The two handlers count with weights 1 and 10, one on the ComboBoxEx event and
                // one on the base ComboBox event; the expected 11 means each ran once.
                combo.DropDown += (s, e) => opened++;
                ((ComboBox)combo).DropDown += (s, e) => opened += 10;
                combo.Open();

                Assert.Equal(11, opened);
                Assert.True(combo.List.Visible);
                // The hosted list must end up shown, with a ToolStripDropDown, the pop-up itself,
                // as its parent.
                Assert.IsType<ToolStripDropDown>(combo.List.Parent);
                Assert.InRange(combo.List.Height, 90, 106);
            }
        }

        [Fact]
        public void MenuItemAdapterBuildsBothMenusAndKeepsThemInStep()
        {
            var clicks = 0;
            // ContextMenuText gives the classic MenuItem its own text, so the two menus differ
            // here: File for the strip item, File... for the MenuItem.
            var file = new MenuItemAdapter("File") { ContextMenuText = "File..." };
            var open = new MenuItemAdapter("Open", null, (s, e) => clicks++) { ShortcutKeys = Keys.Control | Keys.O };
            file.Items.Add(open);
            file.Items.Add(new MenuItemSeparator());

            var strip = (ToolStripMenuItem)file.GetToolStripItem();
            var menu = file.GetMenuItem();
            Assert.Equal("File", strip.Text);
            Assert.Equal("File...", menu.Text);
            // A MenuItemSeparator becomes a ToolStripSeparator on one side and a MenuItem whose
            // text is a dash on the other.
            Assert.IsType<ToolStripSeparator>(strip.DropDownItems[1]);
            Assert.Equal("-", menu.MenuItems[1].Text);
            Assert.Equal(Keys.Control | Keys.O, ((ToolStripMenuItem)strip.DropDownItems[0]).ShortcutKeys);

            // These edits come after both menus were built, so the asserts below check that the
            // adapter carries later changes into the items it already made.
            open.Text = "Open file";
            open.Checked = true;
            open.Enabled = false;
            var stripOpen = (ToolStripMenuItem)strip.DropDownItems[0];
            Assert.Equal(new object[] { "Open file", true, false }, new object[] { stripOpen.Text, stripOpen.Checked, stripOpen.Enabled });
            Assert.Equal(new object[] { "Open file", true, false }, new object[] { menu.MenuItems[0].Text, menu.MenuItems[0].Checked, menu.MenuItems[0].Enabled });

            // Clicking the classic item runs the handler given to the adapter, and runs it once.
            menu.MenuItems[0].PerformClick();
            Assert.Equal(1, clicks);
        }
    }
}
