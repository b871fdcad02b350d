using System;
using System.Windows.Forms;
using LinearDesktop.Controller;
using LinearDesktop.Controller.DesktopBuilding;

namespace LinearDesktop
{
    static class Program
    {
        //  reads or writes preferences.cfg, builds the desktop and runs until its exit button
        [STAThread]
        static void Main()
        {
            Preferences prefs = new Preferences();
            prefs.initialize();
            DesktopBuilder desktop_builder = new DesktopBuilder();
            desktop_builder.initiateDesktopBuilding(prefs.getPreferenceData());
            Application.Run();
        }
    }
}
