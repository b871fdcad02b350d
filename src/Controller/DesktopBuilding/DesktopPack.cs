using System.Windows.Forms;
using LinearDesktop.Controller.DataLoading;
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
    }
}
