namespace Fennetro
{
    partial class dlgDebugausgabe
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvDebugausgabe = new System.Windows.Forms.DataGridView();
            this.col0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pbDebugexport = new System.Windows.Forms.Button();
            this.labelUeberschrift = new System.Windows.Forms.Label();
            this.saveFileDialogDaten = new System.Windows.Forms.SaveFileDialog();
            this.dfAktuelleZelle = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDebugausgabe)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvDebugausgabe
            // 
            this.dgvDebugausgabe.AllowUserToAddRows = false;
            this.dgvDebugausgabe.AllowUserToDeleteRows = false;
            this.dgvDebugausgabe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDebugausgabe.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDebugausgabe.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDebugausgabe.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDebugausgabe.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDebugausgabe.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col0,
            this.col1,
            this.col2,
            this.col3,
            this.col4,
            this.col5,
            this.col6,
            this.col7,
            this.col8,
            this.col9,
            this.colA,
            this.colB,
            this.colC,
            this.colD,
            this.colE,
            this.colF});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDebugausgabe.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDebugausgabe.Location = new System.Drawing.Point(12, 33);
            this.dgvDebugausgabe.Name = "dgvDebugausgabe";
            this.dgvDebugausgabe.RowHeadersWidth = 60;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDebugausgabe.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvDebugausgabe.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDebugausgabe.RowTemplate.ReadOnly = true;
            this.dgvDebugausgabe.ShowEditingIcon = false;
            this.dgvDebugausgabe.Size = new System.Drawing.Size(809, 723);
            this.dgvDebugausgabe.TabIndex = 4;
            this.dgvDebugausgabe.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDebugausgabe_CellEnter);
            // 
            // col0
            // 
            this.col0.HeaderText = "00";
            this.col0.Name = "col0";
            // 
            // col1
            // 
            this.col1.HeaderText = "01";
            this.col1.Name = "col1";
            // 
            // col2
            // 
            this.col2.HeaderText = "02";
            this.col2.Name = "col2";
            // 
            // col3
            // 
            this.col3.HeaderText = "03";
            this.col3.Name = "col3";
            // 
            // col4
            // 
            this.col4.HeaderText = "04";
            this.col4.Name = "col4";
            // 
            // col5
            // 
            this.col5.HeaderText = "05";
            this.col5.Name = "col5";
            // 
            // col6
            // 
            this.col6.HeaderText = "06";
            this.col6.Name = "col6";
            // 
            // col7
            // 
            this.col7.HeaderText = "07";
            this.col7.Name = "col7";
            // 
            // col8
            // 
            this.col8.HeaderText = "08";
            this.col8.Name = "col8";
            // 
            // col9
            // 
            this.col9.HeaderText = "09";
            this.col9.Name = "col9";
            // 
            // colA
            // 
            this.colA.HeaderText = "0A";
            this.colA.Name = "colA";
            // 
            // colB
            // 
            this.colB.HeaderText = "0B";
            this.colB.Name = "colB";
            // 
            // colC
            // 
            this.colC.HeaderText = "0C";
            this.colC.Name = "colC";
            // 
            // colD
            // 
            this.colD.HeaderText = "0D";
            this.colD.Name = "colD";
            // 
            // colE
            // 
            this.colE.HeaderText = "0E";
            this.colE.Name = "colE";
            // 
            // colF
            // 
            this.colF.HeaderText = "0F";
            this.colF.Name = "colF";
            // 
            // pbDebugexport
            // 
            this.pbDebugexport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDebugexport.Location = new System.Drawing.Point(726, 4);
            this.pbDebugexport.Name = "pbDebugexport";
            this.pbDebugexport.Size = new System.Drawing.Size(94, 23);
            this.pbDebugexport.TabIndex = 5;
            this.pbDebugexport.Text = "Exportieren";
            this.pbDebugexport.UseVisualStyleBackColor = true;
            this.pbDebugexport.Click += new System.EventHandler(this.pbDebugexport_Click);
            // 
            // labelUeberschrift
            // 
            this.labelUeberschrift.AutoSize = true;
            this.labelUeberschrift.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUeberschrift.Location = new System.Drawing.Point(12, 9);
            this.labelUeberschrift.Name = "labelUeberschrift";
            this.labelUeberschrift.Size = new System.Drawing.Size(69, 13);
            this.labelUeberschrift.TabIndex = 6;
            this.labelUeberschrift.Text = "Überschrift";
            // 
            // dfAktuelleZelle
            // 
            this.dfAktuelleZelle.Location = new System.Drawing.Point(637, 6);
            this.dfAktuelleZelle.Name = "dfAktuelleZelle";
            this.dfAktuelleZelle.ReadOnly = true;
            this.dfAktuelleZelle.Size = new System.Drawing.Size(46, 20);
            this.dfAktuelleZelle.TabIndex = 7;
            // 
            // dlgDebugausgabe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 766);
            this.Controls.Add(this.dfAktuelleZelle);
            this.Controls.Add(this.labelUeberschrift);
            this.Controls.Add(this.pbDebugexport);
            this.Controls.Add(this.dgvDebugausgabe);
            this.Name = "dlgDebugausgabe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Speicherdump";
            ((System.ComponentModel.ISupportInitialize)(this.dgvDebugausgabe)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public System.Windows.Forms.DataGridView dgvDebugausgabe;
        private System.Windows.Forms.Button pbDebugexport;
        private System.Windows.Forms.Label labelUeberschrift;
        private System.Windows.Forms.SaveFileDialog saveFileDialogDaten;
        private System.Windows.Forms.DataGridViewTextBoxColumn col0;
        private System.Windows.Forms.DataGridViewTextBoxColumn col1;
        private System.Windows.Forms.DataGridViewTextBoxColumn col2;
        private System.Windows.Forms.DataGridViewTextBoxColumn col3;
        private System.Windows.Forms.DataGridViewTextBoxColumn col4;
        private System.Windows.Forms.DataGridViewTextBoxColumn col5;
        private System.Windows.Forms.DataGridViewTextBoxColumn col6;
        private System.Windows.Forms.DataGridViewTextBoxColumn col7;
        private System.Windows.Forms.DataGridViewTextBoxColumn col8;
        private System.Windows.Forms.DataGridViewTextBoxColumn col9;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA;
        private System.Windows.Forms.DataGridViewTextBoxColumn colB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colC;
        private System.Windows.Forms.DataGridViewTextBoxColumn colD;
        private System.Windows.Forms.DataGridViewTextBoxColumn colE;
        private System.Windows.Forms.DataGridViewTextBoxColumn colF;
        private System.Windows.Forms.TextBox dfAktuelleZelle;
    }
}
