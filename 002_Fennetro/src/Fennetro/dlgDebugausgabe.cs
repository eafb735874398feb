/*
 * Shows a 256-byte memory dump as a 16-by-16 grid and can copy that grid into a new Excel
 * workbook. The constructor fills the grid once from the bytes it is given. The export button
 * hands the grid to Export2Excel, which drives Excel through late-bound COM calls, so no Excel
 * assembly reference is needed. Entering a cell shows that cell's byte offset in the small
 * read-only box.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Reflection;

namespace Fennetro
{
    public partial class dlgDebugausgabe : Form
    {
        private String geraetenummer = "";
        public dlgDebugausgabe(String _geraetenummer, String ueberschrift, Byte[] speicherBytes)
        {
            InitializeComponent();
            this.geraetenummer = _geraetenummer;
            labelUeberschrift.Text = ueberschrift;
            this.fillDataGridView(speicherBytes);
        }

        /// <summary>
        /// Needs at least 256 bytes, because row r, column c reads index r*16+c, up to 255. Each
        /// cell gets three lines: two-digit hex, decimal, and the byte as a character, or "??"
        /// below 32. For example, byte 65 becomes "41", "65", "A".
        /// </summary>
        private void fillDataGridView(Byte[] speicherBytes)
        {
            for (int reihe = 0; reihe < 16; reihe++)
            {
                String[] rowItems = new String[16];
                for (int col = 0; col < 16; col++)
                {
                    Byte c = speicherBytes[reihe * 16 + col];
                    String sc = "??";
                    if (c >= 32)
                        sc = new string((char)c, 1);
                    rowItems[col] = String.Format("{0:X02}", c) + "\r\n" + c.ToString("0") + "\r\n" + sc;
                }
                this.dgvDebugausgabe.Rows.Add(rowItems);
                // The row header is the row's start offset in hex: row 10 gives "A" + "0" = "A0",
                // which is offset 160.
                this.dgvDebugausgabe.Rows[reihe].HeaderCell.Value = reihe.ToString("X") + "0";
            }
        }

        private void pbDebugexport_Click(object sender, EventArgs e)
        {
            Export2Excel(this.dgvDebugausgabe, false);
        }

        /// <summary>
        /// Copies every grid cell into worksheet 1 of a new workbook, then makes Excel visible. Any
        /// exception, including one from creating Excel, is caught and shown in a message box.
        /// </summary>
        private void Export2Excel(DataGridView datagridview, bool captions)
        {
            // vorbereiten
            string[] headerIDs = new string[datagridview.ColumnCount];
            string[] headerCaptions = new string[datagridview.ColumnCount];
            string[] headerCell = new string[datagridview.ColumnCount];
            int buchstabe = 0;
            for (int i = 0; i < datagridview.ColumnCount; i++)
            {
                // Grid cells are later looked up by column name, so the names are collected here;
                // reading them through Rows[0] needs at least one row.
                headerIDs[i] = datagridview.Rows[0].Cells[i].OwningColumn.Name.ToString();
                headerCaptions[i] = datagridview.Rows[0].Cells[i].OwningColumn.HeaderText;
                // Column i maps to the Excel letter with code 65 + i, so the 16 grid columns
                // become A to P.
                buchstabe = i + 65;
                headerCell[i] = Convert.ToString((char)buchstabe);
            }
            try
            {
                //start excel
                Type exceltype = Type.GetTypeFromProgID("Excel.Application");
                object excelapp = Activator.CreateInstance(exceltype);
                object excelworkbooks = excelapp.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, excelapp, null);
                object excelworkbook = excelworkbooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, excelworkbooks, null);
                object excelsheets = excelworkbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, excelworkbook, null);
                object excelworksheet = excelsheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, excelsheets, new Object[] { 1 });
                if (captions)
                {
                    // Captions
                    for (int i = 0; i < datagridview.ColumnCount; i++)
                    {
                        //wo
                        object excelcell = excelworksheet.GetType().InvokeMember(
                          "Range",
                          BindingFlags.GetProperty,
                          null,
                          excelworksheet,
                          new Object[] { headerCell[i] + "1", Type.Missing }
                          );
                        //festlegen
                        excelcell.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, excelcell, new Object[] { headerCaptions[i].ToString().Replace("\r\n", "\n").Replace("\r", "\n") });

                    }
                } // if
                // Tabelle füllen
                for (int rowcounter = 0; rowcounter < datagridview.RowCount; rowcounter++)
                {
                    // Data starts at sheet row 2 (grid row 0 fills A2 to P2), leaving row 1 for
                    // captions, which stays empty when captions is false, as the export button
                    // passes. Line breaks become single \n so each cell keeps its three lines;
                    // null cells are written as "".
                    for (int j = 0; j < datagridview.ColumnCount; j++)
                    {
                        // Zelle ansteuern
                        object excelcell = excelworksheet.GetType().InvokeMember(
                          "Range",
                          BindingFlags.GetProperty,
                          null,
                          excelworksheet,
                          new Object[] {
            headerCell[j] + Convert.ToString(rowcounter+2),
            Type.Missing
          }
                          );
                        // festlegen
                        if (datagridview.Rows[rowcounter].Cells[headerIDs[j]].Value != null)
                            excelcell.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, excelcell, new Object[] { datagridview.Rows[rowcounter].Cells[headerIDs[j]].Value.ToString().Replace("\r\n", "\n").Replace("\r", "\n") });
                        else
                            excelcell.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, excelcell, new Object[] { "" });
                    }
                } // for rowcounter
                // excel sichtbar
                excelapp.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, excelapp, new Object[] { true });
                // Setting UserControl to true gives the Excel instance to the user, so it stays
                // open after this method returns.
                excelapp.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, excelapp, new Object[] { true });

            } // try
            catch (Exception ex)
            {
                string errorString = "Error: " + ex.Message;
                errorString = errorString + " Line: " + ex.Source;
                MessageBox.Show(errorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }// catch
        } // Export2Excel

        /// <summary>
        /// Shows the byte offset of the entered cell, using the same indexing as the fill: row 2,
        /// column 5 gives 5 + 2*16 = 37.
        /// </summary>
        private void dgvDebugausgabe_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            this.dfAktuelleZelle.Text = (e.ColumnIndex + e.RowIndex * 16).ToString();
        }
    }
}
