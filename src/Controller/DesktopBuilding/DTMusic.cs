/*
 * Builds a scrollable white page of icons for every file directly inside the user's Music folder
 * and then the Videos folder, laid out in a fixed grid. Each file becomes an ItemData, which
 * placeGridAtPosition puts in the next slot counted by file_ctr, and getGridPanel builds the cell
 * from the item's icon and its name without extension. Double-clicking a cell or its icon opens
 * the file through the shell, and when that fails it shows a message and tries Windows Media
 * Player.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using LinearDesktop.Model;
using LinearDesktop.Controller;
using LinearDesktop.Controller.DesktopBuilding;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DTMusic : DesktopPack
    {
        /// <summary>
        /// Outer panel handed to the caller through getBasePanel; it holds grid_base_panel, which
        /// fills it and does the scrolling.
        /// </summary>
        Panel content_panel;
        Panel grid_base_panel;
        /// <summary>
        /// Running slot number shared by both folders, so the Videos files continue the grid after
        /// the last Music file instead of starting again at slot 0.
        /// </summary>
        int file_ctr = 0;

        public DTMusic(int height, int width)
        {
            content_panel = new Panel();
            content_panel.Height = height;
            content_panel.Width = width;

            grid_base_panel = new Panel();
            grid_base_panel.Dock = DockStyle.Fill;
            grid_base_panel.BackColor = Color.White;
            grid_base_panel.AutoScroll = true;

            content_panel.Controls.Add(grid_base_panel);
            constructDesktop();
        }

        private void constructDesktop()
        {
            String contentLocationPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            String contentLocationPath2 = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            Initialize(contentLocationPath);
            Initialize(contentLocationPath2);
        }

        private void Initialize(String file_location)
        {
            DirectoryInfo theDirectory = new DirectoryInfo(file_location);
            // A folder that can't be listed stops adding items there, and file_ctr keeps its
            // value, so the next folder still starts at the following slot.
            try
            {
                foreach (FileInfo aFile in theDirectory.GetFiles())
                {
                    ItemData item2Add = new ItemData(aFile);
                    placeGridAtPosition(file_ctr, item2Add);
                    file_ctr++;
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private void placeGridAtPosition(int pos, ItemData itemdata)
        {
            int grids_per_line = 12;
            
            int grid_height = 90;
            int grid_width = 90;
            
            int gap_width = 10;
            int gap_height = 10;

            int x_cord = 50;
            int y_cord = 50;

            int grid_x_cord = 0;
            int grid_y_cord = 0;

            Size sz = new Size(grid_width, grid_height);
            int line_nr = pos / grids_per_line;
            int element_pos = pos % grids_per_line;

            grid_x_cord = (element_pos * (grid_width + gap_width)) + x_cord;
            grid_y_cord = (line_nr * (grid_height + gap_height)) + y_cord;

            Panel gridPnl = getGridPanel(itemdata, sz, new Point(grid_x_cord, grid_y_cord));
            grid_base_panel.Controls.Add(gridPnl);
        }

        private Panel getGridPanel(ItemData itemdata, Size sz, Point locn)
        {
            Panel gridPnl = new Panel();
            PictureBox gridPic = new PictureBox();
            TextBox lbl = new TextBox();

            Size pic_size = new Size(40, 40);

            gridPnl.Size = sz;
            gridPnl.Location = locn;
            gridPnl.BackColor = Color.Transparent;
            gridPnl.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);

            gridPic.Size = pic_size;
            gridPic.Top = 20;
            gridPic.Left = 25;
            gridPic.Dock = DockStyle.None;
            gridPic.BackgroundImageLayout = ImageLayout.None;
            try
            {
                // An ArgumentException while getting the icon leaves the cell with no picture, but
                // the cell is still added.
                gridPic.BackgroundImage = itemdata.getFileIcon().ToBitmap();
            }
            catch (ArgumentException)
            {
            }
            gridPic.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            gridPic.Tag = itemdata;

            lbl.Text = itemdata.getFileName();

            // eliminating file extensions
            int extPos = lbl.Text.IndexOf(itemdata.getFileExtension());
            // Cuts the name at the first place the extension text occurs: "song.mp3" with ".mp3"
            // gives "song"; an extension not found, or found at index 0, leaves the name whole.
            if (extPos > 0)
            {
                lbl.Text = lbl.Text.Substring(0, extPos);
            }

            lbl.Multiline = true;
            lbl.WordWrap = true;
            lbl.Width = gridPnl.Width;
            lbl.Height = 30;
            lbl.TextAlign = HorizontalAlignment.Center;
            lbl.Dock = DockStyle.Bottom;
            lbl.BackColor = SystemColors.Window;
            // The name box is disabled and borderless, so it shows the text without taking edits.
            lbl.Enabled = false;
            lbl.BorderStyle = BorderStyle.None;
            gridPnl.Controls.Add(lbl);

            gridPnl.Controls.Add(gridPic);

            // The cell carries the same ItemData as its picture, so the shared double-click
            // handler can read Tag from either sender.
            gridPnl.Tag = itemdata;
            return gridPnl;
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
            Control pic = (Control)sender;

            ItemData itemdata = (ItemData)pic.Tag;

            String fName = itemdata.getFullFilePath();
            try
            {
                // Passes the file path to the shell, which starts it with the program associated
                // with its type.
                Process.Start(fName);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // After the message, tries Windows Media Player at its usual install path with the
                // file path quoted so spaces survive; if that also fails nothing more happens.
                MessageBox.Show("There is no application associated with "+ itemdata.getFileExtension() +" type of file");
                try
                {
                    Process.Start("C:\\Program Files\\Windows Media Player\\wmplayer.exe", "\"" + fName + "\"");
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
            }
        }

        private void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            gridPic_MouseDoubleClick(sender, e);
        }
    }
}
