/*
 * Modal dialog for editing three thresholds, which are stored as decimal text in the form and
 * exchanged with the caller as integers scaled by 100. Each Grenz property formats its value into
 * a text box on write and parses that text back on read. Ok and Abbrechen only set DialogResult,
 * so the text is not checked before the properties are read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Fennetro
{
    public class dlgGrenzwerte : System.Windows.Forms.Form
    {
        #region Constructor
        public dlgGrenzwerte()
        {
            //Windows Form-Designer Unterstützung
            InitializeComponent();
        }
        #endregion

        #region Dispose

        // Die Form überschreibt die Dispose-Methode, um ihre eigene Komponentenliste zu bereinigen
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Members

        private System.Windows.Forms.GroupBox grpGrenzwerte;
        private System.Windows.Forms.TextBox dfGrenz1;
        private System.Windows.Forms.Label lbGrenz1;
        private System.Windows.Forms.TextBox dfGrenz3;
        private System.Windows.Forms.Label lbGrenz3;
        private System.Windows.Forms.TextBox dfGrenz2;
        private System.Windows.Forms.Label lbGrenz2;
        private System.Windows.Forms.Button pbGrenzOk;
        private System.Windows.Forms.Button pbGrenzCancel;
        /// <summary>
        /// The unit labels are public, so code outside the dialog can overwrite the "per mille
        /// (BAC)" text set in InitializeComponent.
        /// </summary>
        public System.Windows.Forms.Label lbEinheit1;
        public System.Windows.Forms.Label lbEinheit3;
        public System.Windows.Forms.Label lbEinheit2;
        
        // Member required by the Windows Forms designer
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Initialize Components
        private void InitializeComponent()
        {
            this.grpGrenzwerte = new System.Windows.Forms.GroupBox();
            this.lbEinheit3 = new System.Windows.Forms.Label();
            this.dfGrenz3 = new System.Windows.Forms.TextBox();
            this.lbGrenz3 = new System.Windows.Forms.Label();
            this.lbEinheit2 = new System.Windows.Forms.Label();
            this.dfGrenz2 = new System.Windows.Forms.TextBox();
            this.lbGrenz2 = new System.Windows.Forms.Label();
            this.lbEinheit1 = new System.Windows.Forms.Label();
            this.dfGrenz1 = new System.Windows.Forms.TextBox();
            this.lbGrenz1 = new System.Windows.Forms.Label();
            this.pbGrenzOk = new System.Windows.Forms.Button();
            this.pbGrenzCancel = new System.Windows.Forms.Button();
            this.grpGrenzwerte.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpGrenzwerte
            // 
            this.grpGrenzwerte.Controls.Add(this.lbEinheit3);
            this.grpGrenzwerte.Controls.Add(this.dfGrenz3);
            this.grpGrenzwerte.Controls.Add(this.lbGrenz3);
            this.grpGrenzwerte.Controls.Add(this.lbEinheit2);
            this.grpGrenzwerte.Controls.Add(this.dfGrenz2);
            this.grpGrenzwerte.Controls.Add(this.lbGrenz2);
            this.grpGrenzwerte.Controls.Add(this.lbEinheit1);
            this.grpGrenzwerte.Controls.Add(this.dfGrenz1);
            this.grpGrenzwerte.Controls.Add(this.lbGrenz1);
            this.grpGrenzwerte.Location = new System.Drawing.Point(12, 12);
            this.grpGrenzwerte.Name = "grpGrenzwerte";
            this.grpGrenzwerte.Size = new System.Drawing.Size(321, 100);
            this.grpGrenzwerte.TabIndex = 0;
            this.grpGrenzwerte.TabStop = false;
            this.grpGrenzwerte.Text = "Grenzwerte";
            // 
            // lbEinheit3
            // 
            this.lbEinheit3.AutoSize = true;
            this.lbEinheit3.Location = new System.Drawing.Point(179, 72);
            this.lbEinheit3.Name = "lbEinheit3";
            this.lbEinheit3.Size = new System.Drawing.Size(75, 13);
            this.lbEinheit3.TabIndex = 8;
            this.lbEinheit3.Text = "per mille (BAC)";
            // 
            // dfGrenz3
            // 
            this.dfGrenz3.Location = new System.Drawing.Point(95, 69);
            this.dfGrenz3.Name = "dfGrenz3";
            this.dfGrenz3.Size = new System.Drawing.Size(78, 20);
            this.dfGrenz3.TabIndex = 7;
            // 
            // lbGrenz3
            // 
            this.lbGrenz3.AutoSize = true;
            this.lbGrenz3.Location = new System.Drawing.Point(7, 72);
            this.lbGrenz3.Name = "lbGrenz3";
            this.lbGrenz3.Size = new System.Drawing.Size(64, 13);
            this.lbGrenz3.TabIndex = 6;
            this.lbGrenz3.Text = "Grenzwert 3";
            // 
            // lbEinheit2
            // 
            this.lbEinheit2.AutoSize = true;
            this.lbEinheit2.Location = new System.Drawing.Point(179, 46);
            this.lbEinheit2.Name = "lbEinheit2";
            this.lbEinheit2.Size = new System.Drawing.Size(75, 13);
            this.lbEinheit2.TabIndex = 5;
            this.lbEinheit2.Text = "per mille (BAC)";
            // 
            // dfGrenz2
            // 
            this.dfGrenz2.Location = new System.Drawing.Point(95, 43);
            this.dfGrenz2.Name = "dfGrenz2";
            this.dfGrenz2.Size = new System.Drawing.Size(78, 20);
            this.dfGrenz2.TabIndex = 4;
            // 
            // lbGrenz2
            // 
            this.lbGrenz2.AutoSize = true;
            this.lbGrenz2.Location = new System.Drawing.Point(7, 46);
            this.lbGrenz2.Name = "lbGrenz2";
            this.lbGrenz2.Size = new System.Drawing.Size(64, 13);
            this.lbGrenz2.TabIndex = 3;
            this.lbGrenz2.Text = "Grenzwert 2";
            // 
            // lbEinheit1
            // 
            this.lbEinheit1.AutoSize = true;
            this.lbEinheit1.Location = new System.Drawing.Point(179, 20);
            this.lbEinheit1.Name = "lbEinheit1";
            this.lbEinheit1.Size = new System.Drawing.Size(75, 13);
            this.lbEinheit1.TabIndex = 2;
            this.lbEinheit1.Text = "per mille (BAC)";
            // 
            // dfGrenz1
            // 
            this.dfGrenz1.Location = new System.Drawing.Point(95, 17);
            this.dfGrenz1.Name = "dfGrenz1";
            this.dfGrenz1.Size = new System.Drawing.Size(78, 20);
            this.dfGrenz1.TabIndex = 1;
            // 
            // lbGrenz1
            // 
            this.lbGrenz1.AutoSize = true;
            this.lbGrenz1.Location = new System.Drawing.Point(7, 20);
            this.lbGrenz1.Name = "lbGrenz1";
            this.lbGrenz1.Size = new System.Drawing.Size(64, 13);
            this.lbGrenz1.TabIndex = 0;
            this.lbGrenz1.Text = "Grenzwert 1";
            // 
            // pbGrenzOk
            // 
            this.pbGrenzOk.Location = new System.Drawing.Point(177, 121);
            this.pbGrenzOk.Name = "pbGrenzOk";
            this.pbGrenzOk.Size = new System.Drawing.Size(75, 23);
            this.pbGrenzOk.TabIndex = 1;
            this.pbGrenzOk.Text = "Ok";
            this.pbGrenzOk.UseVisualStyleBackColor = true;
            this.pbGrenzOk.Click += new System.EventHandler(this.pbGrenzOk_Click);
            // 
            // pbGrenzCancel
            // 
            this.pbGrenzCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbGrenzCancel.Location = new System.Drawing.Point(258, 121);
            this.pbGrenzCancel.Name = "pbGrenzCancel";
            this.pbGrenzCancel.Size = new System.Drawing.Size(75, 23);
            this.pbGrenzCancel.TabIndex = 2;
            this.pbGrenzCancel.Text = "Abbrechen";
            this.pbGrenzCancel.UseVisualStyleBackColor = true;
            this.pbGrenzCancel.Click += new System.EventHandler(this.pbGrenzCancel_Click);
            // 
            // dlgGrenzwerte
            // 
            this.AcceptButton = this.pbGrenzOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pbGrenzCancel;
            this.ClientSize = new System.Drawing.Size(345, 150);
            this.Controls.Add(this.pbGrenzCancel);
            this.Controls.Add(this.pbGrenzOk);
            this.Controls.Add(this.grpGrenzwerte);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgGrenzwerte";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Grenzwerte";
            this.grpGrenzwerte.ResumeLayout(false);
            this.grpGrenzwerte.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// A read parses the text with the current culture, so empty or non-numeric input throws
        /// FormatException. If the text parses to 0.8 and Form1.umrechnung is 1, the result is 80.
        /// A write divides by 100.0 first, so 80 is passed to Form1.datenumrechnen as 0.8.
        /// </summary>
        public int Grenz1
        {
            get
            {
                // Math.Round with no mode rounds halves to even, so 12.5 becomes 12 before the
                // cast.
                return (int)Math.Round(Double.Parse(dfGrenz1.Text) * Form1.umrechnung * 100);
            }
            set
            {
                dfGrenz1.Text = Form1.datenumrechnen((value) / 100.0);
            }
        }
        /// <summary>
        /// Same scaling as Grenz1, applied to the second text box.
        /// </summary>
        public int Grenz2
        {
            get
            {
                return (int)Math.Round(Double.Parse(dfGrenz2.Text) * Form1.umrechnung * 100);
            }
            set
            {
                dfGrenz2.Text = Form1.datenumrechnen((value) / 100.0);
            }
        }
        public int Grenz3
        {
            get
            {
                return (int)Math.Round(Double.Parse(dfGrenz3.Text) * Form1.umrechnung * 100);
            }
            set
            {
                dfGrenz3.Text = Form1.datenumrechnen((value) / 100.0);
            }
        }
        #endregion

        #region pbGrenz Clicks
        private void pbGrenzOk_Click(object sender,EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void pbGrenzCancel_Click(object sender,EventArgs e)
        {
            // The button already carries DialogResult.Cancel, so this assignment matches what
            // Escape triggers through CancelButton.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
