using System;
using System.IO;
using System.Windows.Forms;

namespace LinearDesktop.Controller.DesktopBuilding
{
    /// <summary>
    /// Icon grid of the files in the user's Downloads folder, built by ZeroPointPack.
    /// </summary>
    class DTDownloads : DesktopPack
    {
        private ZeroPointPack zero_point_pack;

        public DTDownloads(int height, int width)
        {
            String downloads = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            zero_point_pack = new ZeroPointPack(height, width);
            zero_point_pack.Initialize(downloads, true);
        }

        public override Panel getBasePanel()
        {
            return zero_point_pack.getBasePanel();
        }
    }
}
