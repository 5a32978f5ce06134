using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// Tests share the console and Windows Forms, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BranoRex.Torpedo2.Tests
{
    /// <summary>
    /// Runs the example program's entry point and keeps what it printed.
    /// </summary>
    public static class Host
    {
        public static int Run(out string output, params string[] args)
        {
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            StringWriter w = new StringWriter();
            Console.SetOut(w);
            Console.SetError(w);
            try
            {
                return Example.Program.Main(args);
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                output = w.ToString();
            }
        }

        /// <summary>
        /// A file beside the tests: a built plugin dll or a file of data/.
        /// </summary>
        public static string Beside(string name)
        {
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Host).Assembly.CodeBase).LocalPath), name);
        }

        /// <summary>
        /// Acts on the next dialog that a plugin shows, once its modal loop runs.
        /// </summary>
        public static void WhenDialogOpens(Action<Form> act)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible)
                    {
                        timer.Stop();
                        act(f);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string button)
        {
            Control<Button>(form, button).PerformClick();
        }

        public static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }
    }
}
