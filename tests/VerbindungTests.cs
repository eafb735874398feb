/*
 * xUnit tests that drive the Form1 window through the Oberflaeche helpers against a Geraet on port
 * 11 that is fed from a seed file. Most tests run inside MitGeraet, which hands the callback the
 * form and the device; assertions then read controls through Ui and Feld and check the device's
 * log of received requests. Tests that need no device, or that inspect the log after the session,
 * call Starten, MitDialog and Beenden themselves or capture g for use after MitGeraet returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Fennetro.Tests.Oberflaeche;

namespace Fennetro.Tests
{
    public class VerbindungTests
    {
        [Fact]
        public void Start_zeigt_das_Hauptfenster_ohne_die_drei_entfernten_Registerkarten()
        {
            MitGeraet("standard.seed", 11, (f, g) =>
            {
                // The tab list must match exactly, so any extra tab page fails the test.
                Assert.Equal(new[] { "tabEvtetor", "tabGeraetedaten", "tabDatenspeicher", "tabStarttext" },
                    Ui(() => Feld<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(t => t.Name).ToArray()));
                Assert.Equal(new[] { "Datei", "Gerät", "Einstellungen", "Hilfe" },
                    Ui(() => Feld<MenuStrip>(f, "menuStrip1").Items.Cast<ToolStripItem>().Select(m => m.Text).ToArray()));
                Assert.Equal("FenneTro Plus / Data Manager", Ui(() => f.Text));
                // Exactly one open form means no dialog is still showing after start.
                Assert.Single(Ui(() => Application.OpenForms.Cast<Form>().ToList()));
            });
        }

        [Fact]
        public void Ohne_Geraet_zeigt_verbinden_den_Fehler_und_schreibt_das_errorlog()
        {
            Einstellungen(12);
            // File.Delete does not throw when the file is missing, so this works whether or not an
            // earlier run left a COM12 file in Ordner.
            File.Delete(Path.Combine(Ordner, "COM12"));
            Form1 f = null;
            // Starting on port 12 raises a dialog during Starten; MitDialog confirms it with Ok so
            // the start can finish.
            MitDialog(() => f = Starten(), d => Ok(d));
            try
            {
                Assert.Contains("Fehler beim Verbinden mit Geraet", File.ReadAllText(Path.Combine(f.logpath, "errorlog.txt")));
                Assert.True(Ui(() => Feld<Button>(f, "pbVerbind").Enabled));
            }
            finally
            {
                // The form is closed even when an assertion above fails.
                Beenden(f);
            }
        }

        [Fact]
        public void Verbinden_fuellt_Geraetedaten_nach_Seed_und_Berechtigungen()
        {
            MitGeraet("standard.seed", 11, (f, g) =>
            {
                // Reading the device data only starts after request 2 with argument 04 has reached
                // the device.
                Assert.True(g.Empfangen("<- 2 [04]"));
                Assert.Equal("Alcotest 6020", Text(f, "dfGeraetetyp"));
                Assert.Equal("A123456", Text(f, "dfGeraetenummer"));
                Assert.Equal("S-4711", Text(f, "dfSensorNr"));
                Assert.Equal("English", Text(f, "dfSprache"));
                Assert.Equal("Promille", Text(f, "dfEinheit"));
                Assert.Equal("23", Text(f, "dfAnzMesswerte"));
                Assert.Equal("EIN", Text(f, "dfTastenTon"));
                Assert.Equal("tabGeraetedaten", Ui(() => Feld<TabControl>(f, "tabControl1").SelectedTab.Name));
                // 88 Report-Editor: Berechtigung 1 zeigt das Menü, 78 Service-PIN 17 gibt es frei
                Assert.True(Ui(() => Feld<ToolStripMenuItem>(f, "menitemReportEditor").Available || Feld<ToolStripMenuItem>(f, "menitemReportEditor").Visible));
                Assert.True(Ui(() => Feld<ToolStripMenuItem>(f, "menitemServiceCode").Enabled));
                // The field counts as editable when ReadOnly is false.
                Assert.True(Ui(() => Feld<TextBox>(f, "dfEdPBCLOT").ReadOnly == false));
            });
        }

        [Fact]
        public void Leere_Antwort_auf_die_Anzahl_Messungen_beendet_das_Lesen_und_baut_die_Datentabelle()
        {
            string seed = Path.Combine(Ordner, "ohne14.seed");
            // The copy keeps every line of standard.seed except those starting with "14 ", so
            // request 14 gets an empty answer.
            File.WriteAllLines(seed, File.ReadAllLines(Path.Combine(Bin, "standard.seed")).Where(z => !z.StartsWith("14 ")));
            MitGeraet(seed, 11, (f, g) =>
            {
                Assert.True(g.Empfangen("<- 14 []"));
                Assert.Equal("", Text(f, "dfAnzMesswerte"));
                // Even with no count, the data table is built with 5 columns.
                Assert.Equal(5, Ui(() => Grid(f).Columns.Count));
                // After the empty answer, reading stops without sending request 15.
                Assert.False(g.Log.Contains("<- 15 []"));
            });
        }

        [Fact]
        public void Geraeteuhr_laeuft()
        {
            MitGeraet("standard.seed", 11, (f, g) =>
            {
                string t0 = Text(f, "dfUhrzeit");
                // The clock field must change from its first reading t0; 5 is the second argument
                // Warten receives.
                Assert.True(Warten(() => Feld<TextBox>(f, "dfUhrzeit").Text != t0, 5));
            });
        }

        [Fact]
        public void Trennen_schaltet_in_den_Messmodus_und_erneutes_Verbinden_ueber_die_Werkzeugleiste()
        {
            MitGeraet("standard.seed", 11, (f, g) =>
            {
                Menue(f, "menitemGeraetTrennen");
                Assert.True(g.Empfangen("<- 3 [00]"));
                Assert.Equal("tabEvtetor", Ui(() => Feld<TabControl>(f, "tabControl1").SelectedTab.Name));
                Assert.False(Ui(() => f.serialPortAlco.IsOpen));
                // Clearing g first means the request 4 checked below can only come from the
                // reconnect.
                g.Leeren();
                Ui(() => Feld<Button>(f, "pbVerbind").PerformClick());
                Assert.True(Verbunden(f));
                Assert.True(g.Empfangen("<- 4 []"));
                Assert.Equal("A123456", Text(f, "dfGeraetenummer"));
            });
        }

        [Fact]
        public void Ausschalten_fragt_und_sendet_4B()
        {
            MitGeraet("standard.seed", 11, (f, g) =>
            {
                // The shutdown question is confirmed with Ok; 75 is 0x4B, the value in the test
                // name.
                MitDialog(() => Menue(f, "menitemGeraetAusschalten"), d => Ok(d));
                Assert.True(g.Empfangen("<- 75 []"));
                Assert.False(Ui(() => f.serialPortAlco.IsOpen));
            });
        }

        [Fact]
        public void Ping_bemerkt_das_verlorene_Geraet()
        {
            MitGeraet("standard.seed", 11, (f, g) =>
            {
                Assert.True(g.Empfangen("<- 1 []"));
                // Disposing g removes the device mid-session; the form has to notice on its own,
                // so the check polls with Warten.
                g.Dispose();
                Assert.True(Warten(() => Feld<Button>(f, "pbVerbind").Enabled && !f.serialPortAlco.IsOpen));
                Assert.Equal("kein Gerät", Ui(() => Feld<ToolStripStatusLabel>(f, "lbStatus2").Text));
            });
        }

        [Fact]
        public void Schliessen_schaltet_das_Geraet_in_den_Messmodus()
        {
            Geraet geraet = null;
            // g is captured so its log can be checked after MitGeraet has closed the form.
            MitGeraet("standard.seed", 11, (f, g) => geraet = g);
            // The request 3 with 00 must appear in the log, sent while the form was closing.
            Assert.Contains("<- 3 [00]", geraet.Log);
        }
    }
}
