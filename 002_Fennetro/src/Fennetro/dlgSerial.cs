/*
 * The title reads "Kalibrierung COM Port" only for sTyp "0" and "Debug COM Port" for any other
 * value. textBox1 starts with sPort, and OK or Abbrechen set the DialogResult.
 */
using System;
using System.Windows.Forms;

namespace Fennetro
{
    /// <summary>
    /// Edits the port name of the calibration ("0") or debug ("1") line; the caller reads textBox1
    /// after OK.
    /// </summary>
    public class dlgSerial : Form
    {
        public TextBox textBox1;
        private Button pbOK;
        private Button pbAbbrechen;

        public dlgSerial(string sTyp, string sPort)
        {
            InitializeComponent();
            this.Text = (sTyp == "0" ? "Kalibrierung" : "Debug") + " COM Port";
            textBox1.Text = sPort;
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pbOK = new System.Windows.Forms.Button();
            this.pbAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(175, 20);
            this.textBox1.TabIndex = 0;
            // 
            // pbOK
            // 
            this.pbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.pbOK.Location = new System.Drawing.Point(15, 45);
            this.pbOK.Name = "pbOK";
            this.pbOK.Size = new System.Drawing.Size(80, 23);
            this.pbOK.TabIndex = 1;
            this.pbOK.Text = "OK";
            // 
            // pbAbbrechen
            // 
            this.pbAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbAbbrechen.Location = new System.Drawing.Point(110, 45);
            this.pbAbbrechen.Name = "pbAbbrechen";
            this.pbAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.pbAbbrechen.TabIndex = 2;
            this.pbAbbrechen.Text = "Abbrechen";
            // 
            // dlgSerial
            // 
            this.AcceptButton = this.pbOK;
            this.CancelButton = this.pbAbbrechen;
            this.ClientSize = new System.Drawing.Size(210, 80);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pbOK);
            this.Controls.Add(this.pbAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgSerial";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
