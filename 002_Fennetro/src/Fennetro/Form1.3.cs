/*
 * Keeps the program's settings in a per-user registry subkey and runs the menu, tab, key and
 * serial diagnostics handlers. readRegistry fills the setting fields at start-up, writes defaults
 * back through writeRegistryDWord and writeRegistrySZ when a value is missing, and puts the paths
 * into the menu captions. Each menu handler changes one setting, stores it with the same writers
 * and updates its caption. Serial traffic collects in the shared mitschnitt buffer through the
 * mitschneiden methods and DecodeMessage. mitschnittDatei writes that buffer to a timestamped file
 * in logpath, and errorlog appends to errorlog.txt there and can ask for such a dump.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using OfficeOpenXml;

namespace Fennetro
{
	using System.Reflection;

	public partial class Form1 : Form
	{
		/// <summary>
		/// Reads the settings from the current-user subkey one after another in a single try block,
		/// so an exception skips the rest and leaves those fields with their prior values. For each
		/// missing value it takes a default, assigns it and writes it back, so the next start finds
		/// a stored value.
		/// </summary>
		private void readRegistry()
		{
			try
			{
				RegistryKey registryKey;

				registryKey = Registry.CurrentUser.OpenSubKey(registrypfad);

				if (registryKey == null)
				{
					// Creating the subkey when it is absent gives the GetValue calls below a key
					// to query. The write helpers open the key again on their own.
					registryKey = Registry.CurrentUser.CreateSubKey(registrypfad);
				}

				if (registryKey.GetValue("LANGUAGE") != null)
				{
					// The value is unboxed as int, so it must be stored as a DWORD, as
					// writeRegistryDWord does.
					LANGUAGE = (int) registryKey.GetValue("LANGUAGE", 1);
				}
				else
				{
					// With no stored language, the two-letter code of the default input language
					// picks the number. For example "cs" gives 3, and any unlisted code falls back
					// to 2, the same as "en". The result is stored at once, so later starts read
					// it instead of detecting again.
					string language = InputLanguage.DefaultInputLanguage.Culture.TwoLetterISOLanguageName.ToString();
					LANGUAGE = 2;
					switch (language)
					{
						case "de":
							LANGUAGE = 1;
							break;
						case "en":
							LANGUAGE = 2;
							break;
						case "cs":
							LANGUAGE = 3;
							break;
						case "pt":
							LANGUAGE = 4;
							break;
						case "sk":
							LANGUAGE = 5;
							break;
						case "es":
							LANGUAGE = 6;
							break;
						case "fr":
							LANGUAGE = 7;
							break;
						case "sr":
							LANGUAGE = 8;
							break;
						case "ba":
							LANGUAGE = 9;
							break;
						case "pl":
							LANGUAGE = 10;
							break;
						case "tr":
							LANGUAGE = SpracheTuerkisch;
							break;
						default:
							LANGUAGE = 2;
							break;
					}
					writeRegistryDWord("LANGUAGE", LANGUAGE);
				}

				// The port is only read from the registry when bParameter is false; otherwise
				// CURRPORT is not touched here.
				if (!bParameter)
				{
					if (registryKey.GetValue("CURRPORT") != null)
					{
						// The stored DWORD is the bare port number, so 5 becomes "COM5". A stored
						// 0 becomes "COMAuto", whose last four characters are the "Auto" entry of
						// the port dialog.
						CURRPORT = "COM" + registryKey.GetValue("CURRPORT", 0);
						if (CURRPORT == "COM0")
						{
							CURRPORT = "COMAuto";
						}
					}
					else
					{
						// With no stored port the field gets "COM0" and 0 is stored, so from the
						// next start on this maps to "COMAuto".
						CURRPORT = "COM0";
						writeRegistryDWord("CURRPORT", 0);
					}
				}
				// The path settings repeat one pattern: read when present, else default and
				// persist. The init folder defaults to programdatapath, the configuration and test
				// report to an empty string, and the two report templates to files in workingpath.
				if (registryKey.GetValue("PATHINIT") != null)
				{
					PATHINIT = (string) registryKey.GetValue("PATHINIT", programdatapath);
				}
				else
				{
					PATHINIT = programdatapath;
					writeRegistrySZ("PATHINIT", PATHINIT);
				}
				if (registryKey.GetValue("PATHCONFIG") != null)
				{
					PATHCONFIG = (string) registryKey.GetValue("PATHCONFIG", "");
				}
				else
				{
					PATHCONFIG = "";
					writeRegistrySZ("PATHCONFIG", PATHCONFIG);
				}
				if (registryKey.GetValue("PATHTESTREPORT") != null)
				{
					PATHTESTREPORT = (string) registryKey.GetValue("PATHTESTREPORT", "");
				}
				else
				{
					PATHTESTREPORT = "";
					writeRegistrySZ("PATHTESTREPORT", PATHTESTREPORT);
				}
				if (registryKey.GetValue("PATHREPORTSINGLE") != null)
				{
					PATHREPORTSINGLE = (string) registryKey.GetValue("PATHREPORTSINGLE", Path.Combine(workingpath, "report_default_one.lst"));
				}
				else
				{
					PATHREPORTSINGLE = Path.Combine(workingpath, "report_default_one.lst");
					writeRegistrySZ("PATHREPORTSINGLE", PATHREPORTSINGLE);
				}
				if (registryKey.GetValue("PATHREPORTALL") != null)
				{
					PATHREPORTALL = (string) registryKey.GetValue("PATHREPORTALL", Path.Combine(workingpath, "report_default_all.lst"));
				}
				else
				{
					PATHREPORTALL = Path.Combine(workingpath, "report_default_all.lst");
					writeRegistrySZ("PATHREPORTALL", PATHREPORTALL);
				}
				// For the report target, export folder and the two serial strings, GetValue falls
				// back to the field's current value. When nothing is stored, only the target
				// stores its current value; the other three store an empty string and keep their
				// field as it was.
				if (registryKey.GetValue("PATHREPORTTARGET") != null)
				{
					reportpath = (string) registryKey.GetValue("PATHREPORTTARGET", reportpath);
				}
				else
				{
					writeRegistrySZ("PATHREPORTTARGET", reportpath);
				}
				if (registryKey.GetValue("PATHEXPORT") != null)
				{
					PATHEXPORT = (string) registryKey.GetValue("PATHEXPORT", PATHEXPORT);
				}
				else
				{
					writeRegistrySZ("PATHEXPORT", "");
				}
				if (registryKey.GetValue("SERIAL_DEBUG") != null)
				{
					serial_debug = (string) registryKey.GetValue("SERIAL_DEBUG", serial_debug);
				}
				else
				{
					writeRegistrySZ("SERIAL_DEBUG", "");
				}
				if (registryKey.GetValue("SERIAL_KAL") != null)
				{
					serial_kal = (string) registryKey.GetValue("SERIAL_KAL", serial_kal);
				}
				else
				{
					writeRegistrySZ("SERIAL_KAL", "");
				}
				if (registryKey.GetValue("POLICEFORCE") != null)
				{
					POLICEFORCE = (string) registryKey.GetValue("POLICEFORCE", POLICEFORCE);
				}
				else
				{
					POLICEFORCE = "";
					writeRegistrySZ("POLICEFORCE", POLICEFORCE);
				}
				// An empty police force value hides its menu entry. This method does not make it
				// visible again for a non-empty value.
				if (POLICEFORCE == "")
				{
					menitemPoliceForce.Visible = false;
				}

				// The captions show the active values, so the user sees the current setting under
				// each menu entry.
				menitemAblageInitBlank.Text = PATHINIT;
				menitemKonfigBlank.Text = PATHCONFIG;
				menitemServiceReportBlank.Text = PATHTESTREPORT;
				menitemReportSingleBlank.Text = PATHREPORTSINGLE;
				menitemReportAllBlank.Text = PATHREPORTALL;
				menitemReportTargetBlank.Text = reportpath;
				menitemPoliceForceBlank.Text = POLICEFORCE;
				registryKey.Close();
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Einlesen der Registry", ex, false);
			}
		}


		/// <summary>
		/// Opens or creates the subkey for writing on every call and stores the value as a DWORD. A
		/// failure is only logged, so callers go on with the value they hold in memory.
		/// </summary>
		private void writeRegistryDWord(string key, int value)
		{
			try
			{
				RegistryKey regKey;
				regKey = Registry.CurrentUser.CreateSubKey(registrypfad, RegistryKeyPermissionCheck.ReadWriteSubTree);
				regKey.SetValue(key, value, RegistryValueKind.DWord);
				regKey.Close();
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Schreiben der Registry (" + key + ", " + value.ToString() + ")", ex, false);
			}
		}


		/// <summary>
		/// Same as writeRegistryDWord, but stores the value as a registry string.
		/// </summary>
		public void writeRegistrySZ(string key, string value)
		{
			try
			{
				RegistryKey regKey;
				regKey = Registry.CurrentUser.CreateSubKey(registrypfad, RegistryKeyPermissionCheck.ReadWriteSubTree);
				regKey.SetValue(key, value, RegistryValueKind.String);
				regKey.Close();
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Schreiben der Registry (" + key + ", " + value + ")", ex, false);
			}
		}


		/// <summary>
		/// Each language menu item holds its number in Tag. The number is applied to all captions
		/// by sprachbezeichnung, stored and shown as checked.
		/// </summary>
		private void menitemSprachwahl_Click(object sender, EventArgs e)
		{
			try
			{
				var menitem = (ToolStripMenuItem) sender;
				LANGUAGE = int.Parse(menitem.Tag.ToString());
				sprachbezeichnung(this);
				writeRegistryDWord("LANGUAGE", LANGUAGE);
				setSpracheChecked();

				// The path captions are set again after relabelling, but only for non-empty paths,
				// so an empty path keeps the caption sprachbezeichnung gave it.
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
				if (PATHREPORTALL != null && PATHREPORTALL != "")
				{
					menitemReportAllBlank.Text = PATHREPORTALL;
				}
				if (PATHREPORTSINGLE != null && PATHREPORTSINGLE != "")
				{
					menitemReportSingleBlank.Text = PATHREPORTSINGLE;
				}
				if (reportpath != null && reportpath != "")
				{
					menitemReportTargetBlank.Text = reportpath;
				}
				setStatus("", "", "");
				setTooltips();

				// The settings tab is only refilled while it is shown; otherwise
				// tabControl1_Selected refills it when the user opens it.
				if (tabControl1.SelectedTab == tabWerkseinstellungen)
				{
					tabEinstellungenSetzen();
				}

				// Clearing the combo box loses its selection, so the index is saved first and
				// restored afterwards. Only the third entry is translated; PDF and JPG stay fixed,
				// which keeps the indexes stable across languages.
				int nPrint = cbPrint.SelectedIndex;
				cbPrint.Items.Clear();
				cbPrint.Items.AddRange(new object[] {"PDF", "JPG", getUebersetzung("comboPrinter", "comboBox")});
				cbPrint.SelectedIndex = nPrint;
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Umschalten der Oberflaechensprache", ex, false);
			}
		}


		private void menitemBeenden_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// The chosen folder becomes the init path and is stored and shown; cancelling the dialog
		/// changes nothing.
		/// </summary>
		private void menitemAblageInitAndere_Click(object sender, EventArgs e)
		{
			try
			{
				if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					PATHINIT = folderBrowserDialog.SelectedPath;
					writeRegistrySZ("PATHINIT", PATHINIT);
					menitemAblageInitBlank.Text = PATHINIT;
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Setzen des Pfades fuer die Initialisierungsdateien", ex, false);
			}
		}


		/// <summary>
		/// The dialog opens in the folder of the current configuration file, or in programdatapath
		/// when none is set. If GetDirectoryName throws, the exception is swallowed and the dialog
		/// keeps its earlier folder.
		/// </summary>
		private void menitemKonfigAndere_Click(object sender, EventArgs e)
		{
			try
			{
				if (PATHCONFIG != null && PATHCONFIG != "")
				{
					try
					{
						openFileDialogKonfig.InitialDirectory = Path.GetDirectoryName(PATHCONFIG);
					}
					catch
					{
						;
					}
				}
				else
				{
					try
					{
						openFileDialogKonfig.InitialDirectory = programdatapath;
					}
					catch
					{
						;
					}
				}
				// openFileDialogKonfig is shared with the report and test report handlers, so each
				// handler sets the filter before every use.
				openFileDialogKonfig.Filter = "ACG Files (*.acg)|*.acg";
				if (openFileDialogKonfig.ShowDialog() == DialogResult.OK)
				{
					PATHCONFIG = openFileDialogKonfig.FileName;
					writeRegistrySZ("PATHCONFIG", PATHCONFIG);
					menitemKonfigBlank.Text = PATHCONFIG;

					if (PATHCONFIG != null && PATHCONFIG != "")
					{
						// The init panel shows only the file name, while the menu caption holds
						// the full path.
						dfInitKonfiguration.Text = Path.GetFileName(PATHCONFIG);
					}
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Setzen des Pfades fuer Denn Messreport Einzelnd!", ex, false);
			}
		}

		/// <summary>
		/// Picks the single-report template. With no path set, the dialog starts in workingpath,
		/// where readRegistry's default template file is placed.
		/// </summary>
		private void menitemReportSingleAndere_Click(object sender, EventArgs e)
		{
			try
			{
				if (PATHREPORTSINGLE != null && PATHREPORTSINGLE != "")
				{
					try
					{
						openFileDialogKonfig.InitialDirectory = Path.GetDirectoryName(PATHREPORTSINGLE);
					}
					catch
					{
						;
					}
				}
				else
				{
					try
					{
						openFileDialogKonfig.InitialDirectory = workingpath;
					}
					catch
					{
						;
					}
				}

				openFileDialogKonfig.Filter = "LST Files (*.lst)|*.lst";

				if (openFileDialogKonfig.ShowDialog() == DialogResult.OK)
				{
					PATHREPORTSINGLE = openFileDialogKonfig.FileName;
					writeRegistrySZ("PATHREPORTSINGLE", PATHREPORTSINGLE);
					menitemReportSingleBlank.Text = PATHREPORTSINGLE;
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Setzen des Pfades fuer den Messreport Alle", ex, false);
			}
		}


		/// <summary>
		/// Works like the single-report handler, but for the template of the all-records report.
		/// </summary>
		private void menitemReportAllAndere_Click(object sender, EventArgs e)
		{
			try
			{
				if (PATHREPORTALL != null && PATHREPORTALL != "")
				{
					try
					{
						openFileDialogKonfig.InitialDirectory = Path.GetDirectoryName(PATHREPORTALL);
					}
					catch
					{
						;
					}
				}
				else
				{
					try
					{
						openFileDialogKonfig.InitialDirectory = workingpath;
					}
					catch
					{
						;
					}
				}
				openFileDialogKonfig.Filter = "LST Files (*.lst)|*.lst";

				if (openFileDialogKonfig.ShowDialog() == DialogResult.OK)
				{
					PATHREPORTALL = openFileDialogKonfig.FileName;
					writeRegistrySZ("PATHREPORTALL", PATHREPORTALL);
					menitemReportAllBlank.Text = PATHREPORTALL;
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Setzen des Pfades fuer die Initialisierungsdateien", ex, false);
			}
		}

		/// <summary>
		/// Languages 1 and 2 each have their own help file; every other number opens the generic
		/// one. Process.Start opens the file with the viewer associated with its extension.
		/// </summary>
		private void menitemHilfe_Click(object sender, EventArgs e)
		{
			try
			{
				if (LANGUAGE == 1)
				{
					Process.Start(Path.Combine(workingpath, "help\\Service6020de.chm"));
				}
				else if (LANGUAGE == 2)
				{
					Process.Start(Path.Combine(workingpath, "help\\Service6020en.chm"));
				}
				else
				{
					Process.Start(Path.Combine(workingpath, "help\\Service6020.chm"));
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Oeffnen der Hilfe", ex, false);
			}
		}


		/// <summary>
		/// Fills the port dialog with "Auto" followed by the number of each serial port found, and
		/// preselects the current port.
		/// </summary>
		private void menitemCOMPort_Click(object sender, EventArgs e)
		{
			try
			{
				var dlgPort = new dlgComPort();
				sprachbezeichnung(dlgPort);
				string[] Ports = System.IO.Ports.SerialPort.GetPortNames();
				string pt = "";
				dlgPort.cbComPort.Items.Add("Auto");
				// Substring(3) drops the "COM" prefix, and the rest is compared as integers, so
				// COM10 sorts after COM9 rather than after COM1.
				Array.Sort(Ports, (s1, s2) => int.Parse(s1.Substring(3)).CompareTo(int.Parse(s2.Substring(3))));
				foreach(string p in Ports)
				{
					// Each number is left-padded to four characters, e.g. "COM7" gives "   7", so
					// the list aligns. The current port is padded the same way so it matches its
					// entry; "COMAuto" gives "Auto".
					pt = "    " + p.Substring(3);
					pt = pt.Substring(pt.Length - 4);
					dlgPort.cbComPort.Items.Add(pt);
				}
				pt = "    " + CURRPORT.Remove(0, 3);
				pt = pt.Substring(pt.Length - 4);
				dlgPort.cbComPort.Text = pt;

				if (dlgPort.ShowDialog() == DialogResult.OK)
				{
					// Trim removes the padding before "COM" is prefixed again. Auto and 0 store 0
					// and leave serialPortAlco's name as it was. A numbered port is applied to the
					// serial port and stored as its number.
					CURRPORT = "COM" + dlgPort.cbComPort.Text.Trim();
					if (CURRPORT != "COMAuto" && CURRPORT != "COM0")
					{
						serialPortAlco.PortName = CURRPORT;
						writeRegistryDWord("CURRPORT", int.Parse(CURRPORT.Remove(0, 3)));
					}
					else
					{
						writeRegistryDWord("CURRPORT", 0);
					}
					MessageBox.Show(getUebersetzung("msgboxCOMPort", "Messagebox"), software);
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Einstellen des ComPorts", ex, false);
			}
		}


		/// <summary>
		/// The message only appears when alcoSetGetServicePin returns true.
		/// </summary>
		private void menitemServiceCode_Click(object sender, EventArgs e)
		{
			if (alcoSetGetServicePin(true, 0))
			{
				MessageBox.Show("SERVICE PIN = 0000", software, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}


		private void menitemServiceReportAndere_Click(object sender, EventArgs e)
		{
			try
			{
				if (PATHTESTREPORT != null && PATHTESTREPORT != "")
				{
					try
					{
						openFileDialogKonfig.InitialDirectory = Path.GetDirectoryName(PATHTESTREPORT);
					}
					catch
					{
						;
					}
				}
				else
				{
					try
					{
						openFileDialogKonfig.InitialDirectory = programdatapath;
					}
					catch
					{
						;
					}
				}
				openFileDialogKonfig.Filter = "Report (*.lst)|*.lst";
				if (openFileDialogKonfig.ShowDialog() == DialogResult.OK)
				{
					PATHTESTREPORT = openFileDialogKonfig.FileName;
					writeRegistrySZ("PATHTESTREPORT", PATHTESTREPORT);
					menitemServiceReportBlank.Text = PATHTESTREPORT;
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Setzen des Pfades fuer den Test-Report", ex, false);
			}
		}


		/// <summary>
		/// On the settings tab the edit fields are refilled, one Tab keystroke moves the focus on,
		/// and the device number text is selected. On the data store tab the buttons are updated.
		/// </summary>
		private void tabControl1_Selected(object sender, TabControlEventArgs e)
		{
			if (tabControl1.SelectedTab == tabWerkseinstellungen)
			{
				tabEinstellungenSetzen();
				SendKeys.Send("{TAB}");
				dfEdGeraeteNummer.SelectAll();
			}
			else if (tabControl1.SelectedTab == tabDatenspeicher)
			{
				tabDatenspeicherSetzen();
			}
		}


		/// <summary>
		/// Copies the values and colours of the device display fields into the editable fields of
		/// the settings tab. Spaces are removed from the device and sensor numbers, so they can be
		/// edited as one string.
		/// </summary>
		private void tabEinstellungenSetzen()
		{
			try
			{
				dfEdGeraeteNummer.Text = dfGeraetenummer.Text.Replace(" ", "");
				dfEdGeraeteNummer.BackColor = dfGeraetenummer.BackColor;
				dfEdSensorNummer.Text = dfSensorNr.Text.Replace(" ", "");
				dfEdSensorNummer.BackColor = dfSensorNr.BackColor;
				dfEdEinblas.Text = dfEinblasvolumen.Text;
				dfEdEinblas.BackColor = dfEinblasvolumen.BackColor;
				cbEditEinheit.Text = dfEinheit.Text;
				cbEditSprache.Text = dfSprache.Text;
				dfEditDatum.Text = dfDatum.Text;
				dfEditDatum.ForeColor = dfDatum.ForeColor;
				dfEditUhrzeit.Text = dfUhrzeit.Text;
				dfEditUhrzeit.ForeColor = dfUhrzeit.ForeColor;
				dfNaechsteKal.Text = dfNexKal.Text;
				dfNaechsteKal.BackColor = dfNexKal.BackColor;
				dfEdKalIntegral.Text = dfKalIntegral.Text;
				dfEdKalIntegral.BackColor = dfKalIntegral.BackColor;
				dfEdFlowkorrektur.Text = dfFlowkorrektur.Text;
				dfEdFlowkorrektur.BackColor = dfFlowkorrektur.BackColor;
				
				dfAnzahlMessungen.Text = dfAnzMesswerte.Text;
				dfAnzahlNullMessungen.Text = dfAnzNull.Text;
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Setzen der Werte der Registerkarte 'Einstellungen'", ex, false);
			}
		}


		/// <summary>
		/// With no measurements both read buttons are disabled; this method does not enable them
		/// again when measurements exist. The memory read button is only visible for more than 20
		/// measurements.
		/// </summary>
		private void tabDatenspeicherSetzen()
		{
			try
			{
				if (AnzMessungen == 0)
				{
					pbAlleDaten.Enabled = false;
					pbDatenspeicherLesen.Enabled = false;
				}
				pbDatenspeicherLesen.Visible = (AnzMessungen > 20);
			}
			catch (Exception ex)
			{
				errorlog("Fehler beim Setzen der Buttons in der Registerkarte 'Datenspeicher'", ex, false);
			}
		}


		/// <summary>
		/// Return moves focus to the next visible field in the order dfEdSensorNummer, dfEdPBCLOT,
		/// dfEdProbenahme, dfEdEinblas and finally pbInitialisieren. The four handlers below
		/// continue the same chain from their own position, so a hidden field is skipped.
		/// </summary>
		private void dfEdGeraeteNummer_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Return)
				{
					if (dfEdSensorNummer.Visible)
					{
						dfEdSensorNummer.Focus();
					}
					else if (dfEdPBCLOT.Visible)
					{
						dfEdPBCLOT.Focus();
					}
					else if (dfEdProbenahme.Visible)
					{
						dfEdProbenahme.Focus();
					}
					else if (dfEdEinblas.Visible)
					{
						dfEdEinblas.Focus();
					}
					else
					{
						pbInitialisieren.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler KeyDown grpEditGeraet", ex, false);
			}
		}


		private void dfEdSensorNummer_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Return)
				{
					if (dfEdPBCLOT.Visible)
					{
						dfEdPBCLOT.Focus();
					}
					else if (dfEdProbenahme.Visible)
					{
						dfEdProbenahme.Focus();
					}
					else if (dfEdEinblas.Visible)
					{
						dfEdEinblas.Focus();
					}
					else
					{
						pbInitialisieren.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler KeyDown grpEditGeraet", ex, false);
			}
		}


		private void dfEdPBCLOT_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Return)
				{
					if (dfEdProbenahme.Visible)
					{
						dfEdProbenahme.Focus();
					}
					else if (dfEdEinblas.Visible)
					{
						dfEdEinblas.Focus();
					}
					else
					{
						pbInitialisieren.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler KeyDown grpEditGeraet", ex, false);
			}
		}

		private void dfEdProbenahme_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Return)
				{
					if (dfEdEinblas.Visible)
					{
						dfEdEinblas.Focus();
					}
					else
					{
						pbInitialisieren.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler KeyDown grpEditGeraet", ex, false);
			}
		}

		private void dfEdEinblas_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Return)
				{
					pbInitialisieren.Focus();
				}
			}
			catch (Exception ex)
			{
				errorlog("Fehler KeyDown grpEditGeraet", ex, false);
			}
		}


		/// <summary>
		/// F5 and F6 only act while the settings tab is selected and call the release and configure
		/// button handlers directly. Any exception they raise is swallowed here.
		/// </summary>
		private void Form1_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (tabControl1.SelectedTab == tabWerkseinstellungen && e.KeyCode == Keys.F5)
				{
					pbIniRelease_Click(sender, e);
				}
				else if (tabControl1.SelectedTab == tabWerkseinstellungen && e.KeyCode == Keys.F6)
				{
					pbGerätKonfigurieren_Click(sender, e);
				}
			}
			catch
			{
				;
			}
		}


		/// <summary>
		/// Appends an entry to errorlog.txt in logpath in append mode. The entry holds a timestamp,
		/// the message, the program name and assembly version, the executable's last write date and
		/// the full exception text, or nothing when ex is null.
		/// </summary>
		public void errorlog(string msg, Exception ex, bool bMitschnittDatei)
		{
			DateTime now = DateTime.Now;
			string exMsg = "";
			if (ex != null)
				exMsg = ex.ToString();
			Assembly assem = Assembly.GetAssembly(GetType());
			var sw = new StreamWriter(Path.Combine(logpath, "errorlog.txt"), true);
			try
			{
				sw.Write(now.ToShortDateString() + " " + now.TimeOfDay + "    " + msg + "\r\n");
				// Element 0 of the command-line arguments is the program path, so the date shown
				// is the last write time of the running executable.
				sw.Write("Version: " + software + " " + assem.GetName().Version + " vom " + File.GetLastWriteTime(Environment.GetCommandLineArgs()[0]).ToShortDateString() + "\r\n");
				sw.Write(exMsg + "\r\n\r\n");
				sw.Close();
			}
			catch
			{
				;
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}
			// When requested, the serial trace is dumped to a file named with "error" as the
			// reason, so the log entry can be matched with the traffic around it.
			if (bMitschnittDatei)
			{
				mitschnittDatei("error");
			}
		}


		/// <summary>
		/// Logs one sent byte as three decimal digits in the left column, while mitschneidenRead
		/// uses the right one, so the trace reads as two columns. Once the buffer exceeds 1,000,000
		/// characters, the oldest 100,000 are dropped, which keeps its size bounded.
		/// </summary>
		private void mitschneidenSend(byte send)
		{
			mitschnitt.AppendLine(DateTime.Now.TimeOfDay + " | " + send.ToString("000") + " |");
			if (mitschnitt.Length > 1000000)
			{
				mitschnitt = mitschnitt.Remove(0, 100000);
			}
		}


		private void mitschneidenRead(int read)
		{
			mitschnitt.AppendLine(DateTime.Now.TimeOfDay + " |     | " + read.ToString("000"));
			if (mitschnitt.Length > 1000000)
			{
				mitschnitt = mitschnitt.Remove(0, 100000);
			}
		}


		/// <summary>
		/// Starts a new section in the trace with a separator line and the command text, so the
		/// bytes that follow can be traced to it.
		/// </summary>
		public void mitschneidenBefehl(string befehl)
		{
			mitschnitt.AppendLine("\r\n---------------------------------------");
			mitschnitt.AppendLine(DateTime.Now.TimeOfDay + " - " + befehl);
			if (mitschnitt.Length > 1000000)
			{
				mitschnitt = mitschnitt.Remove(0, 100000);
			}
		}


		/// <summary>
		/// Writes the whole trace to a new file named from the reason and the time down to
		/// hundredths of a second, so repeated dumps get separate names. The buffer is not cleared.
		/// </summary>
		private void mitschnittDatei(string grund)
		{
			DateTime now = DateTime.Now;
			string datei = Path.Combine(logpath, grund + now.ToString(" yyyy-MM-dd HH-mm-ss-ff") + ".txt");
			var sw = new StreamWriter(datei, true);
			try
			{
				sw.Write(mitschnitt.ToString());
				sw.Close();
				// Only a dump requested from the protocol button is opened in its associated
				// viewer afterwards.
				if (grund == "protokoll")
				{
					Process.Start(datei);
				}
			}
			catch
			{
				;
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}
		}


		private void pbSerialPortProtokoll_Click(object sender, EventArgs e)
		{
			mitschnittDatei("protokoll");
		}


		private void pbSpeicherabfrage_Click(object sender, EventArgs e)
		{
			try
			{
				tabDebugmodus.Refresh();
				speicherabfrage();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}


		private void speicherabfrage()
		{
		}


		private void pbSpeicherManipulation_Click(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Parses the text as decimal, or as hexadecimal after a 0x prefix. Because of ToUpper the
		/// prefix is matched in either case, so "0x1f" gives 31 and " 42 " gives 42. Empty text or
		/// a parse error shows a message naming the field and returns -1.
		/// </summary>
		public int get_int_from_text(string name, string wert)
		{
			int intret = -1;
			try
			{
				wert = wert.Trim().ToUpper();
				
				if (wert == "")
				{
					MessageBox.Show("Das Datenfeld '" + name + "' muss gefüllt sein!");
				}
				else if (wert.StartsWith("0X"))
				{
					intret = Convert.ToInt32(wert.Substring(2), 16);
				}
				else
				{
					intret = int.Parse(wert);
				}
			}
			catch (Exception ex)
			{
				intret = -1;
				MessageBox.Show("Fehler im Datenfeld  '" + name + "'!\r\n" + ex.ToString());
			}
			return intret;
		}



		private void pbReadMessdatensatz_Click(object sender, EventArgs e)
		{
			var m = new dlgDebugMessdatensatz(this);
			m.Show();
		}

		/// <summary>
		/// Reloads the header data and then copies the display fields into the settings tab, in
		/// that order, so the tab shows the reloaded values.
		/// </summary>
		private void pbRefreshKopfdaten_Click(object sender, EventArgs e)
		{
			getKopfdaten();
			tabEinstellungenSetzen();
		}


		private void pbGerätKonfigurierenAlt_Click(object sender, EventArgs e)
		{
		}



		/// <summary>
		/// Writes the first 16 bytes returned by alcoStartBSL to BSL_P.txt in the current
		/// directory, as two-digit hex pairs between a fixed first line and a closing "q" line. The
		/// file is deleted first, so it holds only this run's data. bKommunikationOK is cleared
		/// after the call.
		/// </summary>
		private void pbBSLStarten_Click(object sender, EventArgs e)
		{
			byte[] datenBSL = alcoStartBSL();
			bKommunikationOK = false;

			string dateintroute = "BSL_P.txt";
			string dateinhalt = "@FFF0\r\n";
			for (int i = 0; i < 16; i++)
			{
				// {0:X02} formats a byte as two uppercase hex digits, e.g. 10 becomes "0A".
				dateinhalt += string.Format("{0:X02}", datenBSL[i]) + " ";
			}
			dateinhalt += "\r\nq\r\n";

			File.Delete(dateintroute);
			File.AppendAllText(dateintroute, dateinhalt);
		}

		/// <summary>
		/// Undoes byte stuffing, checks the two trailing checksum bytes and writes the frame to the
		/// trace. When byte 0 is 0x00 and byte 1 equals sendKennung, the payload is converted to
		/// the type given by datentyp. It returns the payload length, or -1 for a bad checksum, a
		/// foreign identifier or any exception. Berechtigung and receivedData are only written for
		/// a matching frame of at least five bytes.
		/// </summary>
		private int DecodeMessage(byte[] ReceivedMessage, int ReceivedMessageLen, byte sendKennung, DatenFormat datentyp, ref object receivedData, ref byte Berechtigung)
		{
			int anz = -1;
			try
			{
				int i;
				var ReceivedMessage2 = new byte[ReceivedMessageLen];

				int j = 0;
				try
				{
					//--- Byte Stuffing auflösen
					for (i = 0; i < ReceivedMessageLen; i++)
					{
						// 0xA9 is dropped, and the byte after it is ORed with 0x20, so A9 09
						// becomes 29. j counts the unstuffed bytes and never exceeds
						// ReceivedMessageLen.
						if (ReceivedMessage[i] == 0xA9)
						{
							i++;
							ReceivedMessage2[j] = (byte) (ReceivedMessage[i] | 0x20);
							j++;
						}
						else
						{
							ReceivedMessage2[j] = ReceivedMessage[i];
							j++;
						}
					}
				}
				catch (Exception ex)
				{
					errorlog("Fehler beim ByteStuffing.", ex, true);
					MessageBox.Show(ex.ToString(), "Error ByteStuffing!");
				}

				byte b1 = 0, b2 = 0;
				// The checksum covers every unstuffed byte except the last two, which are the
				// received checksum it is compared against.
				ChecksummeBerechnen(ReceivedMessage2, j - 2, ref b1, ref b2);

				bool Checksumme_falsch = false;
				if ((b1 != ReceivedMessage2[j - 2]) || (b2 != ReceivedMessage2[j - 1]))
				{
					Checksumme_falsch = true;
				}

				try
				{
					//--- empfangene Daten für Debug im Logfile speichern
					mitschnitt.Append(DateTime.Now.ToString("\r\nHH:mm:ss:ffffff") + "  Gerät->PC  ");
					for (i = 0; i < j; i++)
					{
						mitschnitt.Append(ReceivedMessage2[i].ToString("X2"));
						mitschnitt.Append(" ");
					}
					if (Checksumme_falsch)
					{
						mitschnitt.Append(" Checksumme falsch");
						anz = -1;
					}
				}
				catch (Exception ex)
				{
					errorlog("Fehler beim Loggen der Daten.", ex, true);
					MessageBox.Show(ex.ToString(), "Error Show Data!");
				}

				if (!Checksumme_falsch)
				{
					// A frame with a mismatched identifier is rejected even if its checksum is
					// correct.
					if ((ReceivedMessage2[0] == (byte) 0x00) && (ReceivedMessage2[1] == sendKennung))
					{
						// The frame is 0x00, identifier, permission byte, payload, two checksum
						// bytes, so the payload length is j - 5. Example: j = 7 gives a 2-byte
						// payload copied from index 3. Exactly five bytes means an empty payload
						// and returns 0; a number in receivedData is then left untouched.
						if (j >= 5)
						{
							var anfrage = new byte[j - 5];
							Array.Copy(ReceivedMessage2, 3, anfrage, 0, j - 5);
							anz = j - 5;

							Berechtigung = ReceivedMessage2[2];
							mitschnitt.Append("\r\nBerechtigung: 0x" + Berechtigung.ToString("X2"));
							// Bit 0x01 and bit 0x10 of the permission byte are written to the
							// trace as read and write.
							if ((Berechtigung & 0x01) == 0x01)
							{
								mitschnitt.Append(" lesen ");
							}
							if ((Berechtigung & 0x10) == 0x10)
							{
								mitschnitt.Append(" schreiben ");
							}

							int wert = 0;
							switch (datentyp)
							{
								// The guarded cases come first, so an empty payload for a number
								// type breaks out before anfrage[0] would be read from an empty
								// array.
								case DatenFormat._Zahl1Byte when anz == 0:
								case DatenFormat._Zahl2Byte when anz == 0:
								case DatenFormat._Zahl3Byte when anz == 0:
									break;
								case DatenFormat._WideString:
									receivedData = Encoding.Unicode.GetString(anfrage, 0, anz);
									break;
								case DatenFormat._String:
									receivedData = Encoding.ASCII.GetString(anfrage, 0, anz);
									break;
								case DatenFormat._Zahl1Byte:
									receivedData = (int) anfrage[0];
									break;
								// Numbers are little-endian. Bytes 34 12 give 0x1234 = 4660, and
								// the three bytes 01 00 01 give 1 * 65536 + 0 * 256 + 1 = 65537.
								case DatenFormat._Zahl2Byte:
									wert = anfrage[1];
									wert = wert*256;
									wert += anfrage[0];
									receivedData = wert;
									break;
								case DatenFormat._Zahl3Byte:
									wert = anfrage[2];
									wert = wert*256;
									wert += anfrage[1];
									wert = wert*256;
									wert += anfrage[0];
									receivedData = wert;
									break;
								case DatenFormat._Date:
									receivedData = getDatumFromData(anfrage);
									break;
								case DatenFormat._DateTime:
									receivedData = getDatumUhrzeitFromData(anfrage);
									break;
								case DatenFormat._ByteArray:
									receivedData = anfrage;
									break;
								default:
									errorlog("Unbekannter Datentyp.", null, false);
									break;
							}
							mitschnitt.Append("\r\nWert: " + receivedData.ToString());
						}
						else
						{
							anz = 0;
						}
					}
					else
					{
						anz = -1;
						// The trace is also dumped to a file, so the unexpected frame stays
						// available.
						errorlog("Kennung '" + ReceivedMessage2[1] + "' der empfangenen Daten stimmt nicht mit gesendeter Kennung '" + sendKennung + "' ueberein.", null, true);
					}
				}
			}
			catch (Exception ex)
			{
				anz = -1;
				errorlog("Fehler beim Decodieren der empfangenen Daten.", ex, true);
				MessageBox.Show(
								"Fehler beim Decodieren der empfangenen Daten.",
								"Fehler",
								MessageBoxButtons.OK,
								MessageBoxIcon.Error
					);
			}
			return anz;
		}

		/// <summary>
		/// Reads day, month and two-digit year from the first three bytes. A combination DateTime
		/// rejects, such as month 13 or day 0, is logged and returns DateTime.MinValue. Fewer than
		/// three bytes are logged and return new DateTime(), which is the same value.
		/// </summary>
		private DateTime getDatumFromData(byte[] data)
		{
			var returnDatum = new DateTime();
			if (data.Length >= 3)
			{
				int day = (int) data[0];
				int mon = (int) data[1];
				int year = (int) data[2]; // device sends a two-digit year
				year += 2000;
				try
				{
					returnDatum = new DateTime(year, mon, day);
				}
				catch (Exception ex)
				{
					errorlog("Fehler beim Interpretieren eines Datums: DateTime(" + year + ", " + mon + ", " + day + ").", ex, false);
					returnDatum = DateTime.MinValue;
				}
			}
			else
			{
				errorlog("Zu wenig Daten für zum Interpretieren eines Datums.", null, false);
			}
			return returnDatum;
		}
	}
}
