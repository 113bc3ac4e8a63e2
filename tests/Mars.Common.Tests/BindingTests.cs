/*
 * Tests for binding and event helpers: SyncInvoke on a form, member lookup in lambda expressions,
 * the mouse-down observable, waiting on a scheduler, RaiseSafe and CastArg, and the settings
 * binder with Copy. Each test drives real WinForms controls or an Rx scheduler from the test
 * thread and checks the effect through lists or values.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Expressions;
using Mars.Common.Tools;
using Xunit;

namespace Mars.Common.Tests
{
    public class BindingTests
    {
        public class Item
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void SyncInvokeRunsAtOnceOnTheUiThreadAndQueuesFromAnother()
        {
            using (var form = new Form())
            {
                form.Show();
                var ranOn = new List<int>();
                form.SyncInvoke(() => ranOn.Add(Thread.CurrentThread.ManagedThreadId));
                Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, ranOn);

                var other = new Thread(() => form.SyncInvoke(() => ranOn.Add(Thread.CurrentThread.ManagedThreadId)));
                other.Start();
                other.Join();
                // From another thread the call is only queued: nothing has run when that thread
                // ends, and DoEvents then runs it here, which is why both entries hold this
                // thread's id.
                Assert.Single(ranOn);
                Application.DoEvents();
                Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.ManagedThreadId }, ranOn);
            }
        }

        [Fact]
        public void GetMemberExpressionUnwrapsConversionsAndCalls()
        {
            var item = new Item();
            Assert.Equal("Name", ((Expression<Func<string>>)(() => item.Name)).GetMemberExpression().Member.Name);
            // Boxing to object wraps the member in a Convert node, and the next case wraps it in a
            // method call; both must still yield Count.
            Assert.Equal("Count", ((Expression<Func<object>>)(() => item.Count)).GetMemberExpression().Member.Name);
            Assert.Equal("Count", ((Expression<Func<object>>)(() => item.Count.GetHashCode())).GetMemberExpression().Member.Name);
            // An expression with no member access gives null rather than throwing.
            Assert.Null(((Expression<Func<int>>)(() => 1 + 2)).GetMemberExpression());
            Assert.Equal("Name", ((Expression<Func<Item, object>>)(i => i.Name)).GetMemberExpression().Member.Name);
        }

        [Fact]
        public void MouseObservableSeesEventsUntilDisposed()
        {
            var control = new Control();
            var seen = new List<MouseButtons>();
            // OnMouseDown is protected, so reflection raises the event without any real mouse
            // input.
            var onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            using (control.GetMouseDown().Subscribe(e => seen.Add(e.Button)))
                onMouseDown.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0) });
            // Raised after the subscription is disposed, so it must not be seen.
            onMouseDown.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });

            Assert.Equal(MouseButtons.Right, Assert.Single(seen));
        }

        [Fact]
        public void ScheduleAndWaitRunsOnTheSchedulerAndRethrows()
        {
            using (var scheduler = new EventLoopScheduler())
            {
                var thread = 0;
                scheduler.ScheduleAndWait(() => thread = Thread.CurrentThread.ManagedThreadId);
                Assert.NotEqual(0, thread);
                // The action must run on the scheduler's own thread, not on the caller's.
                Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, thread);
                // An exception thrown on the scheduler thread is rethrown to the waiting caller.
                Assert.Throws<InvalidOperationException>(() => scheduler.ScheduleAndWait(() => throw new InvalidOperationException()));
            }
        }

        [Fact]
        public void RaiseSafeSkipsMissingHandlersAndCastArgPassesNullForOtherTypes()
        {
            EventHandler none = null;
            // Raising a null delegate must not throw.
            none.RaiseSafe(this, EventArgs.Empty);
            var raised = 0;
            EventHandler<EventArgs> some = (s, e) => raised++;
            some.RaiseSafe(this, EventArgs.Empty);
            Assert.Equal(1, raised);

            var received = new List<string>();
            Action<object> cast = ((Action<string>)received.Add).CastArg<object, string>();
            cast("text");
            cast(new object());
            Assert.Equal(new[] { "text", null }, received);
        }

        [Fact]
        public void SettingsBinderAndCopyWorkOnTheSettings()
        {
            AppInfo.CommonDataDir = TestHelpers.NewFolder();
            var settings = new Properties.Settings { EMailAddress = "before@example.org" };
            var box = new TextBox();
            new SettingsBinder(settings).AddBinging(box, "Text", "EMailAddress");
            using (var form = new Form())
            {
                form.Controls.Add(box);
                // On a shown form the box takes the setting's value, and a changed Text is written
                // back to the setting.
                form.Show();
                Assert.Equal("before@example.org", box.Text);
                box.Text = "after@example.org";
            }
            Assert.Equal("after@example.org", settings.EMailAddress);

            var copy = settings.Copy();
            copy.EMailAddress = "copy@example.org";
            // Changing the copy leaves the original unchanged, while values not set here compare
            // equal.
            Assert.Equal("after@example.org", settings.EMailAddress);
            Assert.Equal(settings.SOAPServersList, copy.SOAPServersList);
        }
    }
}
