using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Mars.Common.Tests
{
    internal static class TestHelpers
    {
        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Runs the action on this thread and answers each message box it shows with the named
        /// button; gives the texts of the boxes in order. Under Mono a box is a MessageBoxForm.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action, string button)
        {
            var texts = new List<string>();
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().ToList()
                    .FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible && !answered.Contains(f));
                if (box == null)
                    return;
                answered.Add(box);
                texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// Writes a file beside the program (Application.StartupPath) for the action's length.
        /// </summary>
        public static void WithStartupFile(string name, string text, Action action)
        {
            var path = Path.Combine(Application.StartupPath, name);
            if (text != null)
                File.WriteAllText(path, text);
            try
            {
                action();
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
