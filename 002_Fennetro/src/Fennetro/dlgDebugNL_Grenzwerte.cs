/*
 * Shows three limit bytes from a device memory image in text boxes and writes the edited values
 * back through the owning Form1. The constructor copies bytes 1 to 3 into df01 to df03. The button
 * handler parses them into the same indices of a new four-byte array and passes it to
 * Form1.WriteNL_Grenzwerte.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion
namespace Fennetro
{
    public class dlgDebugNL_Grenzwerte : System.Windows.Forms.Form
    {
        private Form1 form1;
        private TextBox df01;
        private TextBox df02;
        private Label label_df01_02;
        private Label label_df03;
        private TextBox df03;
		private Button pbWriteDatensatz;
		private Label label1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// speicherBytes needs at least four elements; element 0 is not shown.
        /// </summary>
        public dlgDebugNL_Grenzwerte(Form1 frm, byte[] speicherBytes)
        {
            InitializeComponent();
            form1 = frm;
            df01.Text = speicherBytes[1].ToString();
            df02.Text = speicherBytes[2].ToString();
            df03.Text = speicherBytes[3].ToString();
        }

        private void pbWriteDatensatz_Click(object sender, EventArgs e)
        {
            try
            {
				// Element 0 stays zero, so each text box maps back to the index it was read from.
				byte[] b = new byte[4];
				b[1] = byte.Parse(df01.Text);
				b[2] = byte.Parse(df02.Text);
				b[3] = byte.Parse(df03.Text);	
				form1.WriteNL_Grenzwerte(b);
            }
            catch
            {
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
			pbWriteDatensatz = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			SuspendLayout();
			df01.Location = new System.Drawing.Point(114, 20);
			df01.Name = "df01";
			df01.Size = new System.Drawing.Size(27, 20);
			df01.TabIndex = 9;
			df02.Location = new System.Drawing.Point(215, 20);
			df02.Name = "df02";
			df02.Size = new System.Drawing.Size(27, 20);
			df02.TabIndex = 10;
			label_df01_02.AutoSize = true;
			label_df01_02.Location = new System.Drawing.Point(25, 23);
			label_df01_02.Name = "label_df01_02";
			label_df01_02.Size = new System.Drawing.Size(73, 13);
			label_df01_02.TabIndex = 12;
			label_df01_02.Text = "Pass Alko min";
			label_df03.AutoSize = true;
			label_df03.Location = new System.Drawing.Point(261, 23);
			label_df03.Name = "label_df03";
			label_df03.Size = new System.Drawing.Size(42, 13);
			label_df03.TabIndex = 17;
			label_df03.Text = "Fail min";
			df03.Location = new System.Drawing.Point(317, 20);
			df03.Name = "df03";
			df03.Size = new System.Drawing.Size(27, 20);
			df03.TabIndex = 14;
			pbWriteDatensatz.Location = new System.Drawing.Point(141, 57);
			pbWriteDatensatz.Name = "pbWriteDatensatz";
			pbWriteDatensatz.Size = new System.Drawing.Size(203, 23);
			pbWriteDatensatz.TabIndex = 74;
			pbWriteDatensatz.Text = "Grenzwerte in das Gerät schreiben";
			pbWriteDatensatz.UseVisualStyleBackColor = true;
			pbWriteDatensatz.Click += new System.EventHandler(pbWriteDatensatz_Click);
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(147, 23);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(61, 13);
			label1.TabIndex = 75;
			label1.Text = "Alkohol min";
			AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(365, 111);
			Controls.Add(label1);
			Controls.Add(pbWriteDatensatz);
			Controls.Add(label_df03);
			Controls.Add(df03);
			Controls.Add(label_df01_02);
			Controls.Add(df02);
			Controls.Add(df01);
			Name = "dlgDebugUK_Grenzwerte";
			RightToLeft = System.Windows.Forms.RightToLeft.No;
			Text = "NL Grenzwerte";
			ResumeLayout(false);
			PerformLayout();
        }

#endregion
    }
}
