using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Fennetro.Tests.Oberflaeche;

namespace Fennetro.Tests
{
    public class EinstellungenTests
    {
        [Fact]
        public void Einstellen_setzt_die_Geraeteuhr_auf_die_PC_Zeit()
        {
            MitGeraet("standard.seed", 17, (f, g) =>
            {
                Klick(f, "tabGeraetedaten", "pbDateEinstellungen1");
                var heute = DateTime.Now;
                Assert.True(g.Empfangen(string.Format("<- 10 [{0:X2}-{1:X2}-{2:X2}-", heute.Day, heute.Month, heute.Year - 2000)));
                Assert.Equal(heute.ToShortDateString(), Text(f, "dfDatum"));
            });
        }

        [Fact]
        public void Tastenton_aus_und_wieder_ein()
        {
            MitGeraet("standard.seed", 17, (f, g) =>
            {
                Klick(f, "tabGeraetedaten", "pbTastenton");
                Assert.True(g.Empfangen("<- 11 [00]"));
                Assert.Equal("AUS", Text(f, "dfTastenTon"));
                Klick(f, "tabGeraetedaten", "pbTastenton");
                Assert.True(g.Empfangen("<- 11 [01]"));
                Assert.Equal("EIN", Text(f, "dfTastenTon"));
            });
        }

        [Fact]
        public void Starttext_speichern_und_nach_neuem_Verbinden_wieder_lesen()
        {
            MitGeraet("standard.seed", 17, (f, g) =>
            {
                Ui(() =>
                {
                    Feld<TabControl>(f, "tabControl1").SelectedTab = Feld<TabPage>(f, "tabStarttext");
                    Feld<CheckBox>(f, "cbGeraetStarttext").Checked = true;
                    for (int i = 1; i <= 4; i++)
                        Feld<TextBox>(f, "dfGeraetStarttext" + i).Text = "Zeile " + i;
                });
                Assert.True(Ui(() => Feld<Panel>(f, "panelGeraetStarttext").Enabled));
                Klick(f, "tabStarttext", "pbGeraetStarttext");
                Assert.True(g.Empfangen("<- 74 [01]"));
                Assert.True(g.Empfangen("<- 69 [5A-00"));

                Menue(f, "menitemGeraetTrennen");
                Ui(() => { for (int i = 1; i <= 4; i++) Feld<TextBox>(f, "dfGeraetStarttext" + i).Text = ""; });
                Menue(f, "menitemGeraetVerbinden");
                Assert.True(Verbunden(f));
                Assert.Equal("Zeile 4", Text(f, "dfGeraetStarttext4"));
                Assert.True(Ui(() => Feld<CheckBox>(f, "cbGeraetStarttext").Checked));

                Ui(() => Feld<CheckBox>(f, "cbGeraetStarttext").Checked = false);
                Assert.False(Ui(() => Feld<Panel>(f, "panelGeraetStarttext").Enabled));
                Klick(f, "tabStarttext", "pbGeraetStarttext");
                Assert.True(g.Empfangen("<- 74 [00]"));
            });
        }

        [Fact]
        public void COM_Port_im_Dialog_gewaehlt_gilt_beim_naechsten_Verbinden()
        {
            using (var zweites = new Geraet("standard.seed", 18))
            {
                MitGeraet("standard.seed", 17, (f, g) =>
                {
                    Menue(f, "menitemGeraetTrennen");
                    MitDialog(() => Menue(f, "menitemCOMPort"),
                        d => { ((dlgComPort)d).cbComPort.Text = "  18"; Ok(d); },
                        d => Ok(d));
                    Assert.Equal(18, Einstellung("CURRPORT"));
                    Menue(f, "menitemGeraetVerbinden");
                    Assert.True(Verbunden(f));
                    Assert.True(zweites.Empfangen("<- 2 [04]"));
                });
            }
        }

        [Fact]
        public void Police_force_wird_gespeichert_und_im_Menue_gezeigt()
        {
            MitGeraet("uk192.seed", 19, (f, g) =>
            {
                Assert.True(Ui(() => Feld<ToolStripMenuItem>(f, "menitemPoliceForce").Available));
                MitDialog(() => Menue(f, "menitemPoliceForceAndere"), d => { ((dlgSettings)d).dfPoliceForce.Text = "West Yorkshire"; Ok(d); });
                Assert.Equal("West Yorkshire", Einstellung("POLICEFORCE"));
                Assert.Equal("West Yorkshire", Ui(() => Feld<ToolStripMenuItem>(f, "menitemPoliceForceBlank").Text));
            });
        }

        [Fact]
        public void Reportdatei_und_Reportziel_werden_gewaehlt()
        {
            string lst = Path.Combine(Ordner, "eigener.lst");
            File.WriteAllText(lst, "");
            MitGeraet("standard.seed", 17, (f, g) =>
            {
                MitDialog(() => Menue(f, "menitemReportSingleAndere"), d => Speichern(d, lst));
                Assert.Equal(lst, Einstellung("PATHREPORTSINGLE"));
                Assert.Equal(lst, Ui(() => Feld<ToolStripMenuItem>(f, "menitemReportSingleBlank").Text));

                string ziel = Path.Combine(Ordner, "ziel");
                Directory.CreateDirectory(ziel);
                Ui(() => Feld<FolderBrowserDialog>(f, "folderBrowserDialog").SelectedPath = ziel);
                MitDialog(() => Menue(f, "menitemReportTargetAndere"), d => Ok(d));
                Assert.Equal(ziel, Einstellung("PATHREPORTTARGET"));
                Assert.Equal(ziel, f.reportpath);
            });
        }

        [Fact]
        public void Report_Editor_oeffnet_die_Reportdatei_und_protokolliert_Fehler()
        {
            MitGeraet("standard.seed", 17, (f, g) =>
            {
                Assert.True(Ui(() => Feld<ToolStripMenuItem>(f, "menitemReportEditor").Available));
                Menue(f, "menitemReportEditor");
                Assert.Contains("Fehler beim Starten des Report-Editors (" + Path.Combine(Ordner, "einzeln.lst") + ")",
                    File.ReadAllText(Path.Combine(f.logpath, "errorlog.txt")));
            });
        }

        [Fact]
        public void Service_Code_setzt_die_PIN_auf_0()
        {
            MitGeraet("standard.seed", 17, (f, g) =>
            {
                MitDialog(() => Menue(f, "menitemServiceCode"), d => Ok(d));
                Assert.True(g.Empfangen("<- 78 [00-00]"));
            });
        }
    }
}
