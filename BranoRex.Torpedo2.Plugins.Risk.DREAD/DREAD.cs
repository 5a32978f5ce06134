using System;
using System.Windows.Forms;
using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;

namespace BranoRex.Torpedo2.Plugins.Risk
{
    /// <summary>
    /// Lets the user rate one threat with the five DREAD scores, each from 1 to 10. OK raises
    /// ReturnValue with the impact and probability they give; Cancel closes the dialog without
    /// raising it.
    /// </summary>
    public partial class DREAD : Form
    {
        private Threat oThreat;

        public event ReturnHandler ReturnValue;

        public DREAD()
        {
            InitializeComponent();
        }

        public Threat Threat
        {
            get { return oThreat; }
            set { oThreat = value; }
        }

        /// <summary>
        /// Sets the five scores. A score out of range is refused before any is set.
        /// </summary>
        public void SetRisk(int damagePotential, int reproducability, int exploitability, int affectedUsers, int discoverability)
        {
            int[] scores = { damagePotential, reproducability, exploitability, affectedUsers, discoverability };
            NumericUpDown[] boxes = { nudDamagePotential, nudReproducability, nudExploitability, nudAffectedUsers, nudDiscoverability };
            foreach (int score in scores)
            {
                if (score < 1 || score > 10)
                    throw new ArgumentOutOfRangeException("score", score, "DREAD scores run from 1 to 10.");
            }
            for (int i = 0; i < scores.Length; i++)
                boxes[i].Value = scores[i];
        }

        /// <summary>
        /// 7 or more is High, 4 or more is Medium, anything lower is Low.
        /// </summary>
        private static EnumImpact Level(double mean)
        {
            if (mean >= 7)
                return EnumImpact.High;
            if (mean >= 4)
                return EnumImpact.Medium;
            return EnumImpact.Low;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RiskReturn oRisk = new RiskReturn();
            // Impact is the harm done, probability the ease of the attack.
            oRisk.Impact = Level((double)(nudDamagePotential.Value + nudAffectedUsers.Value) / 2);
            oRisk.Probability = (EnumProbability)Level((double)(nudReproducability.Value + nudExploitability.Value + nudDiscoverability.Value) / 3);
            oRisk.RiskRatingParams.Dictionary["DamagePotential"] = nudDamagePotential.Value.ToString();
            oRisk.RiskRatingParams.Dictionary["Reproducability"] = nudReproducability.Value.ToString();
            oRisk.RiskRatingParams.Dictionary["Exploitability"] = nudExploitability.Value.ToString();
            oRisk.RiskRatingParams.Dictionary["AffectedUsers"] = nudAffectedUsers.Value.ToString();
            oRisk.RiskRatingParams.Dictionary["Discoverability"] = nudDiscoverability.Value.ToString();
            if (ReturnValue != null)
                ReturnValue(oRisk);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
