using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static Fennetro.Tests.Oberflaeche;

namespace Fennetro.Tests
{
    public class StartTests
    {
        static Process Starten(string exe, string args, StringBuilder ausgabe)
        {
            var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                WorkingDirectory = Ordner
            });
            p.ErrorDataReceived += (s, e) => { lock (ausgabe) ausgabe.AppendLine(e.Data); };
            p.BeginErrorReadLine();
            return p;
        }

        [Fact]
        public void Startcenter_Start_meldet_sich_beim_Fenster_und_verbindet_ohne_Porteinstellung()
        {
            Einstellungen(0);
            using (var g = new Geraet("standard.seed", 21))
            {
                var fehler = new StringBuilder();
                var p = Starten("Fennetro.exe", "21 1234", fehler);
                try
                {
                    Assert.True(g.Empfangen("<- 2 [04]"), fehler.ToString());
                    Assert.True(g.Empfangen("<- 47 [02]"));
                    Assert.True(g.Empfangen("<- 1 []"));
                    Assert.Contains("PostMessage hWnd=1234 msg=0x4004", fehler.ToString());
                }
                finally
                {
                    p.Kill();
                    p.WaitForExit();
                }
            }
        }

        [Fact]
        public void Reportprogramm_uebergibt_KOPF_und_GERAET_und_endet_an_der_Lizenz()
        {
            string daten = Path.Combine(Ordner, "report.txt");
            File.WriteAllText(daten, "Geraetetyp:Alcotest 6020\nGeraetenummer:A123456\n#############################\n1\t01.05.2024\t0.10\n2\t02.05.2024\t0.20\n3\t03.05.2024\t0.30\n");
            // Ohne Zielordner schreibt der Report in den Ordner der Reportdatei.
            foreach (string ziel in new[] { Ordner, "" })
            {
                var fehler = new StringBuilder();
                var p = Starten("Fennetro_Report.exe", "\"" + daten + "\" \"" + Path.Combine(Ordner, "alle.lst") + "\" 0 \"" + ziel + "\"", fehler);
                Assert.True(p.WaitForExit(60000));
                p.WaitForExit();
                string zeile = fehler.ToString();
                Assert.Equal(1, p.ExitCode);
                Assert.Contains("project '" + Path.Combine(Ordner, "alle.lst") + "'", zeile);
                Assert.Contains("format 'PDF'", zeile);
                Assert.Matches("target '" + Regex.Escape(Ordner) + "/[0-9_-]+\\.pdf'", zeile);
                Assert.Contains("tables: KOPF=1 GERAET=3", zeile);
                Assert.Contains("refused", zeile);
            }
        }

        [Fact]
        public void DeviceChooser_alcoplus_findet_das_Geraet_und_sonst_keins()
        {
            var typ = typeof(Form1).Assembly.GetType("DeviceChooser.alcoplus");
            var verbunden = typ.GetProperty("bo_connected");
            using (var g = new Geraet("standard.seed", 22))
            {
                object dev = Activator.CreateInstance(typ, 22, (byte)4);
                Assert.True(Warten(() => (bool)verbunden.GetValue(dev), 10));
                Rufe(dev, "end_search");
            }
            File.Delete(Path.Combine(Ordner, "COM23"));
            object keins = Activator.CreateInstance(typ, 23, (byte)4);
            Thread.Sleep(1000);
            Assert.False((bool)verbunden.GetValue(keins));
        }
    }
}
