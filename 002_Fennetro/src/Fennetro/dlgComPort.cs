/*
 * The public, editable cbComPort carries the port in and out; OK and Abbrechen, also triggered by
 * Enter and Esc, set the DialogResult.
 */
using System;
using System.Windows.Forms;

namespace Fennetro
{
    /// <summary>
    /// Einstellungen -> COM Port: menitemCOMPort_Click fills cbComPort and reads its text after OK.
    /// </summary>
    public class dlgComPort : Form
    {
        private Label lbComPort;
        public ComboBox cbComPort;
        private Button pbOK;
        private Button pbAbbrechen;

        public dlgComPort()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbComPort = new System.Windows.Forms.Label();
            this.cbComPort = new System.Windows.Forms.ComboBox();
            this.pbOK = new System.Windows.Forms.Button();
            this.pbAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbComPort
            // 
            this.lbComPort.AutoSize = true;
            this.lbComPort.Location = new System.Drawing.Point(12, 15);
            this.lbComPort.Name = "lbComPort";
            this.lbComPort.Size = new System.Drawing.Size(53, 13);
            this.lbComPort.TabIndex = 0;
            this.lbComPort.Text = "COM Port";
            // 
            // cbComPort
            // 
            this.cbComPort.FormattingEnabled = true;
            this.cbComPort.Location = new System.Drawing.Point(90, 12);
            this.cbComPort.Name = "cbComPort";
            this.cbComPort.Size = new System.Drawing.Size(100, 21);
            this.cbComPort.TabIndex = 1;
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
            // dlgComPort
            // 
            this.AcceptButton = this.pbOK;
            this.CancelButton = this.pbAbbrechen;
            this.ClientSize = new System.Drawing.Size(210, 85);
            this.Controls.Add(this.lbComPort);
            this.Controls.Add(this.cbComPort);
            this.Controls.Add(this.pbOK);
            this.Controls.Add(this.pbAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgComPort";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "COM Port";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
