using System;
using System.Windows.Forms;
using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;

namespace BranoRex.Torpedo2.Plugins.Risk
{
    /// <summary>
    /// Lets the user rate one threat by its impact and probability. OK raises ReturnValue with
    /// the rating; Cancel closes the dialog without raising it.
    /// </summary>
    public partial class frmRisk : Form
    {
        private Threat oThreat;

        public event ReturnHandler ReturnValue;

        public frmRisk()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The threat being rated. Setting it shows its current impact and probability.
        /// </summary>
        public Threat Threat
        {
            get { return oThreat; }
            set
            {
                oThreat = value;
                SetRisk(value.Impact.ToString(), value.Probability.ToString());
            }
        }

        /// <summary>
        /// Selects the saved impact and probability names.
        /// </summary>
        public void SetRisk(string impact, string probability)
        {
            cboImpact.SelectedItem = impact;
            cboProbability.SelectedItem = probability;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RiskReturn oRisk = new RiskReturn();
            oRisk.Impact = (EnumImpact)Enum.Parse(typeof(EnumImpact), (string)cboImpact.SelectedItem);
            oRisk.Probability = (EnumProbability)Enum.Parse(typeof(EnumProbability), (string)cboProbability.SelectedItem);
            oRisk.RiskRatingParams.Dictionary["Impact"] = (string)cboImpact.SelectedItem;
            oRisk.RiskRatingParams.Dictionary["Probability"] = (string)cboProbability.SelectedItem;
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
