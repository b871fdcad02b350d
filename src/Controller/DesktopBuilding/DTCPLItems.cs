/*
 * Builds a scrolling grid of icon tiles, one for each file with a .cpl extension in the system
 * folder, and launches a file when its tile is double-clicked. The constructor sizes an outer
 * panel, puts a white auto-scrolling grid panel inside it and then scans the folder. Each match
 * becomes an ItemData; placeGridAtPosition turns its running count into a position, and
 * getGridPanel turns it into a tile. The ItemData is kept in the Tag of the tile and of its
 * picture, which is how the double-click handlers find the path to launch. Callers take the
 * finished outer panel from getBasePanel.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using LinearDesktop.Model;
using System.Diagnostics;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DTCPLItems : DesktopPack
    {
        /// <summary>
        /// Outer panel handed out by getBasePanel, sized from the constructor arguments.
        /// </summary>
        private Panel content_panel;
        /// <summary>
        /// Docked to fill content_panel, and every tile is added here. AutoScroll lets rows below
        /// the visible height scroll into view.
        /// </summary>
        private Panel grid_base_panel;
        /// <summary>
        /// Number of .cpl tiles placed so far, starting at zero. Only matching files advance it, so
        /// skipped files leave no gaps in the grid.
        /// </summary>
        int file_ctr;

        public DTCPLItems(int height, int width)
        {
            content_panel = new Panel();
            content_panel.Height = height;
            content_panel.Width = width;

            grid_base_panel = new Panel();
            grid_base_panel.Dock = DockStyle.Fill;
            grid_base_panel.BackColor = Color.White;
            grid_base_panel.AutoScroll = true;

            content_panel.Controls.Add(grid_base_panel);

            // The grid is built inside the constructor, so the folder is scanned once per
            // instance, after both panels exist.
            constructDesktop();
        }

        private void constructDesktop()
        {
            // If the platform reports no system folder, getFolderPath in DesktopPack reads the
            // LINEARDESKTOP_SYSTEM environment setting instead.
            string file_location = getFolderPath(Environment.SpecialFolder.System);
            Initialize(file_location);
        }

        private void Initialize(string file_location)
        {
            DirectoryInfo d = new DirectoryInfo(file_location);
            try
            {
                // If the listing itself is refused, the catch below leaves the grid empty. An
                // UnauthorizedAccessException raised later in the loop keeps the tiles already
                // placed.
                FileInfo[] files = d.GetFiles();
                for (int i = 0; i < files.Length; i++)
                {
                    // Extensions are matched without regard to case, so a file ending ".CPL" is
                    // listed too.
                    if (files[i].Extension.Equals(".cpl", StringComparison.OrdinalIgnoreCase))
                    {
                        var item_d = new ItemData(files[i]);
                        // The current count is the slot. For example, the fourteenth match
                        // (file_ctr 13) lands in row 1, column 1.
                        placeGridAtPosition(file_ctr, item_d);
                        file_ctr++;
                    }
                }
            }
            catch (UnauthorizedAccessException) { }

        }

        private void placeGridAtPosition(int pos, ItemData itemdata)
        {
            int GRID_PER_ROW = 12;
            int GRID_HEIGHT = 90;
            int GRID_WIDTH = 90;
            int GRID_H_Space = 10;
            int GRID_V_Space = 10;
            int Desktop_H_Space = 50;
            int Desktop_V_Space = 50;
            int gloc_x = 0, gloc_y = 0;
            Size gsize = new Size(GRID_WIDTH, GRID_HEIGHT);
            // Slots fill 12 per row, and each step is a 90 px tile plus a 10 px gap, after a 50 px
            // margin. For pos 13 the row is 13 / 12 = 1 and the column is 13 % 12 = 1, so x = 1 *
            // 100 + 50 = 150 and y = 150. Pos 0 sits at (50, 50).
            int v_pos = pos / GRID_PER_ROW;
            int h_pos = pos % GRID_PER_ROW;
            gloc_x = (h_pos * (GRID_WIDTH + GRID_H_Space)) + Desktop_H_Space;
            gloc_y = (v_pos * (GRID_HEIGHT + GRID_V_Space)) + Desktop_V_Space;
            Panel gp = getGridPanel(itemdata, gsize, new Point(gloc_x, gloc_y));
            grid_base_panel.Controls.Add(gp);
        }

        private Panel getGridPanel(ItemData itemdata, Size sz, Point locn)
        {
            Panel p1 = new Panel();
            PictureBox p_picb = new PictureBox();
            TextBox p_lab = new TextBox();
            p1.Size = sz;
            p1.Location = locn;
            p1.BackColor = System.Drawing.Color.Transparent;
            p1.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);

            // A 40 px box at Left 25 is centred in the 90 px tile ((90 - 40) / 2 = 25). The icon
            // spans y 20 to 60, just above the 30 px caption docked at the bottom (60 to 90).
            p_picb.Size = new Size(40, 40);
            p_picb.Top = 20;
            p_picb.Left = 25;
            p_picb.Dock = DockStyle.None;
            p_picb.BackgroundImageLayout = ImageLayout.None;
            p_picb.BackgroundImage = itemdata.getFileIcon().ToBitmap();
            p_picb.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            p_picb.Tag = itemdata;

            p_lab.Text = itemdata.getFileName();
            // The caption is cut at the first occurrence of the extension, so "desk.cpl" gives
            // index 4 and the caption "desk". An index of 0, as for a name that begins with the
            // extension, keeps the full name, so the caption is never left empty.
            int indx = p_lab.Text.IndexOf(itemdata.getFileExtension());
            if (indx > 0)
                p_lab.Text = p_lab.Text.Substring(0, indx);
            p_lab.Multiline = true;
            p_lab.WordWrap = true;
            p_lab.Width = p1.Width;
            p_lab.Height = 30;
            p_lab.TextAlign = HorizontalAlignment.Center;
            p_lab.Dock = DockStyle.Bottom;
            p_lab.BackColor = System.Drawing.SystemColors.Window;
            // Disabled, so the caption cannot be focused or edited. Multiline wrapping lets longer
            // names use the full 30 px height.
            p_lab.Enabled = false;
            p_lab.BorderStyle = BorderStyle.None;

            p1.Controls.Add(p_lab);
            p1.Controls.Add(p_picb);
            p1.Tag = itemdata;
            return p1;
        }


        public override Panel getBasePanel()
        {
            return content_panel;
        }

        public void setBackground(Bitmap img, ImageLayout layout)
        {
            grid_base_panel.BackgroundImage = img;
            grid_base_panel.BackgroundImageLayout = layout;
        }

        private void gridPic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The ItemData comes from the Tag set in getGridPanel, and its full path is what gets
            // started.
            PictureBox p = (PictureBox)sender;
            ItemData itdata = (ItemData)p.Tag;
            string file = itdata.getFullFilePath();
            Process.Start(file);
        }

        private void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Performs the same launch as the picture handler, for double-clicks on the tile area
            // outside the icon.
            Panel p = (Panel)sender;
            ItemData itdata = (ItemData)p.Tag;
            string file = itdata.getFullFilePath();
            Process.Start(file);
        }
    }
}
