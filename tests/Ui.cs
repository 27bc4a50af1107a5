using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What the starts set, here for the test process: a registry, appdata and Utility.dll
    /// stand-in folder of its own, set before the code reads them.
    /// </summary>
    static class Env
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "obnovex-tests-" + Path.GetRandomFileName());
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Root = Path.GetFullPath(Path.Combine(Bin, "../../../.."));

        static Env()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            Environment.SetEnvironmentVariable("appdata", Path.Combine(Dir, "appdata"));
            Environment.SetEnvironmentVariable("UTILITY_STUB_DIR", Path.Combine(Dir, "stub"));
        }

        /// <summary>Sets the environment, once, before the code reads it (the static constructor).</summary>
        public static void Set()
        {
        }

        /// <summary>Empties a folder of the test's.</summary>
        public static string Clean(string name)
        {
            var dir = Path.Combine(Dir, name);
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            return Directory.CreateDirectory(dir).FullName;
        }
    }

    static class Ui
    {
        public static T Show<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Control form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        /// <summary>Pumps the message loop until the condition holds, for 5 seconds at most.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// Runs the action and answers the modal dialogs it opens: each message box is recorded
        /// and answered with reply, each file dialog gets the next of the files. Returns the messages.
        /// </summary>
        public static List<string> Answer(Action action, DialogResult reply, params string[] files)
        {
            var said = new List<string>();
            var answered = new HashSet<Form>();
            var next = new Queue<string>(files);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                {
                    var owner = Field(form, "owner") as FileDialog;
                    if (owner != null)
                    {
                        Field<Control>(owner, typeof(FileDialog), "fileNameComboBox").Text = next.Dequeue();
                        // Clicked after this tick returns, so a question the dialog asks is answered too.
                        var open = Field<Button>(owner, typeof(FileDialog), "openSaveButton");
                        form.BeginInvoke((Action)open.PerformClick);
                    }
                    else
                    {
                        said.Add((string)Field(form, "msgbox_text"));
                        form.DialogResult = reply;
                    }
                }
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
            return said;
        }

        static object Field(object o, string name)
        {
            return Field<object>(o, o.GetType(), name);
        }

        static T Field<T>(object o, Type type, string name)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            return (T)field?.GetValue(o);
        }
    }
}
