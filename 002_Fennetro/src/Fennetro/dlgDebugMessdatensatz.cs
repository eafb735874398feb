/*
 * Designer half of the dialog: it creates and places the controls, wires the TextChanged events of
 * df01 to df08 and the two button clicks to their handlers, and defines the grid columns.
 */
namespace Fennetro
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    partial class dlgDebugMessdatensatz : Form
	{
		private IContainer components = null;

		private Label labelUeberschrift;
		private Label label_Messwert;
		private TextBox df01;
		private TextBox df02;
		private TextBox dfMesswert;
		private Label label_df01_02;
		private Label label_df03;
		private TextBox dfStunde;
		private TextBox df03;
		private Label label_Stunde;
		private Label label_df04;
		private TextBox dfMinute;
		private TextBox df04;
		private Label label_Minute;
		private Label label_df05;
		private TextBox dfTag;
		private TextBox df05;
		private Label label_Tag;
		private Label label_df06;
		private TextBox dfMonat;
		private TextBox df06;
		private Label label_Monat;
		private Label label_df07;
		private TextBox dfJahr;
		private TextBox df07;
		private Label label_Jahr;
		private Button pbWriteDatensatz;
		private TextBox dfDatensatz;
		private Button pbLesen;
		private Label label_df08;
		private TextBox df08;
		private TextBox dfSekunde;
		private Label label_Sekunde;
		/// <summary>
		/// The column names are the strings the cell lookups in the other half use, so renaming a
		/// column breaks those lookups at run time.
		/// </summary>
		private DataGridView dgvZusatzfelder;
		private DataGridViewTextBoxColumn colNr;
		private DataGridViewTextBoxColumn colLänge;
		private DataGridViewTextBoxColumn colOffset;
		private DataGridViewTextBoxColumn colTyp;
		private DataGridViewTextBoxColumn colBezeichnung;
		private DataGridViewTextBoxColumn colWert;
		
		/// <summary>
		/// Disposes the designer's component container before the base form releases its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The grid's BeginInit and EndInit bracket the column setup so the grid applies those
		/// settings together.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			this.labelUeberschrift = new System.Windows.Forms.Label();
			this.label_Messwert = new System.Windows.Forms.Label();
			this.df01 = new System.Windows.Forms.TextBox();
			this.df02 = new System.Windows.Forms.TextBox();
			this.dfMesswert = new System.Windows.Forms.TextBox();
			this.label_df01_02 = new System.Windows.Forms.Label();
			this.label_df03 = new System.Windows.Forms.Label();
			this.dfStunde = new System.Windows.Forms.TextBox();
			this.df03 = new System.Windows.Forms.TextBox();
			this.label_Stunde = new System.Windows.Forms.Label();
			this.label_df04 = new System.Windows.Forms.Label();
			this.dfMinute = new System.Windows.Forms.TextBox();
			this.df04 = new System.Windows.Forms.TextBox();
			this.label_Minute = new System.Windows.Forms.Label();
			this.label_df05 = new System.Windows.Forms.Label();
			this.dfTag = new System.Windows.Forms.TextBox();
			this.df05 = new System.Windows.Forms.TextBox();
			this.label_Tag = new System.Windows.Forms.Label();
			this.label_df06 = new System.Windows.Forms.Label();
			this.dfMonat = new System.Windows.Forms.TextBox();
			this.df06 = new System.Windows.Forms.TextBox();
			this.label_Monat = new System.Windows.Forms.Label();
			this.label_df07 = new System.Windows.Forms.Label();
			this.dfJahr = new System.Windows.Forms.TextBox();
			this.df07 = new System.Windows.Forms.TextBox();
			this.label_Jahr = new System.Windows.Forms.Label();
			this.pbWriteDatensatz = new System.Windows.Forms.Button();
			this.dfDatensatz = new System.Windows.Forms.TextBox();
			this.pbLesen = new System.Windows.Forms.Button();
			this.label_df08 = new System.Windows.Forms.Label();
			this.df08 = new System.Windows.Forms.TextBox();
			this.dfSekunde = new System.Windows.Forms.TextBox();
			this.label_Sekunde = new System.Windows.Forms.Label();
			this.dgvZusatzfelder = new System.Windows.Forms.DataGridView();
			this.colNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLänge = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colTyp = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBezeichnung = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colWert = new System.Windows.Forms.DataGridViewTextBoxColumn();

			((System.ComponentModel.ISupportInitialize)(this.dgvZusatzfelder)).BeginInit();
			this.SuspendLayout();
			// 
			// labelUeberschrift
			// 
			this.labelUeberschrift.AutoSize = true;
			this.labelUeberschrift.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelUeberschrift.Location = new System.Drawing.Point(12, 23);
			this.labelUeberschrift.Name = "labelUeberschrift";
			this.labelUeberschrift.Size = new System.Drawing.Size(91, 13);
			this.labelUeberschrift.TabIndex = 7;
			this.labelUeberschrift.Text = "Messdatensatz";
			// 
			// label_Messwert
			// 
			this.label_Messwert.AutoSize = true;
			this.label_Messwert.Location = new System.Drawing.Point(192, 80);
			this.label_Messwert.Name = "label_Messwert";
			this.label_Messwert.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label_Messwert.Size = new System.Drawing.Size(52, 13);
			this.label_Messwert.TabIndex = 8;
			this.label_Messwert.Text = "Messwert";
			this.label_Messwert.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// df01
			// 
			this.df01.Location = new System.Drawing.Point(54, 77);
			this.df01.Name = "df01";
			this.df01.Size = new System.Drawing.Size(27, 20);
			this.df01.TabIndex = 9;
			this.df01.TextChanged += new System.EventHandler(this.df01_TextChanged);
			// 
			// df02
			// 
			this.df02.Location = new System.Drawing.Point(99, 77);
			this.df02.Name = "df02";
			this.df02.Size = new System.Drawing.Size(27, 20);
			this.df02.TabIndex = 10;
			this.df02.TextChanged += new System.EventHandler(this.df02_TextChanged);
			// 
			// dfMesswert
			// 
			this.dfMesswert.Location = new System.Drawing.Point(250, 77);
			this.dfMesswert.Name = "dfMesswert";
			this.dfMesswert.ReadOnly = true;
			this.dfMesswert.Size = new System.Drawing.Size(81, 20);
			this.dfMesswert.TabIndex = 11;
			// 
			// label_df01_02
			// 
			this.label_df01_02.AutoSize = true;
			this.label_df01_02.Location = new System.Drawing.Point(12, 80);
			this.label_df01_02.Name = "label_df01_02";
			this.label_df01_02.Size = new System.Drawing.Size(22, 13);
			this.label_df01_02.TabIndex = 12;
			this.label_df01_02.Text = "1-2";
			// 
			// label_df03
			// 
			this.label_df03.AutoSize = true;
			this.label_df03.Location = new System.Drawing.Point(12, 106);
			this.label_df03.Name = "label_df03";
			this.label_df03.Size = new System.Drawing.Size(13, 13);
			this.label_df03.TabIndex = 17;
			this.label_df03.Text = "3";
			// 
			// dfStunde
			// 
			this.dfStunde.Location = new System.Drawing.Point(250, 181);
			this.dfStunde.Name = "dfStunde";
			this.dfStunde.ReadOnly = true;
			this.dfStunde.Size = new System.Drawing.Size(81, 20);
			this.dfStunde.TabIndex = 16;
			// 
			// df03
			// 
			this.df03.Location = new System.Drawing.Point(54, 103);
			this.df03.Name = "df03";
			this.df03.Size = new System.Drawing.Size(27, 20);
			this.df03.TabIndex = 14;
			this.df03.TextChanged += new System.EventHandler(this.df03_TextChanged);
			// 
			// label_Stunde
			// 
			this.label_Stunde.AutoSize = true;
			this.label_Stunde.Location = new System.Drawing.Point(173, 184);
			this.label_Stunde.Name = "label_Stunde";
			this.label_Stunde.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label_Stunde.Size = new System.Drawing.Size(71, 13);
			this.label_Stunde.TabIndex = 13;
			this.label_Stunde.Text = "Stunde (0-23)";
			this.label_Stunde.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_df04
			// 
			this.label_df04.AutoSize = true;
			this.label_df04.Location = new System.Drawing.Point(12, 132);
			this.label_df04.Name = "label_df04";
			this.label_df04.Size = new System.Drawing.Size(13, 13);
			this.label_df04.TabIndex = 21;
			this.label_df04.Text = "4";
			// 
			// dfMinute
			// 
			this.dfMinute.Location = new System.Drawing.Point(250, 207);
			this.dfMinute.Name = "dfMinute";
			this.dfMinute.ReadOnly = true;
			this.dfMinute.Size = new System.Drawing.Size(81, 20);
			this.dfMinute.TabIndex = 20;
			// 
			// df04
			// 
			this.df04.Location = new System.Drawing.Point(54, 129);
			this.df04.Name = "df04";
			this.df04.Size = new System.Drawing.Size(27, 20);
			this.df04.TabIndex = 19;
			this.df04.TextChanged += new System.EventHandler(this.df04_TextChanged);
			// 
			// label_Minute
			// 
			this.label_Minute.AutoSize = true;
			this.label_Minute.Location = new System.Drawing.Point(175, 210);
			this.label_Minute.Name = "label_Minute";
			this.label_Minute.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label_Minute.Size = new System.Drawing.Size(69, 13);
			this.label_Minute.TabIndex = 18;
			this.label_Minute.Text = "Minute (0-59)";
			this.label_Minute.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_df05
			// 
			this.label_df05.AutoSize = true;
			this.label_df05.Location = new System.Drawing.Point(12, 158);
			this.label_df05.Name = "label_df05";
			this.label_df05.Size = new System.Drawing.Size(13, 13);
			this.label_df05.TabIndex = 25;
			this.label_df05.Text = "5";
			// 
			// dfTag
			// 
			this.dfTag.Location = new System.Drawing.Point(250, 103);
			this.dfTag.Name = "dfTag";
			this.dfTag.ReadOnly = true;
			this.dfTag.Size = new System.Drawing.Size(81, 20);
			this.dfTag.TabIndex = 24;
			// 
			// df05
			// 
			this.df05.Location = new System.Drawing.Point(54, 155);
			this.df05.Name = "df05";
			this.df05.Size = new System.Drawing.Size(27, 20);
			this.df05.TabIndex = 23;
			this.df05.TextChanged += new System.EventHandler(this.df05_TextChanged);
			// 
			// label_Tag
			// 
			this.label_Tag.AutoSize = true;
			this.label_Tag.Location = new System.Drawing.Point(188, 106);
			this.label_Tag.Name = "label_Tag";
			this.label_Tag.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label_Tag.Size = new System.Drawing.Size(56, 13);
			this.label_Tag.TabIndex = 22;
			this.label_Tag.Text = "Tag (1-31)";
			this.label_Tag.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_df06
			// 
			this.label_df06.AutoSize = true;
			this.label_df06.Location = new System.Drawing.Point(12, 184);
			this.label_df06.Name = "label_df06";
			this.label_df06.Size = new System.Drawing.Size(13, 13);
			this.label_df06.TabIndex = 29;
			this.label_df06.Text = "6";
			// 
			// dfMonat
			// 
			this.dfMonat.Location = new System.Drawing.Point(250, 129);
			this.dfMonat.Name = "dfMonat";
			this.dfMonat.ReadOnly = true;
			this.dfMonat.Size = new System.Drawing.Size(81, 20);
			this.dfMonat.TabIndex = 28;
			// 
			// df06
			// 
			this.df06.Location = new System.Drawing.Point(54, 181);
			this.df06.Name = "df06";
			this.df06.Size = new System.Drawing.Size(27, 20);
			this.df06.TabIndex = 27;
			this.df06.TextChanged += new System.EventHandler(this.df06_TextChanged);
			// 
			// label_Monat
			// 
			this.label_Monat.AutoSize = true;
			this.label_Monat.Location = new System.Drawing.Point(177, 132);
			this.label_Monat.Name = "label_Monat";
			this.label_Monat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label_Monat.Size = new System.Drawing.Size(67, 13);
			this.label_Monat.TabIndex = 26;
			this.label_Monat.Text = "Monat (1-12)";
			this.label_Monat.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_df07
			// 
			this.label_df07.AutoSize = true;
			this.label_df07.Location = new System.Drawing.Point(12, 210);
			this.label_df07.Name = "label_df07";
			this.label_df07.Size = new System.Drawing.Size(13, 13);
			this.label_df07.TabIndex = 33;
			this.label_df07.Text = "7";
			// 
			// dfJahr
			// 
			this.dfJahr.Location = new System.Drawing.Point(250, 155);
			this.dfJahr.Name = "dfJahr";
			this.dfJahr.ReadOnly = true;
			this.dfJahr.Size = new System.Drawing.Size(81, 20);
			this.dfJahr.TabIndex = 32;
			// 
			// df07
			// 
			this.df07.Location = new System.Drawing.Point(54, 207);
			this.df07.Name = "df07";
			this.df07.Size = new System.Drawing.Size(27, 20);
			this.df07.TabIndex = 31;
			this.df07.TextChanged += new System.EventHandler(this.df07_TextChanged);
			// 
			// label_Jahr
			// 
			this.label_Jahr.AutoSize = true;
			this.label_Jahr.Location = new System.Drawing.Point(187, 158);
			this.label_Jahr.Name = "label_Jahr";
			this.label_Jahr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label_Jahr.Size = new System.Drawing.Size(57, 13);
			this.label_Jahr.TabIndex = 30;
			this.label_Jahr.Text = "Jahr (0-99)";
			this.label_Jahr.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// pbWriteDatensatz
			// 
			this.pbWriteDatensatz.Location = new System.Drawing.Point(250, 18);
			this.pbWriteDatensatz.Name = "pbWriteDatensatz";
			this.pbWriteDatensatz.Size = new System.Drawing.Size(193, 23);
			this.pbWriteDatensatz.TabIndex = 74;
			this.pbWriteDatensatz.Text = "Datensatz in das Gerät schreiben";
			this.pbWriteDatensatz.UseVisualStyleBackColor = true;
			this.pbWriteDatensatz.Click += new System.EventHandler(this.pbWriteDatensatz_Click);
			// 
			// dfDatensatz
			// 
			this.dfDatensatz.Location = new System.Drawing.Point(109, 20);
			this.dfDatensatz.Name = "dfDatensatz";
			this.dfDatensatz.Size = new System.Drawing.Size(58, 20);
			this.dfDatensatz.TabIndex = 75;
			// 
			// pbLesen
			// 
			this.pbLesen.Location = new System.Drawing.Point(178, 18);
			this.pbLesen.Name = "pbLesen";
			this.pbLesen.Size = new System.Drawing.Size(66, 23);
			this.pbLesen.TabIndex = 76;
			this.pbLesen.Text = "lesen";
			this.pbLesen.UseVisualStyleBackColor = true;
			this.pbLesen.Click += new System.EventHandler(this.pbLesen_Click);
			// 
			// label_df08
			// 
			this.label_df08.AutoSize = true;
			this.label_df08.Location = new System.Drawing.Point(12, 236);
			this.label_df08.Name = "label_df08";
			this.label_df08.Size = new System.Drawing.Size(13, 13);
			this.label_df08.TabIndex = 80;
			this.label_df08.Text = "8";
			// 
			// df08
			// 
			this.df08.Location = new System.Drawing.Point(54, 233);
			this.df08.Name = "df08";
			this.df08.Size = new System.Drawing.Size(27, 20);
			this.df08.TabIndex = 79;
			this.df08.TextChanged += new System.EventHandler(this.df08_TextChanged);
			// 
			// dfSekunde
			// 
			this.dfSekunde.Location = new System.Drawing.Point(250, 233);
			this.dfSekunde.Name = "dfSekunde";
			this.dfSekunde.ReadOnly = true;
			this.dfSekunde.Size = new System.Drawing.Size(81, 20);
			this.dfSekunde.TabIndex = 78;
			// 
			// label_Sekunde
			// 
			this.label_Sekunde.AutoSize = true;
			this.label_Sekunde.Location = new System.Drawing.Point(164, 236);
			this.label_Sekunde.Name = "label_Sekunde";
			this.label_Sekunde.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label_Sekunde.Size = new System.Drawing.Size(80, 13);
			this.label_Sekunde.TabIndex = 77;
			this.label_Sekunde.Text = "Sekunde (0-59)";
			this.label_Sekunde.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// dgvZusatzfelder
			// 
			this.dgvZusatzfelder.AllowUserToAddRows = false;
			this.dgvZusatzfelder.AllowUserToDeleteRows = false;
			this.dgvZusatzfelder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvZusatzfelder.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colNr,
			this.colLänge,
			this.colOffset,
			this.colTyp,
			this.colBezeichnung,
			this.colWert});
			this.dgvZusatzfelder.Location = new System.Drawing.Point(12, 298);
			this.dgvZusatzfelder.Name = "dgvZusatzfelder";
			this.dgvZusatzfelder.Size = new System.Drawing.Size(431, 285);
			this.dgvZusatzfelder.TabIndex = 81;
			// 
			// colNr
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colNr.DefaultCellStyle = dataGridViewCellStyle3;
			this.colNr.HeaderText = "Nr";
			this.colNr.Name = "colNr";
			this.colNr.ReadOnly = true;
			this.colNr.Width = 40;
			// 
			// colLänge
			// 
			this.colLänge.HeaderText = "Länge";
			this.colLänge.Name = "colLänge";
			this.colLänge.ReadOnly = true;
			this.colLänge.Width = 40;
			// 
			// colOffset
			// 
			this.colOffset.HeaderText = "Offset";
			this.colOffset.Name = "colOffset";
			this.colOffset.ReadOnly = true;
			this.colOffset.Width = 40;
			// 
			// colTyp
			// 
			this.colTyp.HeaderText = "Typ";
			this.colTyp.Name = "colTyp";
			this.colTyp.ReadOnly = true;
			this.colTyp.Width = 40;
			// 
			// colBezeichnung
			// 
			this.colBezeichnung.HeaderText = "Bezeichnung";
			this.colBezeichnung.Name = "colBezeichnung";
			this.colBezeichnung.ReadOnly = true;
			// 
			// colWert
			// 
			this.colWert.HeaderText = "Wert";
			this.colWert.Name = "colWert";
			// 
			// dlgDebugMessdatensatz
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(456, 613);
			this.Controls.Add(this.dgvZusatzfelder);
			this.Controls.Add(this.label_df08);
			this.Controls.Add(this.df08);
			this.Controls.Add(this.dfSekunde);
			this.Controls.Add(this.label_Sekunde);
			this.Controls.Add(this.pbLesen);
			this.Controls.Add(this.dfDatensatz);
			this.Controls.Add(this.pbWriteDatensatz);
			this.Controls.Add(this.label_df07);
			this.Controls.Add(this.dfJahr);
			this.Controls.Add(this.df07);
			this.Controls.Add(this.label_Jahr);
			this.Controls.Add(this.label_df06);
			this.Controls.Add(this.dfMonat);
			this.Controls.Add(this.df06);
			this.Controls.Add(this.label_Monat);
			this.Controls.Add(this.label_df05);
			this.Controls.Add(this.dfTag);
			this.Controls.Add(this.df05);
			this.Controls.Add(this.label_Tag);
			this.Controls.Add(this.label_df04);
			this.Controls.Add(this.dfMinute);
			this.Controls.Add(this.df04);
			this.Controls.Add(this.label_Minute);
			this.Controls.Add(this.label_df03);
			this.Controls.Add(this.dfStunde);
			this.Controls.Add(this.df03);
			this.Controls.Add(this.label_Stunde);
			this.Controls.Add(this.label_df01_02);
			this.Controls.Add(this.dfMesswert);
			this.Controls.Add(this.df02);
			this.Controls.Add(this.df01);
			this.Controls.Add(this.label_Messwert);
			this.Controls.Add(this.labelUeberschrift);
			this.Name = "dlgDebugMessdatensatz";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text = "Messdatensatz";
			((System.ComponentModel.ISupportInitialize)(this.dgvZusatzfelder)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
