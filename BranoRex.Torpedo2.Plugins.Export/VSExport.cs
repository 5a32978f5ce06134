using System;
using System.Windows.Forms;
using BranoRex.Torpedo2.TMObjectModel;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace BranoRex.Torpedo2.Plugins.Export
{
    /// <summary>
    /// Exports the model's attacks and countermeasures as Task work items to a team project on a
    /// work-item server.
    /// </summary>
    public partial class VSExport : Form
    {
        private ThreatModel oThreatModel;

        public VSExport()
        {
            InitializeComponent();
        }

        public ThreatModel ThreatModel
        {
            get { return oThreatModel; }
            set { oThreatModel = value; }
        }

        /// <summary>
        /// One Task for each attack, titled with its name, and one for each countermeasure under
        /// the attacks' vulnerabilities, described by its description and how-to. Nothing is
        /// created when the server or the project is missing or refused.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (txtServer.Text.Trim() == "" || txtProject.Text.Trim() == "")
            {
                lblStatus.Text = "Enter the server address and the team project.";
                return;
            }
            try
            {
                WorkItemStore store = new WorkItemStore(new TfsTeamProjectCollection(new Uri(txtServer.Text.Trim())));
                WorkItemType task = store.Projects[txtProject.Text.Trim()].WorkItemTypes["Task"];
                int count = 0;
                foreach (Attack attack in oThreatModel.AttackPatternLibrary.Attacks.Attacks)
                {
                    WorkItem item = new WorkItem(task);
                    item.Title = attack.Name;
                    item.Save();
                    count++;
                    foreach (Vulnerability vulnerability in attack.Vulnerabilities)
                    {
                        foreach (Mitigation mitigation in vulnerability.Mitigations)
                        {
                            item = new WorkItem(task);
                            item.Title = mitigation.Name;
                            item.Description = mitigation.Description + Environment.NewLine + mitigation.HowTo;
                            item.Save();
                            count++;
                        }
                    }
                }
                lblStatus.Text = count + " work items created.";
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
