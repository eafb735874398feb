/*
 * Holds the state of a Windows Forms main window built around serial-port communication: a user32
 * PostMessage import, numeric language codes, default COM port names, path and counter fields, and
 * the controls, timers, dialogs, worker and thread objects of the form. Apart from the constants
 * and the two port-name strings, every field starts at its type's default (null, 0 or false), so
 * paths, the current port, the window handle and the dialogs must be assigned before they are
 * read. Timers here are Windows Forms timers and tick on the UI thread, while the
 * BackgroundWorker's work, the explicit Thread and SerialPort events run on other threads. Dispose
 * releases the component container first and then the form itself.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.ComponentModel;

using System.Runtime.InteropServices;
using System.Security.Principal;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace Fennetro
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Win32 PostMessage queues the message for the window that owns hWnd and returns at once
        /// without waiting for it to be handled. A false result means the message could not be
        /// posted, for example because the handle is invalid or the queue is full.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        // Sprachkonstanten
        const int AnzahlSprachen = 10;
		/// <summary>
		/// The codes run from 1 to 11 in steps of one, so none of them is 0.
		/// </summary>
		const int SpracheDeutsch = 1;
        const int SpracheEnglisch = 2;
		const int SpracheTschechisch = 3;
		const int SprachePortugisisch = 4;
		const int SpracheSlowakisch = 5;
		const int SpracheSpanisch = 6;
		const int SpracheFranzoesisch = 7;
		const int SpracheSerbisch = 8;
		const int SpracheBosnisch = 9;
		const int SprachePolnisch = 10;
        const int SpracheTuerkisch = 11;

        /// <summary>
        /// Starts as null, so code that reads it must handle the unset case until a path is
        /// assigned.
        /// </summary>
        public string reportpath = null;
        public string logpath = null;

        /// <summary>
        /// Port names use the "COMn" form that SerialPort.PortName accepts on Windows. Opening a
        /// port fails if that name does not exist on the machine.
        /// </summary>
        public string serial_debug = "COM18";
        public string serial_kal = "COM19";

        /// <summary>
        /// Declared as byte, so it can be stored in a byte buffer without a cast.
        /// </summary>
        const byte KommandoDebug = 0x99;

        /// <summary>
        /// Defaults to false until it is set.
        /// </summary>
        public bool bParameter;

        /// <summary>
        /// PostMessage takes an IntPtr, so this int has to be wrapped, for example with new
        /// IntPtr(WNDHANDLE), before it can be passed. It stays 0 until assigned, and 0 is not a
        /// valid window handle.
        /// </summary>
        public int WNDHANDLE;

        /// <summary>
        /// Starts at 0, which matches none of the language codes above until a value is assigned.
        /// </summary>
        private int LANGUAGE;
        /// <summary>
        /// Null until a port is chosen. Public, so code outside the form can read or change it.
        /// </summary>
        public string CURRPORT;
        /// <summary>
        /// This and the following path and name strings all start as null.
        /// </summary>
        private string PATHEXPORT;
        private string PATHINIT;
        private string PATHCONFIG;
        private string PATHTESTREPORT;
        private string PATHREPORTSINGLE;
        private string PATHREPORTALL;
        private string POLICEFORCE;

        /// <summary>
        /// These counters start at 0.
        /// </summary>
        private int AnzMessungen;
        private int AnzMessungenGeraet;
        private int count20Daten;
        /// <summary>
        /// Stays null until a dialog instance is created, so any use must come after that.
        /// </summary>
        dlgKaliStatus dlgKali;
        private int timerConnectCount;

        /// <summary>
        /// Static, so one comparison delegate is shared by every Form1 instance. Calling it while
        /// it is still null throws a NullReferenceException.
        /// </summary>
        private static Comparison<string> StringOrder;

        /// <summary>
        /// Components that take an IContainer in their constructor add themselves here, so one
        /// Dispose call on this container releases all of them.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Timer resolves to System.Windows.Forms.Timer because System.Threading is not imported.
        /// Its Tick runs on the UI thread, so a slow handler blocks the window while it runs.
        /// </summary>
        private Timer timerPing;
        private Button pbVerbind;
        private Timer timerConnect;
        private Button pbGeraetMessmodus;
        private Button pbGeraetAus;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menDatei;
        private ToolStripMenuItem menitemBeenden;
        private ToolStripMenuItem menGeraet;
        private ToolStripMenuItem menitemGeraetVerbinden;
        private ToolStripMenuItem menitemGeraetTrennen;
        private ToolStripMenuItem menitemGeraetAusschalten;
        private ToolStripMenuItem menEinstellungen;
        private ToolStripMenuItem menitemCOMPort;
        private ToolStripMenuItem menitemSprache;
        private ToolStripMenuItem menitemDeutsch;
        private ToolStripMenuItem menitemEnglisch;
        private ToolStripMenuItem menitemTschechisch;
        private ToolStripMenuItem menitemPortugiesisch;
        private ToolStripMenuItem menitemSlowakisch;
        private ToolStripMenuItem menitemAblageInitdateien;
        private ToolStripMenuItem menitemSpanisch;
        private ToolStripMenuItem menitemFranzoesisch;
        private ToolStripMenuItem menitemSerbisch;
        private ToolStripMenuItem menitemBosnisch;
        private ToolStripMenuItem menitemPolnisch;
        private ToolStripMenuItem menitemAblageInitBlank;
        private ToolStripMenuItem menitemAblageInitAndere;
        private ToolStripMenuItem menHilfe;
        private ToolStripMenuItem menitemAbout;
        private ToolStripMenuItem menitemHilfe;
        private ImageList imageListButtonicons;
        private Timer timerUhrzeit;
        private FolderBrowserDialog folderBrowserDialog;
        private SaveFileDialog saveFileDialogDaten;
        private Timer timerKalibrierung;
        private Timer timerFehlertest;
        private ToolStripStatusLabel lbStatus1;
        private ToolStripStatusLabel lbStatus2;
        private ToolStripStatusLabel lbStatus3;
        /// <summary>
        /// Public, unlike most controls here, so other classes can reach the status strip directly.
        /// </summary>
        public StatusStrip statusStrip1;
        private TabPage tabDatenspeicher;
        private ProgressBar progressBarDaten;
        private DataGridView gridDaten;
        private Button pbDruckenAlle;
        private Button pbDrucken;
        private Button pbDatenspeicherLesen;
        private Button pbAlleDaten;
        private Button pbAnzeigeLoeschen;
        private Button pbDatenSpeichern;
        private TabPage tabWerkseinstellungen;
        private Button pbIniRelease;
        private GroupBox grpEditGeraet;
        private Button pbInitialisieren;
        private Label lbEdEinblas;
        private TextBox dfEdPBCLOT;
        private Label lbEdPBCLOT;
        private TextBox dfEdProbenahme;
        private Label lbEdProbenahme;
        private TextBox dfEdGeraeteNummer;
        private Label lbEdGeraeteNummer;
        private Label lbEdSensorNummer;
        private GroupBox grpEditDatenspeicher;
        private TextBox dfAnzahlNullMessungen;
        private TextBox dfAnzahlMessungen;
        private Button pbMessungenLoeschen;
        private Label lbAnzahlMessungen;
        private Label lbAnzahlNullMessungen;
        private GroupBox grpKalibrierung;
        private TextBox dfEdFlowkorrektur;
        private TextBox dfLetzteKal;
        private Label lbKalKonzentration;
        private Label lbKalIntervall;
        private Label lbEdFlowkorrektur;
        private TextBox dfEdKalIntegral;
        private Label lbEdKalIntegral;
        private TextBox dfNaechsteKal;
        private Label lbNaechsteKal;
        private Label lbKalStarten;
        private Label lbLetzteKal;
        private GroupBox grpEditAnzeige;
        private ComboBox cbEditSprache;
        private ComboBox cbEditEinheit;
        private Button pbDateEinstellungen;
        private Label lbEditTastenton;
        private TextBox dfEditUhrzeit;
        private Label lbEditUhrzeit;
        private TextBox dfEditDatum;
        private Label lbEditDatum;
        private Label lbEditEinheit;
        private Label lbEditSprache;
        private TabPage tabGeraetedaten;
        private GroupBox grpKenndaten;
        private Label lbEinblasvolumen;
        private TextBox dfSensorNr;
        private Label lbSensorNr;
        private TextBox dfFlowkorrektur;
        private Label lbFlowkorrektur;
        private TextBox dfNexKal;
        private TextBox dfKalIntegral;
        private Label lbNexKal;
        private Label lbKalIntegral;
        private GroupBox grpDatenspeicher;
        private Button pbMessungenLoeschen1;
        private TextBox dfAnzMesswerte;
        private TextBox dfAnzNull;
        private Label lbAnzMesswerte;
        private Label lbAnzNull;
        private GroupBox grpAnzeige;
        private Button pbDateEinstellungen1;
        private TextBox dfTastenTon;
        private Label lbTastenton;
        private TextBox dfUhrzeit;
        private Label lbUhrzeit;
        private TextBox dfDatum;
        private Label lbDatum;
        private TextBox dfEinheit;
        private TextBox dfSprache;
        private Label lbEinheit;
        private Label lbSprache;
        private GroupBox grpGeraet;
        private TextBox dfSoftwareVersion;
        private Label lbSoftwareVersion;
        private TextBox dfGeraetetyp;
        private TextBox dfGeraetenummer;
        private Label lbTyp;
        private Label lbGeraetenummer;
        private TabPage tabEvtetor;
        private PictureBox pictureBox1;
        private TabControl tabControl1;
        private Button IniStatus;
        private Button pbSerialPortProtokoll;
        private TabPage tabDebugmodus;
        private Button pbSpeicherabfrage;
        private GroupBox grpSpeicherSeitenabfrage;
        private TextBox dfAdresse;
        private RadioButton rbEEPROM;
        private Label label1;
        private TextBox mlFindResult;
        private GroupBox grpSpeicherManipulieren;
        private Button pbSpeicherManipulation;
        private Button pbReadMessdatensatz;
        private Button pbRefreshKopfdaten;
        private Button pbEinstellungenSpeichern;
        private Button pbTastenton;
        private TabPage tabGeraetetest;
        private GroupBox grpGeraeteAusgaben;
        private TextBox dfGeraeteAusgaben;
        private Button pbDevicePrint;
        private Button pbStartSelbsttest;
        private GroupBox grpFehler;
        private Button pbFehlerLoeschen;
        private TextBox dfFehlerzählerKalfehler;
        private Label lbKalFehler;
        private TextBox dfFehlerzählerEinblasfehler;
        private Label lbEinblasfehler;
        private TextBox dfFehlerzählerAlkoholSensor;
        private Label lbSensor;
        private TextBox dfFehlerzählerRTC;
        private Label lbRTC;
        private TextBox dfFehlerzählerTemperatur;
        private TextBox dfFehlerzählerSpeicher;
        private Label lbTemperatur;
        private Label lbSpeicher;
        private TextBox dfFehlerzählerProbe;
        private Label lbProbe;
        private TextBox dfFehlerzählerSignal;
        private Label lbSignal;
        private Button pbGerätKonfigurieren;
        private TextBox dfKalibrierintervall;
        private TextBox dfKalibrierkonzentration;
        private Button pbBSLStarten;
        /// <summary>
        /// Public like statusStrip1, so its Checked state can be read or set from outside the form.
        /// </summary>
        public CheckBox cbTastenton;
        private TextBox dfFehlerzählerGelb;
        private Label lbLEDGelb;
        private TextBox dfFehlerzählerRot;
        private TextBox dfFehlerzählerGruen;
        private Label lbLEDRot;
        private Label lbLEDGruen;
        private GroupBox grpFactorySelbsttest;
        private Label lbFactorySelbsttest;
        public Button pbFactorySelbsttest;
        private ToolStripMenuItem menitemServiceCode;
        private Button pbCreateKonfig;
        private ToolStripMenuItem menitemKonfigdatei;
        private ToolStripMenuItem menitemKonfigBlank;
        private ToolStripMenuItem menitemKonfigAndere;
        private OpenFileDialog openFileDialogKonfig;
        private Button pbGerätKonfigurierenAlt;
        private TextBox dfFactorySelbsttest;
        private TabPage tabStarttext;
        private CheckBox cbGeraetStarttext;
        private Panel panelGeraetStarttext;
        private Button pbGeraetStarttext;
        private TextBox dfGeraetStarttext1;
        private TextBox dfGeraetStarttext4;
        private TextBox dfGeraetStarttext2;
        private TextBox dfGeraetStarttext3;
        public TextBox dfEdEinblas;
        private TextBox dfEinblasvolumen;
        private CheckBox cbUseSystemTime;
        private GroupBox grpKonfiguration;
        private TextBox dfVersion;
        private Label lbVersion;
        private TextBox dfName;
        private TextBox dfFamilie;
        private Label lbName;
        private Label lbFamilie;
        private GroupBox grpGeraetStatistik;
        private TextBox dfGeraetKonzentration;
        private Label lbGeraetKonzentration;
        private TextBox dfGeraetAnzMessungen;
        private TextBox dfGeraetAnz1mgl;
        private Label lbGeraetAnzMessungen;
        private Label lbGeraetAnz1mgl;
        private Label lbInitKonfiguration;
        private Button pbEditTastenton;
        private TextBox dfEditTastenton;
        private ToolStripMenuItem menitemReportEditor;
        private TextBox dfInitKonfiguration;
        /// <summary>
        /// DoWork runs on a thread-pool thread. Controls may only be updated from ProgressChanged,
        /// from RunWorkerCompleted, or through Invoke.
        /// </summary>
        private BackgroundWorker backgroundWorkerKali;
        private Button pbKalStarten;
        /// <summary>
        /// SerialPort raises DataReceived on a secondary thread, so handlers must marshal any
        /// control updates to the UI thread. The port must be opened before reading or writing, or
        /// an InvalidOperationException is thrown.
        /// </summary>
        public SerialPort serialPortAlco;
        private ToolStripMenuItem menitemServiceReport;
        private ToolStripMenuItem menitemServiceReportBlank;
        private ToolStripMenuItem menitemServiceReportAndere;
        /// <summary>
        /// A Forms timer like the others, so its ticks are handled on the UI thread.
        /// </summary>
        private Timer timerPortSearch;
        /// <summary>
        /// A plain Thread gets no automatic marshalling, so any control it touches has to be
        /// reached through Invoke or BeginInvoke. If it is not a background thread, it keeps the
        /// process alive after the form closes.
        /// </summary>
        private System.Threading.Thread thrConnection;
        private TextBox dfEdSensorNummer;
        private ToolStripMenuItem toggleTablockToolStripMenuItem;
        private ComboBox cbPrint;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem reportSingleBlank;
        private ToolStripMenuItem menitemReportSingleBlank;
        private ToolStripMenuItem menitemReportSingleAndere;
        private ToolStripMenuItem reportAllToolStripMenuItem;
        private ToolStripMenuItem menitemReportAllBlank;
        private ToolStripMenuItem menitemReportAllAndere;
        private ToolStripMenuItem toolStripMenuItem3;
        private Button pbSaveSelbsttest;
        private ToolStripMenuItem reportTargetBlank;
        private ToolStripMenuItem menitemReportTargetBlank;
        private ToolStripMenuItem menitemReportTargetAndere;
        private Button pbDatenUK;
        private ToolStripMenuItem menitemPoliceForce;
        private ToolStripMenuItem menitemPoliceForceBlank;
        private ToolStripMenuItem menitemPoliceForceAndere;
        private ToolStripMenuItem türkischToolStripMenuItem;
        private ToolStripMenuItem menitemAblageExportdaten;
        private ToolStripMenuItem menitemAblageExportdatenBlank;
        private ToolStripMenuItem menitemAblageExportdatenAndern;

        /// <summary>
        /// Follows the standard dispose pattern: disposing is true for an explicit Dispose call and
        /// false during finalization. In the false case, managed objects such as the container must
        /// not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a form where nothing was added to the container, so components
            // was never created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called, in both cases, so the base class releases the window handle and its
            // child controls.
            base.Dispose(disposing);
        }
        
    }
}
