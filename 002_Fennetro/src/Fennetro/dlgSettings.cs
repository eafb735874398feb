/*
 * One public text box, dfPoliceForce, carries the value in and out; OK and Abbrechen, also
 * triggered by Enter and Esc, set the DialogResult.
 */
using System;
using System.Windows.Forms;

namespace Fennetro
{
    /// <summary>
    /// Einstellungen -> Police force -> andere: menitemPoliceForceAndere_Click fills dfPoliceForce and reads it after OK.
    /// </summary>
    public class dlgSettings : Form
    {
        private Label lbPoliceForce;
        public TextBox dfPoliceForce;
        private Button pbOK;
        private Button pbAbbrechen;

        public dlgSettings()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbPoliceForce = new System.Windows.Forms.Label();
            this.dfPoliceForce = new System.Windows.Forms.TextBox();
            this.pbOK = new System.Windows.Forms.Button();
            this.pbAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbPoliceForce
            // 
            this.lbPoliceForce.AutoSize = true;
            this.lbPoliceForce.Location = new System.Drawing.Point(12, 15);
            this.lbPoliceForce.Name = "lbPoliceForce";
            this.lbPoliceForce.Size = new System.Drawing.Size(53, 13);
            this.lbPoliceForce.TabIndex = 0;
            this.lbPoliceForce.Text = "Police force";
            // 
            // dfPoliceForce
            // 
            this.dfPoliceForce.Location = new System.Drawing.Point(90, 12);
            this.dfPoliceForce.Name = "dfPoliceForce";
            this.dfPoliceForce.Size = new System.Drawing.Size(160, 20);
            this.dfPoliceForce.TabIndex = 1;
            // 
            // pbOK
            // 
            this.pbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.pbOK.Location = new System.Drawing.Point(15, 50);
            this.pbOK.Name = "pbOK";
            this.pbOK.Size = new System.Drawing.Size(80, 23);
            this.pbOK.TabIndex = 2;
            this.pbOK.Text = "OK";
            this.pbOK.UseVisualStyleBackColor = true;
            // 
            // pbAbbrechen
            // 
            this.pbAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbAbbrechen.Location = new System.Drawing.Point(110, 50);
            this.pbAbbrechen.Name = "pbAbbrechen";
            this.pbAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.pbAbbrechen.TabIndex = 3;
            this.pbAbbrechen.Text = "Abbrechen";
            this.pbAbbrechen.UseVisualStyleBackColor = true;
            // 
            // dlgSettings
            // 
            this.AcceptButton = this.pbOK;
            this.CancelButton = this.pbAbbrechen;
            this.ClientSize = new System.Drawing.Size(270, 85);
            this.Controls.Add(this.lbPoliceForce);
            this.Controls.Add(this.dfPoliceForce);
            this.Controls.Add(this.pbOK);
            this.Controls.Add(this.pbAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Police force";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
