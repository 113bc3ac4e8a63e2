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
            box.AddBinding(c => c.Text, new Person(), p => p.Partner.Name);

            var binding = box.DataBindings["Text"];
            Assert.Equal("Partner.Name", binding.BindingMemberInfo.BindingMember);

            box.RemoveBinding(c => c.Text);
            Assert.Empty(box.DataBindings);
        }

        [Fact]
        public void HotKeyEditorShowsThePressedCombination()
        {
            var editor = new HotKeyEditor();
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(editor, new object[] { new KeyEventArgs(Keys.A | Keys.Control | Keys.Shift) });

            Assert.Equal("Ctrl+Shift+A", editor.Controls[0].Text);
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
                Assert.Equal(Color.FromArgb(233, 241, 250).ToArgb(), bitmap.GetPixel(150, 15).ToArgb());
            }
        }
    }
}
