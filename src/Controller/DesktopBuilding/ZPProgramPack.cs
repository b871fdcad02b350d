/*
 * Builds a transparent strip docked to the left that holds a 32x32 button made from a file's icon,
 * and starts that file when the button is clicked. The file's ItemData is kept in the button's Tag
 * for the click handler.
 */
using System.Windows.Forms;
using System.Drawing;
using LinearDesktop.Model;
using System.IO;
using System.Diagnostics;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class ZPProgramPack
    {
        private Panel button_base_panel;
        public ZPProgramPack(int height, int width)
        {
            // panel for taskbar pack
            button_base_panel = new Panel();
            button_base_panel.Height = height;
            button_base_panel.Width = width;
            button_base_panel.BackColor = System.Drawing.Color.Transparent;
            button_base_panel.Dock = DockStyle.Left;
        }
        /// <summary>
        /// Centres the button vertically. For a 50 pixel strip, top = (50 - 32) / 2 = 9. Every call
        /// puts its button at Left = 20.
        /// </summary>
        public void Initialize(FileInfo file)
        {
            ItemData itemdata = new ItemData(file);
            int top_pos = (button_base_panel.Height - 32) / 2;
            Panel button = getProgramButton(itemdata, new Size(32, 32), new Point(0, top_pos));
            button.Left = 20;
            button_base_panel.Controls.Add(button);
        }
        public Panel getBasePanel()
        {
            return button_base_panel;
        }
        private Panel getProgramButton(ItemData itemdata, Size sz, Point locn)
        {
            Panel button = new Panel();
            button.Size = sz;
            button.Location = locn;
            button.BackColor = System.Drawing.Color.Transparent;
            // The icon is stretched to fill the 32x32 button.
            button.BackgroundImage = itemdata.getFileIcon().ToBitmap();
            button.BackgroundImageLayout = ImageLayout.Stretch;
            button.MouseClick += new MouseEventHandler(button_MouseClick);
            button.Tag = itemdata;
            return button;
        }

        /// <summary>
        /// Starts the file stored in the clicked button's Tag. Failures from Process.Start are not
        /// caught here.
        /// </summary>
        private void button_MouseClick(object sender, MouseEventArgs e)
        {
            Panel p = (Panel)sender;
            ItemData itemdata = (ItemData)p.Tag;
            string filepath = itemdata.getFullFilePath();
            Process.Start(filepath);
        }

    }
}
