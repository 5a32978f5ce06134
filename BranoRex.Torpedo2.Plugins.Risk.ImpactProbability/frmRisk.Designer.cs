namespace BranoRex.Torpedo2.Plugins.Risk
{
    partial class frmRisk
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblThreat = new System.Windows.Forms.Label();
            this.lblImpact = new System.Windows.Forms.Label();
            this.cboImpact = new System.Windows.Forms.ComboBox();
            this.lblProbability = new System.Windows.Forms.Label();
            this.cboProbability = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblThreat
            // 
            this.lblThreat.Location = new System.Drawing.Point(12, 9);
            this.lblThreat.Name = "lblThreat";
            this.lblThreat.Size = new System.Drawing.Size(268, 23);
            this.lblThreat.TabIndex = 0;
            // 
            // lblImpact
            // 
            this.lblImpact.Location = new System.Drawing.Point(12, 44);
            this.lblImpact.Name = "lblImpact";
            this.lblImpact.Size = new System.Drawing.Size(90, 21);
            this.lblImpact.TabIndex = 1;
            this.lblImpact.Text = "Impact:";
            // 
            // cboImpact
            // 
            this.cboImpact.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboImpact.Items.AddRange(new object[] {
            "High",
            "Medium",
            "Low"});
            this.cboImpact.Location = new System.Drawing.Point(108, 41);
            this.cboImpact.Name = "cboImpact";
            this.cboImpact.Size = new System.Drawing.Size(172, 21);
            this.cboImpact.TabIndex = 2;
            // 
            // lblProbability
            // 
            this.lblProbability.Location = new System.Drawing.Point(12, 75);
            this.lblProbability.Name = "lblProbability";
            this.lblProbability.Size = new System.Drawing.Size(90, 21);
            this.lblProbability.TabIndex = 3;
            this.lblProbability.Text = "Probability:";
            // 
            // cboProbability
            // 
            this.cboProbability.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProbability.Items.AddRange(new object[] {
            "High",
            "Medium",
            "Low"});
            this.cboProbability.Location = new System.Drawing.Point(108, 72);
            this.cboProbability.Name = "cboProbability";
            this.cboProbability.Size = new System.Drawing.Size(172, 21);
            this.cboProbability.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(124, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(205, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmRisk
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 145);
            this.Controls.Add(this.lblThreat);
            this.Controls.Add(this.lblImpact);
            this.Controls.Add(this.cboImpact);
            this.Controls.Add(this.lblProbability);
            this.Controls.Add(this.cboProbability);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRisk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Risk";
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.Label lblThreat;
        private System.Windows.Forms.Label lblImpact;
        private System.Windows.Forms.ComboBox cboImpact;
        private System.Windows.Forms.Label lblProbability;
        private System.Windows.Forms.ComboBox cboProbability;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
