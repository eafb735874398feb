// Stand-in for the breath-alcohol measuring device (a device is not rebuilt): a console program
// that plays the device on a pseudo-terminal, linked as COM<n> in the working folder, by the
// serial protocol that Form1 and DeviceChooser write. All values come from a seed file.
// Start: mono Geraet.exe <seed file> <port number>; every message received is printed on stdout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Geraet
{
    class Register
    {
        public string Format;
        public byte Berechtigung;
        public byte[] Wert;
    }

    class Program
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int symlink(string target, string link);
        [DllImport("libc")] static extern int unlink(string path);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);

        const int O_RDWR = 2, O_NOCTTY = 0x100;
        static readonly string[] Befehle = { "1", "2", "3", "75", "76" };   // nur ACK: Ping, PC-Modus, Messmodus, Aus, Werkseinstellungen

        static Dictionary<int, Register> register = new Dictionary<int, Register>();
        static List<string> sprachen = new List<string>(), einheiten = new List<string>(), zusatzfelder = new List<string>();
        static List<string[]> datensaetze = new List<string[]>();
        static byte[] eeprom = new byte[65536];
        static TimeSpan uhrAbweichung = TimeSpan.Zero;
        static int master;

        static int Main(string[] args)
        {
            SeedLesen(args[0]);
            master = posix_openpt(O_RDWR | O_NOCTTY);
            grantpt(master);
            unlockpt(master);
            string slave = Marshal.PtrToStringAnsi(ptsname(master));
            // Die Slave-Seite bleibt offen, damit das Schließen des Ports kein EIO am Master auslöst.
            int slaveFd = open(slave, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slaveFd, termios);
            cfmakeraw(termios);
            tcsetattr(slaveFd, 0, termios);
            string link = "COM" + args[1];
            unlink(link);
            symlink(slave, link);
            Console.WriteLine("device on " + link + " -> " + slave);
            Console.Out.Flush();

            List<byte> rahmen = null;
            byte[] buf = new byte[256];
            while (true)
            {
                int n = (int)read(master, buf, (IntPtr)buf.Length);
                if (n <= 0)
                    return 1;
                for (int i = 0; i < n; i++)
                {
                    if (buf[i] == 0xA8)
                    {
                        if (rahmen != null && rahmen.Count > 0)
                        {
                            Bearbeiten(rahmen);
                            rahmen = null;
                        }
                        else
                            rahmen = new List<byte>();
                    }
                    else if (rahmen != null)
                        rahmen.Add(buf[i]);
                }
            }
        }

        static void SeedLesen(string pfad)
        {
            foreach (string zeile in File.ReadAllLines(pfad, Encoding.UTF8))
            {
                string z = zeile.Trim();
                if (z == "" || z.StartsWith("#"))
                    continue;
                string[] t = z.Split(new[] { ' ' }, 2);
                string rest = t.Length > 1 ? t[1] : "";
                switch (t[0])
                {
                    case "sprache": sprachen.Add(rest); break;
                    case "einheit": einheiten.Add(rest); break;
                    case "zusatzfeld": zusatzfelder.Add(rest); break;
                    case "datensatz": datensaetze.Add(rest.Split('|')); break;
                    default:
                        string[] r = z.Split(new[] { ' ' }, 4);
                        var reg = new Register { Format = r[1], Berechtigung = byte.Parse(r[2]) };
                        reg.Wert = Kodieren(reg.Format, r.Length > 3 ? r[3] : "");
                        register[int.Parse(t[0])] = reg;
                        break;
                }
            }
        }

        static byte[] Kodieren(string format, string wert)
        {
            int zahl;
            int.TryParse(wert, out zahl);
            switch (format)
            {
                case "WS": return Encoding.Unicode.GetBytes(wert);
                case "S": return Encoding.ASCII.GetBytes(wert);
                case "Z1": return new[] { (byte)zahl };
                case "Z2": return new[] { (byte)zahl, (byte)(zahl >> 8) };
                case "Z3": return new[] { (byte)zahl, (byte)(zahl >> 8), (byte)(zahl >> 16) };
                case "D":
                    DateTime d = DateTime.ParseExact(wert, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return new[] { (byte)d.Day, (byte)d.Month, (byte)(d.Year - 2000) };
                case "DT":
                    if (wert != "now")
                        uhrAbweichung = DateTime.ParseExact(wert, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) - DateTime.Now;
                    return new byte[0];
                default: return wert.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray();
            }
        }

        static void Bearbeiten(List<byte> roh)
        {
            var m = new List<byte>();
            for (int i = 0; i < roh.Count; i++)
                m.Add(roh[i] == 0xA9 && i + 1 < roh.Count ? (byte)(roh[++i] | 0x20) : roh[i]);
            if (m.Count < 3)
                return;
            byte[] pruef = Checksumme(m.Take(m.Count - 2));
            if (pruef[0] != m[m.Count - 2] || pruef[1] != m[m.Count - 1])
            {
                Console.WriteLine("checksum error " + BitConverter.ToString(m.ToArray()));
                return;
            }
            byte[] msg = m.Take(m.Count - 2).ToArray();
            int k = msg[0];
            byte[] daten = msg.Skip(1).ToArray();
            Console.WriteLine("<- " + k + " [" + BitConverter.ToString(daten) + "]");
            Console.Out.Flush();

            Senden(new byte[] { 0, (byte)k });
            if (Befehle.Contains(k.ToString()))
                return;
            byte berechtigung = 1;
            byte[] antwort;
            int nr = daten.Length >= 2 ? daten[0] | daten[1] << 8 : 0;
            switch (k)
            {
                case 33: antwort = Text(sprachen, daten[0] - 1); break;
                case 39: antwort = Text(einheiten, daten[0] - 1); break;
                case 47: antwort = Text(zusatzfelder, daten[0] - 1); break;
                case 48: antwort = Feld(nr, 2); break;
                case 49: antwort = Feld(nr, 2 + daten[2]); break;
                case 51:
                case 89: antwort = Feld(nr, 0); break;
                case 90: antwort = Feld(nr, 1); break;
                case 37:
                    int adr = daten[0] | daten[1] << 8 | daten[2] << 16, len = daten[3];
                    if (daten.Length > 4)
                        Array.Copy(daten, 4, eeprom, adr, len);
                    antwort = eeprom.Skip(adr).Take(len).ToArray();
                    break;
                default:
                    Register reg;
                    if (!register.TryGetValue(k, out reg))
                    {
                        reg = new Register { Format = "B", Berechtigung = 0, Wert = new byte[0] };
                    }
                    if (daten.Length > 0)
                        Schreiben(k, reg, daten);
                    berechtigung = reg.Berechtigung;
                    antwort = register.ContainsKey(k) ? Lesen(k, reg) : reg.Wert;
                    break;
            }
            var a = new List<byte> { 0, (byte)k, berechtigung };
            a.AddRange(antwort);
            Senden(a.ToArray());
        }

        static void Schreiben(int k, Register reg, byte[] daten)
        {
            if (k == 10)
                uhrAbweichung = new DateTime(2000 + daten[2], daten[1], daten[0], daten[3], daten[4], daten[5]) - DateTime.Now;
            else if (k == 14 && daten.All(b => b == 0))
                datensaetze.Clear();
            else if ((reg.Format == "S" || reg.Format == "WS") && daten.All(b => b == 0))
                reg.Wert = new byte[0];
            else
                reg.Wert = daten;
        }

        static byte[] Lesen(int k, Register reg)
        {
            switch (k)
            {
                case 10:
                    DateTime t = DateTime.Now + uhrAbweichung;
                    return new[] { (byte)t.Day, (byte)t.Month, (byte)(t.Year - 2000), (byte)t.Hour, (byte)t.Minute, (byte)t.Second };
                case 14: return new[] { (byte)datensaetze.Count, (byte)(datensaetze.Count >> 8) };
                case 32: return new[] { (byte)sprachen.Count };
                case 38: return new[] { (byte)einheiten.Count };
                case 45: return new[] { (byte)zusatzfelder.Count };
                default: return reg.Wert;
            }
        }

        static byte[] Text(List<string> liste, int i)
        {
            return i >= 0 && i < liste.Count ? Encoding.Unicode.GetBytes(liste[i]) : new byte[0];
        }

        // Datensatz nr (ab 1): Feld 0 Datum, 1 Uhrzeit, 2 Wert, 3... Zusatzfelder
        static byte[] Feld(int nr, int feld)
        {
            if (nr < 1 || nr > datensaetze.Count || feld >= datensaetze[nr - 1].Length)
                return new byte[0];
            return Encoding.Unicode.GetBytes(datensaetze[nr - 1][feld]);
        }

        static byte[] Checksumme(IEnumerable<byte> msg)
        {
            int hi = 0, lo = 0;
            foreach (byte b in msg)
            {
                int w = hi * 256 + lo + b;
                lo = w & 0xFF;
                hi = (w >> 8) & 0xFF;
                hi = (hi + (lo ^ b)) & 0xFF;
            }
            return new[] { (byte)hi, (byte)lo };
        }

        static void Senden(byte[] msg)
        {
            var f = new List<byte> { 0xA8 };
            foreach (byte b in msg.Concat(Checksumme(msg)))
            {
                if (b == 0xA8 || b == 0xA9)
                    f.AddRange(new byte[] { 0xA9, (byte)(b - 0x20) });
                else
                    f.Add(b);
            }
            f.Add(0xA8);
            byte[] rahmen = f.ToArray();
            write(master, rahmen, (IntPtr)rahmen.Length);
        }
    }
}
