/*
 * Shows every file in one or two folders as a grid of icon tiles and opens a file with its
 * associated program when it is double-clicked. If no program is registered for the file type, it
 * reports this in a message box. Unlike the other packs, it does not derive from DesktopPack and
 * does not fill itself in the constructor. The caller creates it, calls one of the Initialize
 * overloads with folder paths, and reads the result from getBasePanel. Each file becomes an
 * ItemData stored in the Tag of its tile, icon and caption, so a double-click on any of them can
 * launch the file.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using System.IO;
using System.Diagnostics;
using LinearDesktop.Model;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class ZeroPointPack
    {
        private Panel content_panel;
        /// <summary>
        /// Docked to fill content_panel, with AutoScroll set. Both Initialize overloads place their
        /// tiles here.
        /// </summary>
        private Panel grid_base_panel;

        public ZeroPointPack(int height, int width)
        {
            content_panel = new Panel();
            content_panel.Height = height;
            content_panel.Width = width;

            grid_base_panel = new Panel();
            grid_base_panel.Dock = DockStyle.Fill;
            grid_base_panel.BackColor = Color.White;
            grid_base_panel.AutoScroll = true;

            // The grid stays empty until Initialize is called.
            content_panel.Controls.Add(grid_base_panel);
        }

        public void setBackground(Bitmap img, ImageLayout layout)
        {
            grid_base_panel.BackgroundImage = img;
            grid_base_panel.BackgroundImageLayout = layout;
        }

        /// <summary>
        /// Same layout as the other packs, but the target panel is passed in. For pos 25 the row is
        /// 25 / 12 = 2 and the column is 25 % 12 = 1, giving (150, 250).
        /// </summary>
        private void placeGridAtPosition(int pos, ItemData itemdata, Panel base_panel)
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
            int v_pos = pos / GRID_PER_ROW;
            int h_pos = pos % GRID_PER_ROW;
            gloc_x = (h_pos * (GRID_WIDTH + GRID_H_Space)) + Desktop_H_Space;
            gloc_y = (v_pos * (GRID_HEIGHT + GRID_V_Space)) + Desktop_V_Space;
            Panel gp = getGridPanel(itemdata, gsize, new Point(gloc_x, gloc_y));
            base_panel.Controls.Add(gp);
        }


        /// <summary>
        /// There is no extension filter, so every file in the folder gets a tile, numbered from
        /// slot 0. Because pos is local, a further call starts again at slot 0 and lays new tiles
        /// over the old ones, so call Initialize once per instance.
        /// </summary>
        public void Initialize(string file_location, bool contents)
        {
            DirectoryInfo d = new DirectoryInfo(file_location);
            int pos = 0;

            // No exception is caught here, unlike in DTCPLItems, so a missing or refused folder
            // raises to the caller before any tile is placed.
            FileInfo[] files = d.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                var item_d = new ItemData(files[i]);
                placeGridAtPosition(pos, item_d, grid_base_panel);
                pos++;
            }
        }

        /// <summary>
        /// Lists the second folder's files after the first. pos carries on between the loops, so
        /// with 5 files in file_location1, the first file of file_location2 takes slot 5 (row 0,
        /// column 5).
        /// </summary>
        public void Initialize(string file_location1, string file_location2)
        {
            DirectoryInfo d = new DirectoryInfo(file_location1);
            int pos = 0;

            FileInfo[] files = d.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                var item_d = new ItemData(files[i]);
                placeGridAtPosition(pos, item_d, grid_base_panel);
                pos++;
            }

            
            DirectoryInfo d2 = new DirectoryInfo(file_location2);
            FileInfo[] files2 = d2.GetFiles();
            for (int i = 0; i < files2.Length; i++)
            {
                var item_d = new ItemData(files2[i]);
                placeGridAtPosition(pos, item_d, grid_base_panel);
                pos++;
            }
        }

        public Panel getBasePanel()
        {
            return content_panel;
        }

        private Panel getGridPanel(ItemData itemdata, Size sz, Point locn)
        {
            Panel p1 = new Panel();
            PictureBox p_picb = new PictureBox();
            // The caption is a transparent Label rather than a disabled TextBox. The background
            // image shows through it, and it takes double-clicks of its own.
            Label p_lab = new Label();
            p1.Size = sz;
            p1.Location = locn;
            p1.BackColor = System.Drawing.Color.Transparent;
            p1.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);

            p_picb.Size = new Size(40, 40);
            p_picb.Top = 20;
            p_picb.Left = 25;
            p_picb.Dock = DockStyle.None;
            p_picb.BackgroundImageLayout = ImageLayout.None;
            p_picb.BackgroundImage = itemdata.getFileIcon().ToBitmap();
            p_picb.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            p_picb.Tag = itemdata;

            p_lab.Text = itemdata.getFileName();
            // The caption is cut at the first occurrence of the extension: "report.txt" gives
            // index 6 and the caption "report". An index of 0 keeps the full name.
            int indx = p_lab.Text.IndexOf(itemdata.getFileExtension());
            if (indx > 0)
                p_lab.Text = p_lab.Text.Substring(0, indx);
            p_lab.Width = p1.Width;
            p_lab.TextAlign = ContentAlignment.TopCenter;
            p_lab.Dock = DockStyle.Bottom;
            p_lab.BackColor = System.Drawing.Color.Transparent;
            // The caption shares the tile's handler and gets the same Tag. This is why that
            // handler casts the sender to Control rather than Panel.
            p_lab.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);
            p_lab.Tag = itemdata;
            
            p1.Controls.Add(p_lab);
            p1.Controls.Add(p_picb);
            p1.Tag = itemdata;

            return p1;
        }

        private void gridPic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            ItemData itdata = (ItemData)p.Tag;
            string file = itdata.getFullFilePath();
            // Process.Start opens the path with the program registered for its type. When there is
            // none, a Win32Exception is raised and caught below, and the message box names the
            // extension that has no program.
            try
            {
                Process.Start(file);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("There is no application associated with " + itdata.getFileExtension() + " type of file");
            }
        }

        private void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Control covers both senders that use this handler: the tile Panel and its caption
            // Label.
            Control p = (Control)sender;
            ItemData itdata = (ItemData)p.Tag;
            string file = itdata.getFullFilePath();
            try
            {
                Process.Start(file);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("There is no application associated with " + itdata.getFileExtension() + " type of file");
            }
        }
    }
}
