/*
 * Runs as a one-shot report exporter: the constructor reads a data file into a DataSet, hands it
 * to a List & Label component and prints a report project to a timestamped file, then ends the
 * process. iniDataSet builds two tables from the file, KOPF and GERAET, and links them by a
 * constant key column so that every GERAET row belongs to the single KOPF row. The format number
 * picks the export target and its options before the print call. The exit code tells the caller
 * whether reading and printing succeeded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using combit.ListLabel18;
using System.IO;
using System.Data;

#pragma warning disable 1591
namespace Fennetro_Report
{
	public class Fennetro_Report_Viewer : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent and owned by the components container, so Dispose
        /// releases it.
        /// </summary>
        private combit.ListLabel18.ListLabel LL;
        /// <summary>
        /// Replaced by a new DataSet in iniDataSet when the data file exists.
        /// </summary>
        private DataSet myDataSet = new DataSet("myDataSet");
        private PrintDialog printDialog1;
        private SaveFileDialog saveFileDialog1;

        public Fennetro_Report_Viewer(string pathDaten, string pathReport, int format, string pathTarget)
        {
            //
            // Erforderlich für die Designerunterstützung
            //
            InitializeComponent();

            DateTime dt = DateTime.Now;
            string pathFile;
            // An empty target means the output goes next to the report project. Either way the
            // file name is the current time as day-month-year_hour-minute-second, so two runs in
            // the same second write to the same name.
            if (pathTarget != "")
            {
                pathFile = pathTarget + "\\"+dt.ToString("dd-MM-yyyy_HH-mm-ss");
            }
            else
            {
                pathFile=Path.GetDirectoryName(pathReport)+"\\" + dt.ToString("dd-MM-yyyy_HH-mm-ss");
            }

            bool bShowPrintMonitorDialog = false;

            LlPrintMode printMode = LlPrintMode.lsShowPrintMonitor;

            // If the data file does not exist, iniDataSet returns true and binds no data. If it
            // cannot be read, nothing is printed and the exit code is 1.
            if (!iniDataSet(pathDaten))
            {
                Environment.Exit(1);
            }
            // Lets List & Label resolve the KOPF to GERAET relation from the DataSet on its own.
            LL.AutoMasterMode = LlAutoMasterMode.lsmAutoMasterModeScanDataset;
            LL.ExportOptions.Clear();
            // A format other than 0 to 3 adds no extension and no output name option, so only file
            // name and directory are set below.
            if(format==0)//ExportPDF
            {
                pathFile = pathFile + ".pdf";
                LL.ExportOptions.Add(LlExportOption.lsExportOptionOutputName, "PDF");
                LL.ExportOptions.Add(LlExportOption.lsExportOptionCopyCount, "1");
                LL.ExportOptions.Add(LlExportOption.lsExportOptionIsoConformance, "7");
            }
            else if(format==1)//ExportJPG
            {
                pathFile = pathFile + ".jpeg";
                LL.ExportOptions.Add(LlExportOption.lsExportOptionOutputName, "PICTURE_JPEG");
                LL.ExportOptions.Add(LlExportOption.lsExportOptionPictureDpi, "600dpi");
                LL.ExportOptions.Add(LlExportOption.lsExportOptionJpegQuality, "90");
                LL.ExportOptions.Add(LlExportOption.lsExportOptionCopyCount, "1");
            }
            else if (format == 2)//ExportTMP
            {
                pathFile = pathFile + ".tmp";
                // Writes a temporary file instead of exporting, and turns on the print monitor
                // dialog.
                printMode = LlPrintMode.lsTempFileName;
                bShowPrintMonitorDialog = true;
            }
            else if (format == 3)//ExportDOCX
            {
                pathFile = pathFile + ".docx";
                LL.ExportOptions.Add(LlExportOption.lsExportOptionOutputName, "DOCX");
                LL.ExportOptions.Add(LlExportOption.lsExportOptionCopyCount, "1");
            }
            // Splits the composed path back into name and directory, because the export takes them
            // as separate options.
            LL.ExportOptions.Add(LlExportOption.lsExportOptionFilename, Path.GetFileName(pathFile));
            LL.ExportOptions.Add(LlExportOption.lsExportOptionPathOnly, Path.GetDirectoryName(pathFile));
            
            int exitCode = 0;
            try
            {
                // Reading Handle creates the window handle before the form is shown, so the print
                // call has a parent window.
                LL.Print(0, LlProject.lsProjectList, pathReport, false, printMode, LlBoxType.lsBoxInvalid, this.Handle, "Alco60xx Print", bShowPrintMonitorDialog, "");
            }
            catch (Exception)
            {
                exitCode = 1;
            }
            
            // The constructor ends the process before the form is shown. The exit code is 1 when
            // Print threw.
            Environment.Exit(exitCode);
        }

        /// <summary>
        /// Returns false only when reading or building the tables throws. It shows the error in a
        /// message box first.
        /// </summary>
        private bool iniDataSet(string path)
        {

            bool OK = true;
            if (File.Exists(path))
            {
                myDataSet = new DataSet();
                string line, key, token;
                int index;
                Hashtable htHead = new Hashtable();
                FileStream fs = null;
                StreamReader sr = null;
                try
                {
                    fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                    sr = new StreamReader(fs, System.Text.Encoding.Default);

                    #region read Head
                    line = "";
                    htHead = new Hashtable();
                    // The loop starts with an empty line, which has no colon, so the first pass
                    // only reads. It stops at the line of hash signs or at end of file. In the
                    // second case GERAET ends up empty.
                    while ((line != null) && (line != "#############################"))
                    {
                        // Splits at the first colon only, so "Typ:A:B" gives key "Typ" and value
                        // "A:B". A key seen twice keeps its last value.
                        index = line.IndexOf(":");
                        if (index >= 0)
                        {
                            key = line.Substring(0, index);
                            token = line.Substring((index + 1), (line.Length - index - 1));
                            if ((token != null) && (token.Equals("")))
                            {
                                token = null;
                            }

                            try
                            {

                                htHead[key] = token;
                            }
                            catch
                            {
                            }
                        }
                        line = sr.ReadLine();
                    }
                    #endregion read head
                    // Skips the line after the separator before the data rows begin.
                    line = sr.ReadLine();

                    #region create head datatable
                    // Create a new DataTable.
                    myDataSet.Tables.Add("KOPF");
                    // Define DataColumn objects.
                    DataTable tableHead = myDataSet.Tables["KOPF"];
                    DataRow row = tableHead.NewRow();
                    // Column X holds 0 in the one head row and in every data row, which makes up
                    // the relation key. A head key named X would clash with it, throw, and make
                    // the whole read fail.
                    myDataSet.Tables["KOPF"].Columns.Add("X");
                    row["X"] = 0;
                    // Columns are added in Hashtable enumeration order, which need not match the
                    // order in the file.
                    foreach (DictionaryEntry de in htHead)
                    {
                        myDataSet.Tables["KOPF"].Columns.Add(de.Key.ToString());
                        row[de.Key.ToString()] = de.Value;
                    }
                    tableHead.Rows.Add(row);
                    #endregion create head datatable

                    #region create data datatable
                    // Create a new DataTable.
                    myDataSet.Tables.Add("GERAET");
                    DataTable tableData = myDataSet.Tables["GERAET"];
                    DataRow rowData = tableHead.NewRow();
                    myDataSet.Tables["GERAET"].Columns.Add("X");
                    while (line != null)
                    {
                        rowData = tableData.NewRow();
                        rowData["X"] = 0;
                        // Each tab-separated field goes to col00, col01 and so on. Columns are
                        // added the first time a row is that wide, so "a\tb" fills col00 and col01
                        // and leaves any later columns empty.
                        string[] splitted = line.Split('\t');
                        int cnt = 0;
                        string key2 = "";
                        foreach (string value in splitted)
                        {
                            key2 = "col" + cnt.ToString("00");
                            if (!myDataSet.Tables["GERAET"].Columns.Contains(key2)) 
                            {
                                myDataSet.Tables["GERAET"].Columns.Add(key2);
                            }

                            rowData[key2] = value;
                            cnt = cnt + 1;
                        }
                        tableData.Rows.Add(rowData);
                        line = sr.ReadLine();
                    }
                    #endregion create data datatable

                    #region create Relation
                    // Create a DataRelation.
                    myDataSet.Relations.Add("Daten", myDataSet.Tables["KOPF"].Columns["X"], myDataSet.Tables["GERAET"].Columns["X"], false);
                    #endregion create relation

                    // Bind the controls to the DataSet.
                    LL.DataSource = myDataSet;
                    // KOPF is the master table, and GERAET rows come in through the "Daten"
                    // relation.
                    LL.DataMember = "KOPF";





                }
                catch (Exception e)
                {
                    OK = false;
                    MessageBox.Show("Fehler beim Einlesen der Kopfdaten.\r\n\r\n" + e.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Closing the stream also releases the file when the reader was never closed.
                    if (fs != null) { fs.Close(); }
                }

            }

            return OK;
        }

		private void Fennetro_Report_Viewer_Load(object sender, System.EventArgs e)
		{
        }

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components, including the List & Label instance, are disposed only on an
			// explicit Dispose and not from the finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.LL = new combit.ListLabel18.ListLabel(this.components);
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // LL
            // 
            this.LL.AutoDestination = combit.ListLabel18.LlPrintMode.LL_PRINTMODE_SCREEN;
            this.LL.AutoPrinterSettingsStream = null;
            this.LL.AutoProjectStream = null;
            this.LL.AutoShowSelectFile = false;
            this.LL.DialogMode = combit.ListLabel18.LlDialogMode.Office2003;
            this.LL.LicensingInfo = "YOUR_LICENSING_INFO";
            this.LL.LockNextChar = '\u2060';
            this.LL.MaxRTFVersion = 65280;
            this.LL.PhantomSpace = '\u200B';
            this.LL.PreviewControl = null;
            this.LL.Unit = combit.ListLabel18.LlUnits.LL_UNIT_MILLIMETER;
            this.LL.UseHardwareCopiesForLabels = false;
            this.LL.UseTableSchemaForDesignMode = false;
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // Fennetro_Report_Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(234, 113);
            this.Name = "Fennetro_Report_Viewer";
            this.Text = "Alco60xx Print";
            this.Load += new System.EventHandler(this.Fennetro_Report_Viewer_Load);
            this.ResumeLayout(false);

        }

       
	}
}
#pragma warning restore 1591
