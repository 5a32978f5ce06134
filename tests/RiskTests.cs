/*
 * Tests the two risk plugins: the impact/probability dialog frmRisk and the DREAD dialog. The
 * dialogs are driven directly with Show and button clicks, and each rating is captured through the
 * ReturnValue event. Through PluginLoader and the "risk" command, every CalculateRisk call opens a
 * modal dialog, so each test queues its clicks with WhenDialogOpens before making the call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BranoRex.Torpedo2.Plugins.Risk;
using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;
using Xunit;

namespace BranoRex.Torpedo2.Tests
{
    public class RiskTests
    {
        private const string DreadPlugin = "BranoRex.Torpedo2.Plugins.Risk.DREAD.dll";
        private const string ImpactPlugin = "BranoRex.Torpedo2.Plugins.Risk.ImpactProbability.dll";

        /// <summary>
        /// Subscribes before clicking OK so the rating is captured; the result stays null if the
        /// event is never raised.
        /// </summary>
        private static RiskReturn PressOK(DREAD dialog)
        {
            RiskReturn result = null;
            dialog.ReturnValue += r => result = r;
            dialog.Show();
            Host.Click(dialog, "btnOK");
            return result;
        }

        /// <summary>
        /// Reads the five spinners in DREAD order, the same order SetRisk takes.
        /// </summary>
        private static decimal[] Scores(Form dialog)
        {
            string[] names = { "nudDamagePotential", "nudReproducability", "nudExploitability", "nudAffectedUsers", "nudDiscoverability" };
            return Array.ConvertAll(names, n => Host.Control<NumericUpDown>(dialog, n).Value);
        }

        [Fact]
        public void ImpactProbabilityDialogReturnsTheChosenRating()
        {
            RiskReturn result = null;
            using (frmRisk dialog = new frmRisk())
            {
                // Setting Threat presets both combo boxes from the threat's Impact and
                // Probability.
                dialog.Threat = new IntegrityThreat { Impact = EnumImpact.High, Probability = EnumProbability.Low };
                Assert.Equal("High", Host.Control<ComboBox>(dialog, "cboImpact").SelectedItem);
                Assert.Equal("Low", Host.Control<ComboBox>(dialog, "cboProbability").SelectedItem);
                // SetRisk then replaces those presets.
                dialog.SetRisk("Low", "Medium");
                Assert.Equal("Low", Host.Control<ComboBox>(dialog, "cboImpact").SelectedItem);
                Assert.Equal("Medium", Host.Control<ComboBox>(dialog, "cboProbability").SelectedItem);

                dialog.ReturnValue += r => result = r;
                dialog.Show();
                Host.Click(dialog, "btnOK");
            }
            Assert.Equal(EnumImpact.Low, result.Impact);
            Assert.Equal(EnumProbability.Medium, result.Probability);
            // The rating parameters hold the chosen texts under the keys "Impact" and
            // "Probability".
            Assert.Equal(new Dictionary<string, string> { { "Impact", "Low" }, { "Probability", "Medium" } }, result.RiskRatingParams.Dictionary);
        }

        [Fact]
        public void CancelDeliversNothing()
        {
            bool raised = false;
            using (frmRisk risk = new frmRisk())
            using (DREAD dread = new DREAD())
            {
                risk.Threat = new IntegrityThreat();
                risk.ReturnValue += r => raised = true;
                dread.ReturnValue += r => raised = true;
                risk.Show();
                dread.Show();
                // Cancel on either dialog must not raise ReturnValue.
                Host.Click(risk, "btnCancel");
                Host.Click(dread, "btnCancel");
            }
            Assert.False(raised);
        }

        [Fact]
        public void DreadDialogReturnsTheRatingAndItsScores()
        {
            using (DREAD dialog = new DREAD())
            {
                // Arguments follow DREAD order: damage, reproducibility, exploitability, affected
                // users, discoverability.
                dialog.SetRisk(8, 2, 3, 6, 4);
                Assert.Equal(new decimal[] { 8, 2, 3, 6, 4 }, Scores(dialog));
                RiskReturn result = PressOK(dialog);
                // With these scores the test expects a High impact and a Low probability.
                Assert.Equal(EnumImpact.High, result.Impact);
                Assert.Equal(EnumProbability.Low, result.Probability);
                // Each score is stored as a string under its factor's name.
                Assert.Equal(new Dictionary<string, string> { { "DamagePotential", "8" }, { "Reproducability", "2" }, { "Exploitability", "3" }, { "AffectedUsers", "6" }, { "Discoverability", "4" } }, result.RiskRatingParams.Dictionary);
            }
        }

        [Fact]
        public void DreadThresholds()
        {
            // Damage potential, reproducibility, exploitability, affected users, discoverability.
            int[][] scores = { new[] { 7, 7, 7, 7, 7 }, new[] { 6, 7, 7, 7, 6 }, new[] { 4, 4, 4, 4, 4 }, new[] { 3, 4, 4, 4, 3 } };
            // The same number is cast to both enums: all sevens rate 3, the row with some sevens
            // lowered by one rates 2, all fours rate 2, and the row with some fours lowered by one
            // rates 1.
            int[] expected = { 3, 2, 2, 1 };
            for (int i = 0; i < scores.Length; i++)
            {
                using (DREAD dialog = new DREAD())
                {
                    dialog.SetRisk(scores[i][0], scores[i][1], scores[i][2], scores[i][3], scores[i][4]);
                    RiskReturn result = PressOK(dialog);
                    Assert.Equal((EnumImpact)expected[i], result.Impact);
                    Assert.Equal((EnumProbability)expected[i], result.Probability);
                }
            }
        }

        [Fact]
        public void DreadRefusesAScoreOutOfRangeAndKeepsItsDefaults()
        {
            using (DREAD dialog = new DREAD())
            {
                // The 11 is out of range, and none of the scores are applied, not even the valid
                // ones before it.
                Assert.Throws<ArgumentOutOfRangeException>(() => dialog.SetRisk(9, 9, 11, 9, 9));
                // The spinners keep their default of 5.
                Assert.Equal(new decimal[] { 5, 5, 5, 5, 5 }, Scores(dialog));
            }
        }

        [Fact]
        public void CancelAfterAnEarlierRatingReturnsNothing()
        {
            foreach (string dll in new[] { DreadPlugin, ImpactPlugin })
            {
                // Loads each plugin through PluginLoader as a risk calculator.
                TMObjectModel.Interfaces.ICalculateRisk plugin = new PluginLoader.PluginLoader().LoadRiskPlugin(Host.Beside(dll));
                // OK gives a rating, then Cancel on the next call must give null and not the
                // earlier result.
                Host.WhenDialogOpens(f => Host.Click(f, "btnOK"));
                Assert.NotNull(plugin.CalculateRisk(new Models().Tm, new IntegrityThreat(), null));
                Host.WhenDialogOpens(f => Host.Click(f, "btnCancel"));
                Assert.Null(plugin.CalculateRisk(new Models().Tm, new IntegrityThreat(), null));
            }
        }

        [Fact]
        public void LoaderFindsEachRiskPlugin()
        {
            // The loader is expected to return each dll's concrete plugin type.
            Assert.IsType<DREADRiskPlugin>(new PluginLoader.PluginLoader().LoadRiskPlugin(Host.Beside(DreadPlugin)));
            Assert.IsType<RiskCalculator>(new PluginLoader.PluginLoader().LoadRiskPlugin(Host.Beside(ImpactPlugin)));
        }

        [Fact]
        public void RiskCommandStoresTheRatingAndPresetsTheDialogNextTime()
        {
            string model = Host.TempFile("model.xml");
            File.WriteAllText(model, Models.Save(new Models().Tm), Encoding.Unicode);
            string output;

            // Sets new scores in the modal dialog, then confirms.
            Host.WhenDialogOpens(f => { ((DREAD)f).SetRisk(9, 8, 7, 9, 6); Host.Click(f, "btnOK"); });
            // Arguments are the plugin, the model file and the threat name; the rating is saved
            // back into the file.
            Assert.Equal(0, Host.Run(out output, "risk", Host.Beside(DreadPlugin), model, "Order disclosure"));
            ConfidentialityThreat threat = (ConfidentialityThreat)Models.Load(File.ReadAllText(model)).Threats.ConfidentialityThreats.Collection[0];
            Assert.Equal(EnumImpact.High, threat.Impact);
            Assert.Equal(EnumProbability.High, threat.Probability);
            // The scores are kept in the threat's rating parameters as strings.
            Assert.Equal("7", threat.RiskParams.Dictionary["Exploitability"]);

            string saved = File.ReadAllText(model);
            decimal[] shown = null;
            // On the second run, the spinners are read to see the preset values, then the dialog
            // is cancelled.
            Host.WhenDialogOpens(f => { shown = Scores(f); Host.Click(f, "btnCancel"); });
            Assert.Equal(0, Host.Run(out output, "risk", Host.Beside(DreadPlugin), model, "Order disclosure"));
            // The dialog is preset from the scores saved by the first run.
            Assert.Equal(new decimal[] { 9, 8, 7, 9, 6 }, shown);
            // Cancel leaves the saved file unchanged.
            Assert.Equal(saved, File.ReadAllText(model));
        }
    }
}
