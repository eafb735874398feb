namespace Fennetro
{
    partial class dlgDatenanzeige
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
            this.choosePath = new System.Windows.Forms.Button();
            this.rbAufRunden = new System.Windows.Forms.RadioButton();
            this.rbAbRunden = new System.Windows.Forms.RadioButton();
            this.rbRundenMath = new System.Windows.Forms.RadioButton();
            this.dfUmrechnungsfaktor = new System.Windows.Forms.TextBox();
            this.lbUmrechnungsfaktor = new System.Windows.Forms.Label();
            this.dfPolizeistation = new System.Windows.Forms.TextBox();
            this.lbPolizeistation = new System.Windows.Forms.Label();
            this.dfCol5 = new System.Windows.Forms.TextBox();
            this.lbCol5 = new System.Windows.Forms.Label();
            this.dfCol4 = new System.Windows.Forms.TextBox();
            this.lbCol4 = new System.Windows.Forms.Label();
            this.dfCol3 = new System.Windows.Forms.TextBox();
            this.lbCol3 = new System.Windows.Forms.Label();
            this.dfCol2 = new System.Windows.Forms.TextBox();
            this.lbCol2 = new System.Windows.Forms.Label();
            this.dfCol1 = new System.Windows.Forms.TextBox();
            this.lbCol1 = new System.Windows.Forms.Label();
            this.pbColHeadersCancel = new System.Windows.Forms.Button();
            this.pbColHeadersOk = new System.Windows.Forms.Button();
            this.grpColheaders = new System.Windows.Forms.GroupBox();
            this.grpColheaders.SuspendLayout();
            this.SuspendLayout();
            // 
            // choosePath
            // 
            this.choosePath.Location = new System.Drawing.Point(10, 202);
            this.choosePath.Name = "choosePath";
            this.choosePath.Size = new System.Drawing.Size(287, 23);
            this.choosePath.TabIndex = 19;
            this.choosePath.Text = "Choose export path";
            this.choosePath.UseVisualStyleBackColor = true;
            this.choosePath.Visible = false;
            this.choosePath.Click += new System.EventHandler(this.choosePath_Click);
            // 
            // rbAufRunden
            // 
            this.rbAufRunden.AutoSize = true;
            this.rbAufRunden.Location = new System.Drawing.Point(10, 248);
            this.rbAufRunden.Name = "rbAufRunden";
            this.rbAufRunden.Size = new System.Drawing.Size(73, 17);
            this.rbAufRunden.TabIndex = 18;
            this.rbAufRunden.TabStop = true;
            this.rbAufRunden.Text = "aufrunden";
            this.rbAufRunden.UseVisualStyleBackColor = true;
            // 
            // rbAbRunden
            // 
            this.rbAbRunden.AutoSize = true;
            this.rbAbRunden.Location = new System.Drawing.Point(10, 225);
            this.rbAbRunden.Name = "rbAbRunden";
            this.rbAbRunden.Size = new System.Drawing.Size(70, 17);
            this.rbAbRunden.TabIndex = 17;
            this.rbAbRunden.TabStop = true;
            this.rbAbRunden.Text = "abrunden";
            this.rbAbRunden.UseVisualStyleBackColor = true;
            // 
            // rbRundenMath
            // 
            this.rbRundenMath.AutoSize = true;
            this.rbRundenMath.Location = new System.Drawing.Point(10, 202);
            this.rbRundenMath.Name = "rbRundenMath";
            this.rbRundenMath.Size = new System.Drawing.Size(131, 17);
            this.rbRundenMath.TabIndex = 16;
            this.rbRundenMath.TabStop = true;
            this.rbRundenMath.Text = "mathematisch Runden";
            this.rbRundenMath.UseVisualStyleBackColor = true;
            // 
            // dfUmrechnungsfaktor
            // 
            this.dfUmrechnungsfaktor.Location = new System.Drawing.Point(187, 173);
            this.dfUmrechnungsfaktor.Name = "dfUmrechnungsfaktor";
            this.dfUmrechnungsfaktor.Size = new System.Drawing.Size(55, 20);
            this.dfUmrechnungsfaktor.TabIndex = 15;
            // 
            // lbUmrechnungsfaktor
            // 
            this.lbUmrechnungsfaktor.AutoSize = true;
            this.lbUmrechnungsfaktor.Location = new System.Drawing.Point(7, 176);
            this.lbUmrechnungsfaktor.Name = "lbUmrechnungsfaktor";
            this.lbUmrechnungsfaktor.Size = new System.Drawing.Size(153, 13);
            this.lbUmrechnungsfaktor.TabIndex = 14;
            this.lbUmrechnungsfaktor.Text = "Umrechnungsfaktor BrAC/BAC";
            // 
            // dfPolizeistation
            // 
            this.dfPolizeistation.Location = new System.Drawing.Point(111, 147);
            this.dfPolizeistation.Name = "dfPolizeistation";
            this.dfPolizeistation.Size = new System.Drawing.Size(186, 20);
            this.dfPolizeistation.TabIndex = 13;
            // 
            // lbPolizeistation
            // 
            this.lbPolizeistation.AutoSize = true;
            this.lbPolizeistation.Location = new System.Drawing.Point(7, 150);
            this.lbPolizeistation.Name = "lbPolizeistation";
            this.lbPolizeistation.Size = new System.Drawing.Size(68, 13);
            this.lbPolizeistation.TabIndex = 12;
            this.lbPolizeistation.Text = "Polizeistation";
            // 
            // dfCol5
            // 
            this.dfCol5.Location = new System.Drawing.Point(111, 121);
            this.dfCol5.Name = "dfCol5";
            this.dfCol5.Size = new System.Drawing.Size(186, 20);
            this.dfCol5.TabIndex = 11;
            // 
            // lbCol5
            // 
            this.lbCol5.AutoSize = true;
            this.lbCol5.Location = new System.Drawing.Point(7, 124);
            this.lbCol5.Name = "lbCol5";
            this.lbCol5.Size = new System.Drawing.Size(46, 13);
            this.lbCol5.TabIndex = 10;
            this.lbCol5.Text = "Spalte 5";
            // 
            // dfCol4
            // 
            this.dfCol4.Location = new System.Drawing.Point(111, 95);
            this.dfCol4.Name = "dfCol4";
            this.dfCol4.Size = new System.Drawing.Size(186, 20);
            this.dfCol4.TabIndex = 9;
            // 
            // lbCol4
            // 
            this.lbCol4.AutoSize = true;
            this.lbCol4.Location = new System.Drawing.Point(7, 98);
            this.lbCol4.Name = "lbCol4";
            this.lbCol4.Size = new System.Drawing.Size(46, 13);
            this.lbCol4.TabIndex = 8;
            this.lbCol4.Text = "Spalte 4";
            // 
            // dfCol3
            // 
            this.dfCol3.Location = new System.Drawing.Point(111, 69);
            this.dfCol3.Name = "dfCol3";
            this.dfCol3.Size = new System.Drawing.Size(186, 20);
            this.dfCol3.TabIndex = 7;
            // 
            // lbCol3
            // 
            this.lbCol3.AutoSize = true;
            this.lbCol3.Location = new System.Drawing.Point(7, 72);
            this.lbCol3.Name = "lbCol3";
            this.lbCol3.Size = new System.Drawing.Size(46, 13);
            this.lbCol3.TabIndex = 6;
            this.lbCol3.Text = "Spalte 3";
            // 
            // dfCol2
            // 
            this.dfCol2.Location = new System.Drawing.Point(111, 43);
            this.dfCol2.Name = "dfCol2";
            this.dfCol2.Size = new System.Drawing.Size(186, 20);
            this.dfCol2.TabIndex = 4;
            // 
            // lbCol2
            // 
            this.lbCol2.AutoSize = true;
            this.lbCol2.Location = new System.Drawing.Point(7, 46);
            this.lbCol2.Name = "lbCol2";
            this.lbCol2.Size = new System.Drawing.Size(46, 13);
            this.lbCol2.TabIndex = 3;
            this.lbCol2.Text = "Spalte 2";
            // 
            // dfCol1
            // 
            this.dfCol1.Location = new System.Drawing.Point(111, 17);
            this.dfCol1.Name = "dfCol1";
            this.dfCol1.Size = new System.Drawing.Size(186, 20);
            this.dfCol1.TabIndex = 1;
            // 
            // lbCol1
            // 
            this.lbCol1.AutoSize = true;
            this.lbCol1.Location = new System.Drawing.Point(7, 20);
            this.lbCol1.Name = "lbCol1";
            this.lbCol1.Size = new System.Drawing.Size(46, 13);
            this.lbCol1.TabIndex = 0;
            this.lbCol1.Text = "Spalte 1";
            // 
            // pbColHeadersCancel
            // 
            this.pbColHeadersCancel.Location = new System.Drawing.Point(250, 293);
            this.pbColHeadersCancel.Name = "pbColHeadersCancel";
            this.pbColHeadersCancel.Size = new System.Drawing.Size(75, 23);
            this.pbColHeadersCancel.TabIndex = 4;
            this.pbColHeadersCancel.Text = "Abbrechen";
            this.pbColHeadersCancel.UseVisualStyleBackColor = true;
            this.pbColHeadersCancel.Click += new System.EventHandler(this.pbColHeadersCancel_Click);
            // 
            // pbColHeadersOk
            // 
            this.pbColHeadersOk.Location = new System.Drawing.Point(169, 293);
            this.pbColHeadersOk.Name = "pbColHeadersOk";
            this.pbColHeadersOk.Size = new System.Drawing.Size(75, 23);
            this.pbColHeadersOk.TabIndex = 3;
            this.pbColHeadersOk.Text = "Ok";
            this.pbColHeadersOk.UseVisualStyleBackColor = true;
            this.pbColHeadersOk.Click += new System.EventHandler(this.pbColHeadersOk_Click);
            // 
            // grpColheaders
            // 
            this.grpColheaders.Controls.Add(this.choosePath);
            this.grpColheaders.Controls.Add(this.rbAufRunden);
            this.grpColheaders.Controls.Add(this.rbAbRunden);
            this.grpColheaders.Controls.Add(this.rbRundenMath);
            this.grpColheaders.Controls.Add(this.dfUmrechnungsfaktor);
            this.grpColheaders.Controls.Add(this.lbUmrechnungsfaktor);
            this.grpColheaders.Controls.Add(this.dfPolizeistation);
            this.grpColheaders.Controls.Add(this.lbPolizeistation);
            this.grpColheaders.Controls.Add(this.dfCol5);
            this.grpColheaders.Controls.Add(this.lbCol5);
            this.grpColheaders.Controls.Add(this.dfCol4);
            this.grpColheaders.Controls.Add(this.lbCol4);
            this.grpColheaders.Controls.Add(this.dfCol3);
            this.grpColheaders.Controls.Add(this.lbCol3);
            this.grpColheaders.Controls.Add(this.dfCol2);
            this.grpColheaders.Controls.Add(this.lbCol2);
            this.grpColheaders.Controls.Add(this.dfCol1);
            this.grpColheaders.Controls.Add(this.lbCol1);
            this.grpColheaders.Location = new System.Drawing.Point(12, 12);
            this.grpColheaders.Name = "grpColheaders";
            this.grpColheaders.Size = new System.Drawing.Size(310, 275);
            this.grpColheaders.TabIndex = 1;
            this.grpColheaders.TabStop = false;
            this.grpColheaders.Text = "Spaltenüberschriften";
            // 
            // dlgDatenanzeige
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 320);
            this.Controls.Add(this.pbColHeadersCancel);
            this.Controls.Add(this.pbColHeadersOk);
            this.Controls.Add(this.grpColheaders);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgDatenanzeige";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Datenanzeige";
            this.grpColheaders.ResumeLayout(false);
            this.grpColheaders.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox grpColheaders;
        private System.Windows.Forms.TextBox dfCol3;
        private System.Windows.Forms.Label lbCol3;
        private System.Windows.Forms.TextBox dfCol2;
        private System.Windows.Forms.Label lbCol2;
        private System.Windows.Forms.TextBox dfCol1;
        private System.Windows.Forms.Label lbCol1;
        private System.Windows.Forms.TextBox dfCol5;
        private System.Windows.Forms.Label lbCol5;
        private System.Windows.Forms.TextBox dfCol4;
        private System.Windows.Forms.Label lbCol4;
        private System.Windows.Forms.TextBox dfPolizeistation;
        private System.Windows.Forms.Label lbPolizeistation;
        private System.Windows.Forms.TextBox dfUmrechnungsfaktor;
        private System.Windows.Forms.Label lbUmrechnungsfaktor;
        private System.Windows.Forms.RadioButton rbAufRunden;
        private System.Windows.Forms.RadioButton rbAbRunden;
        private System.Windows.Forms.RadioButton rbRundenMath;
        private System.Windows.Forms.Button pbColHeadersCancel;
        private System.Windows.Forms.Button pbColHeadersOk;
        private System.Windows.Forms.Button choosePath;
    }
}
