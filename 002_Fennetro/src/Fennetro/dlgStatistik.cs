/*
 * Dialog that shows four threshold ranges beside public text boxes. The caller sets Grenz1 to
 * Grenz3 and sEinheit, then calls labels(), which turns the three stored thresholds into four
 * range captions. Until that call, the captions keep their placeholder text. Nothing in this class
 * writes to the text boxes, and Ok only closes the form with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Fennetro
{
	public class dlgStatistik : System.Windows.Forms.Form
	{
        #region Constructor
        public dlgStatistik()
        {
            //Windows Form-Designer Unterstützung
            InitializeComponent();
        }
        #endregion

        #region Dispose
        // Die Form überschreibt die Dispose-Methode, um ihre eigene Komponentenliste zu bereinigen
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Members

        private System.Windows.Forms.GroupBox grpMessdatenAusw;
        private System.Windows.Forms.Label lbBereich3;
        private System.Windows.Forms.Label lbBereich2;
        private System.Windows.Forms.Label lbBereich1;
        private System.Windows.Forms.Label lbBereich4;
        private System.Windows.Forms.GroupBox grpPassivMessungen;
        private System.Windows.Forms.Label lbAlkohol;
        private System.Windows.Forms.Label lbKeinAlkohol;
        private System.Windows.Forms.Button pbStatOk;
        public System.Windows.Forms.TextBox dfBereich3;
        public System.Windows.Forms.TextBox dfBereich2;
        public System.Windows.Forms.TextBox dfBereich1;
        public System.Windows.Forms.TextBox dfBereich4;
        public System.Windows.Forms.TextBox dfAlkohol;
        public System.Windows.Forms.TextBox dfKeinAlkohol;

        /// <summary>
        /// Thresholds in display units, equal to the integer passed to Grenz1 to Grenz3 divided by
        /// 100 (50 becomes 0.5).
        /// </summary>
        private double gw1;
        private double gw2;
        private double gw3;
        /// <summary>
        /// Unit text appended to every range caption. If it is null, the concatenation simply adds
        /// nothing after the trailing space.
        /// </summary>
        public string sEinheit;

        // Member required by the Windows Forms designer
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Initialize Components
        private void InitializeComponent()
        {
            this.grpMessdatenAusw = new System.Windows.Forms.GroupBox();
            this.dfBereich4 = new System.Windows.Forms.TextBox();
            this.lbBereich4 = new System.Windows.Forms.Label();
            this.dfBereich3 = new System.Windows.Forms.TextBox();
            this.lbBereich3 = new System.Windows.Forms.Label();
            this.dfBereich2 = new System.Windows.Forms.TextBox();
            this.lbBereich2 = new System.Windows.Forms.Label();
            this.dfBereich1 = new System.Windows.Forms.TextBox();
            this.lbBereich1 = new System.Windows.Forms.Label();
            this.grpPassivMessungen = new System.Windows.Forms.GroupBox();
            this.dfAlkohol = new System.Windows.Forms.TextBox();
            this.lbAlkohol = new System.Windows.Forms.Label();
            this.dfKeinAlkohol = new System.Windows.Forms.TextBox();
            this.lbKeinAlkohol = new System.Windows.Forms.Label();
            this.pbStatOk = new System.Windows.Forms.Button();
            this.grpMessdatenAusw.SuspendLayout();
            this.grpPassivMessungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpMessdatenAusw
            // 
            this.grpMessdatenAusw.Controls.Add(this.dfBereich4);
            this.grpMessdatenAusw.Controls.Add(this.lbBereich4);
            this.grpMessdatenAusw.Controls.Add(this.dfBereich3);
            this.grpMessdatenAusw.Controls.Add(this.lbBereich3);
            this.grpMessdatenAusw.Controls.Add(this.dfBereich2);
            this.grpMessdatenAusw.Controls.Add(this.lbBereich2);
            this.grpMessdatenAusw.Controls.Add(this.dfBereich1);
            this.grpMessdatenAusw.Controls.Add(this.lbBereich1);
            this.grpMessdatenAusw.Location = new System.Drawing.Point(12, 12);
            this.grpMessdatenAusw.Name = "grpMessdatenAusw";
            this.grpMessdatenAusw.Size = new System.Drawing.Size(293, 125);
            this.grpMessdatenAusw.TabIndex = 0;
            this.grpMessdatenAusw.TabStop = false;
            this.grpMessdatenAusw.Text = "Auswertung";
            // 
            // dfBereich4
            // 
            this.dfBereich4.Location = new System.Drawing.Point(182, 97);
            this.dfBereich4.Name = "dfBereich4";
            this.dfBereich4.Size = new System.Drawing.Size(100, 20);
            this.dfBereich4.TabIndex = 15;
            // 
            // lbBereich4
            // 
            this.lbBereich4.AutoSize = true;
            this.lbBereich4.Location = new System.Drawing.Point(6, 100);
            this.lbBereich4.Name = "lbBereich4";
            this.lbBereich4.Size = new System.Drawing.Size(57, 13);
            this.lbBereich4.TabIndex = 14;
            this.lbBereich4.Text = "lbBereich4";
            // 
            // dfBereich3
            // 
            this.dfBereich3.Location = new System.Drawing.Point(182, 71);
            this.dfBereich3.Name = "dfBereich3";
            this.dfBereich3.Size = new System.Drawing.Size(100, 20);
            this.dfBereich3.TabIndex = 13;
            // 
            // lbBereich3
            // 
            this.lbBereich3.AutoSize = true;
            this.lbBereich3.Location = new System.Drawing.Point(6, 74);
            this.lbBereich3.Name = "lbBereich3";
            this.lbBereich3.Size = new System.Drawing.Size(57, 13);
            this.lbBereich3.TabIndex = 12;
            this.lbBereich3.Text = "lbBereich3";
            // 
            // dfBereich2
            // 
            this.dfBereich2.Location = new System.Drawing.Point(182, 45);
            this.dfBereich2.Name = "dfBereich2";
            this.dfBereich2.Size = new System.Drawing.Size(100, 20);
            this.dfBereich2.TabIndex = 11;
            // 
            // lbBereich2
            // 
            this.lbBereich2.AutoSize = true;
            this.lbBereich2.Location = new System.Drawing.Point(6, 48);
            this.lbBereich2.Name = "lbBereich2";
            this.lbBereich2.Size = new System.Drawing.Size(57, 13);
            this.lbBereich2.TabIndex = 10;
            this.lbBereich2.Text = "lbBereich2";
            // 
            // dfBereich1
            // 
            this.dfBereich1.Location = new System.Drawing.Point(182, 19);
            this.dfBereich1.Name = "dfBereich1";
            this.dfBereich1.Size = new System.Drawing.Size(100, 20);
            this.dfBereich1.TabIndex = 9;
            // 
            // lbBereich1
            // 
            this.lbBereich1.AutoSize = true;
            this.lbBereich1.Location = new System.Drawing.Point(6, 22);
            this.lbBereich1.Name = "lbBereich1";
            this.lbBereich1.Size = new System.Drawing.Size(57, 13);
            this.lbBereich1.TabIndex = 8;
            this.lbBereich1.Text = "lbBereich1";
            // 
            // grpPassivMessungen
            // 
            this.grpPassivMessungen.Controls.Add(this.dfAlkohol);
            this.grpPassivMessungen.Controls.Add(this.lbAlkohol);
            this.grpPassivMessungen.Controls.Add(this.dfKeinAlkohol);
            this.grpPassivMessungen.Controls.Add(this.lbKeinAlkohol);
            this.grpPassivMessungen.Location = new System.Drawing.Point(12, 143);
            this.grpPassivMessungen.Name = "grpPassivMessungen";
            this.grpPassivMessungen.Size = new System.Drawing.Size(293, 79);
            this.grpPassivMessungen.TabIndex = 1;
            this.grpPassivMessungen.TabStop = false;
            this.grpPassivMessungen.Text = "Passivmessungen";
            // 
            // dfAlkohol
            // 
            this.dfAlkohol.Location = new System.Drawing.Point(182, 45);
            this.dfAlkohol.Name = "dfAlkohol";
            this.dfAlkohol.Size = new System.Drawing.Size(100, 20);
            this.dfAlkohol.TabIndex = 11;
            // 
            // lbAlkohol
            // 
            this.lbAlkohol.AutoSize = true;
            this.lbAlkohol.Location = new System.Drawing.Point(6, 48);
            this.lbAlkohol.Name = "lbAlkohol";
            this.lbAlkohol.Size = new System.Drawing.Size(42, 13);
            this.lbAlkohol.TabIndex = 10;
            this.lbAlkohol.Text = "Alkohol";
            // 
            // dfKeinAlkohol
            // 
            this.dfKeinAlkohol.Location = new System.Drawing.Point(182, 19);
            this.dfKeinAlkohol.Name = "dfKeinAlkohol";
            this.dfKeinAlkohol.Size = new System.Drawing.Size(100, 20);
            this.dfKeinAlkohol.TabIndex = 9;
            // 
            // lbKeinAlkohol
            // 
            this.lbKeinAlkohol.AutoSize = true;
            this.lbKeinAlkohol.Location = new System.Drawing.Point(6, 22);
            this.lbKeinAlkohol.Name = "lbKeinAlkohol";
            this.lbKeinAlkohol.Size = new System.Drawing.Size(66, 13);
            this.lbKeinAlkohol.TabIndex = 8;
            this.lbKeinAlkohol.Text = "Kein Alkohol";
            // 
            // pbStatOk
            // 
            this.pbStatOk.Location = new System.Drawing.Point(230, 228);
            this.pbStatOk.Name = "pbStatOk";
            this.pbStatOk.Size = new System.Drawing.Size(75, 23);
            this.pbStatOk.TabIndex = 2;
            this.pbStatOk.Text = "Ok";
            this.pbStatOk.UseVisualStyleBackColor = true;
            this.pbStatOk.Click += new System.EventHandler(this.pbStatOk_Click);
            // 
            // dlgStatistik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 257);
            this.Controls.Add(this.pbStatOk);
            this.Controls.Add(this.grpPassivMessungen);
            this.Controls.Add(this.grpMessdatenAusw);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgStatistik";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "dlgStatistik";
            this.grpMessdatenAusw.ResumeLayout(false);
            this.grpMessdatenAusw.PerformLayout();
            this.grpPassivMessungen.ResumeLayout(false);
            this.grpPassivMessungen.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Write-only. The value is used only by labels(), so it must be set before that call to
        /// show up in the captions.
        /// </summary>
        public int Grenz1
        {
            set
            {
                gw1 = value / 100.0; 
            }
        }
        public int Grenz2
        {
            set
            {
                gw2 = value / 100.0; 
            }
        }
        public int Grenz3
        {
            set
            {
                gw3 = value / 100.0; 
            }
        }
        #endregion

        #region labels
        // Füllen der lbBereich-Labels
        public void labels()
        {
            // Each upper bound is 0.01 below the next threshold, so neighbouring ranges do not
            // share a value at two decimals. With gw1 = 0.5 and gw2 = 0.8, the values passed are
            // 0.49, then 0.5 and 0.79. The first range starts at the literal "0.00", which is not
            // formatted by Form1.datenumrechnen.
            lbBereich1.Text = "0.00 .. " + Form1.datenumrechnen(gw1 - 0.01) + " " + sEinheit;
            lbBereich2.Text = Form1.datenumrechnen(gw1) + " .. " + Form1.datenumrechnen(gw2 - 0.01) + " " + sEinheit;
            lbBereich3.Text = Form1.datenumrechnen(gw2) + " .. " + Form1.datenumrechnen(gw3 - 0.01) + " " + sEinheit;
            // The last range has no upper bound and starts at gw3 itself, matching the start of
            // the other ranges.
            lbBereich4.Text = "> " + Form1.datenumrechnen(gw3) + " " + sEinheit;
        }
        public void statistik()
        {
            
        }
        #endregion

        #region pbStatOk
        private void pbStatOk_Click(object sender,EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
        #endregion
	}
}
