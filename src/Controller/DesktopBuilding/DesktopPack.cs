using System;
using System.Windows.Forms;
using LinearDesktop.Model;

namespace LinearDesktop.Controller.DesktopBuilding
{
    /// <summary>
    /// Base builder. Subclasses override getBasePanel, which returns null here.
    /// </summary>
    class DesktopPack
    {
        public DesktopPack()
        {
        }

        public virtual Panel getBasePanel()
        {
            return null;
        }

        //  the host's folder; where the platform has none (""), the setting LINEARDESKTOP_ + its
        //  name in capitals, e.g. LINEARDESKTOP_SYSTEM
        protected static String getFolderPath(Environment.SpecialFolder folder)
        {
            String path = Environment.GetFolderPath(folder);
            if (path.Equals(""))
            {
                path = Environment.GetEnvironmentVariable("LINEARDESKTOP_" + folder.ToString().ToUpper());
            }
            return path;
        }
    }
}
