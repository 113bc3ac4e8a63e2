/*
 * Drives the wizard framework through its real form. Pages derived from WizardPageBase report
 * readiness, a jump target on leaving, or being last. Wizards register pages in CreateWizardPages.
 * The tests find btnNext and btnBack by name and click them. Execute runs the form and returns
 * only once the wizard has finished, so a timer performs the clicks from inside that run.
 * Page.Last is static and shared, so each wizard sets it before adding pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Mars.Common.Wizard;
using Xunit;

namespace Mars.Common.Tests
{
    public class WizardTests
    {
        private class StepPage : WizardPageBase
        {
            /// <summary>
            /// Unknown leaves the normal next step; any other Page makes leaving this page go
            /// there.
            /// </summary>
            public Page Jump = Page.Unknown;
            public bool Last;

            public StepPage(string title)
            {
                Title = title;
                Description = "About " + title;
            }

            public override void OnShown()
            {
                // A page flagged Last reports itself as the last page before it reports ready,
                // which switches Next to its finishing text.
                if (Last)
                    OnDone(new PageEventArgs { IsLastPage = true });
                OnReady(true);
            }

            public override Page OnBeforeLeave() => Jump;
        }

        private class ThreePageWizard : WizardBase
        {
            public static readonly Page First = new Page(false), Second = new Page(), Last = new Page();
            public static readonly StepPage FirstPage = new StepPage("One");

            public ThreePageWizard(IMasterForm form) : base(form)
            {
            }

            protected override void CreateWizardPages()
            {
                Page.Last = Last;
                wizardPages.Add(First, FirstPage);
                wizardPages.Add(Second, new StepPage("Two"));
                // The info page has an empty title, which shows up as "/True" in the trace.
                wizardPages.Add(Last, new InfoWizardPage());
            }
        }

        [Fact]
        public void WizardWalksNextBackJumpAndDone()
        {
            var form = new MasterForm();
            var wizard = new ThreePageWizard(form);
            var seen = new List<string>();
            Control Find(string name) => form.Controls.Find(name, true).Single();
            var steps = new Queue<Action>(new Action[]
            {
                () => ((Button)Find("btnNext")).PerformClick(),
                () => ((Button)Find("btnBack")).PerformClick(),
                () =>
                {
                    ThreePageWizard.FirstPage.Jump = ThreePageWizard.Last;
                    ((Button)Find("btnNext")).PerformClick();
                },
                () =>
                {
                    seen.Add(Find("btnNext").Text);
                    ((Button)Find("btnNext")).PerformClick();
                },
            });
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Waits until the page has reported ready and Next is enabled before acting.
                if (!Find("btnNext").Enabled)
                    return;
                seen.Add(Find("lblPageTitle").Text + "/" + Find("btnBack").Enabled);
                steps.Dequeue()();
                if (steps.Count == 0)
                    timer.Stop();
            };
            timer.Start();

            wizard.Execute();

            // The trace runs as follows: page One with Back disabled, then Next to Two with Back
            // enabled, then Back to One. Next then jumps straight to the last page with its empty
            // title, and its Next reads "Сделано."; clicking that ends the wizard and hides the
            // form.
            Assert.Equal(new[] { "One/False", "Two/True", "One/False", "/True", "Сделано." }, seen);
            Assert.False(form.Visible);
        }

        private class TwoPageWizard : WizardBase
        {
            public TwoPageWizard(IMasterForm form) : base(form)
            {
            }

            protected override void CreateWizardPages()
            {
                // With Page.Last cleared, only the second page's own IsLastPage report can mark
                // the end.
                Page.Last = null;
                wizardPages.Add(new Page(), new StepPage("One"));
                wizardPages.Add(new Page(), new StepPage("Two") { Last = true });
            }
        }

        [Fact]
        public void APageThatSaysItIsLastFinishesTheWizard()
        {
            var form = new MasterForm();
            // The constructor alone prepares the form; showing it directly avoids Execute's
            // blocking run.
            new TwoPageWizard(form);
            form.Show();
            var next = (Button)form.Controls.Find("btnNext", true).Single();
            next.PerformClick();
            // After one Next the second page reports itself as last, so Next shows the finishing
            // text.
            Assert.Equal("Сделано.", next.Text);
            next.PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void TextViewShowsItsTextAndTheCloseButtonClosesIt()
        {
            var form = new TextViewForm("Terms of use");
            form.Show();
            // The text given to the constructor is shown in the txtText control.
            Assert.Equal("Terms of use", form.Controls["txtText"].Text);
            ((Button)form.Controls["btnClose"]).PerformClick();
            Assert.True(form.IsDisposed);
        }
    }
}
