using System.Drawing;
using System.Windows.Forms;
using LinearDesktop.Controller;
using Xunit;

namespace LinearDesktop.Tests
{
    public class StartTests
    {
        [Fact]
        public void DesktopIsBuiltFromThePreferencesThatAnEarlierRunWrote()
        {
            Host.prepare();
            Preferences first = new Preferences();
            first.initialize();
            first.getPreferenceData().setProgramsPanelHeight(60);
            first.savePreferences();

            LinearDesktop desktop = Host.start();

            Assert.True(desktop.Visible);
            Assert.Equal(new Point(0, 0), desktop.Location);
            Assert.Equal(9, Host.find<Panel>(desktop, "pnlIndicatorDT").Controls.Count);
            Assert.Equal(9, desktop.getPanelDTContents().Controls.Count);
            Assert.Single(Host.find<Panel>(desktop, "pnlProgram").Controls);
            Assert.Equal(60, Host.find<Panel>(desktop, "pnlProgramBase").Height);
            desktop.Dispose();
        }
    }
}
