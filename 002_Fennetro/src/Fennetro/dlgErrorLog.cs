/*
 * Fills a read-only grid with error-log header rows read from Form1: the constructor turns off
 * Form1's ping flag, requests indexes 0 to 154 while communication is reported OK, adds each
 * non-null result as a row, then turns ping back on and resets the cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Fennetro
{
    public class dlgErrorLog : Form
    {
        private DataGridView dgvErrorLogKopfDaten;
        private DataGridViewTextBoxColumn colNR;
        private DataGridViewTextBoxColumn colDatum;
        private DataGridViewTextBoxColumn colFunktion;
        private DataGridViewTextBoxColumn colFehlercode;

        private IContainer components = null;
      
        public dlgErrorLog (Form1 frm)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.InitializeComponent();

            frm.bPing = false;

            for (byte j = 0; j < 155; j++)
            {
                try
                {
                    // This is checked for each index, so if communication drops midway the
                    // remaining indexes are skipped without a read.
                    if (frm.bKommunikationOK)
                    {
                        object[] s = frm.ErrorLogReadKopfdaten(j);

                        if (s != null) dgvErrorLogKopfDaten.Rows.Add(s);
                        // Waits 20 ms after each read, so 155 reads add about 3.1 s of waiting.
                        Thread.Sleep(20);
                    }                 
                }
                catch (Exception ex)
                {
                    // A failure is logged for that index only, and the loop moves on to the next
                    // one.
                    frm.errorlog("Fehler beim Drucken des Datenspeichers", ex, false);
                }
            }
            frm.bPing = true;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
       
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvErrorLogKopfDaten = new System.Windows.Forms.DataGridView();
            this.colNR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDatum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFunktion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFehlercode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvErrorLogKopfDaten)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvErrorLogKopfDaten
            // 
            this.dgvErrorLogKopfDaten.AllowUserToAddRows = false;
            this.dgvErrorLogKopfDaten.AllowUserToDeleteRows = false;
            this.dgvErrorLogKopfDaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvErrorLogKopfDaten.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvErrorLogKopfDaten.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNR,
            this.colDatum,
            this.colFunktion,
            this.colFehlercode});
            this.dgvErrorLogKopfDaten.Location = new System.Drawing.Point(0, -1);
            this.dgvErrorLogKopfDaten.Name = "dgvErrorLogKopfDaten";
            this.dgvErrorLogKopfDaten.ReadOnly = true;
            this.dgvErrorLogKopfDaten.Size = new System.Drawing.Size(562, 519);
            this.dgvErrorLogKopfDaten.TabIndex = 0;
            // 
            // colNR
            // 
            this.colNR.HeaderText = "NR";
            this.colNR.Name = "colNR";
            this.colNR.ReadOnly = true;
            // 
            // colDatum
            // 
            this.colDatum.HeaderText = "Datm";
            this.colDatum.Name = "colDatum";
            this.colDatum.ReadOnly = true;
            // 
            // colFunktion
            // 
            this.colFunktion.HeaderText = "Funktion";
            this.colFunktion.Name = "colFunktion";
            this.colFunktion.ReadOnly = true;
            // 
            // colFehlercode
            // 
            this.colFehlercode.HeaderText = "Fehlercode";
            this.colFehlercode.Name = "colFehlercode";
            this.colFehlercode.ReadOnly = true;
            // 
            // dlgErrorLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 520);
            this.Controls.Add(this.dgvErrorLogKopfDaten);
            this.Name = "dlgErrorLog";
            this.Text = "ErrorLog";
            ((System.ComponentModel.ISupportInitialize)(this.dgvErrorLogKopfDaten)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
