namespace BranoRex.Torpedo2.Plugins.Risk
{
    partial class DREAD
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
            this.lblDamagePotential = new System.Windows.Forms.Label();
            this.nudDamagePotential = new System.Windows.Forms.NumericUpDown();
            this.lblReproducability = new System.Windows.Forms.Label();
            this.nudReproducability = new System.Windows.Forms.NumericUpDown();
            this.lblExploitability = new System.Windows.Forms.Label();
            this.nudExploitability = new System.Windows.Forms.NumericUpDown();
            this.lblAffectedUsers = new System.Windows.Forms.Label();
            this.nudAffectedUsers = new System.Windows.Forms.NumericUpDown();
            this.lblDiscoverability = new System.Windows.Forms.Label();
            this.nudDiscoverability = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudDamagePotential)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReproducability)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudExploitability)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAffectedUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiscoverability)).BeginInit();
            this.SuspendLayout();
            // 
            // lblThreat
            // 
            this.lblThreat.Location = new System.Drawing.Point(12, 9);
            this.lblThreat.Name = "lblThreat";
            this.lblThreat.Size = new System.Drawing.Size(268, 23);
            this.lblThreat.TabIndex = 0;
            // 
            // lblDamagePotential
            // 
            this.lblDamagePotential.Location = new System.Drawing.Point(12, 46);
            this.lblDamagePotential.Name = "lblDamagePotential";
            this.lblDamagePotential.Size = new System.Drawing.Size(120, 21);
            this.lblDamagePotential.TabIndex = 1;
            this.lblDamagePotential.Text = "Damage potential:";
            // 
            // nudDamagePotential
            // 
            this.nudDamagePotential.Location = new System.Drawing.Point(138, 44);
            this.nudDamagePotential.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudDamagePotential.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDamagePotential.Name = "nudDamagePotential";
            this.nudDamagePotential.Size = new System.Drawing.Size(60, 20);
            this.nudDamagePotential.TabIndex = 2;
            this.nudDamagePotential.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblReproducability
            // 
            this.lblReproducability.Location = new System.Drawing.Point(12, 77);
            this.lblReproducability.Name = "lblReproducability";
            this.lblReproducability.Size = new System.Drawing.Size(120, 21);
            this.lblReproducability.TabIndex = 3;
            this.lblReproducability.Text = "Reproducibility:";
            // 
            // nudReproducability
            // 
            this.nudReproducability.Location = new System.Drawing.Point(138, 75);
            this.nudReproducability.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudReproducability.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudReproducability.Name = "nudReproducability";
            this.nudReproducability.Size = new System.Drawing.Size(60, 20);
            this.nudReproducability.TabIndex = 4;
            this.nudReproducability.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblExploitability
            // 
            this.lblExploitability.Location = new System.Drawing.Point(12, 108);
            this.lblExploitability.Name = "lblExploitability";
            this.lblExploitability.Size = new System.Drawing.Size(120, 21);
            this.lblExploitability.TabIndex = 5;
            this.lblExploitability.Text = "Exploitability:";
            // 
            // nudExploitability
            // 
            this.nudExploitability.Location = new System.Drawing.Point(138, 106);
            this.nudExploitability.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudExploitability.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudExploitability.Name = "nudExploitability";
            this.nudExploitability.Size = new System.Drawing.Size(60, 20);
            this.nudExploitability.TabIndex = 6;
            this.nudExploitability.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblAffectedUsers
            // 
            this.lblAffectedUsers.Location = new System.Drawing.Point(12, 139);
            this.lblAffectedUsers.Name = "lblAffectedUsers";
            this.lblAffectedUsers.Size = new System.Drawing.Size(120, 21);
            this.lblAffectedUsers.TabIndex = 7;
            this.lblAffectedUsers.Text = "Affected users:";
            // 
            // nudAffectedUsers
            // 
            this.nudAffectedUsers.Location = new System.Drawing.Point(138, 137);
            this.nudAffectedUsers.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudAffectedUsers.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudAffectedUsers.Name = "nudAffectedUsers";
            this.nudAffectedUsers.Size = new System.Drawing.Size(60, 20);
            this.nudAffectedUsers.TabIndex = 8;
            this.nudAffectedUsers.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblDiscoverability
            // 
            this.lblDiscoverability.Location = new System.Drawing.Point(12, 170);
            this.lblDiscoverability.Name = "lblDiscoverability";
            this.lblDiscoverability.Size = new System.Drawing.Size(120, 21);
            this.lblDiscoverability.TabIndex = 9;
            this.lblDiscoverability.Text = "Discoverability:";
            // 
            // nudDiscoverability
            // 
            this.nudDiscoverability.Location = new System.Drawing.Point(138, 168);
            this.nudDiscoverability.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudDiscoverability.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDiscoverability.Name = "nudDiscoverability";
            this.nudDiscoverability.Size = new System.Drawing.Size(60, 20);
            this.nudDiscoverability.TabIndex = 10;
            this.nudDiscoverability.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(124, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(205, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // DREAD
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 239);
            this.Controls.Add(this.lblThreat);
            this.Controls.Add(this.lblDamagePotential);
            this.Controls.Add(this.nudDamagePotential);
            this.Controls.Add(this.lblReproducability);
            this.Controls.Add(this.nudReproducability);
            this.Controls.Add(this.lblExploitability);
            this.Controls.Add(this.nudExploitability);
            this.Controls.Add(this.lblAffectedUsers);
            this.Controls.Add(this.nudAffectedUsers);
            this.Controls.Add(this.lblDiscoverability);
            this.Controls.Add(this.nudDiscoverability);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DREAD";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DREAD Risk";
            ((System.ComponentModel.ISupportInitialize)(this.nudDamagePotential)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReproducability)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudExploitability)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAffectedUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiscoverability)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.Label lblThreat;
        private System.Windows.Forms.Label lblDamagePotential;
        private System.Windows.Forms.NumericUpDown nudDamagePotential;
        private System.Windows.Forms.Label lblReproducability;
        private System.Windows.Forms.NumericUpDown nudReproducability;
        private System.Windows.Forms.Label lblExploitability;
        private System.Windows.Forms.NumericUpDown nudExploitability;
        private System.Windows.Forms.Label lblAffectedUsers;
        private System.Windows.Forms.NumericUpDown nudAffectedUsers;
        private System.Windows.Forms.Label lblDiscoverability;
        private System.Windows.Forms.NumericUpDown nudDiscoverability;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
