using System;
using System.Windows.Forms;
using Xunit;
using static Fennetro.Tests.Oberflaeche;

namespace Fennetro.Tests
{
    public class VerbindungTests
    {
        [Fact]
        public void Verbinden_fuellt_Geraetedaten_aus_dem_Seed()
        {
            Einstellungen(11);
            using (var g = new Geraet("standard.seed", 11))
            {
                var f = Starten();
                try
                {
                    Assert.True(Verbunden(f));
                    Assert.Equal("Alcotest 6020", Text(f, "dfGeraetetyp"));
                    Assert.Equal("A123456", Text(f, "dfGeraetenummer"));
                    Assert.Equal("English", Text(f, "dfSprache"));
                    Assert.True(g.Empfangen("<- 2 [04]"));
                }
                finally
                {
                    Beenden(f);
                }
                Assert.True(g.Empfangen("<- 3 [00]"));
            }
        }
    }
}
