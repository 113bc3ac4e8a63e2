/*
 * Checks how FormStateSettings restores and records a form's location, size and window state, and
 * how SetMinimumSizeByChild derives a form's minimum size. A subclass keeps the saved values in
 * public fields and counts SaveSettings calls, so Load reads whatever the test put in the fields,
 * and Save's results can be read straight back.
 */
using System.Drawing;
using System.Windows.Forms;
using Mars.Common.FormState;
using Xunit;

namespace Mars.Common.Tests
{
    public class FormStateTests
    {
        /// <summary>
        /// An empty form that only adds ISaveableForm, the type the FormStateSettings constructor
        /// takes.
        /// </summary>
        private class SaveableForm : Form, ISaveableForm
        {
        }

        /// <summary>
        /// Keeps the saved values in memory.
        /// </summary>
        private class MemoryFormState : FormStateSettings
        {
            public MemoryFormState(ISaveableForm form) : base(form)
            {
            }

            public Point Location;
            public Size? Size;
            public FormWindowState? State;
            public int Saves;

            /// <summary>
            /// These overrides route the base class's saved values to the public fields above.
            /// </summary>
            protected override Point SavedLocation { get => Location; set => Location = value; }
            protected override Size? SavedSize { get => Size; set => Size = value; }
            protected override FormWindowState? SavedWindowsState { get => State; set => State = value; }
            /// <summary>
            /// Counts calls so the test can see that one Save persists exactly once.
            /// </summary>
            protected override void SaveSettings() => Saves++;
        }

        [Fact]
        public void LoadAppliesTheSavedBoundsByTheRules()
        {
            // The manual start position lets Load place the form; the minimum of 200×150 is larger
            // than the saved 100×100 used below.
            using (var form = new SaveableForm { StartPosition = FormStartPosition.Manual, MinimumSize = new Size(200, 150) })
            {
                var state = new MemoryFormState(form) { Location = new Point(-40, 30), Size = new Size(100, 100), State = FormWindowState.Maximized };
                form.Size = new Size(300, 250);
                state.Load();
                // The saved x of -40 comes back as 0, while the y of 30 is kept.
                Assert.Equal(new Point(0, 30), form.Location);
                // The saved 100×100 is below the minimum, and the form keeps its own 300×250
                // rather than taking the saved size or growing to the minimum.
                Assert.Equal(new Size(300, 250), form.Size);
                Assert.Equal(FormWindowState.Maximized, form.WindowState);

                form.WindowState = FormWindowState.Normal;
                state.Size = new Size(400, 350);
                state.Load();
                // Back in the Normal state, a saved 400×350 that meets the minimum is applied.
                Assert.Equal(new Size(400, 350), form.Size);
            }
        }

        [Fact]
        public void SaveKeepsNormalBoundsAndNeverMinimized()
        {
            using (var form = new SaveableForm { StartPosition = FormStartPosition.Manual, Location = new Point(10, 20), Size = new Size(300, 200) })
            {
                var state = new MemoryFormState(form);
                state.Save();
                Assert.Equal(new Point(10, 20), state.Location);
                Assert.Equal(new Size(300, 200), state.Size);
                // One Save call leads to one SaveSettings call.
                Assert.Equal(1, state.Saves);

                // Neither a minimized nor a maximized form's bounds replace the normal ones.
                foreach (var windowState in new[] { FormWindowState.Minimized, FormWindowState.Maximized })
                {
                    state.Location = new Point(5, 5);
                    state.Size = new Size(1, 1);
                    form.WindowState = windowState;
                    state.Save();
                    // A minimized form is recorded as Normal, so it never comes back minimized,
                    // while Maximized is recorded as it is.
                    Assert.Equal(windowState == FormWindowState.Minimized ? FormWindowState.Normal : windowState, state.State);
                    Assert.Equal(new Point(5, 5), state.Location);
                    Assert.Equal(new Size(1, 1), state.Size);
                }
            }
        }

        [Fact]
        public void MinimumSizeByChildAddsTheBorderAroundTheChild()
        {
            using (var form = new SaveableForm { Size = new Size(800, 600) })
            {
                var child = new Panel { Size = new Size(780, 540) };
                form.Controls.Add(child);

                // The border is the form size minus the child size, 800−780 = 20 and 600−540 = 60;
                // it is returned and added to the child's new minimum, giving the form 300+20 by
                // 200+60.
                Assert.Equal(new Size(20, 60), form.SetMinimumSizeByChild(child, new Size(300, 200)));
                Assert.Equal(new Size(300, 200), child.MinimumSize);
                Assert.Equal(new Size(320, 260), form.MinimumSize);
            }
        }
    }
}
