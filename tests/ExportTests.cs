/*
 * Tests the export plugin, whose VSExport dialog takes a server address and a team project and
 * writes one work item per attack and per countermeasure. In these tests the server is a local
 * folder and the project is a subfolder of it, and items are read back as numbered XML files.
 * Export drives the dialog directly; the first test instead runs the "export" command and fills in
 * the modal dialog from a timer.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BranoRex.Torpedo2.Plugins.Export;
using BranoRex.Torpedo2.TMObjectModel;
using Xunit;

namespace BranoRex.Torpedo2.Tests
{
    public class ExportTests
    {
        private const string ExportPlugin = "BranoRex.Torpedo2.Plugins.Export.dll";

        /// <summary>
        /// Makes a fresh temp folder holding an empty "Shop" subfolder, which is the one team
        /// project that the tests treat as existing.
        /// </summary>
        private static string Collection()
        {
            // TempFile creates a unique directory, and only that directory is used; the file "x"
            // itself is never created.
            string folder = Path.GetDirectoryName(Host.TempFile("x"));
            Directory.CreateDirectory(Path.Combine(folder, "Shop"));
            return folder;
        }

        private static string Export(ThreatModel tm, string server, string project)
        {
            // Shown modelessly, so button clicks are handled at once and the status label can be
            // read before the dialog is disposed.
            using (VSExport dialog = new VSExport())
            {
                dialog.ThreatModel = tm;
                dialog.Show();
                Host.Control<TextBox>(dialog, "txtServer").Text = server;
                Host.Control<TextBox>(dialog, "txtProject").Text = project;
                Host.Click(dialog, "btnExport");
                return Host.Control<Label>(dialog, "lblStatus").Text;
            }
        }

        [Fact]
        public void ExportCreatesATaskForEachAttackAndCountermeasure()
        {
            Models m = new Models();
            Attack hijack = new Attack { Name = "Session hijack" };
            Vulnerability v = new Vulnerability { Name = "Guessable ids" };
            v.Add(new Mitigation { Name = "Random ids", Description = "Long ids", HowTo = "Use a CSPRNG" });
            v.Add(new Mitigation { Name = "Short sessions", Description = "Expire", HowTo = "20 minutes" });
            hijack.Add(v);
            m.Tm.AttackPatternLibrary.Attacks.Add(hijack);
            string model = Host.TempFile("model.xml");
            File.WriteAllText(model, Models.Save(m.Tm), Encoding.Unicode);
            string folder = Collection(), status = null, output;

            // The dialog opens modally inside Host.Run, so these actions are queued to run once
            // its loop starts; the status is read before Close is clicked.
            Host.WhenDialogOpens(f =>
            {
                Host.Control<TextBox>(f, "txtServer").Text = folder;
                Host.Control<TextBox>(f, "txtProject").Text = "Shop";
                Host.Click(f, "btnExport");
                status = Host.Control<Label>(f, "lblStatus").Text;
                Host.Click(f, "btnClose");
            });
            Assert.Equal(0, Host.Run(out output, "export", Host.Beside(ExportPlugin), model));

            // Five items: SQL Injection and Parameterized queries from Models, plus Session hijack
            // and its two countermeasures. Vulnerabilities get no item of their own.
            Assert.Equal("5 work items created.", status);
            XmlElement[] items = Enumerable.Range(1, 5).Select(i =>
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(folder, "Shop", i + ".xml"));
                return doc.DocumentElement;
            }).ToArray();
            // Item numbers follow the library: each attack, then its countermeasures.
            Assert.Equal(new[] { "SQL Injection", "Parameterized queries", "Session hijack", "Random ids", "Short sessions" }, items.Select(e => e["Title"].InnerText));
            // An attack item carries an empty description.
            Assert.Equal("", items[0]["Description"].InnerText);
            // A countermeasure's description is its Description and HowTo joined by a newline.
            Assert.Equal("Long ids" + Environment.NewLine + "Use a CSPRNG", items[3]["Description"].InnerText);
            Assert.All(items, e => Assert.Equal("Task", e.GetAttribute("Type")));
        }

        [Fact]
        public void RefusedExportCreatesNothingAndSaysWhy()
        {
            ThreatModel tm = new Models().Tm;
            string folder = Collection();

            // An empty project is refused with a prompt before any folder is looked up.
            Assert.Equal("Enter the server address and the team project.", Export(tm, folder, ""));
            Assert.Contains("The team project Stock does not exist", Export(tm, folder, "Stock"));
            // A server folder that does not exist is reported as unreachable.
            Assert.Contains("could not be reached", Export(tm, Path.Combine(folder, "nowhere"), "Shop"));
            // The search is recursive, so no file may appear even in the Shop project folder.
            Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
        }
    }
}
