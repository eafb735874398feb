/*
 * Loads a device configuration from an INI-style file and writes it to the connected device
 * through the main form. The file's MD5 text hash must match its stored HASH value, and its text
 * table address must match the device's; otherwise nothing is sent. Each setting write, and each
 * 44-byte block of the memory image, is skipped once the main form's bKommunikationOK flag is
 * false, and the final flag value decides success. SaveAndLoadKonfiguration runs the save and load
 * routines over a temporary file, and EXCEL_ReadZelle reads one worksheet cell as a
 * German-formatted string.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Security.Cryptography;

namespace Fennetro
{
    public partial class Konfiguration
    {
        /// <summary>
        /// Calls SaveKonfigInDatei on a fresh temporary file, then LoadKonfigAusDatei on that same
        /// file, so the current form state goes out through the same load and upload path as a real
        /// configuration file. The load result is not passed on to the caller.
        /// </summary>
        public void SaveAndLoadKonfiguration(Form1 vfrmMain)
        {
            // a Temp filename
            string tmpFile = Path.GetTempFileName();

            // The save must run before the load, because Path.GetTempFileName only creates an
            // empty file and the load reads whatever the save put there.
            SaveKonfigInDatei(vfrmMain, tmpFile);
            LoadKonfigAusDatei(vfrmMain, tmpFile);
            // A failed delete is swallowed, so a locked or leftover temp file never turns a
            // finished upload into an exception.
            try
            { File.Delete(tmpFile); }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns true only when three things hold: the hash matches, the text table address
        /// matches the device, and bKommunikationOK is still true after the whole upload. A key
        /// whose value does not parse makes the Parse call throw out of the method.
        /// </summary>
        public bool LoadKonfigAusDatei(Form1 vfrmMain, string filename)
        {
            // With de-DE, a comma is the decimal separator and a dot is a group separator. So
            // "0,5" parses as 0.5, while "0.5" in the file parses as 5 for the decimal and float
            // fields.
            CultureInfo provider = new CultureInfo("de-DE");
            
            // Return value: true: Konfiguration erfolgreich, false: Konfiguration abgebrochen
            bool bKonfigOK = false;
            // Three progress steps are counted: i goes 0 and 1 through the two setStatus calls,
            // and the last call jumps straight to 3 of 3.
            int nAnzahlStatusUpdates = 3;
            int i = 0;

            // start progress dialog
            dlgLaufbalken dlgLaufbalken = new dlgLaufbalken();
            dlgLaufbalken.Show();
            dlgLaufbalken.setStatus(i++, nAnzahlStatusUpdates, "Open ACG File");
            vfrmMain.pingen();

            Ini ini = new Ini();

            ini.load(filename);
            dlgLaufbalken.setStatus(i++, nAnzahlStatusUpdates, "Read ACG File");
            vfrmMain.pingen();

            // Byte 0 of this image is written to device address nTexttabelle_Start, and byte i1
            // goes to nTexttabelle_Start + i1 in the upload loop.
            byte[] ibytes = ini.getBytes();

            int nSpeichergroesse;
            // Every value comes from the SPEICHER section. For several settings, -1 means either
            // send a default or skip the write, as handled in the upload branch.
            int nTextSprachen = int.Parse(ini.get("SPEICHER", "nTextSprachen"), provider);
            int nTextZeilen = int.Parse(ini.get("SPEICHER", "nTextZeilen"), provider);
            int nSpracheKonfig = int.Parse(ini.get("SPEICHER", "nSpracheKonfig"), provider);
            int nEinheiten = int.Parse(ini.get("SPEICHER", "nEinheiten"), provider);
            int nEinheitenTabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_EinheitenTabelle_Start"), provider);
            int nEinheitKonfig = int.Parse(ini.get("SPEICHER", "nEinheitKonfig"), provider);
            int nKontrastKonfig = int.Parse(ini.get("SPEICHER", "nKontrastKonfig"), provider);
            decimal nKalibrierkonzentration = decimal.Parse(ini.get("SPEICHER", "nKalibrierkonzentration"), provider);
            int nKalibrierIntervall = int.Parse(ini.get("SPEICHER", "nKalibrierIntervall"), provider);
            int nEinblasvolumen = int.Parse(ini.get("SPEICHER", "nEinblasvolumen"), provider);
            int nUhrzeitZeitverschiebung = int.Parse(ini.get("SPEICHER", "nUhrzeitZeitverschiebung"), provider);
            int nFlaschenkonzentration = int.Parse(ini.get("SPEICHER", "nFlaschenkonzentration"), provider);
            int nLuftdruck = int.Parse(ini.get("SPEICHER", "nLuftdruck"), provider);
            float nTrockengasTestobererGrenzwert = float.Parse(ini.get("SPEICHER", "nTrockengasTestobererGrenzwert"), provider);
            float nTrockengasTestuntererGrenzwert = float.Parse(ini.get("SPEICHER", "nTrockengasTestuntererGrenzwert"), provider);
            float nNassgasTestobererGrenzwert = float.Parse(ini.get("SPEICHER", "nNassgasTestobererGrenzwert"), provider);
            float nNassgasTestuntererGrenzwert = float.Parse(ini.get("SPEICHER", "nNassgasTestuntererGrenzwert"), provider);
            int nTastenton = int.Parse(ini.get("SPEICHER", "nTastenton"), provider);
            int nDataDownloadConstraint = int.Parse(ini.get("SPEICHER", "nDataDownloadConstraint"), provider);
            int nDerateFactor = int.Parse(ini.get("SPEICHER", "nDerateFactor"), provider);
            int nBerechtigungsTabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_BerechtigungsTabelle_Start"), provider);
            int nAnzahlMessdatenZusatzfelder = int.Parse(ini.get("SPEICHER", "nAnzahlMessungZusatzfelder"), provider);
            int nMessdatenZusatzfelderAufbauTabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_MessdatenZusatzfelderAufbauTabelle_Start"), provider);
            int nAnzahlAutomatenkanten = int.Parse(ini.get("SPEICHER", "nAnzahlAutomatenkanten"), provider);
            int nAutomatenkantenTabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_AutomatenTabelle_Start"), provider);
            int nAnzahlAutomatenkantenKalibrierung = int.Parse(ini.get("SPEICHER", "nAnzahlAutomatenkantenKalibrierung"), provider);
            int nAutomatenkantenKalibrierungTabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_AutomatenTabelleKalibrierung_Start"), provider);
            int nFunktionsParameterTabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_ParameterTabelle_Start"), provider);
            int nMessdatensatz_Länge = int.Parse(ini.get("SPEICHER", "nGroesseMessdatensatz"), provider);
            int nMessdatentabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_MessdatenTabelle_Start"), provider);
            int nTexttabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_TextTabelle_Start"), provider);
            // The key nSpeicheradresse_ParameterTabelle_Next is stored here. When the text table
            // addresses match, it replaces nMessdatentabelle_Start, so the upload ends at this
            // address rather than at the file's measurement table start.
            int nMesszaehlerTabelle_Start = int.Parse(ini.get("SPEICHER", "nSpeicheradresse_ParameterTabelle_Next"), provider);
            // Only the value 1 turns clock synchronisation on; 0 or any other number leaves it
            // off.
            bool bUhrzeitsyncronisieren = int.Parse(ini.get("SPEICHER", "bUhrzeitsyncronisieren"), provider) == 1;
            // The two hashes are compared as plain strings, so a difference in case or spacing
            // counts as a mismatch just like a changed value.
            string texthash = ini.getMD5();
            string datahash = ini.get("HASH", "Value");
            dlgLaufbalken.setStatus(nAnzahlStatusUpdates, nAnzahlStatusUpdates, "Load ACG File Finished");

            // Hash comparison
            if (texthash != datahash)
            {
                // On a mismatch nothing is sent to the device and the method returns false.
                MessageBox.Show(vfrmMain.getUebersetzung("msgboxInvalidINI", "Messagebox"),
                      "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            // Upload parameters if start address of text content is conform
            {
                // The device reports where its text table starts. The file's image is only
                // uploaded when it was built for that same address, because every block address is
                // computed from nTexttabelle_Start.
                int nAdresseTexttabelle = vfrmMain.alcoGetAdresseTexttabelle();
                if (nTexttabelle_Start == nAdresseTexttabelle)
                {
                    // only text configuration
                    nMessdatentabelle_Start = nMesszaehlerTabelle_Start;
                    // alle texte upload
                    vfrmMain.PingEnable(false);
                    // Allgemeine Konfiguration
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAnzahlMessungen(true, 0);
                    // The measurement and zero-measurement counters have just been reset to 0.
                    // Each write below first checks bKommunikationOK, so after the first write
                    // that clears the flag, every later write and the block upload are skipped.
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAnzahlNullMessungen(true, 0);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAnzahlSprachen(true, nTextSprachen);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAnzahlTexteProSprache(true, nTextZeilen);
                    if (vfrmMain.bKommunikationOK)
                    {
                        // For language, unit and contrast, -1 in the file sends a default instead:
                        // language 1, unit 1, contrast 50.
                        if (nSpracheKonfig != -1)
                            vfrmMain.alcoSetGetAktuelleSprache(true, nSpracheKonfig);
                        else
                            vfrmMain.alcoSetGetAktuelleSprache(true, 1);
                    }
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAnzahlEinheiten(true, nEinheiten);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAdresseEinheitentabelle(true, nEinheitenTabelle_Start);
                    if (vfrmMain.bKommunikationOK)
                    {
                        if (nEinheitKonfig != -1)
                            vfrmMain.alcoSetGetAktuelleEinheit(true, nEinheitKonfig);
                        else
                            vfrmMain.alcoSetGetAktuelleEinheit(true, 1);
                    }
                    if (vfrmMain.bKommunikationOK)
                    {
                        if (nKontrastKonfig != -1)
                            vfrmMain.alcoSetGetKontrast(true, nKontrastKonfig);
                        else
                            vfrmMain.alcoSetGetKontrast(true, 50);
                    }
                    // For these settings, -1 skips the write, so the device keeps its current
                    // value. A -1 in the file parses to exactly -1, so the decimal and float
                    // comparisons match it.
                    if (vfrmMain.bKommunikationOK && nKalibrierkonzentration != -1)
                        vfrmMain.alcoSetGetKalibrierKonzentration(true, nKalibrierkonzentration);
                    if (vfrmMain.bKommunikationOK && nKalibrierIntervall != -1)
                        vfrmMain.alcoSetGetKalibrierIntervall(true, nKalibrierIntervall);
                    if (vfrmMain.bKommunikationOK && nEinblasvolumen != -1)
                    {
                        // alcoSetGetEinblasvolumen takes no value argument, so the volume is first
                        // placed in the dfEdEinblas text box for the send to pick up.
                        vfrmMain.dfEdEinblas.Text = nEinblasvolumen.ToString();
                        vfrmMain.alcoSetGetEinblasvolumen(true);
                    }
                    if (vfrmMain.bKommunikationOK)
                    {
                        // The device clock is set to the PC's local time shifted by whole hours.
                        // For example, 14:00 with an offset of -1 sends 13:00.
                        if (bUhrzeitsyncronisieren)
                            vfrmMain.alcoSetGetDatumUhrzeit(true, DateTime.Now.AddHours(nUhrzeitZeitverschiebung));
                    }
                    if (vfrmMain.bKommunikationOK && nFlaschenkonzentration != -1)
                        vfrmMain.alcoSetGetFlaschenkonzentration(true, nFlaschenkonzentration);
                    if (vfrmMain.bKommunikationOK && nLuftdruck != -1)
                        vfrmMain.alcoSetGetLuftdruck(true, nLuftdruck);
                    if (vfrmMain.bKommunikationOK && nTrockengasTestobererGrenzwert != -1)
                        vfrmMain.alcoSetGetTrockengasTestobererGrenzwert(true, nTrockengasTestobererGrenzwert);
                    if (vfrmMain.bKommunikationOK && nTrockengasTestuntererGrenzwert != -1)
                        vfrmMain.alcoSetGetTrockengasTestuntererGrenzwert(true, nTrockengasTestuntererGrenzwert);
                    if (vfrmMain.bKommunikationOK && nNassgasTestobererGrenzwert != -1)
                        vfrmMain.alcoSetGetNassgasTestobererGrenzwert(true, nNassgasTestobererGrenzwert);
                    if (vfrmMain.bKommunikationOK && nNassgasTestuntererGrenzwert != -1)
                        vfrmMain.alcoSetGetNassgasTestuntererGrenzwert(true, nNassgasTestuntererGrenzwert);
                    if (vfrmMain.bKommunikationOK && nTastenton != -1)
                    {
                        // Any nonzero value ticks the checkbox, which alcoSetGetTastenTon then
                        // sends, since it also takes no value argument.
                        if (nTastenton == 0)
                            vfrmMain.cbTastenton.Checked = false;
                        else
                            vfrmMain.cbTastenton.Checked = true;
                        vfrmMain.alcoSetGetTastenTon(true);
                    }
                    // The counts and table addresses from here on have no -1 check and are always
                    // sent while communication is up.
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAdresseBerechtigungstabelle(true, nBerechtigungsTabelle_Start);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAnzahlMessdatenzusatzfelder(true, nAnzahlMessdatenZusatzfelder);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAdresseMessdatenZusatzfelderAufbautabelle(true, nMessdatenZusatzfelderAufbauTabelle_Start);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAnzahlAutomatenkanten(true, nAnzahlAutomatenkanten);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAdresseAutomatentabelle(true, nAutomatenkantenTabelle_Start);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAnzahlAutomatenkantenKalibrierung(true, nAnzahlAutomatenkantenKalibrierung);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAdresseAutomatentabelleKalibrierung(true, nAutomatenkantenKalibrierungTabelle_Start);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAdresseFunktionsParameterTabelle(true, nFunktionsParameterTabelle_Start);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetMessdatensatz_Länge(true, nMessdatensatz_Länge);
                    if (vfrmMain.bKommunikationOK)
                        vfrmMain.alcoSetGetAdresseMessdatentabelle(true, nMessdatentabelle_Start);
                    // Texttabelle, alles bis zum Start der Messdaten
                    int nDataLen = 44;
                    // Example: a text start of 4096 (0x1000) and an end of 4352 (0x1100) give 256
                    // bytes. That is five 44-byte blocks at 4096, 4140 and so on up to 4272, then
                    // one 36-byte block at 4316. A size of zero or less sends nothing.
                    nSpeichergroesse = nMessdatentabelle_Start - nTexttabelle_Start;
                    dlgLaufbalken.setStatusUpload(0, nSpeichergroesse);
                    int i1 = 0;
                    // ibytes must hold at least nSpeichergroesse bytes, otherwise Array.Copy
                    // throws on the last blocks.
                    while (i1 < nSpeichergroesse)
                    {
                        // On lost communication the loop stops and leaves the progress bar at the
                        // last block sent.
                        if (!vfrmMain.bKommunikationOK) break;
                        // Only the final block is shortened, to the bytes that remain. Because it
                        // is the last one, nDataLen never needs to be restored.
                        if (nSpeichergroesse - i1 < nDataLen)
                            nDataLen = nSpeichergroesse - i1;
                        byte[] bBlockdaten = new byte[nDataLen];
                        Array.Copy(ibytes, i1, bBlockdaten, 0, nDataLen);
                        if (vfrmMain.bKommunikationOK)
                            vfrmMain.alcoSetGetEEPromSpeicherbereich(true, nTexttabelle_Start + i1, nDataLen, bBlockdaten);
                        // Statusdialog aktualisieren
                        dlgLaufbalken.setStatusUpload(i1 + nDataLen, nSpeichergroesse);
                        // Datenposition verschieben
                        i1 += nDataLen;
                    }
                    // Ende Upload all texts
                    vfrmMain.PingEnable(true);
                    // Erfolgreiche Untersuchung bestätigen
                    if (vfrmMain.bKommunikationOK)
                    {
                        // Success is confirmed only after the upload, so a communication loss
                        // during any write or block makes the method return false.
                        bKonfigOK = true;
                        // Zusammenfassung anzeigen:
                        string Output = "Die Datenübertragung wurde erfolgreich abgeschlossen! \r\n";
                        Output += "\r\nText Tabelle\r\n";
                        Output += "Startpunkt : " + nTexttabelle_Start.ToString() + "  0x" + nTexttabelle_Start.ToString("X6") + "\r\n";
                        // Each table size is the gap to the next table's start, in this order:
                        // text, units, permissions, extra fields, state machine, parameters,
                        // measurement data. If the file's addresses are not ascending, a size
                        // shows as negative.
                        Output += "grösse : " + (nEinheitenTabelle_Start - nTexttabelle_Start).ToString() + " byte\r\n";
                        Output += "\r\nEinheiten Tabelle\r\n";
                        Output += "Startpunkt : " + nEinheitenTabelle_Start.ToString() + "  0x" + nEinheitenTabelle_Start.ToString("X6") + "\r\n";
                        Output += "grösse : " + (nBerechtigungsTabelle_Start - nEinheitenTabelle_Start).ToString() + " byte\r\n";
                        Output += "\r\nBerechtigungs Tabelle\r\n";
                        Output += "Startpunkt : " + nBerechtigungsTabelle_Start.ToString() + "  0x" + nBerechtigungsTabelle_Start.ToString("X6") + "\r\n";
                        Output += "grösse : " + (nMessdatenZusatzfelderAufbauTabelle_Start - nBerechtigungsTabelle_Start).ToString() + " byte\r\n";
                        Output += "\r\nMessdaten Zusatzfelder Tabelle\r\n";
                        Output += "Startpunkt : " + nMessdatenZusatzfelderAufbauTabelle_Start.ToString() + "  0x" + nMessdatenZusatzfelderAufbauTabelle_Start.ToString("X6") + "\r\n";
                        Output += "grösse : " + (nAutomatenkantenTabelle_Start - nMessdatenZusatzfelderAufbauTabelle_Start).ToString() + " byte\r\n";
                        Output += "\r\nAutomaten Tabelle\r\n";
                        Output += "Startpunkt : " + nAutomatenkantenTabelle_Start.ToString() + "  0x" + nAutomatenkantenTabelle_Start.ToString("X6") + "\r\n";
                        Output += "grösse : " + (nFunktionsParameterTabelle_Start - nAutomatenkantenTabelle_Start).ToString() + " byte\r\n";
                        Output += "\r\nParameter Tabelle\r\n";
                        Output += "Startpunkt : " + nFunktionsParameterTabelle_Start.ToString() + "  0x" + nFunktionsParameterTabelle_Start.ToString("X6") + "\r\n";
                        // The measurement start here is the replaced value, so this size runs up
                        // to nSpeicheradresse_ParameterTabelle_Next.
                        Output += "grösse : " + (nMessdatentabelle_Start - nFunktionsParameterTabelle_Start).ToString() + " byte\r\n";
                        Output += "\r\nMessdaten\r\n";
                        Output += "Startpunkt : " + nMessdatentabelle_Start.ToString() + "  0x" + nMessdatentabelle_Start.ToString("X6") + "\r\n";
                        // 0x40000 (262144) is taken as the end of device memory. Example: a
                        // measurement start of 4352 leaves 257792 bytes, and with a record length
                        // of 32 that gives 8056 records by integer division. A record length of 0
                        // throws DivideByZeroException.
                        nSpeichergroesse = 0x40000 - nMessdatentabelle_Start;
                        int nMessdatensaetze = nSpeichergroesse / nMessdatensatz_Länge;
                        Output += "grösse : " + nSpeichergroesse.ToString() + " byte\r\n";
                        Output += "maximale Anzahl Messdaten: " + nMessdatensaetze.ToString() + "\r\n";
                        // The summary is shown in the progress dialog's text field rather than in
                        // a message box.
                        dlgLaufbalken.mlZusammenfassung.Text = Output;
                    }
                    else
                    {
                        // This branch means communication dropped during the writes or the upload.
                        MessageBox.Show("Die Datenübertragung wurde abgebrochen!");
                    }
                }
                else
                {
                    // The message shows both addresses so the user can see which device layout the
                    // file was built for.
                    string prMessage = "Texttabelle der Konigurationsdatei (" + nTexttabelle_Start.ToString() + ") passt nicht zum Gerät (" + nAdresseTexttabelle.ToString() + ").";
                    MessageBox.Show(prMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // False also covers the hash mismatch and address mismatch branches.
            return bKonfigOK;
        }

        /// <summary>
        /// Takes the column before the row, but Excel's Cells indexer takes the row first, so the
        /// arguments are swapped at the lookup. An empty cell or a null range gives "". A numeric
        /// cell is formatted with de-DE, so 1.5 comes back as "1,5".
        /// </summary>
        private string EXCEL_ReadZelle(Microsoft.Office.Interop.Excel.Application appExcel, int nSpalte, int nZeile)
        {
            CultureInfo provider = new CultureInfo("de-DE");
            Microsoft.Office.Interop.Excel.Range range = (Microsoft.Office.Interop.Excel.Range)appExcel.Cells[nZeile, nSpalte];
            if (range != null)
            {
                if (range.Value2 != null)
                    return range.Value2.ToString(provider);
                else
                    return "";
            }
            return "";
        }


    }
}
