/*
 * Shows seven limit bytes from a device memory image in three labelled mode rows and writes the
 * edited values back through the owning Form1. The constructor fills df01 to df07 from bytes 1 to
 * 7. The button handler parses them into the same indices of a new eight-byte array for
 * Form1.WriteUK_Grenzwerte.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Fennetro
{
	public class dlgDebugUK_Grenzwerte : System.Windows.Forms.Form
	{
        private Form1 form1;
        private TextBox df01;
		private TextBox df02;
		private Label label_df01_02;
		private Label label_df03;
		private TextBox df03;
		private Label label_df04;
		private TextBox df04;
		private Label label_df05;
		private TextBox df05;
		private Label label_df06;
		private TextBox df06;
		private Label label_df07;
		private TextBox df07;
		private Button pbWriteDatensatz;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// speicherBytes needs at least eight elements; element 0 is not shown.
        /// </summary>
        public dlgDebugUK_Grenzwerte(Form1 frm, byte[] speicherBytes)
        {
            InitializeComponent();
            form1 = frm;
			df01.Text = speicherBytes[1].ToString();
			df02.Text = speicherBytes[2].ToString();
			df03.Text = speicherBytes[3].ToString();
			df04.Text = speicherBytes[4].ToString();
			df05.Text = speicherBytes[5].ToString();
			df06.Text = speicherBytes[6].ToString();
			df07.Text = speicherBytes[7].ToString();
        }

        private void pbWriteDatensatz_Click(object sender, EventArgs e)
        {
            try
            {
				// Element 0 stays zero; indices 1 to 7 follow df01 to df07 as read in the
				// constructor.
				byte[] b = new byte[8];
				b[1] = byte.Parse(df01.Text);
				b[2] = byte.Parse(df02.Text);
				b[3] = byte.Parse(df03.Text);
				b[4] = byte.Parse(df04.Text);
				b[5] = byte.Parse(df05.Text);
				b[6] = byte.Parse(df06.Text);
				b[7] = byte.Parse(df07.Text);	
				form1.WriteUK_Grenzwerte(b);
            }
            catch
            {
                // An empty box, a non-number or a value such as 256 makes byte.Parse throw before
                // WriteUK_Grenzwerte is called. Exceptions from that call also land here.
                MessageBox.Show("fehlerhafte Daten in den Datenfeldern, zugelassene Werte 0-255");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region generiert: Windows Form Designer Code

        private void InitializeComponent()
        {
			df01 = new System.Windows.Forms.TextBox();
			df02 = new System.Windows.Forms.TextBox();
			label_df01_02 = new System.Windows.Forms.Label();
			label_df03 = new System.Windows.Forms.Label();
			df03 = new System.Windows.Forms.TextBox();
			label_df04 = new System.Windows.Forms.Label();
			df04 = new System.Windows.Forms.TextBox();
			label_df05 = new System.Windows.Forms.Label();
			df05 = new System.Windows.Forms.TextBox();
			label_df06 = new System.Windows.Forms.Label();
			df06 = new System.Windows.Forms.TextBox();
			label_df07 = new System.Windows.Forms.Label();
			df07 = new System.Windows.Forms.TextBox();
			pbWriteDatensatz = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			SuspendLayout();
			df01.Location = new System.Drawing.Point(224, 29);
			df01.Name = "df01";
			df01.Size = new System.Drawing.Size(27, 20);
			df01.TabIndex = 9;
			df02.Location = new System.Drawing.Point(325, 29);
			df02.Name = "df02";
			df02.Size = new System.Drawing.Size(27, 20);
			df02.TabIndex = 10;
			label_df01_02.AutoSize = true;
			label_df01_02.Location = new System.Drawing.Point(168, 32);
			label_df01_02.Name = "label_df01_02";
			label_df01_02.Size = new System.Drawing.Size(49, 13);
			label_df01_02.TabIndex = 12;
			label_df01_02.Text = "Pass min";
			label_df03.AutoSize = true;
			label_df03.Location = new System.Drawing.Point(371, 32);
			label_df03.Name = "label_df03";
			label_df03.Size = new System.Drawing.Size(23, 13);
			label_df03.TabIndex = 17;
			label_df03.Text = "Fail";
			df03.Location = new System.Drawing.Point(427, 29);
			df03.Name = "df03";
			df03.Size = new System.Drawing.Size(27, 20);
			df03.TabIndex = 14;
			label_df04.AutoSize = true;
			label_df04.Location = new System.Drawing.Point(168, 68);
			label_df04.Name = "label_df04";
			label_df04.Size = new System.Drawing.Size(49, 13);
			label_df04.TabIndex = 21;
			label_df04.Text = "Pass min";
			df04.Location = new System.Drawing.Point(224, 65);
			df04.Name = "df04";
			df04.Size = new System.Drawing.Size(27, 20);
			df04.TabIndex = 19;
			label_df05.AutoSize = true;
			label_df05.Location = new System.Drawing.Point(371, 68);
			label_df05.Name = "label_df05";
			label_df05.Size = new System.Drawing.Size(23, 13);
			label_df05.TabIndex = 25;
			label_df05.Text = "Fail";
			df05.Location = new System.Drawing.Point(427, 65);
			df05.Name = "df05";
			df05.Size = new System.Drawing.Size(27, 20);
			df05.TabIndex = 23;
			label_df06.AutoSize = true;
			label_df06.Location = new System.Drawing.Point(168, 102);
			label_df06.Name = "label_df06";
			label_df06.Size = new System.Drawing.Size(23, 13);
			label_df06.TabIndex = 29;
			label_df06.Text = "min";
			df06.Location = new System.Drawing.Point(224, 99);
			df06.Name = "df06";
			df06.Size = new System.Drawing.Size(27, 20);
			df06.TabIndex = 27;
			label_df07.AutoSize = true;
			label_df07.Location = new System.Drawing.Point(371, 102);
			label_df07.Name = "label_df07";
			label_df07.Size = new System.Drawing.Size(26, 13);
			label_df07.TabIndex = 33;
			label_df07.Text = "max";
			df07.Location = new System.Drawing.Point(427, 99);
			df07.Name = "df07";
			df07.Size = new System.Drawing.Size(27, 20);
			df07.TabIndex = 31;
			pbWriteDatensatz.Location = new System.Drawing.Point(251, 152);
			pbWriteDatensatz.Name = "pbWriteDatensatz";
			pbWriteDatensatz.Size = new System.Drawing.Size(203, 23);
			pbWriteDatensatz.TabIndex = 74;
			pbWriteDatensatz.Text = "Grenzwerte in das Gerät schreiben";
			pbWriteDatensatz.UseVisualStyleBackColor = true;
			pbWriteDatensatz.Click += new System.EventHandler(pbWriteDatensatz_Click);
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(269, 32);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(52, 13);
			label1.TabIndex = 75;
			label1.Text = "Warn min";
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(37, 32);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(125, 13);
			label2.TabIndex = 76;
			label2.Text = "Road, Rail, Marine Mode";
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(37, 68);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(49, 13);
			label3.TabIndex = 77;
			label3.Text = "Air Mode";
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(37, 102);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(56, 13);
			label4.TabIndex = 78;
			label4.Text = "Cal Check";
			AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(479, 187);
			Controls.Add(label4);
			Controls.Add(label3);
			Controls.Add(label2);
			Controls.Add(label1);
			Controls.Add(pbWriteDatensatz);
			Controls.Add(label_df07);
			Controls.Add(df07);
			Controls.Add(label_df06);
			Controls.Add(df06);
			Controls.Add(label_df05);
			Controls.Add(df05);
			Controls.Add(label_df04);
			Controls.Add(df04);
			Controls.Add(label_df03);
			Controls.Add(df03);
			Controls.Add(label_df01_02);
			Controls.Add(df02);
			Controls.Add(df01);
			Name = "dlgDebugUK_Grenzwerte";
			RightToLeft = System.Windows.Forms.RightToLeft.No;
			Text = "UK Grenzwerte";
			ResumeLayout(false);
			PerformLayout();
        }

#endregion
    }
}
