/*
 * Reads and writes a connected device's settings, error counters, calibration data, language and
 * unit lists, EEPROM blocks and stored measurement records. Each operation logs a label with
 * mitschneidenBefehl and sends a numbered command through SendTo, alcoSetGetZahl or the
 * lower-level _SendTo/ReadFrom pair. Most methods take bSet: when true, the value comes from a
 * parameter or a text box and is written; when false, the device's value is read; either way the
 * reply is shown in the form. The access level that comes back (Stufe/ErlaubteStufe) drives
 * visibility: 0 hides label and field, 1 shows them read-only, 17 shows them editable, and any
 * other value leaves them unchanged. The three measurement-count methods are gated on
 * geraeteSWDatum, which only alcoGetSoftwareDatum sets, so that call has to come first;
 * alcoGetSoftwareversion should run just before it because the date is appended to the version
 * text.
 */
using System;

using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;


namespace Fennetro
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Only firmware dated on or after the cut-off in the code is queried, with command 80 as a
        /// three-byte number. Older firmware skips the device entirely, and so does the default
        /// date left by a failed alcoGetSoftwareDatum.
        /// </summary>
        public bool alcoSetGetGeraetAnzMessungen(bool bSet, int nAnzahlMessungen)
        {
            if (geraeteSWDatum >= new DateTime(2012, 7, 1))
            {
                Object Wert = 0;
                byte Stufe = 0;

                if (bSet)
                    Wert = nAnzahlMessungen;
                mitschneidenBefehl("AnzahlMesswerte");
                bool bRet = SendTo(80, DatenFormat._Zahl3Byte, bSet, ref Wert, ref Stufe);
                // This cast runs whether or not the call succeeded; after a failed read the count
                // is 0.
                AnzMessungenGeraet = (int)Wert;
                if (bRet)
                    dfGeraetAnzMessungen.Text = Wert.ToString();
                else
                    dfGeraetAnzMessungen.Text = "";

                // Stufe starts at 0, so unless SendTo reports a level the field ends up hidden.
                // Levels 1 and 17 act the same here because this field is display-only.
                if (Stufe == 0)
                {
                    lbGeraetAnzMessungen.Visible = false;
                    dfGeraetAnzMessungen.Visible = false;
                }
                else if (Stufe == 1)
                {
                    lbGeraetAnzMessungen.Visible = true;
                    dfGeraetAnzMessungen.Visible = true;
                }
                else if (Stufe == 17)
                {
                    lbGeraetAnzMessungen.Visible = true;
                    dfGeraetAnzMessungen.Visible = true;
                }

                return bRet;
            }
            // Below the cut-off the field is blanked and hidden, yet true is returned, so callers
            // treat the missing feature as a success.
            dfGeraetAnzMessungen.Text = "";
            lbGeraetAnzMessungen.Visible = false;
            dfGeraetAnzMessungen.Visible = false;
            return true;


        }

        /// <summary>
        /// Same date gate and visibility handling as the total count, using command 81; unlike that
        /// method, the value is kept only in the text box, not in a field.
        /// </summary>
        public bool alcoSetGetGeraetAnz1mgl(bool bSet, int nAnzahlMessungen)
        {
            if (geraeteSWDatum >= new DateTime(2012, 7, 1))
            {
                Object Wert = "";
                byte Stufe = 0;

                if (bSet)
                    Wert = nAnzahlMessungen;
                mitschneidenBefehl("AnzahlMesswerte > 1mg/L");
                bool bRet = SendTo(81, DatenFormat._Zahl3Byte, bSet, ref Wert, ref Stufe);
                if (bRet)
                    dfGeraetAnz1mgl.Text = Wert.ToString();
                else
                    dfGeraetAnz1mgl.Text = "";

                if (Stufe == 0)
                {
                    lbGeraetAnz1mgl.Visible = false;
                    dfGeraetAnz1mgl.Visible = false;
                }
                else if (Stufe == 1)
                {
                    lbGeraetAnz1mgl.Visible = true;
                    dfGeraetAnz1mgl.Visible = true;
                }
                else if (Stufe == 17)
                {
                    lbGeraetAnz1mgl.Visible = true;
                    dfGeraetAnz1mgl.Visible = true;
                }
                return bRet;
            }
            dfGeraetAnz1mgl.Text = "";
            lbGeraetAnz1mgl.Visible = false;
            dfGeraetAnz1mgl.Visible = false;
            return true;

        }

        /// <summary>
        /// Command 82 returns the average concentration as an integer. It is shown divided by one
        /// million with five decimals, e.g. 1234567 becomes 1.23457, using the current culture's
        /// decimal separator.
        /// </summary>
        public bool alcoSetGetGeraetKonzentration(bool bSet, int nKonzentration)
        {
            if (geraeteSWDatum >= new DateTime(2012, 7, 1))
            {
                Object Wert = "";
                byte Stufe = 0;

                if (bSet)
                    Wert = nKonzentration;

                mitschneidenBefehl("Durchschnittskonzentration");
                bool bRet = SendTo(82, DatenFormat._Zahl3Byte, bSet, ref Wert, ref Stufe);
                if (bRet)
                {
                    // The cast to int throws if Wert is not an int, and Wert starts as an empty
                    // string. The catch logs the raw value through errorlog and blanks the field
                    // instead of letting the exception escape.
                    try
                    {
                        float k = (int)Wert;
                        dfGeraetKonzentration.Text = (k / 1000000).ToString("F5");
                    }
                    catch (Exception e)
                    {
                        errorlog("Fehler Umrechnung Durchschnittskonzentration '" + Wert.ToString() + "'.", e, false);
                        dfGeraetKonzentration.Text = "";
                    }

                }
                else
                    dfGeraetKonzentration.Text = "";

                if (Stufe == 0)
                {
                    lbGeraetKonzentration.Visible = false;
                    dfGeraetKonzentration.Visible = false;
                }
                else if (Stufe == 1)
                {
                    lbGeraetKonzentration.Visible = true;
                    dfGeraetKonzentration.Visible = true;
                }
                else if (Stufe == 17)
                {
                    lbGeraetKonzentration.Visible = true;
                    dfGeraetKonzentration.Visible = true;
                }
                return bRet;
            }
            dfGeraetKonzentration.Text = "";
            lbGeraetKonzentration.Visible = false;
            dfGeraetKonzentration.Visible = false;
            return true;
        }


        /// <summary>
        /// Not date-gated. In set mode the edit box is parsed before anything is sent, so
        /// non-numeric text throws FormatException and nothing reaches the device. Afterwards both
        /// the edit box and its display-only copy show the device's value, or both are blanked on
        /// failure.
        /// </summary>
        public bool alcoSetGetKalibierintegral(bool bSet)
        {
            Object Wert = "";
            byte Stufe = 0;

            if (bSet)
                Wert = Int32.Parse(dfEdKalIntegral.Text);
            mitschneidenBefehl("Kalibierintegral");
            bool bRet = SendTo(16, DatenFormat._Zahl3Byte, bSet, ref Wert, ref Stufe);
            if (bRet)
            {
                dfEdKalIntegral.Text = Wert.ToString();
                dfKalIntegral.Text = Wert.ToString();
            }
            else
            {
                dfEdKalIntegral.Text = "";
                dfKalIntegral.Text = "";
            }

            // The edit box becomes writable only at level 17; levels 0 and 1 both force ReadOnly,
            // and level 0 also hides the display copy.
            if (Stufe == 0)
            {
                lbEdKalIntegral.Visible = false;
                dfEdKalIntegral.Visible = false;
                dfEdKalIntegral.ReadOnly = true;

                lbKalIntegral.Visible = false;
                dfKalIntegral.Visible = false;
            }
            else if (Stufe == 1)
            {
                lbEdKalIntegral.Visible = true;
                dfEdKalIntegral.Visible = true;
                dfEdKalIntegral.ReadOnly = true;

                lbKalIntegral.Visible = true;
                dfKalIntegral.Visible = true;
            }
            else if (Stufe == 17)
            {
                lbEdKalIntegral.Visible = true;
                dfEdKalIntegral.Visible = true;
                dfEdKalIntegral.ReadOnly = false;

                lbKalIntegral.Visible = true;
                dfKalIntegral.Visible = true;
            }
            return bRet;
        }

        /// <summary>
        /// Same pattern as the calibration integral, but with command 17 and a two-byte number
        /// format.
        /// </summary>
        public bool alcoSetGetFlowkorrektur(bool bSet)
        {
            Object Wert = "";
            byte Stufe = 0;

            if (bSet)
                Wert = Int32.Parse(dfEdFlowkorrektur.Text);
            mitschneidenBefehl("Flowkorrektur");
            bool bRet = SendTo(17, DatenFormat._Zahl2Byte, bSet, ref Wert, ref Stufe);
            if (bRet)
            {
                dfEdFlowkorrektur.Text = Wert.ToString();
                dfFlowkorrektur.Text = Wert.ToString();
            }
            else
            {
                dfEdFlowkorrektur.Text = "";
                dfFlowkorrektur.Text = "";
            }


            if (Stufe == 0)
            {
                lbEdFlowkorrektur.Visible = false;
                dfEdFlowkorrektur.Visible = false;
                dfEdFlowkorrektur.ReadOnly = true;

                lbFlowkorrektur.Visible = false;
                dfFlowkorrektur.Visible = false;
            }
            else if (Stufe == 1)
            {
                lbEdFlowkorrektur.Visible = true;
                dfEdFlowkorrektur.Visible = true;
                dfEdFlowkorrektur.ReadOnly = true;

                lbFlowkorrektur.Visible = true;
                dfFlowkorrektur.Visible = true;
            }
            else if (Stufe == 17)
            {
                lbEdFlowkorrektur.Visible = true;
                dfEdFlowkorrektur.Visible = true;
                dfEdFlowkorrektur.ReadOnly = false;

                lbFlowkorrektur.Visible = true;
                dfFlowkorrektur.Visible = true;
            }
            return bRet;
        }

        /// <summary>
        /// The version string replaces the text box only on success; on failure the previous text
        /// stays.
        /// </summary>
        public bool alcoGetSoftwareversion()
        {
            Object Wert = "";
            byte Stufe = 0;
            mitschneidenBefehl("Softwareversion");
            bool bRet = SendTo(18, DatenFormat._WideString, false, ref Wert, ref Stufe);
            if (bRet)
            {
                dfSoftwareVersion.Text=(String)Wert;
            }
            return bRet;
        }

        public bool alcoGetSoftwareDatum()
        {
            Object Wert = DateTime.Now;
            // geraeteSWDatum is reset to the default DateTime before the query. A failed read
            // therefore leaves it below the cut-off, and the three date-gated methods hide their
            // fields.
            geraeteSWDatum = new DateTime();
            byte Stufe = 0;
            mitschneidenBefehl("SoftwareDatum");
            bool bRet = SendTo(19, DatenFormat._Date, false, ref Wert, ref Stufe);
            if (bRet)
            {
                geraeteSWDatum = (DateTime)Wert;
                // Appends to the version text rather than replacing it, so alcoGetSoftwareversion
                // must run just before. Calling this twice in a row shows the date twice.
                dfSoftwareVersion.Text += " / " + ((DateTime)Wert).ToShortDateString();
            }
            return bRet;
        }

        /// <summary>
        /// Set mode parses dfLetzteKal with the current culture, and the reply is written back as a
        /// short date in the same culture, so the box round-trips. On failure the box keeps its old
        /// contents instead of being cleared.
        /// </summary>
        public bool alcoSetGetLetzteKalibrierung(bool bSet)
        {
            Object Wert = DateTime.MinValue;
            if (bSet)
                Wert = DateTime.Parse(dfLetzteKal.Text);
            byte Stufe = 0;
            mitschneidenBefehl("LetzteKalibrierung");
            bool bRet = SendTo(20, DatenFormat._Date, bSet, ref Wert, ref Stufe);
            if (bRet)
            {
                dfLetzteKal.Text = ((DateTime)Wert).ToShortDateString();
            }
            // Level 0 hides the box but, unlike levels 1 and 17, leaves its ReadOnly state as it
            // was.
            if (Stufe == 0)
            {
                lbLetzteKal.Visible = false;
                dfLetzteKal.Visible = false;
            }
            else if (Stufe == 1)
            {
                lbLetzteKal.Visible = true;
                dfLetzteKal.Visible = true;
                dfLetzteKal.ReadOnly = true;
            }
            else if (Stufe == 17)
            {
                lbLetzteKal.Visible = true;
                dfLetzteKal.Visible = true;
                dfLetzteKal.ReadOnly = false;
            }

            return bRet;
        }

        /// <summary>
        /// Same as the last-calibration method but with command 21. The result is also mirrored
        /// into dfNexKal, whose label and field follow the same visibility rules.
        /// </summary>
        public bool alcoSetGetNächsteKalibrierung(bool bSet)
        {
            Object Wert = DateTime.MinValue;
            if (bSet)
                Wert = DateTime.Parse(dfNaechsteKal.Text);
            byte Stufe = 0;
            mitschneidenBefehl("NächsteKalibrierung");
            bool bRet = SendTo(21, DatenFormat._Date, bSet, ref Wert, ref Stufe);
            if (bRet)
            {
                dfNaechsteKal.Text = ((DateTime)Wert).ToShortDateString();
                dfNexKal.Text = dfNaechsteKal.Text;
            }
            if (Stufe == 0)
            {
                lbNaechsteKal.Visible = false;
                dfNaechsteKal.Visible = false;

                lbNexKal.Visible = false;
                dfNexKal.Visible = false;
            }
            else if (Stufe == 1)
            {
                lbNaechsteKal.Visible = true;
                dfNaechsteKal.Visible = true;
                dfNaechsteKal.ReadOnly = true;

                lbNexKal.Visible = true;
                dfNexKal.Visible = true;
            }
            else if (Stufe == 17)
            {
                lbNaechsteKal.Visible = true;
                dfNaechsteKal.Visible = true;
                dfNaechsteKal.ReadOnly = false;

                lbNexKal.Visible = true;
                dfNexKal.Visible = true;
            }
            return bRet;
        }

        /// <summary>
        /// Error counters go through alcoSetGetZahl with a one-byte format. The returned access
        /// level is not used, so these methods never change the counter fields' visibility; on
        /// failure the box is blanked.
        /// </summary>
        public bool alcoSetGetFehlerzählerLEDRot(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerRot.Text);

            bool bRet = alcoSetGetZahl(70, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler LED Rot");
            if (bRet)
            {
                dfFehlerzählerRot.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerRot.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerLEDGruen(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerGruen.Text);

            bool bRet = alcoSetGetZahl(71, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler LED Grün");
            if (bRet)
            {
                dfFehlerzählerGruen.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerGruen.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerLEDGelb(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerGelb.Text);

            bool bRet = alcoSetGetZahl(72, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler LED Gelb");
            if (bRet)
            {
                dfFehlerzählerGelb.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerGelb.Text = "";
            }
            return bRet;
        }

        /// <summary>
        /// The remaining counters repeat the red-LED pattern with other command numbers; only the
        /// text box and the log label differ.
        /// </summary>
        public bool alcoSetGetFehlerzählerSignalgeber(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerSignal.Text);

            bool bRet = alcoSetGetZahl(24, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler Signalgeber");
            if (bRet)
            {
                dfFehlerzählerSignal.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerSignal.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerProbe(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerProbe.Text);

            bool bRet = alcoSetGetZahl(25, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler Probe");
            if (bRet)
            {
                dfFehlerzählerProbe.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerProbe.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerTemperatur(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerTemperatur.Text);

            bool bRet = alcoSetGetZahl(26, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler Temperatur");
            if (bRet)
            {
                dfFehlerzählerTemperatur.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerTemperatur.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerSpeicher(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerSpeicher.Text);

            bool bRet = alcoSetGetZahl(27, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler Speicher");
            if (bRet)
            {
                dfFehlerzählerSpeicher.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerSpeicher.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerRTC(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerRTC.Text);

            bool bRet = alcoSetGetZahl(28, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler RTC");
            if (bRet)
            {
                dfFehlerzählerRTC.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerRTC.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerAlkoholSensor(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerAlkoholSensor.Text);
            // Unlike the other counters, this one logs its label directly before calling
            // alcoSetGetZahl, which receives the same label.
            mitschneidenBefehl("Fehlerzähler Alkoholsensor");
            bool bRet = alcoSetGetZahl(29, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler Alkoholsensor");
            if (bRet)
            {
                dfFehlerzählerAlkoholSensor.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerAlkoholSensor.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerEinblasfehler(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerEinblasfehler.Text);

            bool bRet = alcoSetGetZahl(30, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler Einblasfehler");
            if (bRet)
            {
                dfFehlerzählerEinblasfehler.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerEinblasfehler.Text = "";
            }
            return bRet;
        }

        public bool alcoSetGetFehlerzählerKalfehler(bool bSet)
        {
            byte ErlaubteStufe = 0;
            int Wert = 0;
            if (bSet)
                Wert = Int32.Parse(dfFehlerzählerKalfehler.Text);

            bool bRet = alcoSetGetZahl(31, bSet, ref Wert, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Fehlerzähler Kalibrierfehler");
            if (bRet)
            {
                dfFehlerzählerKalfehler.Text = Wert.ToString();
            }
            else
            {
                dfFehlerzählerKalfehler.Text = "";
            }
            return bRet;
        }

        /// <summary>
        /// Returns whatever alcoSetGetZahl left in the ref parameter. The helper's bool result is
        /// not passed on, and no access level is applied to any control.
        /// </summary>
        public int alcoSetGetAnzahlSprachen(bool bSet, int nAnzahlSprachen)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(32, bSet, ref nAnzahlSprachen, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "AnzahlSprachen");
            return nAnzahlSprachen;

        }

        /// <summary>
        /// Besides returning the language number, applies the access level to both the read-only
        /// name box and the selection combo. Level 1 shows the combo but disabled; only level 17
        /// enables it.
        /// </summary>
        public int alcoSetGetAktuelleSprache(bool bSet, int nAktuelleSprache)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(34, bSet, ref nAktuelleSprache, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "AktuelleSprache");

            if (ErlaubteStufe == 0)
            {
                lbSprache.Visible = false;
                dfSprache.Visible = false;

                lbEditSprache.Visible = false;
                cbEditSprache.Visible = false;
                cbEditSprache.Enabled = false;
            }
            else if (ErlaubteStufe == 1)
            {
                lbSprache.Visible = true;
                dfSprache.Visible = true;

                lbEditSprache.Visible = true;
                cbEditSprache.Visible = true;
                cbEditSprache.Enabled = false;
            }
            else if (ErlaubteStufe == 17)
            {
                lbSprache.Visible = true;
                dfSprache.Visible = true;

                lbEditSprache.Visible = true;
                cbEditSprache.Visible = true;
                cbEditSprache.Enabled = true;
            }
            return nAktuelleSprache;
        }

        public int alcoSetGetAnzahlTexteProSprache(bool bSet, int n)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(35, bSet, ref n, ref ErlaubteStufe, DatenFormat._Zahl2Byte, "AnzahlTexteProSprache");
            return n;
        }

        /// <summary>
        /// Reads command 36 as a two-byte number. The success flag is not used; the initial boxed 0
        /// is what comes back if SendTo leaves Wert unchanged.
        /// </summary>
        public int alcoGetAdresseTexttabelle()
        {
            Object Wert = (int)0;
            byte ErlaubteStufe = 0;
            mitschneidenBefehl("AdresseTexttabelle");
            bool bRet = SendTo(36, DatenFormat._Zahl2Byte, false, ref Wert, ref ErlaubteStufe);
            return (int)Wert;
        }

        /// <summary>
        /// Transfers nLen bytes starting at nAdresse in chunks of at most 44 bytes with command 37,
        /// and returns the bytes read back. Every request starts with a four-byte header: the
        /// address as three little-endian bytes, then the chunk length. For example, nAdresse
        /// 0x012345 and nLen 100 give chunks at 0x012345 (44 bytes), 0x012371 (44) and 0x01239D
        /// (12); the first header is 0x45, 0x23, 0x01, 44.
        /// </summary>
        public byte[] alcoSetGetEEPromSpeicherbereich(bool bSet, int nAdresse, int nLen, byte[] Speicher)
        {
            Object Wert = (int)0;
            byte ErlaubteStufe = 0;
            // erg is allocated at full length up front; chunks that fail are never copied into it,
            // so their positions stay zero.
            byte[] erg = new byte[nLen];

            for (int pos = 0; pos < nLen; pos += 44)
            {
                int len = nLen - pos;
                if (len > 44)
                    len = 44;

                int adr = nAdresse + pos;

                // In write mode the chunk's data follows the header; Array.Copy throws if Speicher
                // is shorter than pos + len.
                if (bSet)
                {
                    byte[] pbData = new byte[len + 4];
                    pbData[0] = (byte)(adr & 0xFF);
                    pbData[1] = (byte)((adr >> 8) & 0xFF);
                    pbData[2] = (byte)((adr >> 16) & 0xFF);
                    pbData[3] = (byte)(len);
                    Array.Copy(Speicher, pos, pbData, 4, len);
                    Wert = pbData;
                }
                else
                {
                    Wert = new byte[4]{ (byte)(adr & 0xFF),
                                        (byte)((adr >> 8) & 0xFF),
                                        (byte)((adr >> 16) & 0xFF),
                                        (byte)(len)};
                }


                mitschneidenBefehl("Speicherbereich " + len.ToString() + " byte");
                // Both modes pass true as the set flag, so the header in Wert goes out as payload;
                // afterwards the code treats Wert as the byte array the device returned for this
                // chunk.
                bool bRet = SendTo(37, DatenFormat._ByteArray, true, ref Wert, ref ErlaubteStufe);

                // The reply must be exactly len bytes long. A write is verified by comparing each
                // echoed byte with the source, stopping at the first mismatch. A mismatch or a
                // wrong length shows a message box, appends to mitschnitt, clears bKommunikationOK
                // and skips copying this chunk, but the loop carries on with the next chunk.
                if (((byte[])Wert).Length == len)
                {
                    if (bSet)
                        for (int i = 0; i < len; i++)
                        {
                            bRet = ((byte[])Wert)[i] == Speicher[i + pos];
                            if (!bRet)
                            {
                                String sMeldung = "Fehler beim Schreiben von Daten in dem EEProm! \r\n" +
                                    "Die zurückgelesenen Daten stimmen nicht mit den zu schreibenden überein!";
                                mitschnitt.AppendLine(sMeldung);
                                MessageBox.Show(sMeldung);
                                bKommunikationOK = false;
                                mitschneidenBefehl("bKommunikationOK: " + bKommunikationOK.ToString());
                                break;
                            }
                        }
                    if (bRet)
                        Array.Copy((byte[])Wert, 0, erg, pos, len);
                }
                else
                {
                    String sMeldung = "Fehler beim Lesen von Daten aus dem EEProm! \r\n" +
                        "Länge der gelesen Daten simmen nicht mit der angeforderten Länge überein!";
                    mitschnitt.AppendLine(sMeldung);
                    MessageBox.Show(sMeldung);
                    bKommunikationOK = false;
                    mitschneidenBefehl("bKommunikationOK: " + bKommunikationOK.ToString());
                }

            }
            // The whole-buffer check runs only for a non-empty range, and only while
            // bKommunikationOK is true; that flag also reflects calls made before this one. For
            // nLen 0 no chunk is sent and an empty array is returned.
            if ((nLen > 0)&&(bKommunikationOK))
            {
                if (bSet)
                {
                    // Compares the whole source with erg. If Speicher holds fewer than nLen bytes,
                    // the generic error message is shown instead and the flag is cleared.
                    if ((Speicher.Length >= nLen) && (erg.Length == nLen))
                    {
                        bool b = true;
                        for (int i = 0; i < nLen; i++)
                        {
                            b = b && (Speicher[i] == erg[i]);
                        }
                        if (!b)
                        {
                            MessageBox.Show("Fehler beim Schreiben/Lesen von Daten in den EEProm! \r\nGelesen Daten simmen nicht mit zu schreibenden überein!");
                            bKommunikationOK = false;
                            mitschneidenBefehl("bKommunikationOK: " + bKommunikationOK.ToString());
                        }
                    }
                    else
                    {
                        MessageBox.Show("Fehler beim Schreiben/Lesen von Daten in den EEProm!");
                        bKommunikationOK = false;
                        mitschneidenBefehl("bKommunikationOK: " + bKommunikationOK.ToString());
                    }
                }
                else
                {
                    if (erg.Length != nLen)
                        MessageBox.Show("Fehler beim Lesen von Daten in den EEProm!");
                }
            }
            return erg;
        }

        /// <summary>
        /// Reads the language count and the current language (writing nSprache first when bSet). It
        /// then fetches each name with command 33, using a two-byte request of the command byte
        /// plus the 1-based index, and adds each name to cbEditSprache.
        /// </summary>
        public bool alcoSetGetSprache(bool bSet, int nSprache)
        {
            int nAnzahlSprachen = alcoSetGetAnzahlSprachen(false, 0);
            int nAktuelleSprache = alcoSetGetAktuelleSprache(bSet, nSprache);
            bool b = false;
            cbEditSprache.Items.Clear();
            // The count must stay below 255 because i is a byte: at 255 the test i <= 255 would
            // always hold and i would wrap to 0, looping forever. The current language must also
            // be a 1-based index within the count; otherwise no names are fetched and dfSprache is
            // blanked.
            if ((nAktuelleSprache > 0) && (nAktuelleSprache <= nAnzahlSprachen) && (nAnzahlSprachen > 0) && (nAnzahlSprachen < 255))
            {
                Object Wert = "";
                byte ErlaubteStufe = 0;
                byte[] bb = new byte[2];
                bb[0] = 33;
                for (byte i = 1; i <= nAnzahlSprachen; i++)
                {
                    bb[1] = i;
                    // Each name is tried up to five times; a try succeeds only if the request is
                    // sent and ReadFrom returns a positive length.
                    for (int j = 0; j < 5; j++)
                    {
                        mitschneidenBefehl("Sprache " + i.ToString() + " Name");
                        b = _SendTo(33, bb, 2);
                        if (b)
                        {
                            int l = ReadFrom(33, DatenFormat._WideString, ref Wert, ref ErlaubteStufe, 300);
                            b = l > 0;
                        }
                        if (b)
                            break;
                    }
                    // A name that fails all five tries ends the list early. b then stays false, so
                    // the combo keeps only the names read so far, no item is selected and
                    // dfSprache is cleared.
                    if (!b)
                        break;
                    cbEditSprache.Items.Add(Wert);
                }

            }

            if (b)
            {
                // SelectedIndex is the 1-based language number minus one; e.g. language 2 selects
                // the second name read.
                cbEditSprache.SelectedIndex = nAktuelleSprache-1;
                dfSprache.Text = cbEditSprache.SelectedItem.ToString();
            }
            else
                dfSprache.Text = "";

            return b;
        }

        /// <summary>
        /// Units mirror the language handling: command 38 gives the count, 40 the current unit with
        /// its access level, and 39 each unit's name.
        /// </summary>
        public int alcoSetGetAnzahlEinheiten(bool bSet, int nAnzahlEinheiten)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(38, bSet, ref nAnzahlEinheiten, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "AnzahlEinheiten");
            return nAnzahlEinheiten;
        }

        public int alcoSetGetAktuelleEinheit(bool bSet, int nAktuelleEinheit)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(40, bSet, ref nAktuelleEinheit, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "AktuelleEinheit");

            if (ErlaubteStufe == 0)
            {
                lbEinheit.Visible = false;
                dfEinheit.Visible = false;

                lbEditEinheit.Visible = false;
                cbEditEinheit.Visible = false;
                cbEditEinheit.Enabled = false;
            }
            else if (ErlaubteStufe == 1)
            {
                lbEinheit.Visible = true;
                dfEinheit.Visible = true;

                lbEditEinheit.Visible = true;
                cbEditEinheit.Visible = true;
                cbEditEinheit.Enabled = false;
            }
            else if (ErlaubteStufe == 17)
            {
                lbEinheit.Visible = true;
                dfEinheit.Visible = true;

                lbEditEinheit.Visible = true;
                cbEditEinheit.Visible = true;
                cbEditEinheit.Enabled = true;
            }
            return nAktuelleEinheit;
        }

        public bool alcoSetGetEinheit(bool bSet, int nEinheit)
        {
            int nAnzahlEinheiten = alcoSetGetAnzahlEinheiten(false, 0);
            int nAktuelleEinheit = alcoSetGetAktuelleEinheit(bSet, nEinheit);
            bool b = false;
            cbEditEinheit.Items.Clear();
            // Same byte-loop cap and 1-based range check as for languages; e.g. a count of 3 and
            // current unit 2 read three names and select index 1.
            if ((nAktuelleEinheit > 0) && (nAktuelleEinheit <= nAnzahlEinheiten) && (nAnzahlEinheiten > 0) && (nAnzahlEinheiten < 255))
            {
                Object Wert = "";
                byte ErlaubteStufe = 0;
                byte[] bb = new byte[2];
                bb[0] = 39;
                for (byte i = 1; i <= nAnzahlEinheiten; i++)
                {
                    bb[1] = i;
                    for (int j = 0; j < 5; j++)
                    {
                        mitschneidenBefehl("Einheit " + i.ToString() + " Name");
                        b = _SendTo(39, bb, 2);
                        if (b)
                        {
                            int l = ReadFrom(39, DatenFormat._WideString, ref Wert, ref ErlaubteStufe, 300);
                            b = l > 0;
                        }
                        if (b)
                            break;
                    }
                    if (!b)
                        break;
                    cbEditEinheit.Items.Add(Wert);
                }

            }

            if (b)
            {
                cbEditEinheit.SelectedIndex = nAktuelleEinheit-1;
                dfEinheit.Text = cbEditEinheit.SelectedItem.ToString();
            }
            else
                dfEinheit.Text = "";

            return b;
        }

        /// <summary>
        /// Table addresses use the three-byte number format; the returned value is whatever
        /// alcoSetGetZahl leaves in the parameter.
        /// </summary>
        public int alcoSetGetAdresseEinheitentabelle(bool bSet, int nAdresseEinheitentabelle)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(41, bSet, ref nAdresseEinheitentabelle, ref ErlaubteStufe, DatenFormat._Zahl3Byte, "AdresseEinheitentabelle");
            return nAdresseEinheitentabelle;
        }
        public int alcoSetGetAdresseBerechtigungstabelle(bool bSet, int nAdresseBerechtigungstabelle)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(42, bSet, ref nAdresseBerechtigungstabelle, ref ErlaubteStufe, DatenFormat._Zahl3Byte, "AdresseBerechtigungstabelle");
            return nAdresseBerechtigungstabelle;
        }
        public int alcoSetGetAdresseMessdatentabelle(bool bSet, int nAdresseMessdatentabelle)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(43, bSet, ref nAdresseMessdatentabelle, ref ErlaubteStufe, DatenFormat._Zahl3Byte, "AdresseMessdatentabelle");
            return nAdresseMessdatentabelle;
        }

        public int alcoSetGetAdresseMessdatenZusatzfelderAufbautabelle(bool bSet, int nAdresseMessdatenAufbautabelle)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(44, bSet, ref nAdresseMessdatenAufbautabelle, ref ErlaubteStufe, DatenFormat._Zahl3Byte, "AdresseMessdatenAufbautabelle");
            return nAdresseMessdatenAufbautabelle;
        }

        public int alcoSetGetAnzahlMessdatenzusatzfelder(bool bSet, int nAnzahl)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(45, bSet, ref nAnzahl, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "AnzahlMessdatenzusatzfelder");
            return nAnzahl;
        }

        public int alcoSetGetAdresseAutomatentabelle(bool bSet, int nAdresseAutomatentabelle)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(46, bSet, ref nAdresseAutomatentabelle, ref ErlaubteStufe, DatenFormat._Zahl3Byte, "AdresseAutomatentabelle");
            return nAdresseAutomatentabelle;
        }

        /// <summary>
        /// Sends the command byte plus the field number truncated to one byte. Wert starts as an
        /// empty string, which is returned unless ReadFrom replaces it. The success flag b is
        /// computed but not returned.
        /// </summary>
        public String alcoGetMessdatensatzZusatzfeldBezeichnung(int nFeld)
        {
            bool b = false;
            Object Wert = "";
            byte ErlaubteStufe = 0;
            byte[] bb = new byte[2];
            bb[0] = 47;
            bb[1] = (byte)nFeld;
            mitschneidenBefehl("MessdatensatzZusatzfeldBezeichnung " + nFeld.ToString());
            b = _SendTo(47, bb, 2);
            if (b)
            {
                int l = ReadFrom(47, DatenFormat._WideString, ref Wert, ref ErlaubteStufe, 300);
                b = l > 0;
            }

            return (String)Wert;
        }

        /// <summary>
        /// The measurement number is sent as two bytes, low byte first: 300 becomes 44 and 1. For
        /// numbers above 65535 only bits 0 to 15 are sent.
        /// </summary>
        public String alcoGetMessdatensatz_Wert(int nMessungNr)
        {
            bool b = false;
            Object Wert = "";
            byte ErlaubteStufe = 0;
            byte[] bb = new byte[3];
            bb[0] = 48;
            bb[1] = (byte)(nMessungNr & 0xFF);
            bb[2] = (byte)(nMessungNr >> 8);
            mitschneidenBefehl("Messdatensatz " + nMessungNr.ToString() + " Wert");
            b = _SendTo(48, bb, 3);
            if (b)
            {
                int l = ReadFrom(48, DatenFormat._WideString, ref Wert, ref ErlaubteStufe, 300);
                b = l > 0;
            }

            return (String)Wert;
        }

        /// <summary>
        /// Adds the field number as a fourth byte after the two-byte measurement number.
        /// </summary>
        public String alcoGetMessdatensatzZusatzfeldWert(int nMessungNr, int nFeld)
        {
            bool b = false;
            Object Wert = "";
            byte ErlaubteStufe = 0;
            byte[] bb = new byte[4];
            bb[0] = 49;
            bb[1] = (byte)(nMessungNr & 0xFF);
            bb[2] = (byte)(nMessungNr >> 8);
            bb[3] = (byte)nFeld;
            mitschneidenBefehl("Messdatensatz " + nMessungNr.ToString() + " Zusatzfeld: " + nFeld.ToString());
            b = _SendTo(49, bb, 4);
            if (b)
            {
                int l = ReadFrom(49, DatenFormat._WideString, ref Wert, ref ErlaubteStufe, 300);
                b = l > 0;
            }

            return (String)Wert;
        }

        public int alcoSetGetMessdatensatz_Länge(bool bSet, int nLen)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(50, bSet, ref nLen, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Messdatensatz Länge");
            return nLen;
        }

        /// <summary>
        /// Uses command 51, whereas alcoGetMessdatensatz_Datum uses 89; both log the same label and
        /// return the reply as a string.
        /// </summary>
        public String alcoGetMessdatensatz_Datum_Alt(int nMessungNr)
        {
            bool b = false;
            Object Wert = "";
            byte ErlaubteStufe = 0;
            byte[] bb = new byte[3];
            bb[0] = 51;
            bb[1] = (byte)(nMessungNr & 0xFF);
            bb[2] = (byte)(nMessungNr >> 8);
            mitschneidenBefehl("Messdatensatz " + nMessungNr.ToString() + " Datum");
            b = _SendTo(51, bb, 3);
            if (b)
            {
                int l = ReadFrom(51, DatenFormat._WideString, ref Wert, ref ErlaubteStufe, 300);
                b = l > 0;
            }

            return (String)Wert;
        }

        public String alcoGetMessdatensatz_Datum(int nMessungNr)
        {
            bool b = false;
            Object Wert = "";
            byte ErlaubteStufe = 0;
            byte[] bb = new byte[3];
            bb[0] = 89;
            bb[1] = (byte)(nMessungNr & 0xFF);
            bb[2] = (byte)(nMessungNr >> 8);
            mitschneidenBefehl("Messdatensatz " + nMessungNr.ToString() + " Datum");
            b = _SendTo(89, bb, 3);
            if (b)
            {
                int l = ReadFrom(89, DatenFormat._WideString, ref Wert, ref ErlaubteStufe, 300);
                b = l > 0;
            }

            return (String)Wert;
        }

        /// <summary>
        /// Same three-byte request layout as the date getters, with command 90.
        /// </summary>
        public String alcoGetMessdatensatz_Uhrzeit(int nMessungNr)
        {
            bool b = false;
            Object Wert = "";
            byte ErlaubteStufe = 0;
            byte[] bb = new byte[3];
            bb[0] = 90;
            bb[1] = (byte)(nMessungNr & 0xFF);
            bb[2] = (byte)(nMessungNr >> 8);
            mitschneidenBefehl("Messdatensatz " + nMessungNr.ToString() + " Datum");
            b = _SendTo(90, bb, 3);
            if (b)
            {
                int l = ReadFrom(90, DatenFormat._WideString, ref Wert, ref ErlaubteStufe, 300);
                b = l > 0;
            }

            return (String)Wert;
        }

        public int alcoSetGetAnzahlAutomatenkanten(bool bSet, int nLen)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(52, bSet, ref nLen, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Anzahl Automatenkanten");
            return nLen;
        }

        public int alcoSetGetAdresseFunktionsParameterTabelle(bool bSet, int nAdresse)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(53, bSet, ref nAdresse, ref ErlaubteStufe, DatenFormat._Zahl3Byte, "Adresse Funktionsparameter Tabelle");
            return nAdresse;
        }

        /// <summary>
        /// Contrast is a one-byte value read or written through alcoSetGetZahl; the access level is
        /// not applied to any control.
        /// </summary>
        public int alcoSetGetKontrast(bool bSet, int nKontrast)
        {
            byte ErlaubteStufe = 0;
            alcoSetGetZahl(54, bSet, ref nKontrast, ref ErlaubteStufe, DatenFormat._Zahl1Byte, "Kontrast");
            return nKontrast;
        }
    }
}
