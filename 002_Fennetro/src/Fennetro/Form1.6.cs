/*
 * Reads and writes numbered device registers through SendTo and mirrors each value and returned
 * permission byte into the form: 0 hides a control, 1 shows it read-only or disabled, 17 makes it
 * editable, and other values change nothing. alcoSetGetZahl adds a bKommunikationOK guard and
 * clears that flag on exceptions. A BackgroundWorker runs the calibration and reports to dlgKali.
 * The port search starts one thread per newly seen serial port, and the first connection sets
 * bFound, which timerPortSearch_Tick turns into verbinden(). The export reorders grid rows into
 * fixed columns and deletes device data only after every row converted and the file was written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Globalization;
using System.Threading;
using System.ComponentModel;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace Fennetro
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Procedure to read or write the specified register of the device
        /// </summary>
        bool alcoSetGetZahl(byte nKennung, bool bSet, ref int nWert, ref byte Berechtigung, DatenFormat nFormat, String sLogtext)
        {
            // The value is boxed because SendTo takes and returns it by ref for every data format.
            // On a read, SendTo's result replaces nWert; on a write, nWert is sent and whatever
            // SendTo leaves in the object is copied back. When bKommunikationOK is already false,
            // nothing is sent, false is returned, and nWert and Berechtigung keep the caller's
            // values.
            bool r = false;
            object it = 0;

            try
            {
                if (bKommunikationOK)
                {
                    if (bSet)
                        it = nWert;
                    mitschneidenBefehl(sLogtext);
                    r = SendTo(nKennung, nFormat, bSet, ref it, ref Berechtigung);
                    // The cast assumes SendTo leaves a boxed int; any other type throws
                    // InvalidCastException here, and the catch below handles it like a transport
                    // failure.
                    nWert = (int)it;
                }
            }
            catch (Exception e)
            {
                r = false;
                errorlog("Fehler beim Einlesen der Daten Kennung " + sLogtext, e, true);
                // With the flag cleared, every later alcoSetGetZahl call returns false without
                // contacting the device until other code sets it back to true.
                bKommunikationOK = false;
                mitschneidenBefehl("bKommunikationOK: " + bKommunikationOK);
            }

            return r;
        }


        /// <summary>
        /// Procedure to set/get calibration concentration
        /// </summary>
        /// <param name="bSet">Wether to set the calibration concentration (true) or to get the calibration concentration (false)</param>
        /// <param name="nKalibrierKonzentration">If bSet = true this is the value you want to set</param>
        /// <returns>Wether the read succeeded or not</returns>
        public bool alcoSetGetKalibrierKonzentration(bool bSet, decimal nKalibrierKonzentration)
        {
            Object oWert = 0;
            // The concentration travels as thousandths in a two-byte register, so 0.25 becomes
            // 250. The decimal-to-int cast truncates, so 0.2509 is sent as 250 and read back as
            // 0.25.
            int nIntKalibrierKonzentration = (int)(nKalibrierKonzentration * 1000);

            if (bSet)
                oWert = nIntKalibrierKonzentration;

            Byte berechtigung = 0;

            mitschneidenBefehl("KalibrierKonzentration");

            // Unlike alcoSetGetZahl, this calls SendTo directly, without checking bKommunikationOK
            // and without a try/catch, so an exception from SendTo reaches the caller.
            bool r = SendTo(55, DatenFormat._Zahl2Byte, bSet, ref oWert, ref berechtigung);

            if (r)
            {
                nIntKalibrierKonzentration = (int)oWert;
                // Reverse scaling with decimal division keeps the fraction: a returned 1500
                // becomes 1.5 and 250 becomes 0.25.
                nKalibrierKonzentration = (decimal)nIntKalibrierKonzentration / 1000;
                dfKalibrierkonzentration.Text = nKalibrierKonzentration.ToString();
            }

            else

                dfKalibrierkonzentration.Text = "";

            // Permission byte from the device: 0 hides label and field, 1 shows the value
            // read-only, 17 makes it editable. Any other value leaves the controls as they were.
            if (berechtigung == 0)
            {
                lbKalKonzentration.Visible = false;
                dfKalibrierkonzentration.Visible = false;
            }
            else if (berechtigung == 1)
            {
                lbKalKonzentration.Visible = true;
                dfKalibrierkonzentration.Visible = true;
                dfKalibrierkonzentration.ReadOnly = true;
            }
            else if (berechtigung == 17)
            {
                lbKalKonzentration.Visible = true;
                dfKalibrierkonzentration.Visible = true;
                dfKalibrierkonzentration.ReadOnly = false;
            }

            return r;
        }

        /// <summary>
        /// Procedure to set/get calibration interval 
        /// </summary>
        /// <param name="bSet">Wether to set the calibration interval (true) or to get the calibration interval (false)</param>
        /// <param name="nKalibrierIntervall">If bSet = true this is the value you want to set</param>
        /// <returns>Wether the read succeeded or not</returns>
        public bool alcoSetGetKalibrierIntervall(bool bSet, int nKalibrierIntervall)
        {
            Object oWert = 0;

            if (bSet)
                oWert = nKalibrierIntervall;

            Byte berechtigung = 0;

            mitschneidenBefehl("KalibrierIntervall");

            // The interval is a one-byte register. The text box shows the value SendTo returned,
            // not the value that was asked for.
            bool r = SendTo(56, DatenFormat._Zahl1Byte, bSet, ref oWert, ref berechtigung);

            if (r)
            {
                nKalibrierIntervall = (int)oWert;
                dfKalibrierintervall.Text = nKalibrierIntervall.ToString();
            }
            else
                dfKalibrierintervall.Text = "";

            // Same permission handling as the calibration concentration: hidden, read-only or
            // editable.
            if (berechtigung == 0)
            {
                lbKalIntervall.Visible = false;
                dfKalibrierintervall.Visible = false;
            }
            else if (berechtigung == 1)
            {
                lbKalIntervall.Visible = true;
                dfKalibrierintervall.Visible = true;
                dfKalibrierintervall.ReadOnly = true;
            }
            else if (berechtigung == 17)
            {
                lbKalIntervall.Visible = true;
                dfKalibrierintervall.Visible = true;
                dfKalibrierintervall.ReadOnly = false;
            }

            return r;
        }

        /// <summary>
        /// Procedure to set/get adress of automaton table of calibration
        /// </summary>
        public int alcoSetGetAdresseAutomatentabelleKalibrierung(bool bSet, int nAdresseAutomatentabelle)
        {
            // Returns the address as read back, or the caller's input unchanged when
            // alcoSetGetZahl fails or communication is down.
            Byte Berechtigung = 0;

            // Register 57 is the only three-byte number format used in this file.
            alcoSetGetZahl(57, bSet, ref nAdresseAutomatentabelle, ref Berechtigung, DatenFormat._Zahl3Byte, "AdresseAutomatentabelle kalibrierung");

            return nAdresseAutomatentabelle;
        }

        /// <summary>
        /// Procedure to set/get length of automaton table of calibration
        /// </summary>
        public int alcoSetGetAnzahlAutomatenkantenKalibrierung(bool bSet, int nLen)
        {
            Byte Berechtigung = 0;

            // One-byte register 58. Like the other pass-through wrappers below, it returns only
            // the resulting value, not whether the call succeeded.
            alcoSetGetZahl(58, bSet, ref nLen, ref Berechtigung, DatenFormat._Zahl1Byte, "Anzahl Automatenkanten Kalibrierung");

            return nLen;
        }

        /// <summary>
        /// Procedure to set/get gas bottle concentration
        /// </summary>
        public int alcoSetGetFlaschenkonzentration(bool bSet, int nFlaschenkonzentration)
        {
            Byte Berechtigung = 0;

            // Two-byte register 59. On a read any input may be passed, since it is replaced when
            // the read succeeds.
            alcoSetGetZahl(59, bSet, ref nFlaschenkonzentration, ref Berechtigung, DatenFormat._Zahl2Byte, "Flaschenkonzentration");

            return nFlaschenkonzentration;
        }

        /// <summary>
        /// Procedure to set/get air pressure
        /// </summary>
        public int alcoSetGetLuftdruck(bool bSet, int nLuftdruck)
        {
            Byte Berechtigung = 0;

            // Two-byte register 60, handled the same way as the other pass-through wrappers.
            alcoSetGetZahl(60, bSet, ref nLuftdruck, ref Berechtigung, DatenFormat._Zahl2Byte, "Luftdruck");

            return nLuftdruck;
        }

        /// <summary>
        /// Procedure to set/get dry gas test upper level
        /// </summary>
        public float alcoSetGetTrockengasTestobererGrenzwert(bool bSet, float nWert)
        {
            // Returns the limit as a float; on failure the caller's value comes back unchanged. On
            // a read the scaled input is still computed but is only handed to SendTo when bSet is
            // true.
            Object oWert = 0;

            // Limits are sent as thousandths in two bytes: 0.25 becomes 250. The float product is
            // rounded, so 0.029 becomes 29.
            float fWert = nWert * 1000f;
            int iWert = (int)Math.Round(fWert);

            if (bSet)
                oWert = iWert;

            Byte berechtigung = 0;

            mitschneidenBefehl("Trockengas Test oberer Grenzwert");

            bool r = SendTo(61, DatenFormat._Zahl2Byte, bSet, ref oWert, ref berechtigung);

            if (r)
            {
                iWert = (int)oWert;
                // Back to units: 250 becomes 0.25f. Float division yields the nearest float, which
                // may differ slightly from the exact decimal.
                nWert = (float)iWert / 1000;
            }

            return nWert;
        }

        /// <summary>
        /// Dry-gas lower limit on register 62, with the same thousandths scaling and rounding as
        /// the upper limit.
        /// </summary>
        public float alcoSetGetTrockengasTestuntererGrenzwert(bool bSet, float nWert)
        {
            Object oWert = 0;

            float fWert = nWert * 1000f;
            int iWert = (int)Math.Round(fWert);

            if (bSet)
                oWert = iWert;

            Byte berechtigung = 0;

            mitschneidenBefehl("Trockengas Test unterer Grenzwert");

            bool r = SendTo(62, DatenFormat._Zahl2Byte, bSet, ref oWert, ref berechtigung);

            if (r)
            {
                iWert = (int)oWert;
                nWert = (float)iWert / 1000;
            }

            return nWert;
        }

        /// <summary>
        /// Wet-gas upper limit on register 63, with the same scaling and rounding as the dry-gas
        /// limits.
        /// </summary>
        public float alcoSetGetNassgasTestobererGrenzwert(bool bSet, float nWert)
        {
            Object oWert = 0;

            float fWert = nWert * 1000f;
            int iWert = (int)Math.Round(fWert);

            if (bSet)
                oWert = iWert;

            Byte berechtigung = 0;

            mitschneidenBefehl("Nassgas Test oberer Grenzwert");

            bool r = SendTo(63, DatenFormat._Zahl2Byte, bSet, ref oWert, ref berechtigung);

            if (r)
            {
                iWert = (int)oWert;
                nWert = (float)iWert / 1000;
            }

            return nWert;
        }

        /// <summary>
        /// Wet-gas lower limit on register 64. The four limit methods differ only in register
        /// number and log text.
        /// </summary>
        public float alcoSetGetNassgasTestuntererGrenzwert(bool bSet, float nWert)
        {
            Object oWert = 0;

            float fWert = nWert * 1000f;
            int iWert = (int)Math.Round(fWert);

            if (bSet)
                oWert = iWert;

            Byte berechtigung = 0;

            mitschneidenBefehl("Nassgas Test unterer Grenzwert");

            bool r = SendTo(64, DatenFormat._Zahl2Byte, bSet, ref oWert, ref berechtigung);

            if (r)
            {
                iWert = (int)oWert;
                nWert = (float)iWert / 1000;
            }

            return nWert;
        }


        /// <summary>
        /// Start of BSL - BootStrapLoader
        /// </summary>
        public byte[] alcoStartBSL()
        {
            // SendTo is always called with bSet true and an empty byte array; the device's reply
            // comes back in o.
            Object o = new byte[] { };
            o = new byte[0];
            byte berechtigung = 0;
            byte[] bytes = new byte[16];

            mitschneidenBefehl("BSL Starten");

            bool r = SendTo(65, DatenFormat._ByteArray, true, ref o, ref berechtigung);
            // Only a reply of exactly 16 bytes counts as a start. With 16 bytes but a false result
            // from SendTo, the zero-filled array is returned without a message. Any other length
            // shows the error box and clears bKommunikationOK. The cast assumes o is still a byte
            // array after SendTo.
            if (((byte[])o).Length == 16)
            {
                if (r)
                    Array.Copy((byte[])((byte[])o), 0, bytes, 0, 16);
            }
            else
            {
                String s = "Fehler beim Starten des BSL!";
                mitschnitt.AppendLine(s);
                MessageBox.Show(s);
                bKommunikationOK = false;
                mitschneidenBefehl("bKommunikationOK: " + bKommunikationOK);
            }

            // Callers always get a 16-byte array; it is all zeros unless the device's reply was
            // copied in.
            return bytes;
        }
        
        /// <summary>
        /// Procedure to set/get internal selftest
        /// </summary>
        public bool alcoSetGetFactorySelbsttest(bool bSet, bool bSetOff)
        {
            // Register 73 holds a marker byte: a read-back 0xAA is shown as self test OFF, and any
            // other value as ON.
            int nWert = 0;

            Byte berechtigung = 0;

            // bSetOff forces the marker; otherwise the displayed state decides, so a write
            // toggles. With "ON" shown, 0xAA is sent and the field then shows "OFF". With "OFF"
            // shown, 0 is sent and the field then shows "ON". On a read, nWert is replaced by the
            // device value.
            if (bSetOff)
            {
                nWert = 0xAA;
            }
            else 
            {
                if (dfFactorySelbsttest.Text == "ON")
                {
                    nWert = 0xAA;
                }
            }
            
            bool r = alcoSetGetZahl(73, bSet, ref nWert, ref berechtigung, DatenFormat._Zahl1Byte, "EEPROM Init");

            if (r)
            {
                // The (byte) cast compares only the low byte of the returned int.
                if (((byte)nWert ==0xAA))
                    dfFactorySelbsttest.Text = "OFF";
                else
                    dfFactorySelbsttest.Text = "ON";
            }
            else
            {
                // Any failed call, including one skipped because bKommunikationOK is false, shows
                // "unknown" instead of keeping the previous state.
                dfFactorySelbsttest.Text = "unknown";
            }

            // For this group box, permission 1 shows it disabled rather than read-only.
            if (berechtigung == 0)
            {
                grpFactorySelbsttest.Visible = false;
            }
            else if (berechtigung == 1)
            {
                grpFactorySelbsttest.Visible = true;
                grpFactorySelbsttest.Enabled = false;
            }
            else if (berechtigung == 17)
            {
                grpFactorySelbsttest.Visible = true;
                grpFactorySelbsttest.Enabled = true;
            }

            return r;
        }


        #region Service Code

        public bool alcoSetGetServicePin(bool bSet,int nPin)          
        {
            // The pin goes to two-byte register 78 only when bSet is true. Nothing read back is
            // displayed; only the permission is applied to the service code menu item.
            Object oWert = 0;

            if (bSet)
                oWert = nPin ;

            Byte berechtigung = 0;
            
            mitschneidenBefehl("Service Code");

            bool r = SendTo(78, DatenFormat._Zahl2Byte, bSet, ref oWert, ref berechtigung);

            if (berechtigung == 0)
            {
                menitemServiceCode.Visible = false;
            }

            else if (berechtigung == 1)
            {
                menitemServiceCode.Visible = true;
                menitemServiceCode.Enabled = false;
                
            }
            else if (berechtigung == 17)
            {
                menitemServiceCode.Visible = true; 
                menitemServiceCode.Enabled = true;
            }

            return r;
        
        }
        #endregion 

        /// <summary>
        /// Procedure for asking the device to get default values of all registers and structs 
        /// </summary>
        /// <returns>Wether the request succeeded or not</returns>
        public bool alcoResetToFactoryDefaults()
        {

            // The register-only SendTo overload sends command 76 with no value and no permission
            // byte. Unlike the other methods, nothing is logged through mitschneidenBefehl first.
            return SendTo(76);   

         
        }

        /// <summary>
        /// Procedure to set/get startup text
        /// </summary>
        public bool alcoSetGetStarttextOnOff(bool bSet, ref bool bInit)
        {
            // The value handed to SendTo comes from the checkbox whatever bSet is: 1 when checked,
            // 0 otherwise.
            Object oWert = 0;

            if (cbGeraetStarttext.Checked)
            {
                oWert = 1;
            }

            Byte berechtigung = 0;

            mitschneidenBefehl("Starttext On/Off");

            bool r = SendTo(74, DatenFormat._Zahl1Byte, bSet, ref oWert, ref berechtigung);

            // These casts assume SendTo leaves a boxed int. Only exactly 1 checks the box and
            // enables the panel, while bInit is true for any value not above 1. So a returned 2
            // unchecks the box and sets bInit false.
            cbGeraetStarttext.Checked = ((int)oWert == 1);

            panelGeraetStarttext.Enabled = ((int)oWert == 1);

            bInit = ((int)oWert <= 1);

            // Permission 0 removes the start text tab entirely, while 1 and 17 add it back if
            // missing, so the tab follows the device on every call. With 1 every control is
            // disabled. With 17 the panel keeps the Enabled state set from the value above.
            if (berechtigung == 0)
            {
                if (tabControl1.TabPages.Contains(tabStarttext))
                    tabControl1.TabPages.Remove(tabStarttext);

                cbGeraetStarttext.Visible = false;
                panelGeraetStarttext.Visible = false;
                pbGeraetStarttext.Visible = false;
            }
            else if (berechtigung == 1)
            {
                if (!tabControl1.TabPages.Contains(tabStarttext))
                    tabControl1.TabPages.Add(tabStarttext);

                cbGeraetStarttext.Visible = true;
                cbGeraetStarttext.Enabled = false;
                panelGeraetStarttext.Visible = true;
                panelGeraetStarttext.Enabled = false;
                pbGeraetStarttext.Visible = true;
                pbGeraetStarttext.Enabled = false;
            }
            else if (berechtigung == 17)
            {
                if (!tabControl1.TabPages.Contains(tabStarttext))
                    tabControl1.TabPages.Add(tabStarttext);

                cbGeraetStarttext.Visible = true;
                cbGeraetStarttext.Enabled = true;
                panelGeraetStarttext.Visible = true;
                pbGeraetStarttext.Visible = true;
                pbGeraetStarttext.Enabled = true;

            }

            return r;
        }

        public bool alcoSetGetStarttext(int idx, bool bSet)
        {
           
            // Every case overwrites this initial value; the 0 set by the default case marks an
            // invalid index.
            byte bKennung = 0x42;
            // Placeholder so GetterSetter is never null. For idx 1 to 4 it is replaced by one of
            // the four start text boxes, which map to registers 66 to 69.
            TextBox GetterSetter  = new TextBox();

            switch (idx)
            {
                case 1:
                    bKennung = 66;
                    GetterSetter = dfGeraetStarttext1;
                    break;

                case 2:
                    bKennung = 67;
                    GetterSetter = dfGeraetStarttext2;
                    break;

                case 3:
                    bKennung = 68;
                    GetterSetter = dfGeraetStarttext3;
                    break;

                case 4:
                    bKennung = 69;
                    GetterSetter = dfGeraetStarttext4;
                    break;
                default:
                    bKennung = 0;
                    errorlog("Fehlerhafter Parameter SetGetStarttext '" + idx.ToString() + "'", new Exception(), false);
                    break;

            }

            // An index outside 1 to 4 has already been logged above and ends here without
            // contacting the device.
            if (bKennung == 0)
                return false;

            // The box's current text is handed to SendTo whether or not bSet is true; on a read,
            // SendTo's result replaces it.
            Object oWert = GetterSetter.Text;

            Byte berechtigung = 0;

            mitschneidenBefehl("Starttext " + idx);

            bool r = SendTo(bKennung, DatenFormat._WideString, bSet, ref oWert, ref berechtigung);

            // A null reply clears the field rather than leaving the previous text.
            if (oWert != null)
                GetterSetter.Text = oWert.ToString();
            else
                GetterSetter.Text = "";

            // Here permission 1 disables the text box instead of making it read-only.
            if (berechtigung == 0)
                GetterSetter.Visible = false;
            else if (berechtigung == 1)
            {
                GetterSetter.Visible = true;
                GetterSetter.Enabled = false;
            }
            else if (berechtigung == 17)
            {
                GetterSetter.Visible = true;
                GetterSetter.Enabled = true;
            }

            return r;
        }

        #region ConfigName+Famililie+Version

        public bool alcoGetConfigName(bool bSet, string sName)
        {
            // For devices whose geraeteSWDatum is before the threshold in this comparison,
            // registers 85 to 87 are not queried: the fields are cleared and hidden, and the call
            // reports success.
            if (geraeteSWDatum >= new DateTime(2012, 7, 1))
            {

                Object oWert = "";

                if (bSet)
                    oWert = sName;

                Byte berechtigung = 0;

                mitschneidenBefehl("Konfiguration Name");

                bool r = SendTo(85, DatenFormat._WideString, bSet, ref oWert, ref berechtigung);

                // The cast assumes a string reply for the _WideString format.
                if (r)
                    dfName.Text = (string)oWert;
                else
                    dfName.Text = "";

                // Permissions 1 and 17 have the same effect here: the name is shown, but this
                // method does not set it read-only or editable.
                if (berechtigung == 0)
                {
                    lbName.Visible = false;
                    dfName.Visible = false;
                }
                else if (berechtigung == 1)
                {
                    lbName.Visible = true;
                    dfName.Visible = true;

                }
                else if (berechtigung == 17)
                {
                    lbName.Visible = true;
                    dfName.Visible = true;
                }

                return r;
            }

            else
            {
                dfName.Text = "";

                lbName.Visible = false;
                dfName.Visible = false;

                return true;
            }
        }

        public bool alcoGetConfigFamilie(bool bSet, string sFamilie)
        {
            if (geraeteSWDatum >= new DateTime(2012, 7, 1))
            {

                Object oWert = "";

                if (bSet)
                    oWert = sFamilie;

                Byte berechtigung = 0;

                mitschneidenBefehl("Konfiguration Familie");

                bool r = SendTo(86, DatenFormat._WideString, bSet, ref oWert, ref berechtigung);

                if (r)
                {
                    dfFamilie.Text = (string)oWert;
                    // Family text "192", outside the software named "Werkssoftware", switches the
                    // data tab to export mode. The export button, police force menu and
                    // export-folder menu appear, and the print, save, read-memory and delete
                    // buttons are hidden. Any other family restores the normal buttons.
                    // pbDatenUK_Click tests the same family text.
                    if (dfFamilie.Text == "192" && software != "Werkssoftware" )
                    {
                        pbDatenUK.Visible = true;
                        cbPrint.Visible = false;
                        pbDatenSpeichern.Visible = false;
                        pbDatenspeicherLesen.Visible = false;
                        menitemPoliceForce.Visible = true;
                        // The police force name from settings is shown in the menu. The other
                        // branch changes only the menu's visibility, not this text.
                        menitemPoliceForceBlank.Text = POLICEFORCE;
                        pbMessungenLoeschen.Visible = false;
                        menitemAblageExportdaten.Visible = true;
                    }
                    else 
                    {
                        pbDatenUK.Visible = false;
                        cbPrint.Visible = true;
                        pbDatenSpeichern.Visible = true;
                        pbDatenspeicherLesen.Visible = true;
                        menitemPoliceForce.Visible = false;
                        pbMessungenLoeschen.Visible = true;
                        menitemAblageExportdaten.Visible = false;
                        
                    }

                }
                
                else
                    dfFamilie.Text = "";

                if (berechtigung == 0)
                {
                    lbFamilie.Visible = false;
                    dfFamilie.Visible = false;
                }
                else if (berechtigung == 1)
                {
                    lbFamilie.Visible = true;
                    dfFamilie.Visible = true;

                }
                else if (berechtigung == 17)
                {
                    lbFamilie.Visible = true;
                    dfFamilie.Visible = true;
                }

                return r;
            }

            else
            {
                dfFamilie.Text = "";

                lbFamilie.Visible = false;
                dfFamilie.Visible = false;

                return true;
            }
        }

        public bool alcoGetConfigVersion(bool bSet, string sVersion)
        {
            // Same software-date gating and permission handling as name and family, on register
            // 87.
            if (geraeteSWDatum >= new DateTime(2012, 7, 1))
            {
                Object oWert = "";

                if (bSet)
                    oWert = sVersion;

                Byte berechtigung = 0;

                mitschneidenBefehl("Konfiguration Version");

                bool r = SendTo(87, DatenFormat._WideString, bSet, ref oWert, ref berechtigung);

                if (r)
                    dfVersion.Text = (string)oWert;
                else
                    dfVersion.Text = "";

                if (berechtigung == 0)
                {
                    lbVersion.Visible = false;
                    dfVersion.Visible = false;
                }
                else if (berechtigung == 1)
                {
                    lbVersion.Visible = true;
                    dfVersion.Visible = true;

                }
                else if (berechtigung == 17)
                {
                    lbVersion.Visible = true;
                    dfVersion.Visible = true;
                }

                return r;
            }
            else
            {
                dfVersion.Text = "";

                lbVersion.Visible = false;
                dfVersion.Visible = false;

                return true;
            }
        }

        #endregion

        /// <summary>
        /// Only the permission byte from register 88 takes effect: 0 hides the report editor menu
        /// item, and 1 or 17 shows it.
        /// </summary>
        public bool alcoGetReportEditor(bool bSet)
        {
            if (geraeteSWDatum >= new DateTime(2012, 7, 1))
            {

                Object oWert = 0;

                Byte berechtigung = 0;

                mitschneidenBefehl("Anzeigen Report-Editor");

                bool r = SendTo(88, DatenFormat._Zahl1Byte, bSet, ref oWert, ref berechtigung);

                if (berechtigung == 0)
                {
                    menitemReportEditor.Visible = false;

                }
                else if (berechtigung == 1)
                {
                    menitemReportEditor.Visible = true;

                }
                else if (berechtigung == 17)
                {
                    menitemReportEditor.Visible = true;
                }

                return r;
            }

            else
            {

                // With older device software the menu item is hidden and the method reports
                // success.
                menitemReportEditor.Visible = false;
                return true;
            }
        }


        private void backgroundWorkerKali_DoWork(object sender, DoWorkEventArgs e)
        {
            // Do not access the form's BackgroundWorker reference directly.
            // Instead, use the reference provided by the sender parameter.
            try
            {
                // Runs on a worker thread. The argument given to RunWorkerAsync must be a
                // Kalibrierung; otherwise the cast throws and goes to the catch below.
                BackgroundWorker bw = sender as BackgroundWorker;

                // Extract the argument.
                Kalibrierung kali = (Kalibrierung)e.Argument;
                // loopKalibrierung gets the worker and the DoWork args. RunWorkerCompleted sees
                // e.Cancelled only if these args were marked as cancelled.
                kali.loopKalibrierung(bw, e);
            }
            catch (Exception exDoWork)
            {
                // The exception is logged and handed on to RunWorkerCompleted as e.Error.
                errorlog("Fehler bei backgroundWorkerKali_DoWork", exDoWork, false);
                // A bare throw keeps the original stack trace in e.Error.
                throw;
            }
        }

        private void backgroundWorkerKali_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // A UserState that is not a CurrentState gives null here; the dereference below
                // then throws, and the catch logs it.
                Kalibrierung.CurrentState state = e.UserState as Kalibrierung.CurrentState;

                // Progress is dropped while dlgKali is null, for example when the status window is
                // not open.
                if (dlgKali != null)
                {
                    dlgKali.aktuellerStatusGUI(state.nStatus);
                }
            }
            catch (Exception exChange)
            {
                errorlog("Fehler bei backgroundWorkerKali_ProgressChanged", exChange, false);
            }
        }

        private void backgroundWorkerKali_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // First, handle the case where an exception was thrown.
                if (e.Error != null)
                {
                    // A failure inside the calibration loop is treated as a lost connection
                    // through getrennt(). The status window is not closed in this branch.
                    errorlog("Fehler BackgroundWorkerKali: " + e.Error.ToString(), null, false);
                    getrennt();
                }
                else if (e.Cancelled)
                {
                    // Closing the status window has its own try/catch, so a failure there still
                    // lets the form be re-enabled and the cancellation logged.
                    try
                    {
                        if (dlgKali != null)
                            dlgKali.Close();
                        dlgKali = null;
                    }
                    catch (Exception exKali)
                    {
                        errorlog("Fehler beim Schließen des Kali-Status-Fensters.", exKali, false);
                    }

                    this.Enabled = true;
                    Activate();

                    errorlog("Kalibrierung manuell beendet", null, false);
                    getrennt();
                }
                else
                {
                    // Finally, handle the case where the operation succeeded.

                    kalibrierungEnde();

                    this.Enabled = true;
                }
                // The form is re-enabled on every path, including the outer catch, so a failure in
                // these handlers cannot leave it disabled.
                this.Enabled = true;
            }
            catch (Exception exCompleted)
            {
                errorlog("Fehler bei backgroundWorkerKali_RunWorkerCompleted", exCompleted, false);
                this.Enabled = true;
            }
        }

        public void StopKalibrierung()
        {
            // CancelAsync only sets CancellationPending, and it throws if
            // WorkerSupportsCancellation is false. The run stops only when loopKalibrierung acts
            // on that flag.
            backgroundWorkerKali.CancelAsync();
        }

        #region PortSearch

        private void thrPortSearch()
        {
            // Clearing the snapshot makes every port present on the first pass count as new, so
            // each one gets a search thread.
            straAvailPorts = new string[0];
            straNewPorts = new string[0];

            // Threads of a previous search are killed before a fresh pool replaces the old one.
            thread_pool.kill_all();
            thread_pool = new DeviceChooser.threads();

            // These flags are shared: search threads set bFound and iPortFound,
            // timerPortSearch_Tick reads bFound, and bBreakConn ends every search loop once set.
            bFound = false;
            bBreakConn = false;
            iPortFound = 0;

            while (!bFound)
            {
                // Polls the port list every 50 ms. The difference against the previous snapshot
                // gives the ports that appeared since then: snapshot {COM1} and current {COM1,
                // COM4} yields COM4. A port that vanishes and returns counts as new again, because
                // the snapshot is replaced on each pass.
                string[] straNewCOMFound = System.IO.Ports.SerialPort.GetPortNames();
                // The LINQ query is lazy and only runs in the foreach below, after straAvailPorts
                // has been replaced. It therefore has to capture this local copy of the old
                // snapshot.
                string[] straAvailPortsBackup = straAvailPorts;

                int count = 0;

                IEnumerable<string> differenceQuery =
                                            from cnt in straNewCOMFound
                                            where !straAvailPortsBackup.Contains(cnt)
                                            select cnt;

                Array.Resize(ref straNewPorts, 0);
                straAvailPorts = straNewCOMFound;

                foreach (string s in differenceQuery)
                {
                    Array.Resize(ref straNewPorts, count + 1);
                    straNewPorts[count] = s;
                    count++;
                }

                if (straNewPorts.Length > 0)
                    bNewPorts = true;
                else
                    bNewPorts = false;

                if (bNewPorts)
                {

                    for (int i = 0; i < straNewPorts.Length; i++)
                    {
                        // The port number is what follows the first three characters of the name:
                        // "COM12" gives 12, which search_loop receives as its argument.
                        string sNew = straNewPorts[i].Substring(3);
                        int iNew = int.Parse(sNew);
                        int th = thread_pool.add_thread(new ParameterizedThreadStart(search_loop));
                        thread_pool.start_thread(th, iNew);

                    }
                }

                // The loop ends only after some search thread has set bFound.
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// One instance runs per candidate port, on a thread from thread_pool.
        /// </summary>
        private void search_loop(object o)
        {
            DeviceChooser.device dev;
            int nPort = (int)o;
            
                // The device object is built from the port number and nSoftwaretyp; whether it
                // connected is read from bo_connected.
                dev = new DeviceChooser.alcoplus(nPort, nSoftwaretyp);

          
            
            try
            {
                while (!bBreakConn)
                {
                    bool lockTaken = false;
                    try
                    {
                        // The shared lock object block keeps reads and writes of bFound and
                        // iPortFound consistent between the search threads.
                        System.Threading.Monitor.Enter(block, ref lockTaken);

                        // A connected thread keeps looping and re-setting both flags every 25 ms
                        // until bBreakConn is set.
                        if (dev.bo_connected)
                        {
                            bFound = true;
                            iPortFound = nPort;

                        }
                        else if (bFound && !dev.bo_connected)
                        {

                            // Once another port has been found, an unconnected thread stops
                            // searching and leaves. end_search is then called again in the finally
                            // block.
                            dev.end_search();

                            break;
                        }
                    }
                    finally
                    {
                        if (lockTaken) System.Threading.Monitor.Exit(block);
                    }

                    System.Threading.Thread.Sleep(25);
                }
            }
            finally
            {
                // Runs on every exit, including exceptions, and pauses 200 ms before dropping the
                // device reference.
                dev.end_search();
                System.Threading.Thread.Sleep(200);
                dev = null;
            }
        }
        #endregion

        private void timerPortSearch_Tick(object sender, EventArgs e)
        {
            try
            {
                // Ticks until a search thread reports a device. The label shows the count before
                // this tick's increment, so 0 on the first tick.
                setStatus("statusWarteVerbindung", "", "");

                lbStatus2.Text = timerConnectCount.ToString();
                timerConnectCount++;


                // Connects once, then hands over from this timer to timerConnect. Disabling this
                // timer keeps later ticks from calling verbinden() again.
                if (bFound)
                {
                    verbinden();

                    timerPortSearch.Enabled = false;
                    System.Threading.Thread.Sleep(50);

                    timerConnect.Enabled = true;

                }
            }
            catch (Exception ex)
            {
                // After an exception here, timerConnect is started as well.
                errorlog("Fehler beim PortSearch-Timer", ex, false);
                timerConnect.Enabled = true;
            }
        }

        private void toggleTablockToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            StreamWriter sw = null;

            try
            {
                // Output of 50 characters or fewer is not saved, and the click does nothing.
                if (dfGeraeteAusgaben.Text.Length > 50)
                {
                    string sBox = dfGeraeteAusgaben.Text;

                    // The default name is the device number with spaces turned into underscores,
                    // then a dd_MM_yyyy_HH-mm stamp, then "_self_text.alc", inside PATHINIT. For
                    // example "A 123" gives a name starting "A_123_".
                    string filepath = Path.Combine(PATHINIT, dfGeraetenummer.Text.Replace(" ", "_") + "_" + DateTime.Now.ToString("dd_MM_yyyy_HH-mm") + "_self_text.alc");

                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.InitialDirectory = Path.GetDirectoryName(filepath);
                    // The folder is created before the dialog opens so the dialog can start there.
                    if (!Directory.Exists(sfd.InitialDirectory))
                    {
                        Directory.CreateDirectory(sfd.InitialDirectory);
                    }
                    sfd.FileName = Path.GetFileName(filepath);
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        filepath = sfd.FileName;

                        sw = new StreamWriter(filepath);

                        sw.WriteLine(sBox);
                    }

                }
            }
            catch (Exception ex)
            {
                errorlog("Beim Schreiben des Selbsttests ist eine Fehler aufgetreten!", ex, false);
            }
            finally
            {
                // Disposing in finally flushes and releases the file even if WriteLine throws.
                if (sw != null) sw.Dispose();
            }
        }

        #region Menü

        #region Menü Report

        private void menitemReportTargetAndere_Click(object sender, EventArgs e)
        {
            try
            {
                // A stored path that Path.GetDirectoryName cannot handle is ignored by the empty
                // catch.
                if (reportpath != null && reportpath != "")
                {
                    try
                    {
                        openFileDialogKonfig.InitialDirectory = Path.GetDirectoryName(reportpath);
                    }
                    catch
                    { } //ignore
                }
                else
                {
                    try
                    {
                        openFileDialogKonfig.InitialDirectory = programdatapath;
                    }
                    catch
                    { }
                }
                openFileDialogKonfig.Filter = "LST Files (*.lst)|*.lst";

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen folder is kept in reportpath, written to the registry under
                    // PATHREPORTTARGET and shown in the menu. Cancelling changes nothing.
                    reportpath = folderBrowserDialog.SelectedPath;
                    writeRegistrySZ("PATHREPORTTARGET", reportpath);
                    menitemReportTargetBlank.Text = reportpath;
                }
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Setzen des Pfades fuer das Ziel der Messreports.", ex, false);
            }
        }

        #endregion

        private void seriennummerKalibrierungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The current value is passed to the dialog and replaced only on OK, then stored under
            // SERIAL_KAL.
            dlgSerial wndSerial = new dlgSerial("0", serial_kal);

            wndSerial.ShowDialog();

            if (wndSerial.DialogResult == DialogResult.OK)
            {
                serial_kal = wndSerial.textBox1.Text;

                writeRegistrySZ("SERIAL_KAL", serial_kal);
            }
        }

        private void seriennummerDebuggingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as the calibration serial, stored under SERIAL_DEBUG.
            dlgSerial wndSerial = new dlgSerial("1", serial_debug);

            wndSerial.ShowDialog();

            if (wndSerial.DialogResult == DialogResult.OK)
            {
                serial_debug = wndSerial.textBox1.Text;

                writeRegistrySZ("SERIAL_DEBUG", serial_debug);
            }
        }

        private bool sortTextUK(ref String[] sArr)
        {
            // Rewrites one 16-field grid row in place into the column order of fillHeader. The
            // order of assignments matters because fields are read before their slot is
            // overwritten. Slot SpracheTuerkisch is copied to column 4 before it receives field
            // 12, and field 12 is read before it gets the device type.
            try
            {
                string dat = sArr[1] + " " + sArr[2];

                // Fields 1 and 2 must be "yyyy-MM-dd" and "HH:mm:ss". Anything else throws, and
                // the row is reported as not converted.
                DateTime dt = DateTime.ParseExact(dat, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                String mode = sArr[0];
                // Field 6 moves to column 0 in lower case. Here, as for the other moved text
                // fields, a blank value becomes an empty string.
                sArr[0] = String.IsNullOrWhiteSpace(sArr[6]) ? String.Empty : sArr[6].ToLower();
                // Column 1 gets the date as dd/MM/yyyy and column 2 the English weekday name.
                // Column 3 gets the time as HHmm, so 14:05:00 becomes 1405.
                sArr[1] = dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                sArr[2] = dt.ToString("dddd", new CultureInfo("en-GB"));

                String time = sArr[3];
                sArr[3] = dt.ToString("HHmm");

                sArr[4] = sArr[SpracheTuerkisch];

                // The old field 5 becomes the result code in column 6 by exact lower-case match.
                // Any other value leaves column 6 holding the original field 6, which was also
                // copied to column 0 above.
                String reason = String.IsNullOrWhiteSpace(sArr[5]) ? String.Empty : sArr[5].ToLower();

                sArr[5] = String.IsNullOrWhiteSpace(sArr[7]) ? String.Empty : sArr[7].ToLower();
                if (reason == "alcohol") //<-- in englisch enthalten!
                    sArr[6] = "fail";
                else if (reason == "failed to provide") //<-- in englisch enthalten!
                    sArr[6] = "ftp";
                else if (reason == "no alcohol") //<-- in englisch enthalten!
                    sArr[6] = "pass";

                // The old field 3 ends up in column 7, headed "BrAC reading".
                sArr[7] = time;

                // Old fields 8 and 9 swap places, and the value moved from field 9 is lower-cased.
                String geschlecht = sArr[8];
                sArr[8] = String.IsNullOrWhiteSpace(sArr[9]) ? String.Empty : sArr[9].ToLower();

                sArr[9] = geschlecht;
                // Only the first two characters of field 10 are kept. A one-character value makes
                // Substring throw, and the row then fails.
                sArr[10] = String.IsNullOrWhiteSpace(sArr[10]) ? String.Empty : sArr[10].Substring(0, 2).ToLower();
                sArr[SpracheTuerkisch] = String.IsNullOrWhiteSpace(sArr[12]) ? String.Empty : sArr[12].ToLower();

                sArr[12] = dfGeraetetyp.Text;
                // Every "A" gets a following space, so "A123" becomes "A 123".
                sArr[13] = dfGeraetenummer.Text.Replace("A", "A ");

                // The original field 0 goes to column 14, followed by the police force name chosen
                // in the menu.
                sArr[14] = mode;
                sArr[15] = POLICEFORCE;

                return true;

            }
            catch (Exception ex)
            {
                errorlog("Datenformat nicht erkannt.", ex, false);
                MessageBox.Show("Export not possible, an error occured.");
                return false;
            }
        }

        private void fillHeader(ref String[] sArr) {
        // The 16 titles must stay in step with the slots that sortTextUK writes, because header
        // and rows are emitted by the same index loop.
        sArr[0] = "Mode";
      sArr[1] = "Date";
      sArr[2]= "Day";
      sArr[3] = "Time";
      sArr[4] = "Officer";
      sArr[5] = "Reason for test"; 
      sArr[6] = "Test result";
      sArr[7] = "BrAC reading";
      sArr[8] = "Gender";
      sArr[9] = "Age";
      sArr[10] = "Ethnicity";
      sArr[SpracheTuerkisch] = "Location"; 
      sArr[12] = "Device Model";
      sArr[13] = "Device Serial #";
      sArr[14] = "Sequencial Test #";
      sArr[15] = "Police Force";
        }
             public void UserSelectExportFolder(bool notice) {
            // With notice true, a prompt first explains why the folder dialog opens. Cancelling
            // leaves PATHEXPORT unchanged.
            try
            {
                if (notice) {
                MessageBox.Show("You need to define a standard path for the data export!", "No standard path set", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                folderDialog.ShowNewFolderButton = true;
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    PATHEXPORT = folderDialog.SelectedPath;
                    // Written to the registry under PATHEXPORT and shown in the export-folder
                    // menu.
                    writeRegistrySZ("PATHEXPORT", PATHEXPORT);

                    menitemAblageExportdatenBlank.Text = PATHEXPORT;
                }
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Setzen des Pfades fuer die Exportdateien", ex, false);
            }
            }

        private void pbDatenUK_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();
            StringBuilder sb = new StringBuilder();
            bool success = false;

            save.CheckPathExists = true;
            save.Filter = "Excel|*.xls|Tab separated Values (*.csv)|*.csv|All data (*.*)|*.*";
            save.DefaultExt = "*.xls";
            save.AddExtension = true;
            save.OverwritePrompt = true;


            // Without an export folder, the user is asked for one first. If that is cancelled, the
            // save dialog opens with an empty initial directory.
            if ((string.IsNullOrWhiteSpace(PATHEXPORT)) && (dfFamilie.Text == "192")) {
                UserSelectExportFolder(true);
            }

            save.InitialDirectory = PATHEXPORT;
            // The default name drops the first character of the device number: "A123" gives
            // "A_123_DATA_", then the dd_MM_yyyy date and ".xls".
            save.FileName = "A_" + dfGeraetenummer.Text.Substring(1) + "_DATA_" + DateTime.Now.ToString("dd_MM_yyyy") + ".xls";

            if (save.ShowDialog() == DialogResult.OK)
            {

                #region Header 
                // One array is reused for the header and every row, and each row's slots are
                // overwritten from the grid cells by index. The grid must therefore have no more
                // than 16 columns.
                String[] sArr = new String[16];
                fillHeader(ref sArr);

                //header ausgeben
                for (int j = 0; j < sArr.Length; j++)
                {
                    // Every value is quoted and followed by a tab, and each line ends in CR LF, so
                    // the ".xls" file is actually tab-separated text.
                    sb.Append('"' + sArr[j] + "\"\t");
                }
                sb.Append("\r\n");
                #endregion
                // With no grid rows, success stays false, so nothing is deleted from the device.
                for (int i = 0; i < gridDaten.Rows.Count; i++)
                {
                    for (int j = 0; j < gridDaten.Columns.Count; j++)
                    {
                        sArr[j] = gridDaten.Rows[i].Cells[j].Value.ToString();
                    }

                    // success stays true only while every row converts; one failed row keeps the
                    // device data.
                    success = sortTextUK(ref sArr) && (i == 0 || success);

                    for (int j = 0; j < sArr.Length; j++)
                    {
                        sb.Append('"' + sArr[j] + "\"\t");
                    }
                    sb.Append("\r\n");
                }

                StreamWriter wr = null;
                try
                {
                    // Encoding.Unicode writes UTF-16 little-endian with a byte order mark.
                    wr = new StreamWriter(save.FileName, false, Encoding.Unicode);
                    wr.Write(sb.ToString());
                }
                catch (Exception ex)
                {
                    errorlog("Konnte Datei nicht schreiben", ex, false);
                    MessageBox.Show("Couldn't write file! \n" + ex.Message);
                    // A write failure also blocks the deletion below.
                    success = false;
                }
                finally
                {
                    if (wr != null)
                    {
                        wr.Flush();
                        wr.Close();
                    }

                    // Device data are deleted only when the file exists and every row converted
                    // and was written. deleteMessdaten runs before the display is cleared and the
                    // buttons are reset.
                    if (File.Exists(save.FileName))
                    {
                        if (success)
                        {

                            #region Delete all data
                            tabWerkseinstellungen.Refresh();
                            tabGeraetedaten.Refresh();
                            deleteMessdaten();
                            anzeigeLoeschen();
                            tabEinstellungenSetzen();
                            ///////////////////Messdaten
                            pbAlleDaten.Enabled = true;

                            ///////////////////Speicher
                            pbDatenspeicherLesen.Enabled = true;
                            pbDatenspeicherLesen.Text = getUebersetzung("pbDatenspeicherLesen", "Button");

                            pbDatenSpeichern.Enabled = false;
                            pbAnzeigeLoeschen.Enabled = false;
                            pbDrucken.Enabled = false;
                            pbDruckenAlle.Enabled = false;
                            pbDatenUK.Enabled = false;
                            #endregion

                            MessageBox.Show("All records are saved, device records deleted and calibration check enabled.", "Confirmation");
                        }
                    }
                }
            }
        }

        private void menitemPoliceForceAndere_Click(object sender, EventArgs e)
        {
            // The current police force name is prefilled and replaced only on OK. It is stored
            // under POLICEFORCE and also written into column 15 of every exported row.
            dlgSettings wndSettings = new dlgSettings();

            wndSettings.dfPoliceForce.Text = POLICEFORCE;

            if (wndSettings.ShowDialog() == DialogResult.OK)
            {
                POLICEFORCE = wndSettings.dfPoliceForce.Text;
                writeRegistrySZ("POLICEFORCE", POLICEFORCE);
                menitemPoliceForceBlank.Text = POLICEFORCE;
            }
        }

        private void menitemAblageExportdatenÄndern_Click(object sender, EventArgs e)
        {
            try
            {
                // Called with notice false, so the folder dialog opens without the explanatory
                // prompt. Errors inside are already logged by UserSelectExportFolder itself.
                UserSelectExportFolder(false);
            }
            catch (Exception ex)
            {
                errorlog("Fehler beim Setzen des Pfades für die Exportdaten!", ex, false);
            }
        }
        #endregion

    }

}
