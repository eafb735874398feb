using System.Windows.Forms;
using Xunit;
using static Fennetro.Tests.Oberflaeche;

namespace Fennetro.Tests
{
    public class SpracheTests
    {
        [Fact]
        public void Sprachwahl_uebersetzt_Oberflaeche_und_speichert_die_Sprache()
        {
            MitGeraet("standard.seed", 20, (f, g) =>
            {
                Assert.Equal("Typ", Text(f, "lbTyp"));
                Menue(f, "menitemEnglisch");
                Assert.Equal("Type", Text(f, "lbTyp"));
                Assert.Equal("File", Ui(() => Feld<ToolStripMenuItem>(f, "menDatei").Text));
                Assert.Equal("Printer", Ui(() => Feld<ComboBox>(f, "cbPrint").Items[2]));
                Assert.True(Ui(() => Feld<ToolStripMenuItem>(f, "menitemEnglisch").Checked && !Feld<ToolStripMenuItem>(f, "menitemDeutsch").Checked));
                Assert.Equal(2, Einstellung("LANGUAGE"));

                Menue(f, "türkischToolStripMenuItem");
                Assert.Equal("Type", Text(f, "lbTyp"));
                Assert.Equal(10.5f, Ui(() => Feld<TabControl>(f, "tabControl1").Font.Size));
                Assert.Equal(11, Einstellung("LANGUAGE"));
            });
        }
    }
}
