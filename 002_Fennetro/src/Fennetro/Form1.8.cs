/*
 * Drives the device connection and the data-manager pages of Form1. timerConnect retries the
 * PC-mode request until the device answers, then loads the header data and starts timerPing; a
 * failed ping switches pinging off and marks the device as disconnected. Settings commands and
 * record reads call lockPing before and unlockPing after their device calls. Records are read into
 * gridDaten in batches, and count20Daten holds how many are shown, so each read continues after
 * them. From the grid, records go either to an Excel file or, through reportdaten.txt, to
 * Fennetro_Report.exe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OfficeOpenXml;

namespace Fennetro
{
    public partial class Form1 : Form
    {
        #region Verbindung

        /// <summary>
        /// Each tick is one connection attempt. On success the header data is read before the
        /// status line shows dfGeraetetyp, and pinging starts last. On failure the label shows the
        /// counter before it is incremented, so the first failing tick shows its starting value.
        /// </summary>
        private void timerConnect_Tick(object sender, EventArgs e)
        {
            try
            {
                // PC-Modus anfordern; erst das ACK des Gerätes beendet den Verbindungsaufbau
                if (SendTo(2, nSoftwaretyp))
                {
                    // Stopped first so no later tick sends the PC-mode request again once the
                    // device has answered.
                    timerConnect.Stop();
                    setStatus("statusGeraeteDaten", "StatusLaeuft", "");
                    getKopfdaten();
                    verbunden();
                    tabControl1.SelectedTab = tabGeraetedaten;
                    setStatus("statusAngeschlossenesGeraet", dfGeraetetyp.Text, "OK");
                    PingEnable(true);
                }
                else
                {
                    setStatus("statusWarteVerbindung", "", "");
                    lbStatus2.Text = timerConnectCount.ToString();
                    timerConnectCount++;
                }
            }
            catch (Exception ex)
            {
                // The timer is not stopped here unless Stop was already reached, so the next tick
                // tries again.
                errorlog("Fehler beim Connect-Timer", ex, false);
            }
        }

        /// <summary>
        /// _bPing records whether pinging is wanted, but the timer also needs an open port; with
        /// the port closed, PingEnable(true) leaves _bPing set and timerPing off.
        /// </summary>
        private void PingEnable(bool bEnable)
        {
            _bPing = bEnable;
            timerPing.Enabled = bEnable && serialPortAlco.IsOpen;
        }

        private void timerPing_Tick(object sender, EventArgs e)
        {
            // A failed ping switches pinging off before anything else, so the loss is handled and
            // logged once rather than on every later tick.
            if (_bPing && !SendTo(1))
            {
                PingEnable(false);
                getrennt();
                setStatus("statusAngeschlossenesGeraet", "statusKeinGeraet", "");
                errorlog("Verbindung zum Geraet verloren (Ping ohne Antwort)", null, false);
            }
        }

        private void timerUhrzeit_Tick(object sender, EventArgs e)
        {
            // The device clock is the PC clock plus the stored offset; with an offset of +5
            // minutes, a PC time of 10:00:00 shows as 10:05:00.
            DateTime geraetZeit = DateTime.Now + KDDatumUhrzeitAbweichung;
            dfDatum.Text = geraetZeit.ToShortDateString();
            dfUhrzeit.Text = geraetZeit.ToLongTimeString();
        }

        #endregion
        #region Gerätedaten und Starttext

        private void pbDateEinstellungen1_Click(object sender, EventArgs e)
        {
            lockPing();
            bool b = alcoSetGetDatumUhrzeit(true, DateTime.Now);
            setStatus("statusFERTIG", "LetztesKommandoDatumUhrzeit", b ? "OK" : "FALSE");
            unlockPing();
        }

        private void pbTastenton_Click(object sender, EventArgs e)
        {
            lockPing();
            cbTastenton.Checked = !cbTastenton.Checked;
            bool b = alcoSetGetTastenTon(true);
            setStatus("statusFERTIG", "LetztesKommandoTastenton", b ? "OK" : "FALSE");
            unlockPing();
        }

        private void cbGeraetStarttext_CheckedChanged(object sender, EventArgs e)
        {
            panelGeraetStarttext.Enabled = cbGeraetStarttext.Checked;
        }

        private void dfGeraetStarttext_TextChanged(object sender, EventArgs e)
        {
        }

        private void pbGeraetStarttext_Click(object sender, EventArgs e)
        {
            lockPing();
            bool bInit = true;
            bool b = alcoSetGetStarttextOnOff(true, ref bInit);
            for (int i = 1; i <= 4 && b; i++)
            {
                b = alcoSetGetStarttext(i, true);
            }
            setStatus("statusFERTIG", "LetztesKommandoStarttext", b ? "OK" : "FALSE");
            unlockPing();
        }

        private void pbMessungenLoeschen_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(getUebersetzung("msgboxMessungenLoeschen", "Messagebox"), getUebersetzung("Frage", "Messagebox"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                deleteMessdaten();
                pbAnzeigeLoeschen_Click(sender, e);
            }
        }

        private void deleteMessdaten()
        {
            lockPing();
            mitschneidenBefehl("Messdaten loeschen");
            // Both counts are passed 0; the second call runs only if the first succeeded, and
            // either failure shows FALSE.
            bool b = alcoSetGetAnzahlMessungen(true, 0);
            if (b) { b = alcoSetGetAnzahlNullMessungen(true, 0); }
            setStatus("statusFERTIG", "LetztesKommandoMessdatenLoeschen", b ? "OK" : "FALSE");
            unlockPing();
        }

        private void menitemReportEditor_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(PATHREPORTSINGLE);
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Starten des Report-Editors (" + PATHREPORTSINGLE + ")", ex, false);
            }
        }

        private bool checkGeraetenummer(bool bEdit)
        {
            // bEdit picks the dfEd field instead of the display field; any non-empty text passes,
            // even spaces alone.
            return (bEdit ? dfEdGeraeteNummer : dfGeraetenummer).Text != "";
        }

        private bool checkSensornummer(bool bEdit)
        {
            return (bEdit ? dfEdSensorNummer : dfSensorNr).Text != "";
        }

        // Die Probenahmenummer hat nur das Feld der Werkseinstellungen.
        private bool checkProbenahme(bool bEdit)
        {
            return dfEdProbenahme.Text != "";
        }

        /// <summary>
        /// As in checkProbenahme, bEdit has no effect here.
        /// </summary>
        private bool checkPBCLOT(bool bEdit)
        {
            return dfEdPBCLOT.Text != "";
        }

        private bool checkEinblas(bool bEdit)
        {
            int n;
            // Passes only for a whole number in Int32 range: " 42 " and "-5" pass, while "", "4.5"
            // and "3000000000" fail. The parsed value is discarded.
            return Int32.TryParse((bEdit ? dfEdEinblas : dfEinblasvolumen).Text, out n);
        }

        private bool checkKalIntegral()
        {
            int n;
            return Int32.TryParse(dfEdKalIntegral.Text, out n);
        }

        private bool checkFlowKorr()
        {
            int n;
            return Int32.TryParse(dfEdFlowkorrektur.Text, out n);
        }

        #endregion
        #region Datenspeicher

        private void pbAlleDaten_Click(object sender, EventArgs e)
        {
            messdatenLesen(AnzMessungen);
            pbAlleDaten.Enabled = false;
            pbDatenspeicherLesen.Enabled = false;
        }

        private void pbDatenspeicherLesen_Click(object sender, EventArgs e)
        {
            // Reads at most 20 more records: with 20 shown and 45 stored it reads 21 to 40, the
            // next click reads 41 to 45, and then both read buttons turn off because 45 < 45 is
            // false.
            messdatenLesen(Math.Min(count20Daten + 20, AnzMessungen));
            pbDatenspeicherLesen.Text = getUebersetzung("pbDatenspeicherLesenWeiter", "Button");
            pbDatenspeicherLesen.Enabled = count20Daten < AnzMessungen;
            pbAlleDaten.Enabled = count20Daten < AnzMessungen;
        }

        /// <summary>
        /// Liest die Messdatensätze count20Daten + 1 bis nBis in gridDaten.
        /// </summary>
        private void messdatenLesen(int nBis)
        {
            lockPing();
            setStatus("statusDatenLesen", "StatusLaeuft", "");
            try
            {
                progressBarDaten.Maximum = Math.Max(AnzMessungen, 1);
                // The loop also ends as soon as bKommunikationOK is false, and the rows read so
                // far stay in the grid.
                for (int nr = count20Daten + 1; nr <= nBis && bKommunikationOK; nr++)
                {
                    // Columns are filled by position: number, date, time, value and unit text.
                    // Each later column i asks for extra field i - 4, so column 5 is field 1.
                    object[] zeile = new object[gridDaten.Columns.Count];
                    zeile[0] = nr;
                    zeile[1] = alcoGetMessdatensatz_Datum(nr);
                    zeile[2] = alcoGetMessdatensatz_Uhrzeit(nr);
                    zeile[3] = alcoGetMessdatensatz_Wert(nr);
                    zeile[4] = dfEinheit.Text;
                    for (int i = 5; i < zeile.Length; i++)
                    {
                        zeile[i] = alcoGetMessdatensatzZusatzfeldWert(nr, i - 4);
                    }
                    gridDaten.Rows.Add(zeile);
                    // count20Daten advances only after a row is added, so after an error or early
                    // stop the next read resumes with the first record not shown.
                    count20Daten = nr;
                    progressBarDaten.Value = nr;
                    progressBarDaten.Refresh();
                }
                // Reached only when the loop ends without an exception, even if no row was added.
                pbDatenSpeichern.Enabled = true;
                pbAnzeigeLoeschen.Enabled = true;
                pbDrucken.Enabled = true;
                pbDruckenAlle.Enabled = true;
                pbDatenUK.Enabled = true;
                setStatus("statusFERTIG", "LetztesKommandoDatenLesen", "OK");
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Lesen der Messdaten", ex, true);
                setStatus("statusFERTIG", "LetztesKommandoDatenLesen", "FALSE");
            }
            unlockPing();
        }

        private void anzeigeLoeschen()
        {
            gridDaten.Rows.Clear();
            progressBarDaten.Value = 0;
            count20Daten = 0;
        }

        private void pbAnzeigeLoeschen_Click(object sender, EventArgs e)
        {
            anzeigeLoeschen();
            pbAlleDaten.Enabled = true;
            pbDatenspeicherLesen.Enabled = true;
            pbDatenspeicherLesen.Text = getUebersetzung("pbDatenspeicherLesen", "Button");
            pbDatenSpeichern.Enabled = false;
            pbAnzeigeLoeschen.Enabled = false;
            pbDrucken.Enabled = false;
            pbDruckenAlle.Enabled = false;
            pbDatenUK.Enabled = false;
        }

        private void pbDatenSpeichern_Click(object sender, EventArgs e)
        {
            try
            {
                saveFileDialogDaten.Filter = "Excel (*.xlsx)|*.xlsx";
                // The default name is the device number with spaces turned into underscores,
                // followed by the current day, month and year joined by underscores.
                saveFileDialogDaten.FileName = dfGeraetenummer.Text.Replace(" ", "_") + "_" + DateTime.Now.ToString("dd_MM_yyyy") + ".xlsx";
                if (saveFileDialogDaten.ShowDialog() == DialogResult.OK)
                {
                    using (ExcelPackage paket = new ExcelPackage())
                    {
                        ExcelWorksheet blatt = paket.Workbook.Worksheets.Add(getUebersetzung("tabDatenspeicher", "TabPage"));
                        // Headers go to sheet row 1 and grid row i to sheet row i + 2, because
                        // sheet cells count from 1.
                        for (int j = 0; j < gridDaten.Columns.Count; j++)
                        {
                            blatt.Cells[1, j + 1].Value = gridDaten.Columns[j].HeaderText;
                            for (int i = 0; i < gridDaten.Rows.Count; i++)
                            {
                                blatt.Cells[i + 2, j + 1].Value = gridDaten.Rows[i].Cells[j].Value;
                            }
                        }
                        paket.SaveAs(new FileInfo(saveFileDialogDaten.FileName));
                    }
                    setStatus("statusFERTIG", "LetztesKommandoDatenSpeichern", "OK");
                }
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Speichern der Messdaten", ex, false);
                MessageBox.Show(ex.Message, software, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void pbDrucken_Click(object sender, EventArgs e)
        {
            drucken(false, PATHREPORTSINGLE);
        }

        private void pbDruckenAlle_Click(object sender, EventArgs e)
        {
            drucken(true, PATHREPORTALL);
        }

        /// <summary>
        /// Schreibt die Datendatei, die Fennetro_Report.exe einliest (Kopfzeilen "Schlüssel:Wert",
        /// Trennzeile, je Datensatz eine Zeile mit Tabulatoren), und startet damit den Report.
        /// </summary>
        private void drucken(bool bAlle, string pathReport)
        {
            try
            {
                // The data file has a fixed name and is overwritten on each print, using
                // Encoding.Default.
                string pathDaten = Path.Combine(programdatapath, "reportdaten.txt");
                using (StreamWriter sw = new StreamWriter(pathDaten, false, Encoding.Default))
                {
                    foreach (string key in Report_Kopfdaten)
                    {
                        sw.WriteLine(key + ":" + getUebersetzung(key, "Report"));
                    }
                    foreach (TextBox df in new TextBox[] { dfGeraetetyp, dfGeraetenummer, dfSoftwareVersion, dfSensorNr, dfNexKal, dfEinheit })
                    {
                        // The key is the control name without its first two characters, so
                        // dfGeraetetyp writes "Geraetetyp:" followed by its text.
                        sw.WriteLine(df.Name.Substring(2) + ":" + df.Text);
                    }
                    sw.WriteLine("#############################");
                    foreach (DataGridViewRow row in gridDaten.Rows)
                    {
                        // Without bAlle only selected rows are written; with none selected, the
                        // file holds the header lines alone.
                        if (bAlle || row.Selected)
                        {
                            // Cells are tab-joined in column order, and a null value becomes an
                            // empty string.
                            sw.WriteLine(String.Join("\t", row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value))));
                        }
                    }
                }
                // The order matches Program.Main in Fennetro_Report: data file, report file, the
                // cbPrint index, then reportpath. Only the index is unquoted, and with nothing
                // selected it passes -1, which still parses.
                Process.Start(Path.Combine(workingpath, "Fennetro_Report.exe"),
                    "\"" + pathDaten + "\" \"" + pathReport + "\" " + cbPrint.SelectedIndex + " \"" + reportpath + "\"");
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Drucken der Messdaten", ex, false);
            }
        }

        #endregion
        #region Registerkarten Werkseinstellungen, Gerätetest und Debugmodus (im Data Manager entfernt)

        private void kalibrierungEnde()
        {
        }

        private void timerKalibrierung_Tick(object sender, EventArgs e)
        {
        }

        private void timerFehlertest_Tick(object sender, EventArgs e)
        {
        }

        private void pbIniRelease_Click(object sender, EventArgs e)
        {
        }

        private void pbGerätKonfigurieren_Click(object sender, EventArgs e)
        {
        }

        private void pbFactorySelbsttest_Click(object sender, EventArgs e)
        {
        }

        private void pbKalStarten_Click(object sender, EventArgs e)
        {
        }

        private void pbEditTastenton_Click(object sender, EventArgs e)
        {
        }

        private void pbSaveEinstellungen_Click(object sender, EventArgs e)
        {
        }

        private void pbDateEinstellungen_Click(object sender, EventArgs e)
        {
        }

        private void pbDevicePrint_Click(object sender, EventArgs e)
        {
        }

        private void pbStartSelbsttest_Click(object sender, EventArgs e)
        {
        }

        private void pbFehlerLoeschen_Click(object sender, EventArgs e)
        {
        }

        private void pbCreateKonfig_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
