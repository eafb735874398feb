/*
 * Sets up the main window for the Data Manager variant and drives device connection and
 * device-data checks. The constructor creates the data, report and log folders and loads the
 * semicolon-separated language file into Sprachbezeichner. It then translates every control, menu
 * item and tooltip, and getUebersetzung picks the column for LANGUAGE. Connecting either starts a
 * port search thread (for COM0 or COMAuto) or opens a fixed port; a start from the start center
 * gets up to 20 attempts. verbunden and getrennt flip buttons, menus and tabs between the
 * connected and disconnected states. The check methods validate the device-data fields, color
 * failing ones red and report one translated message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Drawing.Chart;
using OfficeOpenXml.Table;
using OfficeOpenXml.Style;

using System.IO.Ports;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Security.Principal;



namespace Fennetro
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Keyed by control or word name. Each value is the rest of a language-file line after its
        /// first three fields, one language per semicolon-separated column. The first line read for
        /// a key wins.
        /// </summary>
        public Hashtable Sprachbezeichner = new Hashtable();
        private ToolTip toolTips = new ToolTip();

        private StringBuilder mitschnitt = new StringBuilder(1000000);
        /// <summary>
        /// Folder part of the first command-line argument. The language file is read from here, and
        /// new entries are appended to it here.
        /// </summary>
        public string workingpath = System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
        public string programdatapath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\EnviteC\FennetroPlus";     // All Users\Anwendungsdaten
        private string registrypfad = @"Software\FenneTroPlus";

        /// <summary>
        /// Compared with "Werkssoftware" to decide whether missing translations are appended to the
        /// language file. The constructor sets "Data Manager", so those append branches stay
        /// inactive under that value.
        /// </summary>
        private string software = "";   // Name der Anwendung
        private byte nSoftwaretyp = 4;    // Globaler Softwaretyp (Datamanager, Werkssoftware, Geraeteprogrammierung)

        // Crypt
        public KeyGen.SimpleAES crypt = new KeyGen.SimpleAES();

        // Initialisierung und Kommunikation
        public bool bKommunikationOK = true;
        public bool _bPing = true;
        private bool bKalibierungEnde = true;
        private bool bFehlertestEnde = true;
        private DateTime KDDatumUhrzeit = new DateTime();
        private TimeSpan KDDatumUhrzeitAbweichung = new TimeSpan(0);

        private ArrayList StatistikWerte = new ArrayList();
        /// <summary>
        /// Filled while the language file is read, in file order, with every key starting with
        /// "report_". A key that appears twice is added twice.
        /// </summary>
        private ArrayList Report_Kopfdaten = new ArrayList();

        public DateTime geraeteSWDatum = new DateTime();        // Geräte Software-Datum


        #region Form und Graphic

        /// <summary>
        /// _bParameter true marks a start from the start center, and the passed ComPort then
        /// becomes CURRPORT. Otherwise CURRPORT keeps whatever value it already holds.
        /// </summary>
        public Form1(bool _bParameter, string ComPort)
        {
            try
            {
                bParameter = _bParameter;

                if (bParameter)
                {
                    /* Bei Start durch Startcenter ComPort übernehmen*/
                    CURRPORT = ComPort;
                }

                InitializeComponent();

                // software must be set before programdatapath is built, because the folder name
                // ends with it. sprachbezeichnung also appends it to the window title.
                software = "Data Manager";
                // The Data Manager variant hides the factory, device-test and debug tabs, along
                // with three menu items. The pages are removed from the TabControl rather than
                // only hidden.
                tabControl1.TabPages.Remove(tabWerkseinstellungen);
                tabControl1.TabPages.Remove(tabGeraetetest);
                tabControl1.TabPages.Remove(tabDebugmodus);
                menitemAblageInitdateien.Visible = false;
                menitemKonfigdatei.Visible = false;
                menitemServiceReport.Visible = false;

                nSoftwaretyp = 4;
                cbPrint.SelectedIndex = 0;

                // Overwrites the field initializer and adds the software name as a last folder
                // level. Directory.CreateDirectory also creates any missing parent folders.
                programdatapath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\EnviteC\FennetroPlus\" + software;

                if (!Directory.Exists(programdatapath))
                {
                    Directory.CreateDirectory(programdatapath);
                }
                reportpath = System.IO.Path.Combine(programdatapath, @"reports");

                if (!Directory.Exists(reportpath))
                {
                    Directory.CreateDirectory(System.IO.Path.Combine(programdatapath, @"reports"));
                }

                logpath = System.IO.Path.Combine(programdatapath, "log");
                if (!Directory.Exists(logpath))
                {
                    Directory.CreateDirectory(System.IO.Path.Combine(programdatapath, "log"));
                }

                // Order matters: InitializeNachRegistry translates through Sprachbezeichner and
                // uses LANGUAGE and the PATH values. It therefore runs after both the language
                // file and the registry values are loaded.
                Sprachdateieinlesen();
                readRegistry();

                InitializeNachRegistry();
            }
            catch (Exception ex)
            {
                // Any failure in this sequence only shows the exception text. The window can then
                // come up with some folders, translations or settings missing.
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the language file line by line. Each line holds a name, two more fields and then
        /// one column per language. For example, "btnOk";"";"";"OK";"Ok"; becomes btnOk;;;OK;Ok;
        /// and is stored under btnOk as OK;Ok;.
        /// </summary>
        private void Sprachdateieinlesen()
        {
            StreamReader file = null;

            try
            {
                file = new StreamReader(System.IO.Path.Combine(this.workingpath, "language.lng2"), Encoding.Unicode);
                if (file != null)
                {
                    string Zeile = file.ReadLine();
                    String[] array;

                    // Reading ends at end of file or at the first empty line. Any entries after an
                    // empty line are not loaded.
                    while (Zeile != null && Zeile.CompareTo("") != 0)
                    {
                        // All double quotes are stripped, including any inside a translated text.
                        Zeile = Zeile.Replace("\"", "");
                        array = Zeile.Split(';');

                        // The stored text starts after the third separator. In the example the
                        // lengths are 5, 0 and 0, so 5+1+0+1+0+1 = 8 characters are removed.
                        if (!Sprachbezeichner.ContainsKey(array[0]))
                        {
                            // Verwendeter Datensatz
                            Sprachbezeichner.Add(array[0], Zeile.Remove(0, array[0].Length + 1 + array[1].Length + 1 + array[2].Length + 1));
                        }
                        if (array[0].StartsWith("report_"))
                        {
                            Report_Kopfdaten.Add(array[0]);
                        }

                        Zeile = file.ReadLine();
                    }
                    file.Close();
                    file = null;
                }
            }
            catch (Exception ex)
            {
                // A line with fewer than three separators makes array[1] or array[2] throw. The
                // error is logged, and the lines after it stay unread.
                errorlog("Fehler beim Einlesen der Sprachdatei", ex, false);
            }
            finally
            {
                try
                {
                    if (file != null) { file.Close(); }
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds one entry to the end of the language file. The in-memory dictionary is not updated
        /// here.
        /// </summary>
        private void SprachdateiSchreiben(string sWort, string sDefault)
        {
            StreamWriter file = null;

            try
            {
                // Opened in append mode with the same Unicode encoding the reader uses.
                // Sprachdateieinlesen sees the new line only on the next read, so the ComboBox
                // branch in labelbezeichnung also adds the item to Sprachbezeichner itself.
                file = new StreamWriter(System.IO.Path.Combine(this.workingpath, "language.lng2"), true, Encoding.Unicode);
                // Appends a line in the same layout that Sprachdateieinlesen parses: name, two
                // empty fields, then one column per language. With SpracheTuerkisch as the count,
                // each language column gets the default text, and the line ends with a line break.
                file.Write("\"" + sWort + "\";\"\";\"\";");
                for (int i = 0; i < SpracheTuerkisch; i++)
                {
                    file.Write("\"" + sDefault + "\";");
                }
                file.WriteLine();
                file.Close();
                file = null;
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Schreiben der Sprachdatei", ex, false);
            }
            finally
            {
                try
                {
                    if (file != null) { file.Close(); }
                }
                catch { }
            }
        }

        /// <summary>
        /// Applies translations, then copies the stored file paths into the blank menu items as
        /// their text. Empty or null paths leave the designer text in place.
        /// </summary>
        private void InitializeNachRegistry()
        {
            sprachbezeichnung(this);

            if (PATHINIT != null && PATHINIT != "")
            {
                menitemAblageInitBlank.Text = PATHINIT;
            }

            if (PATHCONFIG != null && PATHCONFIG != "")
            {
                menitemKonfigBlank.Text = PATHCONFIG;
            }

            if (PATHTESTREPORT != null && PATHTESTREPORT != "")
            {
                menitemServiceReportBlank.Text = PATHTESTREPORT;
            }

            if (PATHREPORTSINGLE != null && PATHREPORTSINGLE != "")
            {
                menitemReportSingleBlank.Text = PATHREPORTSINGLE;
            }

            if (PATHREPORTALL != null && PATHREPORTALL != "")
            {
                menitemReportAllBlank.Text = PATHREPORTALL;
            }

            // The configuration field shows only the file name of PATHCONFIG, for example
            // "setup.cfg" for a full path ending in that name.
            if (PATHCONFIG != null && PATHCONFIG != "")
            {
                dfInitKonfiguration.Text = Path.GetFileName(PATHCONFIG);
            }

            // Unlike the checks above, a path made only of spaces also counts as unset here.
            if (!String.IsNullOrWhiteSpace(PATHEXPORT))
            {
                menitemAblageExportdatenBlank.Text = PATHEXPORT;
            }

            setSpracheChecked();
            setTooltips();
        }

        /// <summary>
        /// Checks the language menu entry whose Tag string equals LANGUAGE. For example, Tag "2" is
        /// checked when LANGUAGE is 2, and every other entry is unchecked.
        /// </summary>
        private void setSpracheChecked()
        {
            try
            {
                foreach (ToolStripMenuItem menuitem in menitemSprache.DropDownItems)
                {
                    menuitem.Checked = (string)menuitem.Tag == LANGUAGE.ToString();
                }
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Markieren der ausgewaehlten Sprache", ex, false);
            }
        }

        /// <summary>
        /// Translates the form in three passes: controls through labelbezeichnung, menu items
        /// through menubezeichnung, and finally the title. An exception anywhere ends the remaining
        /// passes and is only logged.
        /// </summary>
        private void sprachbezeichnung(Form form)
        {
            try
            {
                foreach (Control cParent in form.Controls)
                {
                    labelbezeichnung(cParent);

                    // Only top-level controls get an explicit font. Children that have no font of
                    // their own take it over, because Font is an ambient property in Windows
                    // Forms.
                    if (LANGUAGE == (int)LANGUAGES_FOR_WORK.TURKISH)
                    {
                        cParent.Font = new Font(new FontFamily("Microsoft Sans Serif"), 10.5F, FontStyle.Regular);
                    }
                    else
                    {
                        cParent.Font = new Font(new FontFamily("Microsoft Sans Serif"), 8F, FontStyle.Regular);
                    }
                }

                if (form.MainMenuStrip != null)
                {
                    foreach (ToolStripMenuItem tsmenuitem in form.MainMenuStrip.Items)
                    {
                        menubezeichnung(tsmenuitem);
                    }
                }
                // The title uses the form's Name as key, with type "Form". A missing key returns
                // the name itself, and " / " plus the software name is appended.
                form.Text = getUebersetzung(form.Name, "Form");
                form.Text = form.Text + " / " + software;
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Uebersetzen der Oberfläche", ex, false);
            }
        }

        /// <summary>
        /// Translates one control, then its children recursively. Buttons with empty text are
        /// skipped, but their children are still visited.
        /// </summary>
        private void labelbezeichnung(Control cParent)
        {
            Type tParent = cParent.GetType();
            if (!tParent.Name.Equals("Button") || cParent.Text != "")
            {
                // Labels named with a leading underscore keep the text the program set. Assigning
                // the text to itself leaves it unchanged.
                if (tParent.Name.Equals("Label") && cParent.Name.StartsWith("_"))
                {
                    // Name beginnt mit _ --> kein Text, weil er von Programm kommt und nicht statisch ist
                    cParent.Text = cParent.Text;
                }
                else
                {
                    // Only keys present in Sprachbezeichner are translated. Note that a control of
                    // a type listed in getUebersetzung's first case would get an empty text if its
                    // name were a key.
                    if (Sprachbezeichner.Contains(cParent.Name))
                    {
                        cParent.Text = getUebersetzung(cParent.Name, tParent.Name);
                    }
                    else
                    {
                        // Text in Datei aufgenommen 
                        if (software == "Werkssoftware")
                        {
                            // Container and input types are never written to the language file.
                            // Every other type without an entry is appended with its current text
                            // as the default.
                            switch (tParent.Name)
                            {
                                case "StatusStrip":
                                case "TabControl":
                                case "ProgressBar":
                                case "DataGridView":
                                case "MenuStrip":
                                case "Panel":
                                case "TextBox":
                                case "DateTimePicker":
                                case "NumericUpDown":
                                case "Chart":
                                case "TrackBar":
                                case "HScrollBar":
                                case "VScrollBar":
                                case "UpDownButtons":
                                case "UpDownEdit":
                                    // nichts tun
                                    break;
                                // For a ComboBox whose name starts with an underscore, the items
                                // themselves are the keys. Known items are replaced in place by
                                // their translation.
                                case "ComboBox":
                                    if (cParent.Name.StartsWith("_"))
                                    {
                                        // Name beginnt mit _ --> kein Text, weil er von Programm kommt und nicht statisch ist
                                        ComboBox cbox = (ComboBox)cParent;
                                        int anz = cbox.Items.Count;
                                        for (int i = 0; i < anz; i++)
                                        {
                                            string sItem = cbox.Items[i].ToString();
                                            if (Sprachbezeichner.Contains(sItem))
                                            {
                                                cbox.Items[i] = getUebersetzung(sItem, "ComboBox");
                                            }
                                            else
                                            {
                                                // Adding the item to the dictionary as well as the
                                                // file means a later pass finds it as a key. Without
                                                // this, the same item would be appended to the file
                                                // again.
                                                Sprachbezeichner.Add(sItem, sItem);
                                                SprachdateiSchreiben(sItem, sItem);
                                            }
                                        }
                                    }
                                    break;
                                default:
                                    SprachdateiSchreiben(cParent.Name, cParent.Text);
                                    break;
                            }
                        }
                    }
                }
            }

            // Recursion runs after the control's own text is set, so a panel's children are
            // handled even when the panel itself has no entry.
            foreach (Control c in cParent.Controls)
            {
                labelbezeichnung(c);
            }

            // The data grid's column headers are checked separately. The lookup result is used
            // only to decide whether a column is appended to the language file.
            if (cParent == gridDaten)
            {
                try
                {
                    DataGridView dgrid = (DataGridView)cParent;

                    // The foreach casts each column to DataGridViewTextBoxColumn. Any other column
                    // type throws, and the catch below logs it.
                    foreach (DataGridViewTextBoxColumn col in dgrid.Columns)
                    {
                        string sUbers = getUebersetzung(col.Name, "DataGridViewTextBoxColumn");

                        if (software == "Werkssoftware" && sUbers == col.HeaderText)
                        {
                            SprachdateiSchreiben(col.Name, col.HeaderText);
                        }
                    }

                }
                catch (Exception ex)
                {
                    errorlog("Fehler beim Uebersetzen der Datagrid-Ueberschriften", ex, false);
                }
            }
        }

        /// <summary>
        /// Translates a menu item and all of its sub-items recursively.
        /// </summary>
        private void menubezeichnung(ToolStripMenuItem tsmenuitem)
        {
            // Items named with "sp_" or a leading underscore keep their text. Their drop-down
            // items are still translated by the loop below.
            if (!tsmenuitem.Name.StartsWith("sp_") && !tsmenuitem.Name.StartsWith("_"))
            {
                if (Sprachbezeichner.Contains(tsmenuitem.Name))
                {
                    tsmenuitem.Text = getUebersetzung(tsmenuitem.Name, "ToolStripMenuItem");
                }
                else
                {
                    if (software == "Werkssoftware")
                    {
                        SprachdateiSchreiben(tsmenuitem.Name, tsmenuitem.Text);
                    }
                }
            }
            foreach (ToolStripMenuItem tsmitem in tsmenuitem.DropDownItems)
            {
                menubezeichnung(tsmitem);
            }
        }

        /// <summary>
        /// Returns the text for wort in the language numbered by LANGUAGE, counting from 1. A
        /// missing key returns wort itself, and an empty or null wort returns "".
        /// </summary>
        public String getUebersetzung(String wort, string Typ)
        {
            string str = "";
            try
            {
                // For these control types the result is always "". The callers in this class skip
                // these types or only compare the result.
                switch (Typ)
                {
                    case "StatusStrip":
                    case "TabControl":
                    case "ProgressBar":
                    case "DataGridView":
                    case "MenuStrip":
                        // bei diesen Typen keine Uebersetzung
                        break;
                    default:
                        if (wort != null && wort != "")
                        {
                            if (Sprachbezeichner.Contains(wort))
                            {
                                String[] wortarray = Sprachbezeichner[wort].ToString().Split(';');
                                // Picks the column for LANGUAGE, counting from 1. With the stored
                                // value OK;Ok; the split gives ["OK","Ok",""], so LANGUAGE 2
                                // yields "Ok". A LANGUAGE larger than the column count leaves str
                                // empty.
                                if (wortarray.Length >= LANGUAGE)
                                {
                                    str = wortarray[LANGUAGE - 1];
                                }
                                // An empty or single-space column falls back to column index 1,
                                // but only when more than two columns exist. If that column is
                                // empty too, "" is returned.
                                if (str == "" || str == " ")
                                {
                                    if (wortarray.Length > 2)
                                    {
                                        str = wortarray[1];
                                    }
                                }
                                return str;
                            }
                            else
                            {
                                // In Werkssoftware mode a missing key also raises a message box.
                                // In every mode the caller gets the key back as the display text.
                                if (software == "Werkssoftware" && wort != "")
                                {
                                    MessageBox.Show("Fehler in der language-Datei. Eintrag für '" + wort + "' fehlt!");
                                }
                                return wort;
                            }

                        }
                        else
                        {
                            return "";
                        }
                }
                return "";
            }
            catch (Exception ex)
            {
                // Any exception, for example LANGUAGE 0 giving index -1, is logged, and the
                // untranslated word is returned.
                errorlog("Fehler beim Uebersetzen von '" + wort + "'", ex, false);
                return wort;
            }
        }


        /// <summary>
        /// Writes the three status-bar labels. The first two are translation keys, while the third
        /// is shown exactly as passed, such as "OK" or "FALSE".
        /// </summary>
        private void setStatus(string label1, string label2, string label3)
        {
            try
            {
                lbStatus1.Text = getUebersetzung(label1, "Status1");
                lbStatus2.Text = getUebersetzung(label2, "Status2");
                lbStatus3.Text = label3;
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Setzen des Status", ex, false);
            }
            // The refresh sits outside the try, so the status bar is redrawn even when setting a
            // label failed.
            statusStrip1.Refresh();
        }


        private void iniTest()
        {

        }

        #endregion



        #region Ereignisse Form und Menü


        /// <summary>
        /// Runs once the window is first shown. It fills the output choice list, then either
        /// connects for the start center or begins a manual connection.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            cbPrint.Items.Clear();
            // Only the third choice is translated. "PDF" and "JPG" stay literal, and index 0
            // ("PDF") is selected afterwards.
            cbPrint.Items.AddRange(new object[] {
            "PDF",
            "JPG",
            getUebersetzung("comboPrinter", "comboBox")});
            // Clear has reset the selection that the constructor made.
            cbPrint.SelectedIndex = 0;

            toggleTablockToolStripMenuItem.Visible = false;

            if (bParameter)
            {
                // PostMessage queues the message to the window handle held in WNDHANDLE and
                // returns without waiting. The retry loop in verbindenStartcenter then runs on the
                // UI thread.
                PostMessage((IntPtr)WNDHANDLE, 0x4004, IntPtr.Zero, IntPtr.Zero);
                verbindenStartcenter();

            }
            else
            {
                // bMesgBox false lets verbinden skip its "switch the device on" prompt. The
                // buttons are set to the connecting state before any port is opened.
                bMesgBox = false;
                pbVerbind.Enabled = false;
                menitemGeraetVerbinden.Enabled = false;
                menitemGeraetTrennen.Enabled = true;
                pbGeraetMessmodus.Enabled = true;

                // The port names COM0 and COMAuto both mean: search on a background thread.
                // timerPortSearch runs alongside that thread, while any other name is opened
                // directly.
                if (CURRPORT == "COM0" || CURRPORT == "COMAuto")
                {
                    // Port suchen
                    bAuto = true;
                    thrConnection = new Thread(new ThreadStart(thrPortSearch));
                    thrConnection.Start();
                    timerPortSearch.Enabled = true;
                    bMesgBox = false;
                }
                else
                {
                    // eingestellten Port verwenden 
                    bAuto = false;
                    verbinden();
                }
            }
        }


        /// <summary>
        /// Setting bFound and bKommunikationOK lets a running port search stop. An open port first
        /// gets the measurement-mode command before it is closed.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Verbindungssuche beenden
            bKommunikationOK = true;
            bFound = true;

            // ComPort-Verbindung beenden
            if (serialPortAlco.IsOpen)
            {
                // messmodus(true) sends the command and, on success, calls getrennt, which itself
                // closes serialPortAlco and resets the UI.
                messmodus(true);
                serialPortAlco.Close();
            }
        }


        private void menitemAbout_Click(object sender, EventArgs e)
        {
            // About box

            Assembly assembly = Assembly.GetAssembly(this.GetType());
            AssemblyName name = new AssemblyName(assembly.FullName);

            String sAbout = "EvteTor Cynonex GmbH\r\n" +
                this.Text + "\r\nVersion " +
                name.Version.Major.ToString() + "." +
                name.Version.Minor.ToString() + "." +
                name.Version.Build.ToString() + "\r\n" +
                "The XLS Export function uses the EPPlus Library which is published under LGPL.";

            MessageBox.Show(sAbout, "about PC Software", MessageBoxButtons.OK);
        }


        private void IniStatus_Click(object sender, EventArgs e)
        {
            iniTest();
        }

        #endregion
        #region Ereignisse Menü Geräteverbindung

        /// <summary>
        /// The three toolbar buttons reuse the translations of the matching menu items, so a button
        /// and its menu entry show the same wording.
        /// </summary>
        private void setTooltips()
        {
            toolTips.SetToolTip(pbVerbind, getUebersetzung("menitemGeraetVerbinden", "ToolStripMenuItem"));
            toolTips.SetToolTip(pbGeraetMessmodus, getUebersetzung("menitemGeraetTrennen", "ToolStripMenuItem"));
            toolTips.SetToolTip(pbGeraetAus, getUebersetzung("menitemGeraetAusschalten", "ToolStripMenuItem"));
        }


        /// <summary>
        /// Starts a new connection attempt. It resets the search state first, so a result left over
        /// from an earlier search is not reused.
        /// </summary>
        private void pbVerbind_Click(object sender, EventArgs e)
        {
            bMesgBox = false;

            pbVerbind.Enabled = false;
            pbGeraetMessmodus.Enabled = true;

            menitemGeraetVerbinden.Enabled = false;
            menitemGeraetTrennen.Enabled = true;

            // iPortFound -1 means no port found yet. bFound false and bBreakConn false allow the
            // new search thread to run.
            iPortFound = -1;
            bBreakConn = false;
            bFound = false;

            // Same choice as in Form1_Shown: COM0 or COMAuto starts the search thread, and any
            // other port name is opened right away.
            if (CURRPORT == "COM0" || CURRPORT == "COMAuto")
            {
                // Port suchen
                bAuto = true;
                thrConnection = new Thread(new ThreadStart(thrPortSearch));
                thrConnection.Start();
                timerPortSearch.Enabled = true;
            }
            else
            {
                // eingestellten Port verwenden 
                bAuto = false;
                verbinden();
            }
        }

        /// <summary>
        /// Toggles the serial connection. A closed port is opened (on the port found by the search
        /// in auto mode), and an open port is closed.
        /// </summary>
        private void verbinden()
        {
            try
            {
                bKommunikationOK = true;
                mitschneidenBefehl("bKommunikationOK: " + bKommunikationOK.ToString());

                // Because the method toggles, calling it while the port is open disconnects
                // instead of reconnecting.
                if (!serialPortAlco.IsOpen)
                {
                    // The prompt is shown only when bMesgBox is true. The || short-circuits, so
                    // with bMesgBox false no dialog appears.
                    if (bMesgBox == false || MessageBox.Show(getUebersetzung("msgboxEinschalten", "Messagebox"), software, MessageBoxButtons.OK) == DialogResult.OK)
                    {
                        FelderLöschen();
                        anzeigeLoeschen();
                        timerConnectCount = 0;

                        if (bAuto)
                        {
                            // Join blocks the UI thread until the search thread has ended. It
                            // needs thrConnection to have been started first, as pbVerbind_Click
                            // and Form1_Shown do.
                            thrConnection.Join();
                            bBreakConn = true;
                            Thread.Sleep(100);

                            // The found number becomes the port name, for example 3 giving "COM3".
                            // If the search left iPortFound at -1, the name is "COM-1", Open
                            // throws, and the catch re-enables pbVerbind.
                            String sport = "COM" + iPortFound;
                            serialPortAlco.PortName = sport;
                        }
                        else
                        {
                            serialPortAlco.PortName = CURRPORT;
                        }
                        // The port is opened before timerConnect starts, so the timer's first tick
                        // already finds an open port. timerConnectCount was reset to 0 above.
                        serialPortAlco.Open();
                        timerConnect.Start();
                        menitemCOMPort.Enabled = false;

                        pbGeraetMessmodus.Enabled = true;
                        bBreakConn = false;
                    }
                }
                else
                {
                    // The timer is stopped before the port closes. The half-second pauses on both
                    // sides of Close block the UI thread for about one second.
                    timerConnect.Stop();
                    Thread.Sleep(500);
                    serialPortAlco.Close();
                    Thread.Sleep(500);
                    menitemCOMPort.Enabled = true;
                }

                // The device data tab is selected after both opening and closing.
                tabControl1.SelectedTab = tabGeraetedaten;
            }
            catch (Exception ex)
            {
                // A failed open or close is logged and shown. The buttons fall back to the "not
                // connected" state.
                errorlog("Fehler beim Verbinden mit Geraet", ex, true);
                MessageBox.Show(ex.Message);

                pbGeraetMessmodus.Enabled = false;
                pbVerbind.Enabled = true;
            }
        }

        /// <summary>
        /// Connects to CURRPORT for the start center with up to 20 attempts. Each failure except
        /// the last is only traced, followed by a 500 ms pause, so the worst case blocks the UI for
        /// about 9.5 s plus the open attempts.
        /// </summary>
        private void verbindenStartcenter()
        {
            //20 Versuche
            for (int i = 0; i < 20; i++)
            {
                try
                {
                    bKommunikationOK = true;
                    mitschneidenBefehl("_bKommunikationOK: " + bKommunikationOK.ToString());

                    if (!serialPortAlco.IsOpen)
                    {
                        pbVerbind.Enabled = false;
                        FelderLöschen();
                        anzeigeLoeschen();
                        timerConnectCount = 0;
                        serialPortAlco.PortName = CURRPORT;

                        serialPortAlco.Open();
                        timerConnect.Start();
                        menitemCOMPort.Enabled = false;
                        pbGeraetMessmodus.Enabled = true;
                    }
                    else
                    {
                        timerConnect.Stop();
                        Thread.Sleep(500);
                        serialPortAlco.Close();
                        Thread.Sleep(500);
                        menitemCOMPort.Enabled = true;
                    }

                    tabControl1.SelectedTab = tabGeraetedaten;
                    // The first attempt that does not throw ends the loop. That includes the close
                    // branch when the port was already open.
                    break;  // Nach erfolgreichem Verbinden verlassen aus for-Schleife
                }
                catch (Exception ex)
                {
                    // Only the failure on attempt index 19, the twentieth, is logged, shown and
                    // re-enables pbVerbind. Until then pbVerbind stays disabled.
                    if (i >= 19) // Fehler beim letzten Versuch
                    {
                        errorlog("Fehler beim Verbinden mit Geraet", ex, true);
                        MessageBox.Show(ex.Message);
                        pbVerbind.Enabled = true;
                    }
                    else
                    {
                        mitschneidenBefehl("_Try Connect");
                        mitschneidenBefehl(ex.ToString());
                        Thread.Sleep(500); //warten
                    }
                }
            }
        }

        /// <summary>
        /// Empties every device display and edit field and resets its background color. This also
        /// removes the red markings set by the check methods.
        /// </summary>
        private void FelderLöschen()
        {
            DatenfeldLöschen(dfGeraetetyp);
            DatenfeldLöschen(dfGeraetenummer);
            DatenfeldLöschen(dfSoftwareVersion);

            DatenfeldLöschen(dfAnzMesswerte);
            DatenfeldLöschen(dfAnzNull);

            DatenfeldLöschen(dfName);
            DatenfeldLöschen(dfFamilie);
            DatenfeldLöschen(dfVersion);

            DatenfeldLöschen(dfGeraetAnzMessungen);
            DatenfeldLöschen(dfGeraetAnz1mgl);
            DatenfeldLöschen(dfGeraetKonzentration);
            DatenfeldLöschen(dfEinheit);
            DatenfeldLöschen(dfSprache);
            DatenfeldLöschen(dfDatum);
            DatenfeldLöschen(dfUhrzeit);
            DatenfeldLöschen(dfTastenTon);
            DatenfeldLöschen(dfNexKal);
            DatenfeldLöschen(dfKalIntegral);
            DatenfeldLöschen(dfFlowkorrektur);
            DatenfeldLöschen(dfSensorNr);
            DatenfeldLöschen(dfEinblasvolumen);

            DatenfeldLöschen(dfFehlerzählerRot);
            DatenfeldLöschen(dfFehlerzählerGruen);
            DatenfeldLöschen(dfFehlerzählerGelb);
            DatenfeldLöschen(dfFehlerzählerSignal);
            DatenfeldLöschen(dfFehlerzählerProbe);
            DatenfeldLöschen(dfFehlerzählerTemperatur);
            DatenfeldLöschen(dfFehlerzählerSpeicher);
            DatenfeldLöschen(dfFehlerzählerRTC);
            DatenfeldLöschen(dfFehlerzählerAlkoholSensor);
            DatenfeldLöschen(dfFehlerzählerEinblasfehler);
            DatenfeldLöschen(dfFehlerzählerKalfehler);


            DatenfeldLöschen(dfGeraeteAusgaben);

            DatenfeldLöschen(dfEdGeraeteNummer);
            DatenfeldLöschen(dfEdSensorNummer);
            DatenfeldLöschen(dfEdProbenahme);
            DatenfeldLöschen(dfEdPBCLOT);
            DatenfeldLöschen(dfEdEinblas);

            DatenfeldLöschen(dfAnzahlMessungen);
            DatenfeldLöschen(dfAnzahlNullMessungen);

            // Clearing SelectedItem leaves no unit or language chosen until new device data
            // arrives.
            cbEditEinheit.SelectedItem = null;
            cbEditSprache.SelectedItem = null;

            DatenfeldLöschen(dfEditDatum);
            DatenfeldLöschen(dfEditUhrzeit);

            DatenfeldLöschen(dfKalibrierkonzentration);
            DatenfeldLöschen(dfKalibrierintervall);
            DatenfeldLöschen(dfLetzteKal);
            DatenfeldLöschen(dfNaechsteKal);
            DatenfeldLöschen(dfEdKalIntegral);
            DatenfeldLöschen(dfEdFlowkorrektur);
        }

        /// <summary>
        /// Clears one text box and restores the default window background.
        /// </summary>
        private void DatenfeldLöschen(TextBox df)
        {
            df.Text = "";
            df.BackColor = SystemColors.Window;
        }


        /// <summary>
        /// Switches the UI to the connected state. Setting bFound to true also tells the port
        /// search that a device was found.
        /// </summary>
        private void verbunden()
        {
            pbVerbind.Enabled = false;
            menitemGeraetVerbinden.Enabled = false;
            pbGeraetMessmodus.Enabled = true;
            menitemGeraetTrennen.Enabled = true;
            pbGeraetAus.Enabled = true;
            menitemGeraetAusschalten.Enabled = true;
            bFound = true;
            tabControl1.Enabled = true;
        }

        #endregion
        #region Ereignisse Menü Geräteende

        /// <summary>
        /// Handles the button that ends the connection by putting the device into measurement mode.
        /// The search timer stops, the buttons return to "not connected", and the port lists are
        /// emptied.
        /// </summary>
        private void pbGeraetMessmodus_Click(object sender, EventArgs e)
        {
            // bFound decides whether a command is sent. If no device has been found yet, messmodus
            // only stops timerConnect and resets the UI.
            messmodus(bFound);
            timerPortSearch.Enabled = false;

            menitemGeraetVerbinden.Enabled = true;
            menitemGeraetTrennen.Enabled = false;
            // bBreakConn true signals the port search to stop. pbVerbind_Click sets it back to
            // false before the next search.
            bBreakConn = true;
            timerPortSearch.Enabled = false;
            pbGeraetMessmodus.Enabled = false;
            pbVerbind.Enabled = true;

            // Empty arrays replace the port lists, so the next search starts without ports
            // remembered from this one.
            straAvailPorts = new String[0];
            straNewPorts = new String[0];
        }

        /// <summary>
        /// Ends the session. With a connected device it sends the measurement-mode command and
        /// disconnects only if SendTo reports success; otherwise it just stops timerConnect and
        /// disconnects.
        /// </summary>
        private void messmodus(bool bConnected)
        {
            try
            {
                // Ping is switched off first and is not switched back on in this method.
                PingEnable(false);
                if (bConnected == true)
                {
                    mitschneidenBefehl("Geraet in Messmodus");
                    // If SendTo fails, getrennt is skipped and the port and buttons stay as they
                    // were. The status line below is still set.
                    if (SendTo(3, 0) == true)
                    {
                        getrennt();
                    }
                }
                else
                {
                    timerConnect.Stop();
                    getrennt();
                }
                // Runs after both branches, including the one where the send failed.
                setStatus("statusAngeschlossenesGeraet", "statusKeinGeraet", "OK");
            }
            catch(Exception ex)
            {
                errorlog("Fehler beim Schalten des Geraetes in den Messmodus", ex, true);
            }
        }

        /// <summary>
        /// Switches the device off only after the user confirms with OK. Cancel changes nothing.
        /// </summary>
        private void pbGeraetAus_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(getUebersetzung("msgboxAusschalten", "Messagebox"), getUebersetzung("Frage", "Messagebox"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                trennen();
            }
        }

        /// <summary>
        /// Switches the device off. The command is sent only while bKommunikationOK is true.
        /// </summary>
        private void trennen()
        {
            try
            {

                PingEnable(false);
                setStatus("statusGeraetAusschalten", "", "");
                mitschneidenBefehl("Geraet ausschalten");
                if (bKommunikationOK) { SendTo(0x4B); }
                // getrennt runs whether or not the off command was sent, so the UI and port are
                // reset in either case.
                getrennt();
                setStatus("statusAngeschlossenesGeraet", "statusKeinGeraet", "OK");
            }
            catch(Exception ex)
            {
                errorlog("Fehler beim Ausschalten des Geraets", ex, true);
            }
        }

        /// <summary>
        /// Resets everything to the disconnected state: buttons, menus, tabs, the serial port,
        /// display data and the data-memory buttons.
        /// </summary>
        private void getrennt()
        {
            pbVerbind.Enabled = true;
            menitemGeraetVerbinden.Enabled = true;
            pbGeraetMessmodus.Enabled = false;
            menitemGeraetTrennen.Enabled = false;
            pbGeraetAus.Enabled = false;
            menitemGeraetAusschalten.Enabled = false;
            // The tab is selected before the TabControl is disabled, so the disabled control shows
            // that page.
            tabControl1.SelectedTab = tabEvtetor;
            tabControl1.Enabled = false;
            menitemCOMPort.Enabled = true;

            // The port is closed here, so callers such as messmodus and trennen need not close it
            // themselves.
            serialPortAlco.Close();

            anzeigeLoeschen();
            pbAlleDaten.Enabled = true;
            pbDatenspeicherLesen.Enabled = true;
            // Restores the button's translated caption, in case it was changed while reading.
            pbDatenspeicherLesen.Text = getUebersetzung("pbDatenspeicherLesen", "Button");
            pbDatenSpeichern.Enabled = false;
            pbDatenUK.Enabled = false;
            pbAnzeigeLoeschen.Enabled = false;
            pbDrucken.Enabled = false;
            pbDruckenAlle.Enabled = false;
            dfGeraeteAusgaben.Clear();

            pbDevicePrint.Enabled = false;

            FelderLöschen();//04.08.2017: Damit aktuell keine verbindungsdaten angezeigt werden, wenn Gerätedaten aufgerufen werden

            IniStatus.Visible = false;
        }
        #endregion
        #region Ereignisse Menü Geräteinitialisierung

        /// <summary>
        /// Writes device, sensor, sampling, PCB and blow-volume numbers to the device with ping
        /// paused. The status line shows the outcome.
        /// </summary>
        private void setGeraetedaten()
        {
            PingEnable(false);
            setStatus("statusGeraeteDaten", "StatusLaeuft", "");
            try
            {
                mitschneidenBefehl("Gerätenummer setzen");
                // Each step runs only if the previous one succeeded. A failed write skips the rest
                // and reports "FALSE".
                bool b = alcoSetGetGeraetenummer(true);
                if (b) { b = alcoSetGetSensornummer(true); }
                if (b) { b = alcoSetGetProbenahmenummer(true); }
                if (b) { b = alcoSetGetPCBnummer(true); }
                if (b) { b = alcoSetGetEinblasvolumen(true); }
                setStatus("statusFERTIG", "LetztesKommandoGeraetedaten", b ? "OK" : "FALSE");
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Setzen der Geraetedaten", ex, true);
                setStatus("statusFERTIG", "LetztesKommandoGeraetedaten", "FALSE");
            }
            // Ping is switched back on after both success and an exception, because the catch does
            // not return.
            PingEnable(true);
        }

        /// <summary>
        /// Handles the button that writes all settings to the device.
        /// </summary>
        private void pbInitialisieren_Click(object sender, EventArgs e)
        {
            // alle Einstellungen übernehmen

            if ((checkEditGeraetedaten()) && MessageBox.Show(getUebersetzung("msgboxInitdaten", "Messagebox"), getUebersetzung("Frage", "Messagebox"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The page is redrawn before the blocking serial writes start.
                tabWerkseinstellungen.Refresh();
                // tabEinstellungenSetzen runs even when setGeraetedaten reported FALSE.
                setGeraetedaten();
                tabEinstellungenSetzen();
            }
        }

        /// <summary>
        /// Checks the edit fields in a fixed order and stops at the first invalid one, which turns
        /// red. Later fields keep their current color, and one translated message names the
        /// failure.
        /// </summary>
        private bool checkEditGeraetedaten()
        {
            bool b = false;
            string sFehler = "";

            // Order: device number, sensor number, sampling, PCB lot, blow volume. With an invalid
            // sensor number, the sampling, lot and blow fields are not checked at all.
            if (checkGeraetenummer(true))
            {
                dfEdGeraeteNummer.BackColor = SystemColors.Window;

                if (checkSensornummer(true))
                {
                    dfEdSensorNummer.BackColor = SystemColors.Window;

                    if (checkProbenahme(true))
                    {
                        dfEdProbenahme.BackColor = SystemColors.Window;

                        if (checkPBCLOT(true))
                        {
                            dfEdPBCLOT.BackColor = SystemColors.Window;

                            if (checkEinblas(true))
                            {
                                dfEdEinblas.BackColor = SystemColors.Window;
                                // alle Werte ok
                                b = true;
                            }
                            else { sFehler = "msgboxFalschesFlow"; dfEdEinblas.BackColor = System.Drawing.Color.Red; }
                        }
                        else { sFehler = "msgboxFalschePCBLOT"; dfEdPBCLOT.BackColor = System.Drawing.Color.Red; }
                    }
                    else { sFehler = "msgboxFalscheProbenahme"; dfEdProbenahme.BackColor = System.Drawing.Color.Red; }
                }
                else { sFehler = "msgboxFalscheSensorNummer"; dfEdSensorNummer.BackColor = System.Drawing.Color.Red; }
            }
            else { sFehler = "msgboxFalscheGeraeteNummer"; dfEdGeraeteNummer.BackColor = System.Drawing.Color.Red; }

            // sFehler always holds a key when b is false, because every else branch sets one.
            if (!b) { MessageBox.Show(getUebersetzung(sFehler, "Messagebox")); }

            return b;
        }

        /// <summary>
        /// Checks every value independently, without messages, and colors both the display box and
        /// the edit box of each. All checks run, so several fields can turn red at once.
        /// </summary>
        private void checkGeraetedaten()
        {
            try
            {
                if (checkGeraetenummer(false))
                {
                    dfGeraetenummer.BackColor = SystemColors.Window;
                    dfEdGeraeteNummer.BackColor = SystemColors.Window;
                }
                else
                {
                    dfGeraetenummer.BackColor = System.Drawing.Color.Red;
                    dfEdGeraeteNummer.BackColor = System.Drawing.Color.Red;
                }
                if (checkSensornummer(false))
                {
                    dfSensorNr.BackColor = SystemColors.Window;
                    dfEdSensorNummer.BackColor = SystemColors.Window;
                }
                else
                {
                    dfSensorNr.BackColor = System.Drawing.Color.Red;
                    dfEdSensorNummer.BackColor = System.Drawing.Color.Red;
                }
                // Sampling and PCB lot have only edit fields, so only those are colored.
                if (checkProbenahme(false))
                {
                    dfEdProbenahme.BackColor = SystemColors.Window;
                }
                else
                {
                    dfEdProbenahme.BackColor = System.Drawing.Color.Red;
                }
                if (checkPBCLOT(false))
                {
                    dfEdPBCLOT.BackColor = SystemColors.Window;
                }
                else
                {
                    dfEdPBCLOT.BackColor = System.Drawing.Color.Red;
                }
                if (checkEinblas(false))
                {
                    dfEinblasvolumen.BackColor = SystemColors.Window;
                    dfEdEinblas.BackColor = SystemColors.Window;
                }
                else
                {
                    dfEinblasvolumen.BackColor = System.Drawing.Color.Red;
                    dfEdEinblas.BackColor = System.Drawing.Color.Red;
                }
                if (checkKalIntegral())
                {
                    dfKalIntegral.BackColor = SystemColors.Window;
                    dfEdKalIntegral.BackColor = SystemColors.Window;
                }
                else
                {
                    dfKalIntegral.BackColor = System.Drawing.Color.Red;
                    dfEdKalIntegral.BackColor = System.Drawing.Color.Red;
                }
                if (checkFlowKorr())
                {
                    dfFlowkorrektur.BackColor = SystemColors.Window;
                    dfEdFlowkorrektur.BackColor = SystemColors.Window;
                }
                else
                {
                    dfFlowkorrektur.BackColor = System.Drawing.Color.Red;
                    dfEdFlowkorrektur.BackColor = System.Drawing.Color.Red;
                }

            }
            catch (Exception ex)
            {
                // Errors here show the full exception text in a fixed German message, not a
                // translated one.
                MessageBox.Show("Fehler beim Überprüfen der Gerätedaten auf Korrektheit.\r\n" + ex.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks that device data are complete enough for initialization and returns false with
        /// one message for the first failure. The order differs from checkEditGeraetedaten and adds
        /// the calibration, flow, language and unit checks.
        /// </summary>
        private bool checkInitGeraetedaten()
        {
            bool b = false;
            string sFehler = "";

            if (checkGeraetenummer(false))
            {
                if (checkSensornummer(false))
                {
                    if (checkKalIntegral())
                    {
                        if (checkFlowKorr())
                        {
                            if (checkEinblas(false))
                            {
                                if (checkProbenahme(false))
                                {
                                    if (checkPBCLOT(false))
                                    {
                                        // Language and unit count as missing when their display
                                        // boxes show the translated "unknown" placeholder. A
                                        // missing placeholder key compares against the key name
                                        // itself.
                                        if (dfSprache.Text != getUebersetzung("unbekannteSprache", "TextBox"))
                                        {
                                            if (dfEinheit.Text != getUebersetzung("unbekannteEinheit", "TextBox"))
                                            {
                                                b = true;
                                            }
                                            else
                                            {
                                                sFehler = "inittestEinheit";
                                            }
                                        }
                                        else
                                        {
                                            sFehler = "inittestSprache";
                                        }
                                    }
                                    else
                                    {
                                        sFehler = "inittestLOT";
                                    }
                                }
                                else
                                {
                                    sFehler = "inittestProbenahme";
                                }
                            }
                            else
                            {
                                sFehler = "inittestEinblasvolumen";
                            }
                        }
                        else
                        {
                            sFehler = "inittestFlowkalibriert";
                        }
                    }
                    else
                    {
                        sFehler = "inittestKalibriert";
                    }
                }
                else
                {
                    sFehler = "inittestSensornummer";
                }
            }
            else
            {
                sFehler = "inittestGeraetenummer";
            }

            // Only the first failing check in the order above is reported, through its translated
            // key.
            if (!b) { MessageBox.Show(getUebersetzung(sFehler, "Messagebox")); }

            return b;
        }

        #endregion
    }
}
