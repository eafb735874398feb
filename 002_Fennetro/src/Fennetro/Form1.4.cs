/*
 * Talks to a device over serialPortAlco and mirrors its settings into the form. A request is a
 * command byte plus payload, followed by a 16-bit checksum, byte-stuffed and framed by 0xA8.
 * _SendTo repeats the frame until an ACK arrives, and the full SendTo overload adds a second retry
 * loop that also reads the reply through ReadFrom. The alcoSetGet methods build on SendTo, fill
 * text fields, and show, hide or lock controls according to the Berechtigung byte the exchange
 * fills in. getKopfdaten runs these reads in sequence. Once SendTo clears bKommunikationOK, later
 * calls to that overload return false without touching the port.
 */
using System;
using System.Text;
using System.Windows.Forms;
namespace Fennetro
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Turns six bytes laid out as day, month, year minus 2000, hour, minute and second into a
        /// DateTime; this is the layout SendTo uses for DatenFormat._DateTime. Bytes past the sixth
        /// are ignored. On short input, or an impossible value such as month 13, the error is
        /// logged and DateTime.MinValue is returned, so callers must compare against that value to
        /// detect a failure.
        /// </summary>
        private DateTime getDatumUhrzeitFromData(byte[] data)
        {
            DateTime erg;
            erg = new DateTime();
            if (data.Length >= 6)
            {
                int nTag = (int)data[0];
                int nMonat = (int)data[1];
                // The year byte is an offset from 2000, so only the years 2000 to 2255 can be
                // represented; a byte of 5 gives 2005.
                int nJahr = (int)data[2] + 2000;
                int nStunde = (int)data[3];
                int nMinute = (int)data[4];
                int nSekunde = (int)data[5];
                try
                {
                    erg = new DateTime(nJahr, nMonat, nTag, nStunde, nMinute, nSekunde);
                }
                catch (Exception e)
                {
                    errorlog("Fehler beim Interpretieren eines Datums mit Uhrzeit: DateTime(" + nJahr.ToString() + ", " + nMonat.ToString() + ", " + nTag.ToString() + ", " + nStunde.ToString() + ", " + nMinute.ToString() + ", " + nSekunde.ToString() + ").", e, false);
                    erg = new DateTime();
                }
            }
            else
            {
                errorlog("Zu wenig Daten für zum Interpretieren eines Datums mit Uhrzeit.", null, false);
            }
            return erg;
        }
        /// <summary>
        /// Computes a two-byte checksum over the first MessageLen bytes, including the command byte
        /// at index 0. Each step adds the byte to the 16-bit value High*256+Low and then adds Low
        /// XOR the byte into High, keeping High within one byte. Example for 04 02: after 04, Low=4
        /// and High=0+(4^4)=0; after 02, w=6, Low=6 and High=0+(6^2)=4, giving High 04 and Low 06.
        /// Both outputs are zeroed first, so the callers' initial values do not matter.
        /// </summary>
        private void ChecksummeBerechnen(byte[] Message, int MessageLen, ref byte ChecksummeHigh, ref byte ChecksummeLow)
        {
            try
            {
                ChecksummeHigh = 0;
                ChecksummeLow = 0;
                int w = 0;
                // Warum wollte man auch einfach die Summe, wäre doch zu einfach.
                for (int i = 0; i < MessageLen; i++)
                {
                    // Treats the previous pair as one 16-bit number, so a carry out of Low moves
                    // into High. Low 0xFF plus byte 0x02 gives w 0x101, Low 0x01 and High 0x01
                    // before the XOR term; a carry past 0xFFFF is dropped by the mask.
                    w = ChecksummeHigh * 256 + ChecksummeLow;
                    w += Message[i];
                    ChecksummeLow = (byte)(w & 0xFF);
                    ChecksummeHigh = (byte)((w & 0xFF00) >> 8);
                    // Uses the Low just computed, so the same bytes in another order can give a
                    // different result: 01 02 ends as High 1, Low 3, while 02 01 ends as High 2,
                    // Low 3.
                    ChecksummeHigh += (byte)(ChecksummeLow ^ Message[i]);
                }
            }
            catch (Exception e)
            {
                errorlog("Fehler beim Berechnen der Checksumme.", e, false);
            }
        }
        /// <summary>
        /// Frames and sends only the command byte and returns whether an ACK came back. Unlike the
        /// full overload, it ignores bKommunikationOK, reads no reply and adds no retries beyond
        /// _SendTo's own loop.
        /// </summary>
        private bool SendTo(byte Kennung)
        {
            byte[] SendData;
            SendData = new byte[MAX_MESSAGE_LEN];
            SendData[0] = Kennung;
            return _SendTo(Kennung, SendData, 1);
        }
        /// <summary>
        /// Senden einer Kennung an das Gerät
        /// </summary>
        /// <param name="Kennung">empfangene Kennung</param>
        /// <param name="receivedData">empfangene Daten</param>
        /// <param name="Berechtigung">Berechtigung für diesen Befehl (GLOB, DEAKT, LOCKED, EINGESCH)</param>
        /// <returns>true wenn alles okay false bei Fehler</returns>
        private bool SendTo(byte Kennung, DatenFormat datentyp, bool bSend, ref object receivedData, ref byte Berechtigung)
        {
            // Fixes the reply timeout at 300 ms and discards the received length; the retry and
            // success rules are those of the full overload below.
            int dummy = 0;
            return SendTo(Kennung, datentyp, bSend, ref receivedData, ref Berechtigung, ref dummy, 300);
        }
        /// <param name="datentyp">Format der zu sendenden Daten (auch wenn nur Kennung empfangen wird)</param>
        /// <param name="bSend">true: Daten versenden, false: wird eine Nachricht im empfangsformat erwartet</param>
        /// <param name="receivedData">Empfangene Daten</param>
        private bool SendTo(byte Kennung, DatenFormat datentyp, bool bSend, ref object receivedData, ref byte Berechtigung, ref int nReceivedDataLänge, int nTimeOut)
        {
            // When bSend is true, encodes receivedData as the payload. It then sends the frame up
            // to five times and reads the reply into receivedData and Berechtigung. The encoded
            // payload must fit in MAX_MESSAGE_LEN minus one bytes, because byte 0 holds the
            // command. After five failed rounds bKommunikationOK is cleared, and from then on this
            // overload returns false at once until the flag is set again.
            bool bRet = false;
            if (bKommunikationOK)
            {
                bRet = true;
                byte[] SendData;
                SendData = new byte[MAX_MESSAGE_LEN];
                SendData[0] = Kennung;
                int SendDataLen = 1;
                // With bSend false, only the command byte goes out and receivedData is used for
                // the reply; datentyp still selects how ReadFrom decodes it and which success rule
                // applies below.
                if (bSend)
                {
                    if (datentyp == DatenFormat._String)
                    {
                        byte[] tmp2;
                        // An empty string is sent as one zero byte, so a string payload is never
                        // empty: "" gives SendDataLen 2. Encoding.ASCII replaces characters
                        // outside ASCII with '?'.
                        if (((string)receivedData).Length > 0)
                        {
                            tmp2 = System.Text.Encoding.ASCII.GetBytes((string)receivedData);
                        }
                        else
                        {
                            tmp2 = new byte[1];
                        }
                        Array.Copy(tmp2, 0, SendData, 1, tmp2.Length);
                        SendDataLen = tmp2.Length + 1;
                    }
                    else if (datentyp == DatenFormat._WideString)
                    {
                        byte[] tmp2;
                        if (((string)receivedData).Length > 0)
                        {
                            // Encoding.Unicode is UTF-16 little-endian with two bytes per
                            // character, so "AB" becomes 41 00 42 00 and SendDataLen 5. An empty
                            // string still sends only one zero byte, not two.
                            tmp2 = System.Text.Encoding.Unicode.GetBytes((string)receivedData);
                        }
                        else
                        {
                            tmp2 = new byte[1];
                        }
                        Array.Copy(tmp2, 0, SendData, 1, tmp2.Length);
                        SendDataLen = tmp2.Length + 1;
                    }
                    else if (datentyp == DatenFormat._ByteArray)
                    {
                        // An empty array leaves SendDataLen at 1, so only the command byte is
                        // sent; this differs from an empty string.
                        if (((byte[])receivedData).Length > 0)
                        {
                            Array.Copy((byte[])receivedData, 0, SendData, 1, ((byte[])receivedData).Length);
                            SendDataLen = ((byte[])receivedData).Length + 1;
                        }
                    }
                    else if (datentyp == DatenFormat._Zahl1Byte)
                    {
                        // Only the low byte is sent, so 300 goes out as 0x2C.
                        int s = (int)receivedData;
                        SendData[1] = (byte)(s & 0xFF);
                        SendDataLen = 2;
                    }
                    else if (datentyp == DatenFormat._Zahl2Byte)
                    {
                        // Numbers go out little-endian, using only the bytes of the chosen width:
                        // 300 (0x012C) becomes 2C 01, while 70000 (0x11170) loses its top byte and
                        // arrives as 0x1170 (4464). receivedData must box an int; any other boxed
                        // type throws InvalidCastException, and this method has no try block to
                        // catch it.
                        int s = (int)receivedData;
                        SendData[1] = (byte)(s & 0xFF);
                        SendData[2] = (byte)((s >> 8) & 0xFF);
                        SendDataLen = 3;
                    }
                    else if (datentyp == DatenFormat._Zahl3Byte)
                    {
                        int s = (int)receivedData;
                        SendData[1] = (byte)(s & 0xFF);
                        SendData[2] = (byte)((s >> 8) & 0xFF);
                        SendData[3] = (byte)((s >> 16) & 0xFF);
                        SendDataLen = 4;
                    }
                    else if (datentyp == DatenFormat._DateTime)
                    {
                        // Uses the same six-byte layout that getDatumUhrzeitFromData reads. Only
                        // the years 2000 to 2255 fit in the year byte.
                        DateTime s = (DateTime)receivedData;
                        SendData[1] = (byte)s.Day;
                        SendData[2] = (byte)s.Month;
                        SendData[3] = (byte)(s.Year - 2000);
                        SendData[4] = (byte)s.Hour;
                        SendData[5] = (byte)s.Minute;
                        SendData[6] = (byte)s.Second;
                        SendDataLen = 7;
                    }
                    else if (datentyp == DatenFormat._Date)
                    {
                        // _Date sends only the first three of those bytes, so the time of day is
                        // dropped.
                        DateTime s = (DateTime)receivedData;
                        SendData[1] = (byte)s.Day;
                        SendData[2] = (byte)s.Month;
                        SendData[3] = (byte)(s.Year - 2000);
                        SendDataLen = 4;
                    }
                }
                // Each outer round lets _SendTo make up to five ACK attempts and then waits up to
                // nTimeOut ms for the reply. In the worst case, 25 frames are written before the
                // call gives up.
                for (int i = 0; i < 5; i++)          //5 Wiederholungen
                {
                    // Drops leftover bytes so that a late reply from the previous round is not
                    // read as this round's answer.
                    serialPortAlco.DiscardInBuffer();
                    bRet = _SendTo(Kennung, SendData, SendDataLen);//Sende Byte und warte auf ACKByte
                    // For string and byte-array formats, a frame that was ACKed counts as success
                    // whatever ReadFrom returns, even a timeout (-2). Numeric and date formats
                    // need a reply with a positive length.
                    bool bNAckOk = (datentyp == DatenFormat._String || datentyp == DatenFormat._WideString || datentyp == DatenFormat._ByteArray);
                    if (bRet)
                    {
                        // The length is written back on every round that reaches ReadFrom, so
                        // after the loop it holds the value from the last such round.
                        nReceivedDataLänge = ReadFrom(Kennung, datentyp, ref receivedData, ref Berechtigung, nTimeOut);
                        bRet = ((nReceivedDataLänge > 0) || bNAckOk);
                    }
                    if (bRet)
                    {
                        break;
                    }
                    else
                    {
                        // Rounds are 600 ms apart. The pause also follows a failed fifth round,
                        // before the flag is cleared.
                        System.Threading.Thread.Sleep(600);
                        mitschneidenBefehl("Wiederholung");
                    }
                }
                if (!bRet)
                {
                    // This flag is what makes every later call of this overload skip the port; the
                    // change is written to the trace through mitschneidenBefehl.
                    bKommunikationOK = false;
                    mitschneidenBefehl("bKommunikationOK: " + bKommunikationOK.ToString());
                }
            }
            return bRet;
        }
        /// <summary>
        /// Sends the command byte followed by one payload byte. ACK handling is as in the
        /// single-byte overload, with no reply read and no bKommunikationOK check.
        /// </summary>
        private bool SendTo(byte Kennung, byte Message)
        {
            byte[] data;
            data = new byte[MAX_MESSAGE_LEN];
            data[0] = Kennung;
            data[1] = Message;
            return _SendTo(Kennung, data, 2);
        }
        /// <summary>
        /// Builds the wire frame from the first MessageInLen bytes of MessageIn and writes it,
        /// retrying up to five times until waitForACK succeeds. The frame is 0xA8, then the message
        /// and its checksum (High, then Low) with 0xA8 escaped as A9 88 and 0xA9 as A9 89, then
        /// 0xA8. Example: command 05 alone has checksum 00 05 and goes out as A8 05 00 05 A8. Any
        /// exception, including one from the port, is logged and makes the result false.
        /// </summary>
        public bool _SendTo(byte Kennung, byte[] MessageIn, int MessageInLen)
        {
            bool result = true;
            try
            {
                byte[] Message = new byte[MAX_MESSAGE_LEN];
                // Holds the unescaped message plus the two checksum bytes.
                byte[] dummyMessage = new byte[MAX_MESSAGE_LEN + 2];
                // Escaping can double every byte, so this buffer is twice the unescaped size of
                // MAX_MESSAGE_LEN + 2.
                byte[] dummy2Message = new byte[MAX_MESSAGE_LEN * 2 + 4];
                // Two more bytes make room for the opening and closing 0xA8.
                byte[] tmoMessage = new byte[MAX_MESSAGE_LEN * 2 + 6];
                byte ChecksummeHigh = 0;
                byte ChecksummeLow = 0;
                Message = MessageIn;
                int MessageLen = MessageInLen;
                // The checksum covers the command byte and payload but not the delimiters, and it
                // is computed before escaping.
                ChecksummeBerechnen(Message, MessageLen, ref ChecksummeHigh, ref ChecksummeLow);
                int dummyMLen = 0;
                Array.Copy(Message, dummyMessage, MessageLen);
                dummyMLen = MessageLen + 2;
                dummyMessage[dummyMLen - 2] = ChecksummeHigh;
                dummyMessage[dummyMLen - 1] = ChecksummeLow;
                int dummy2MLen = 0;
                // Stuffing makes 0xA8 appear only as a delimiter, so ReadFrom can find frame
                // boundaries by it. Escaping 0xA9 as well keeps the escape byte itself
                // unambiguous. The checksum bytes are escaped too, so a checksum Low of A8 is sent
                // as A9 88.
                for (int i = 0; i < dummyMLen; i++)
                {
                    if (dummyMessage[i] == 0xA8)
                    {
                        dummy2Message[dummy2MLen] = 0xA9;
                        dummy2MLen++;
                        dummy2Message[dummy2MLen] = 0x88;
                        dummy2MLen++;
                    }
                    else if (dummyMessage[i] == 0xA9)
                    {
                        dummy2Message[dummy2MLen] = 0xA9;
                        dummy2MLen++;
                        dummy2Message[dummy2MLen] = 0x89;
                        dummy2MLen++;
                    }
                    else
                    {
                        dummy2Message[dummy2MLen] = dummyMessage[i];
                        dummy2MLen++;
                    }
                }
                int tmoMLen = dummy2MLen + 2;
                Array.Copy(dummy2Message, 0, tmoMessage, 1, dummy2MLen);
                tmoMessage[0] = 0xA8;
                tmoMessage[tmoMLen - 1] = 0xA8;
                // Cleared here so that only an ACK inside the loop below can make the call
                // succeed.
                result = false;
                for (int i = 0; i < 5; i++)         // 5 Wiederholungen
                {
                    // Clears stale input so an old reply is not taken as the ACK for this frame.
                    // Mono's ReadExisting waits for the read timeout when nothing is there.
                    if (serialPortAlco.BytesToRead > 0) serialPortAlco.ReadExisting();
                    // The trace records the unescaped message and checksum in hex, not the framed,
                    // escaped bytes actually written.
                    mitschnitt.Append(DateTime.Now.ToString("\r\nHH:mm:ss:ffffff") + "  PC->Gerät  ");
                    for (int j = 0; j < dummyMLen; j++)
                    {
                        mitschnitt.Append(dummyMessage[j].ToString("X2"));
                        mitschnitt.Append(" ");
                    }
                    serialPortAlco.Write(tmoMessage, 0, tmoMLen);
                    // waitForACK allows 100 ms for the answer to this frame.
                    if (waitForACK(Kennung))
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        // Commands 1 and 2 get a single attempt: a missing ACK ends the loop at
                        // once, without the 200 ms pause.
                        if (Kennung == 1 || Kennung == 2)
                        {
                            break;
                        }
                        // Frame attempts are 200 ms apart, and the pause also follows the fifth
                        // attempt.
                        System.Threading.Thread.Sleep(200);
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                errorlog("Fehler beim Senden an das Gerät.", e, true);
            }
            return result;
        }
        /// <summary>
        /// Waits up to 100 ms for a frame and counts it as an ACK only when ReadFrom returns
        /// exactly 0. A timeout (-2), a port error (-1) or any other decoded value means no ACK.
        /// The scratch array and Berechtigung are discarded afterwards.
        /// </summary>
        private bool waitForACK(byte Kennung)
        {
            object receivedData;
            byte Berechtigung;
            receivedData = new byte[MAX_MESSAGE_LEN];
            Berechtigung = 0;
            int retVal = ReadFrom(Kennung, DatenFormat._ByteArray, ref receivedData, ref Berechtigung, 100);
            return (retVal == 0);
        }

        /// <param name="Kennung">erwartete Kennung (wird keine gesetzt wird default-Kennung (0x82 für Message auch wenn nur ACK erwartet wird gegeben) wenn ausdrücklich nicht ge-ACKed werden soll ist Kennung == 2</param>
        /// <param name="datentyp">Empfangsdatenformat</param>
        /// <param name="receivedData">empfangene Daten (Parameter)</param>
        /// <param name="Berechtigung">Berechtigung</param>
        /// <param name="nTimeOut">Empfang Timeout in ms</param>
        private int ReadFrom(byte Kennung, DatenFormat datentyp, ref object receivedData, ref byte Berechtigung, int nTimeOut)
        {
            // Polls the port until nTimeOut ms have passed, collecting the bytes between two 0xA8
            // delimiters. It passes them as received to DecodeMessage, whose result is returned at
            // once. Index is -1 while no frame has started and otherwise counts the bytes
            // collected. The method returns -2 on timeout and -1 when the port throws, and each
            // received byte is appended in hex to mitschnitt.
            mitschnitt.Append(DateTime.Now.ToString("\r\nHH:mm:ss:ffffff") + "  Rohdaten      ");
            int Index = -1;
            byte[] MessageIn = new byte[MAX_MESSAGE_LEN * 2 + 4];
            DateTime Timeout;
            byte In;
            try
            {
                Timeout = DateTime.Now.AddMilliseconds(nTimeOut);
                do
                {
                    if (serialPortAlco.BytesToRead > 0)
                    {
                        // A frame longer than the buffer is dropped, and reading then waits for
                        // the next 0xA8. The limit matches the largest escaped frame _SendTo can
                        // build without its delimiters.
                        if (Index >= MAX_MESSAGE_LEN * 2 + 4)
                        {
                            Index = -1;
                        }
                        In = (byte)serialPortAlco.ReadByte();
                        mitschnitt.Append(In.ToString("X2"));
                        mitschnitt.Append(" ");
                        // A delimiter with no bytes collected (Index 0 or -1) starts a frame.
                        // Leading noise is therefore skipped, and A8 A8 simply restarts at Index 0
                        // instead of producing an empty frame.
                        if ((In == 0xA8) && (Index <= 0))
                        {
                            Index = 0;
                        }
                        else if ((In == 0xA8) && (Index > 0))
                        {
                            try
                            {
                                // The closing delimiter hands over MessageIn[0..Index-1], and the
                                // decoded result ends the read whatever its sign.
                                Index = DecodeMessage(MessageIn, Index, Kennung, datentyp, ref receivedData, ref Berechtigung);
                                return Index;
                            }
                            catch (Exception e)
                            {
                                // After a decoding exception, the loop keeps going with Index
                                // unchanged, so later bytes are appended to the same buffer until
                                // another 0xA8 or the timeout.
                                errorlog("Fehler beim Decodieren der empfangenen Nachricht.", e, true);
                                MessageBox.Show(e.ToString(), "Error Decode Message");
                            }
                            // weitermachen
                        }
                        else if (Index >= 0)
                        {
                            // Bytes arriving before the first delimiter never reach here, because
                            // Index is still -1.
                            MessageIn[Index] = In;
                            Index++;
                        }
                    }
                } while (Timeout >= DateTime.Now);
                // A timeout for command 2 is not logged, but the return value is still -2.
                if (Kennung != 2)
                {
                    errorlog("Timeout beim Senden mit Kennung '" + Kennung.ToString() + "' an das Geraet (Timeout: " + nTimeOut.ToString() + " ms)", null, false);
                }
                // -2 lets callers tell a timeout from a port error (-1); both are below zero, so
                // SendTo's length check fails for either.
                Index = -2;
            }
            catch (Exception e)
            {
                Index = -1;
                errorlog("Fehler beim Empfangen von Nachrichten am Seriellen Port.", e, true);
                MessageBox.Show(e.ToString(), "Error SerialPort");
            }
            return Index;
        }

        /// <summary>
        /// Disables the ping through PingEnable and then blocks the calling thread for 250 ms
        /// before returning. unlockPing re-enables it without a pause.
        /// </summary>
        private void lockPing()
        {
            PingEnable(false);
            System.Threading.Thread.Sleep(250);
        }

        private void unlockPing()
        {
            PingEnable(true);
        }

        /// <summary>
        /// Reads the device's header values one after another. Each step runs only while all
        /// previous ones succeeded, so the first failure skips the rest of the chain. Afterwards
        /// the storage tab and measurement grid are rebuilt whether or not the reads succeeded.
        /// Only an exception skips the rebuild; it is logged and returns false.
        /// </summary>
        private bool getKopfdaten()
        {
            bool result = true;

            try
            {
                mitschneidenBefehl("Kopfdaten lesen start");
                result = alcoGetGeraetetyp();
                if (result)
                {
                    result = alcoGetSoftwareversion();
                }
                if (result)
                {
                    result = alcoGetSoftwareDatum();
                }
                if (result)
                {
                    result = this.alcoSetGetGeraetenummer(false);
                }
                if (result)
                {
                    result = this.alcoSetGetSensornummer(false);
                }
                if (result)
                {
                    result = this.alcoSetGetProbenahmenummer(false);
                }
                if (result)
                {
                    result = this.alcoSetGetPCBnummer(false);
                }
                if (result)
                {
                    result = this.alcoSetGetEinblasvolumen(false);
                }
                if (result)
                {
                    result = this.alcoSetGetDatumUhrzeit(false, System.DateTime.Now);
                }
                if (result)
                {
                    result = this.alcoSetGetTastenTon(false);
                }
                if (result)
                {
                    result = this.alcoSetGetKalibrierKonzentration(false, new Decimal(0));
                }
                if (result)
                {
                    result = this.alcoSetGetKalibrierIntervall(false, 0);
                }
                if (result)
                {
                    result = this.alcoSetGetAnzahlMessungen(false, 0);
                }
                if (result)
                {
                    result = this.alcoSetGetAnzahlNullMessungen(false, 0);
                }
                if (result)
                {
                    result = this.alcoSetGetGeraetAnzMessungen(false, 0);
                }
                if (result)
                {
                    result = this.alcoSetGetGeraetAnz1mgl(false, 0);
                }
                if (result)
                {
                    result = this.alcoSetGetGeraetKonzentration(false, 0);
                }
                if (result)
                {
                    result = this.alcoSetGetKalibierintegral(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFlowkorrektur(false);
                }
                if (result)
                {
                    result = this.alcoSetGetLetzteKalibrierung(false);
                }
                if (result)
                {
                    result = this.alcoSetGetNächsteKalibrierung(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerLEDRot(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerLEDGruen(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerLEDGelb(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerSignalgeber(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerProbe(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerTemperatur(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerSpeicher(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerRTC(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerAlkoholSensor(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerEinblasfehler(false);
                }
                if (result)
                {
                    result = this.alcoSetGetFehlerzählerKalfehler(false);
                }
                if (result)
                {
                    result = this.alcoSetGetSprache(false, 0);
                }
                if (result)
                {
                    result = this.alcoSetGetEinheit(false, 0);
                }
                if (result)
                {
                    result = this.alcoGetConfigName(false, "");
                }
                if (result)
                {
                    result = this.alcoGetConfigFamilie(false, "");
                }
                if (result)
                {
                    result = this.alcoGetConfigVersion(false, "");
                }
                if (result)
                {
                    result = this.alcoGetReportEditor(false);
                }
                if (result)
                {
                    result = alcoSetGetServicePin(false, 0);
                }
                // StarttextOn starts true and can be overwritten by alcoSetGetStarttextOnOff
                // through ref. The four start texts are read only if it is still true afterwards
                // and result has stayed true.
                bool StarttextOn = true;
                if (result)
                {
                    result = this.alcoSetGetStarttextOnOff(false, ref StarttextOn);
                }
                if (StarttextOn)
                {
                    if (result)
                    {
                        result = this.alcoSetGetStarttext(1, false);
                    }
                    if (result)
                    {
                        result = this.alcoSetGetStarttext(2, false);
                    }
                    if (result)
                    {
                        result = this.alcoSetGetStarttext(3, false);
                    }
                    if (result)
                    {
                        result = this.alcoSetGetStarttext(4, false);
                    }
                }
                mitschneidenBefehl("Kopfdaten lesen ende");
                // Runs even after a failed read, with whatever values the controls hold at that
                // point.
                this.tabDatenspeicherSetzen();
                createMessdatentabelle();
            }
            catch (Exception e)
            {
                result = false;
                errorlog("Fehler beim Anfordern der Kopfdaten.", e, true);
            }
            return result;
        }

        /// <summary>
        /// erstellt den Datenspeicher-Tab anhand der vorher ezuhaltenden Daten
        /// </summary>
        private void createMessdatentabelle()
        {
            // Rebuilds gridDaten's columns from scratch: five fixed columns with translated
            // headers, then one column per extra field. The count comes from
            // alcoSetGetAnzahlMessdatenzusatzfelder, and a count of 0 or less adds none. Extra
            // columns are named colZusatz1, colZusatz2 and so on, using the same 1-based index
            // passed to alcoGetMessdatensatzZusatzfeldBezeichnung for the header text.
            this.gridDaten.Columns.Clear();
            this.gridDaten.ReadOnly = true;
            this.gridDaten.Columns.Add("colNr", getUebersetzung("colNr", "DataGridViewTextBoxColumn"));
            this.gridDaten.Columns["colNr"].Width = 30;
            this.gridDaten.Columns["colNr"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.gridDaten.Columns.Add("colDatum", getUebersetzung("colDatum", "DataGridViewTextBoxColumn"));
            this.gridDaten.Columns["colDatum"].Width = 80;
            this.gridDaten.Columns["colDatum"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.gridDaten.Columns.Add("colUhrzeit", getUebersetzung("colUhrzeit", "DataGridViewTextBoxColumn"));
            this.gridDaten.Columns["colUhrzeit"].Width = 80;
            this.gridDaten.Columns["colUhrzeit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.gridDaten.Columns.Add("colWert", getUebersetzung("colWert", "DataGridViewTextBoxColumn"));
            this.gridDaten.Columns["colWert"].Width = 70;
            this.gridDaten.Columns["colWert"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.gridDaten.Columns.Add("colEinheit", getUebersetzung("colEinheit", "DataGridViewTextBoxColumn"));
            this.gridDaten.Columns["colEinheit"].Width = 190;
            this.gridDaten.Columns["colEinheit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            int bla;
            bla = alcoSetGetAnzahlMessdatenzusatzfelder(false, 0);
            for (int i = 1; i <= bla; i++)
            {
                string nextColName;
                nextColName = alcoGetMessdatensatzZusatzfeldBezeichnung(i);
                int cid;
                // Columns.Add returns the index of the new column, which is used to set its width
                // and alignment.
                cid = gridDaten.Columns.Add("colZusatz" + i.ToString(), nextColName);
                gridDaten.Columns[cid].Width = 150;
                gridDaten.Columns[cid].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
        }
        // Fragt das Gerät nach seinem Gerätetypen
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoGetGeraetetyp()
        {
            // Reads command 0x04 as a UTF-16 string into dfGeraetetyp. Unlike the other getters
            // here, it leaves the field unchanged on failure and ignores Berechtigung.
            object startReadData = "";
            byte Berechtigung = 0;
            // wir tun hier schon = 0 aber wenn es fehlschlägt wird nix wrtitable.
            mitschneidenBefehl("Gerätetyp");
            bool result = SendTo(0x04, DatenFormat._WideString, false, ref startReadData, ref Berechtigung);
            if (result)
            {
                this.dfGeraetetyp.Text = (string)startReadData;
            }
            return result;
        }
        // Fragt das Gerät nach seiner Geräte-Nummer
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetGeraetenummer(bool bSet)
        {
            // Reads command 5 as an ASCII string; with bSet true, it first sends the text of
            // dfEdGeraeteNummer. On success, both the display and edit field show what
            // startReadData holds after the exchange; on failure, both are cleared. Berechtigung
            // 0x00 hides them, 0x01 shows them read-only, 0x11 makes the edit field writable and
            // shows pbInitialisieren, and any other value leaves the controls as they were.
            object startReadData = "";
            byte Berechtigung = 0;
            if (bSet)
            {
                startReadData = this.dfEdGeraeteNummer.Text;
            }
            mitschneidenBefehl("Gerätenummer");
            bool result = SendTo(5, DatenFormat._String, bSet, ref startReadData, ref Berechtigung);
            if (result)
            {
                this.dfGeraetenummer.Text = (string)startReadData;
                this.dfEdGeraeteNummer.Text = (string)startReadData;
            }
            else
            {
                this.dfGeraetenummer.Text = "";
                this.dfEdGeraeteNummer.Text = "";
            }
            // If SendTo returned early because bKommunikationOK was already false, Berechtigung is
            // still 0 here and the fields are hidden.
            if (Berechtigung == 0x00)
            {
                lbEdGeraeteNummer.Visible = false;
                dfEdGeraeteNummer.Visible = false;
                lbGeraetenummer.Visible = false;
                dfGeraetenummer.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                lbEdGeraeteNummer.Visible = true;
                dfEdGeraeteNummer.Visible = true;
                dfEdGeraeteNummer.ReadOnly = true;
                lbGeraetenummer.Visible = true;
                dfGeraetenummer.Visible = true;
            }
            else if (Berechtigung == 0x11)
            {
                lbEdGeraeteNummer.Visible = true;
                dfEdGeraeteNummer.Visible = true;
                dfEdGeraeteNummer.ReadOnly = false;
                lbGeraetenummer.Visible = true;
                dfGeraetenummer.Visible = true;
                // Nothing in these methods hides pbInitialisieren again, so a single field
                // reporting 0x11 keeps it visible.
                pbInitialisieren.Visible = true;
            }
            return result;
        }
        // Fragt das Gerät nach der Sensornummer
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetSensornummer(bool bSet)
        {
            // Uses the same exchange and Berechtigung handling as alcoSetGetGeraetenummer, with
            // command 6 and the sensor-number controls.
            object startReadData = "";
            byte Berechtigung = 0;
            if (bSet)
            {
                startReadData = this.dfEdSensorNummer.Text;
            }
            mitschneidenBefehl("Sensornummer");
            bool result = SendTo(6, DatenFormat._String, bSet, ref startReadData, ref Berechtigung);
            if (result)
            {
                this.dfSensorNr.Text = (string)startReadData;
                this.dfEdSensorNummer.Text = (string)startReadData;
            }
            else
            {
                this.dfSensorNr.Text = "";
                this.dfEdSensorNummer.Text = "";
            }
            if (Berechtigung == 0x00)
            {
                lbEdSensorNummer.Visible = false;
                dfEdSensorNummer.Visible = false;
                lbSensorNr.Visible = false;
                dfSensorNr.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                lbEdSensorNummer.Visible = true;
                dfEdSensorNummer.Visible = true;
                dfEdSensorNummer.ReadOnly = true;
                lbSensorNr.Visible = true;
                dfSensorNr.Visible = true;
            }
            else if (Berechtigung == 0x11)
            {
                lbEdSensorNummer.Visible = true;
                dfEdSensorNummer.Visible = true;
                dfEdSensorNummer.ReadOnly = false;
                lbSensorNr.Visible = true;
                dfSensorNr.Visible = true;
                pbInitialisieren.Visible = true;
            }
            return result;
        }
        // Fragt das Gerät nach der Probenahmenummer
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetProbenahmenummer(bool bSet)
        {
            // Uses command 7 and has only the edit field dfEdProbenahme to fill and show;
            // otherwise it works like alcoSetGetGeraetenummer.
            object startReadData = "";
            byte Berechtigung = 0;
            if (bSet)
            {
                startReadData = this.dfEdProbenahme.Text;
            }
            mitschneidenBefehl("Probenahmenummer");
            bool result = SendTo(7, DatenFormat._String, bSet, ref startReadData, ref Berechtigung);
            if (result)
            {
                this.dfEdProbenahme.Text = (string)startReadData;
            }
            else
            {
                this.dfEdProbenahme.Text = "";
            }
            if (Berechtigung == 0x00)
            {
                lbEdProbenahme.Visible = false;
                dfEdProbenahme.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                lbEdProbenahme.Visible = true;
                dfEdProbenahme.Visible = true;
                dfEdProbenahme.ReadOnly = true;
            }
            else if (Berechtigung == 0x11)
            {
                lbEdProbenahme.Visible = true;
                dfEdProbenahme.Visible = true;
                dfEdProbenahme.ReadOnly = false;
                pbInitialisieren.Visible = true;
            }
            return result;
        }
        // Fragt das Gerät nach der PCB-Nummer
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetPCBnummer(bool bSet)
        {
            // Uses command 8 for dfEdPBCLOT and is handled like alcoSetGetProbenahmenummer.
            object startReadData = "";
            byte Berechtigung = 0;
            if (bSet)
            {
                startReadData = this.dfEdPBCLOT.Text;
            }
            mitschneidenBefehl("PCB-Nummer");
            bool result = SendTo(8, DatenFormat._String, bSet, ref startReadData, ref Berechtigung);
            if (result)
            {
                this.dfEdPBCLOT.Text = (string)startReadData;
            }
            else
            {
                this.dfEdPBCLOT.Text = "";
            }
            if (Berechtigung == 0x00)
            {
                lbEdPBCLOT.Visible = false;
                dfEdPBCLOT.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                lbEdPBCLOT.Visible = true;
                dfEdPBCLOT.Visible = true;
                dfEdPBCLOT.ReadOnly = true;
            }
            else if (Berechtigung == 0x11)
            {
                lbEdPBCLOT.Visible = true;
                dfEdPBCLOT.Visible = true;
                dfEdPBCLOT.ReadOnly = false;
                pbInitialisieren.Visible = true;
            }
            return result;
        }
        // Fragt das Gerät nach dem Einblasvolumen in ml
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetEinblasvolumen(bool bSet)
        {
            // Uses command 9 as a two-byte little-endian number. In set mode Int32.Parse runs
            // before anything is sent, so non-numeric text throws FormatException out of this
            // method. Values above 65535 lose their high bits in the encoding.
            object startReadData = "";
            byte Berechtigung = 0;
            if (bSet)
            {
                startReadData = Int32.Parse(dfEdEinblas.Text);
            }
            mitschneidenBefehl("Einblasvolumen");
            bool result = SendTo(9, DatenFormat._Zahl2Byte, bSet, ref startReadData, ref Berechtigung);
            if (result)
            {
                this.dfEinblasvolumen.Text = startReadData.ToString();
                this.dfEdEinblas.Text = startReadData.ToString();
            }
            else
            {
                this.dfEinblasvolumen.Text = "";
                this.dfEdEinblas.Text = "";
            }
            if (Berechtigung == 0x00)
            {
                lbEdEinblas.Visible = false;
                dfEdEinblas.Visible = false;
                lbEinblasvolumen.Visible = false;
                dfEinblasvolumen.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                lbEdEinblas.Visible = true;
                dfEdEinblas.Visible = true;
                dfEdEinblas.ReadOnly = true;
                lbEinblasvolumen.Visible = true;
                dfEinblasvolumen.Visible = true;
            }
            else if (Berechtigung == 0x11)
            {
                lbEdEinblas.Visible = true;
                dfEdEinblas.Visible = true;
                dfEdEinblas.ReadOnly = false;
                lbEinblasvolumen.Visible = true;
                dfEinblasvolumen.Visible = true;
                pbInitialisieren.Visible = true;
            }
            return result;
        }
        // Fragt das Gerät nach dem DatumUhrzeit
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetDatumUhrzeit(bool bSet, DateTime DatumUhrzeit)
        {
            // Uses command 10 with the six-byte date-time layout; in set mode DatumUhrzeit is
            // sent. On success, KDDatumUhrzeit holds the device time and KDDatumUhrzeitAbweichung
            // holds the device time minus the PC time, so a device running 5 s ahead gives +5 s.
            object startReadData = "";
            byte Berechtigung = 0;
            if (bSet)
            {
                startReadData = DatumUhrzeit;
            }
            mitschneidenBefehl("Datum Uhrzeit");
            bool result = SendTo(10, DatenFormat._DateTime, bSet, ref startReadData, ref Berechtigung);
            if (result)
            {
                KDDatumUhrzeit = (DateTime)startReadData;
                KDDatumUhrzeitAbweichung=KDDatumUhrzeit-DateTime.Now;
                dfDatum.Text = KDDatumUhrzeit.ToShortDateString();
                dfUhrzeit.Text = KDDatumUhrzeit.ToLongTimeString();
            }
            else
            {
                dfDatum.Text = "";
                dfUhrzeit.Text = "";
            }
            // Uses KDDatumUhrzeit even after a failed read, which is then the value from an
            // earlier successful one. Only the time of day is compared: 12:00:10 against 12:00:30
            // differs by 20 s, so the timer runs and the text stays grey. 23:59:50 against
            // 00:00:05 differs by 86385 s and turns red.
            if (Math.Abs((KDDatumUhrzeit.TimeOfDay - DateTime.Now.TimeOfDay).TotalSeconds) < 30)
            {
                this.timerUhrzeit.Start();
                dfUhrzeit.ForeColor = System.Drawing.Color.DimGray;
            }
            else
            {
                this.timerUhrzeit.Stop();
                dfUhrzeit.ForeColor = System.Drawing.Color.Red;
            }
            // The date is compared separately as a yyyyMMdd string, so it matches only on the same
            // calendar day, whatever the time.
            if (KDDatumUhrzeit.ToString("yyyyMMdd") == DateTime.Now.ToString("yyyyMMdd"))
            {
                dfDatum.ForeColor = System.Drawing.Color.DimGray;
            }
            else
            {
                dfDatum.ForeColor = System.Drawing.Color.Red;
            }

            // Here 0x01 shows the date and time controls but disables cbUseSystemTime and both
            // pbDateEinstellungen buttons, while 0x11 enables them; pbInitialisieren is not
            // touched.
            if (Berechtigung == 0x00)
            {
                this.lbEditDatum.Visible = false;
                this.dfEditDatum.Visible = false;
                this.lbDatum.Visible = false;
                this.dfDatum.Visible = false;
                this.lbEditUhrzeit.Visible = false;
                this.dfEditUhrzeit.Visible = false;
                this.lbUhrzeit.Visible = false;
                this.dfUhrzeit.Visible = false;
                cbUseSystemTime.Visible = false;
                pbDateEinstellungen.Visible = false;
                pbDateEinstellungen1.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                this.lbEditDatum.Visible = true;
                this.dfEditDatum.Visible = true;
                this.lbDatum.Visible = true;
                this.dfDatum.Visible = true;
                this.lbEditUhrzeit.Visible = true;
                this.dfEditUhrzeit.Visible = true;
                this.lbUhrzeit.Visible = true;
                this.dfUhrzeit.Visible = true;
                cbUseSystemTime.Visible = true;
                pbDateEinstellungen.Visible = true;
                pbDateEinstellungen1.Visible = true;
                cbUseSystemTime.Enabled = false;
                pbDateEinstellungen.Enabled = false;
                pbDateEinstellungen1.Enabled = false;
            }
            else if (Berechtigung == 0x11)
            {
                this.lbEditDatum.Visible = true;
                this.dfEditDatum.Visible = true;
                this.lbDatum.Visible = true;
                this.dfDatum.Visible = true;
                this.lbEditUhrzeit.Visible = true;
                this.dfEditUhrzeit.Visible = true;
                this.lbUhrzeit.Visible = true;
                this.dfUhrzeit.Visible = true;
                cbUseSystemTime.Visible = true;
                pbDateEinstellungen.Visible = true;
                pbDateEinstellungen1.Visible = true;
                cbUseSystemTime.Enabled = true;
                pbDateEinstellungen.Enabled = true;
                pbDateEinstellungen1.Enabled = true;
            }
            return result;
        }
        // Ein und Ausschalten des Tastentones
        // true = on
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetTastenTon(bool bSet)
        {
            // The value starts from the state of cbTastenton, 1 if checked and 0 otherwise. It
            // goes to alcoSetGetZahl with SpracheTuerkisch as first argument, bSet, the one-byte
            // format and the string "TastenTon". Afterwards 1 means on and any other value means
            // off, and the checkbox follows. On failure both text fields are cleared and the
            // checkbox is unticked.
            int startReadData = 00;
            byte Berechtigung = 0;
            if (cbTastenton.Checked)
            {
                startReadData = 0x01;
            }

            bool result = alcoSetGetZahl(SpracheTuerkisch, bSet, ref startReadData, ref Berechtigung, DatenFormat._Zahl1Byte, "TastenTon");
            if (result)
            {
                // The cast keeps only the low byte, so an int of 257 would also read as on.
                byte temp = (byte)startReadData;
                if (temp == 0x01)
                {
                    this.dfTastenTon.Text = getUebersetzung("TastentonEIN", "TextBox");
                    this.dfEditTastenton.Text = getUebersetzung("TastentonEIN", "TextBox");
                    this.cbTastenton.Checked = true;
                }
                else
                {
                    this.dfTastenTon.Text = getUebersetzung("TastentonAUS", "TextBox");
                    this.dfEditTastenton.Text = getUebersetzung("TastentonAUS", "TextBox");
                    this.cbTastenton.Checked = false;
                }
            }
            else
            {
                this.dfTastenTon.Text = "";
                this.dfEditTastenton.Text = "";
                this.cbTastenton.Checked = false;
            }

            // 0x00 hides the whole group, 0x01 shows both buttons disabled, and 0x11 enables them.
            if (Berechtigung == 0x00)
            {
                lbEditTastenton.Visible = false;
                dfEditTastenton.Visible = false;
                pbEditTastenton.Visible = false;
                lbTastenton.Visible = false;
                dfTastenTon.Visible = false;
                pbTastenton.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                lbEditTastenton.Visible = true;
                dfEditTastenton.Visible = true;
                pbEditTastenton.Visible = true;
                pbEditTastenton.Enabled = false;
                lbTastenton.Visible = true;
                dfTastenTon.Visible = true;
                pbTastenton.Visible = true;
                pbTastenton.Enabled = false;
            }
            else if (Berechtigung == 0x11)
            {
                lbEditTastenton.Visible = true;
                dfEditTastenton.Visible = true;
                pbEditTastenton.Visible = true;
                pbEditTastenton.Enabled = true;
                lbTastenton.Visible = true;
                dfTastenTon.Visible = true;
                pbTastenton.Visible = true;
                pbTastenton.Enabled = true;
            }
            return result;
        }
        // Fragt das Gerät nach der Anzahl der durchzuführenden Messungen pro Blaszeitpunkt
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetAnzahlMessungen(bool bSet, int nAnzahlMessungen)
        {
            // Uses command 14 as a two-byte number, stored in AnzMessungen and shown in
            // dfAnzahlMessungen and dfAnzMesswerte. startReadData starts as a boxed 0 rather than
            // "", which is what lets the int cast below succeed when no reply replaces it.
            object startReadData = 0;
            byte Berechtigung = 0;
            if (bSet)
            {
                startReadData = nAnzahlMessungen;
            }
            mitschneidenBefehl("AnzahlMessungen");
            bool result = SendTo(14, DatenFormat._Zahl2Byte, bSet, ref startReadData, ref Berechtigung);
            // The cast runs even when the transfer failed; in read mode the count is then 0.
            AnzMessungen = (int)startReadData;
            if (result)
            {
                this.dfAnzahlMessungen.Text = startReadData.ToString();
                this.dfAnzMesswerte.Text = startReadData.ToString();
            }
            else
            {
                this.dfAnzahlMessungen.Text = "";
                this.dfAnzMesswerte.Text = "";
            }
            // Berechtigung also controls the two pbMessungenLoeschen buttons: hidden at 0x00,
            // shown but disabled at 0x01, enabled at 0x11.
            if (Berechtigung == 0x00)
            {
                this.lbAnzahlMessungen.Visible = false;
                this.dfAnzahlMessungen.Visible = false;
                this.lbAnzMesswerte.Visible = false;
                this.dfAnzMesswerte.Visible = false;
                pbMessungenLoeschen.Visible = false;
                pbMessungenLoeschen1.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                this.lbAnzahlMessungen.Visible = true;
                this.dfAnzahlMessungen.Visible = true;
                this.lbAnzMesswerte.Visible = true;
                this.dfAnzMesswerte.Visible = true;
                pbMessungenLoeschen.Visible = true;
                pbMessungenLoeschen1.Visible = true;
                pbMessungenLoeschen.Enabled = false;
                pbMessungenLoeschen1.Enabled = false;
            }
            else if (Berechtigung == 0x11)
            {
                this.lbAnzahlMessungen.Visible = true;
                this.dfAnzahlMessungen.Visible = true;
                this.lbAnzMesswerte.Visible = true;
                this.dfAnzMesswerte.Visible = true;
                pbMessungenLoeschen.Visible = true;
                pbMessungenLoeschen1.Visible = true;
                pbMessungenLoeschen.Enabled = true;
                pbMessungenLoeschen1.Enabled = true;
            }
            return result;
        }



        // Fragt das Gerät nach der Anzahl der durchzuführenden Nullmessungen vor den normalen Messungen
        // Rückgabewert: true wenn alle Transfers erfolgreich waren
        public bool alcoSetGetAnzahlNullMessungen(bool bSet, int nAnzahlNullMessungen)
        {
            // Uses command 15 as a two-byte number, shown in dfAnzahlNullMessungen and dfAnzNull.
            // Unlike alcoSetGetAnzahlMessungen, nothing is stored in a field. Both 0x01 and 0x11
            // simply show the four controls, with no read-only switch and no pbInitialisieren.
            object startReadData = "";
            byte Berechtigung = 0;
            if (bSet)
            {
                startReadData = nAnzahlNullMessungen;
            }
            mitschneidenBefehl("AnzahlNullMessungen");
            bool result = SendTo(15, DatenFormat._Zahl2Byte, bSet, ref startReadData, ref Berechtigung);
            if (result)
            {
                this.dfAnzahlNullMessungen.Text = startReadData.ToString();
                this.dfAnzNull.Text = startReadData.ToString();
            }
            else
            {
                this.dfAnzahlNullMessungen.Text = "";
                this.dfAnzNull.Text = "";
            }
            if (Berechtigung == 0x00)
            {
                this.lbAnzahlNullMessungen.Visible = false;
                this.dfAnzahlNullMessungen.Visible = false;
                this.lbAnzNull.Visible = false;
                this.dfAnzNull.Visible = false;
            }
            else if (Berechtigung == 0x01)
            {
                this.lbAnzahlNullMessungen.Visible = true;
                this.dfAnzahlNullMessungen.Visible = true;
                this.lbAnzNull.Visible = true;
                this.dfAnzNull.Visible = true;
            }
            else if (Berechtigung == 0x11)
            {
                this.lbAnzahlNullMessungen.Visible = true;
                this.dfAnzahlNullMessungen.Visible = true;
                this.lbAnzNull.Visible = true;
                this.dfAnzNull.Visible = true;
            }
            return result;
        }
    }
}
