using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OfficeOpenXml;
using Xunit;
using static Fennetro.Tests.Oberflaeche;

namespace Fennetro.Tests
{
    public class DatenspeicherTests
    {
        static object[] Zeile(Form1 f, int i)
        {
            return Ui(() => Grid(f).Rows[i].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
        }

        [Fact]
        public void Alle_Daten_auslesen_fuellt_jede_Spalte_mit_Zusatzfeldern()
        {
            MitGeraet("standard.seed", 13, (f, g) =>
            {
                Klick(f, "tabDatenspeicher", "pbAlleDaten");
                Assert.Equal(23, Ui(() => Grid(f).Rows.Count));
                Assert.Equal(new[] { "Nr", "Datum", "Uhrzeit", "Wert", "Einheit", "Name", "Ort" },
                    Ui(() => Grid(f).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray()));
                Assert.Equal(new object[] { 2, "03.05.2024", "10:04:00", "0.06", "Promille", "Person 2", "Ort 2" }, Zeile(f, 1));
                Assert.True(Ui(() => Feld<Button>(f, "pbDrucken").Enabled && Feld<Button>(f, "pbDatenSpeichern").Enabled && !Feld<Button>(f, "pbAlleDaten").Enabled));
                Assert.True(Ui(() => f._bPing));
            });
        }

        [Fact]
        public void Zwanzig_Daten_auslesen_liest_dann_die_naechsten_und_Anzeige_loeschen_beginnt_neu()
        {
            MitGeraet("standard.seed", 13, (f, g) =>
            {
                Klick(f, "tabDatenspeicher", "pbDatenspeicherLesen");
                Assert.Equal(20, Ui(() => Grid(f).Rows.Count));
                Assert.True(Ui(() => Feld<Button>(f, "pbDatenspeicherLesen").Enabled));
                Klick(f, "tabDatenspeicher", "pbDatenspeicherLesen");
                Assert.Equal(23, Ui(() => Grid(f).Rows.Count));
                Assert.Equal(21, Zeile(f, 20)[0]);
                Assert.False(Ui(() => Feld<Button>(f, "pbDatenspeicherLesen").Enabled));

                Klick(f, "tabDatenspeicher", "pbAnzeigeLoeschen");
                Assert.Equal(0, Ui(() => Grid(f).Rows.Count));
                Assert.Equal(0, Ui(() => Feld<ProgressBar>(f, "progressBarDaten").Value));
                Assert.False(Ui(() => Feld<Button>(f, "pbDrucken").Enabled));
                Klick(f, "tabDatenspeicher", "pbDatenspeicherLesen");
                Assert.Equal(1, Zeile(f, 0)[0]);
            });
        }

        [Fact]
        public void Daten_speichern_schreibt_eine_Excel_Datei()
        {
            string datei = Path.Combine(Ordner, "daten.xlsx");
            File.Delete(datei);
            MitGeraet("standard.seed", 13, (f, g) =>
            {
                Klick(f, "tabDatenspeicher", "pbAlleDaten");
                MitDialog(() => Klick(f, "tabDatenspeicher", "pbDatenSpeichern"), d => Speichern(d, datei));
            });
            using (var paket = new ExcelPackage(new FileInfo(datei)))
            {
                var blatt = paket.Workbook.Worksheets.First();
                Assert.Equal("Nr", blatt.Cells[1, 1].Text);
                Assert.Equal("Ort", blatt.Cells[1, 7].Text);
                Assert.Equal("Person 23", blatt.Cells[24, 6].Text);
                Assert.Equal("", blatt.Cells[25, 1].Text);
            }
        }

        [Fact]
        public void Loeschen_fragt_und_loescht_die_Messungen_im_Geraet()
        {
            MitGeraet("standard.seed", 13, (f, g) =>
            {
                Klick(f, "tabDatenspeicher", "pbAlleDaten");
                MitDialog(() => Klick(f, "tabGeraetedaten", "pbMessungenLoeschen1"), d => Ok(d));
                Assert.True(g.Empfangen("<- 14 [00-00]"));
                Assert.True(g.Empfangen("<- 15 [00-00]"));
                Assert.Equal("0", Text(f, "dfAnzMesswerte"));
                Assert.Equal("0", Text(f, "dfAnzNull"));
                Assert.Equal(0, Ui(() => Grid(f).Rows.Count));
            });
        }

        [Fact]
        public void Drucken_schreibt_die_Datendatei_fuer_den_Report()
        {
            string daten = null;
            MitGeraet("standard.seed", 13, (f, g) =>
            {
                daten = Path.Combine(f.programdatapath, "reportdaten.txt");
                Klick(f, "tabDatenspeicher", "pbAlleDaten");
                Assert.Equal(0, Ui(() => Feld<ComboBox>(f, "cbPrint").SelectedIndex));
                Ui(() => Grid(f).CurrentCell = Grid(f).Rows[2].Cells[0]);
                File.Delete(daten);
                Klick(f, "tabDatenspeicher", "pbDrucken");
                var zeilen = File.ReadAllLines(daten);
                Assert.Contains("report_Geraetetyp:Gerätetyp", zeilen);
                Assert.Contains("Geraetenummer:A123456", zeilen);
                var satz = zeilen.SkipWhile(z => z != "#############################").Skip(1).ToArray();
                Assert.Equal(new[] { "3\t04.05.2024\t11:06:00\t0.09\tPromille\tPerson 3\tOrt 3" }, satz);

                Klick(f, "tabDatenspeicher", "pbDruckenAlle");
                Assert.Equal(23, File.ReadAllLines(daten).SkipWhile(z => z != "#############################").Count() - 1);
            });
        }

        [Fact]
        public void UK_Export_schreibt_die_Spalten_in_UK_Reihenfolge_und_loescht_die_Daten()
        {
            foreach (var alt in Directory.GetFiles(Ordner, "A_654321_DATA_*.xls"))
                File.Delete(alt);
            MitGeraet("uk192.seed", 14, (f, g) =>
            {
                Klick(f, "tabDatenspeicher", "pbAlleDaten");
                Assert.True(Ui(() => Feld<Button>(f, "pbDatenUK").Visible && !Feld<ComboBox>(f, "cbPrint").Visible));
                MitDialog(() => Klick(f, "tabDatenspeicher", "pbDatenUK"), d => Speichern(d, null), d => Ok(d));
                Assert.True(g.Empfangen("<- 14 [00-00]"));
                Assert.Equal(0, Ui(() => Grid(f).Rows.Count));
            });
            var zeilen = File.ReadAllLines(Directory.GetFiles(Ordner, "A_654321_DATA_*.xls").Single(), Encoding.Unicode);
            Assert.Equal(4, zeilen.Length);
            Assert.StartsWith("\"Mode\"\t\"Date\"\t\"Day\"\t\"Time\"\t\"Officer\"", zeilen[0]);
            Assert.Equal("\"active\"\t\"01/06/2024\"\t\"Saturday\"\t\"0915\"\t\"PC 101\"\t\"moving traffic\"\t\"pass\"\t\"0\"\t\"male\"\t\"34\"\t\"wh\"\t\"leeds\"\t\"Alcotest 6020 UK\"\t\"A 654321\"\t\"1\"\t\"\"\t", zeilen[1]);
            Assert.Contains("\"fail\"", zeilen[2]);
            Assert.Contains("\"ftp\"", zeilen[3]);
        }

        [Fact]
        public void UK_Export_behaelt_die_Geraetedaten_wenn_eine_Zeile_nicht_umgesetzt_wird()
        {
            string seed = Path.Combine(Ordner, "uk-fehler.seed");
            File.WriteAllText(seed, File.ReadAllText(Path.Combine(Bin, "uk192.seed")).Replace("|White|", "|W|"));
            File.Delete(Path.Combine(Ordner, "uk-fehler.xls"));
            MitGeraet(seed, 14, (f, g) =>
            {
                Klick(f, "tabDatenspeicher", "pbAlleDaten");
                MitDialog(() => Klick(f, "tabDatenspeicher", "pbDatenUK"), d => Speichern(d, "uk-fehler.xls"), d => Ok(d));
                Assert.False(g.Log.Contains("<- 14 [00-00]"));
                Assert.Equal(3, Ui(() => Grid(f).Rows.Count));
            });
        }
    }
}
