/*
 * Shows the files directly inside the user's personal documents folder as a grid of icon tiles on
 * a white, scrolling panel, and opens a file with its associated application when its tile is
 * double-clicked. The constructor builds the outer panel and the fill-docked grid panel, then
 * lists the folder once. Each file is wrapped in an ItemData and handed, with the running count,
 * to placeGridAtPosition, which works out the tile's position and gets the tile from getGridPanel.
 * The ItemData is kept in the Tag of both the tile panel and its picture so the double-click
 * handlers can read it back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LinearDesktop.Model;
using System.IO;
using System.Diagnostics;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DTDocuments : DesktopPack
    {
        /// <summary>
        /// Folder listed by the constructor, resolved once when the object is created.
        /// </summary>
        private string my_documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        private string common_program_files_x86 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFilesX86);

        private Panel content_panel;
        private Panel grid_base_panel; 

        /// <summary>
        /// Number of tiles placed so far, which is also the grid slot used for the next file.
        /// </summary>
        private int file_ctr;
        public DTDocuments(int height, int width)
        {
            // panel for constant file system structure view
            content_panel = new Panel();
            content_panel.Height = height;
            content_panel.Width = width;

            // grid panel for automatic file system listing
            grid_base_panel = new Panel();
            grid_base_panel.Dock = DockStyle.Fill;
            grid_base_panel.BackColor = System.Drawing.Color.White;
            grid_base_panel.AutoScroll = true;
            content_panel.Controls.Add(grid_base_panel);
            constructDocuments();
        }
        private void constructDocuments()
        {
            Initialize(my_documents);
        }
        /// <summary>
        /// Adds a tile for each file directly in the folder, in the order GetFiles returns them;
        /// subfolders get no tiles. An UnauthorizedAccessException leaves the grid as it is.
        /// </summary>
        private void Initialize(string file_location)
        {
            DirectoryInfo dir = new DirectoryInfo(file_location);
            try
            {
                DirectoryInfo[] subdir = dir.GetDirectories();
                ItemData itemdata;
                foreach (FileInfo f in dir.GetFiles())
                {
                    itemdata = new ItemData(f);
                    placeGridAtPosition(file_ctr, itemdata);
                    file_ctr++;
                }
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
        }

        /// <summary>
        /// Lays tiles out row by row, 12 per row, in 90x90 cells 10 apart, with a 50 pixel margin
        /// top and left. For example, pos 14 gives row 1, column 2, so x = 2 * 100 + 50 = 250 and y
        /// = 1 * 100 + 50 = 150.
        /// </summary>
        private void placeGridAtPosition(int pos, ItemData itemdata)
        {
            int row_items = 12;
            int btn_height = 90;
            int btn_width = 90;
            int btn_spacing_width = 10;
            int btn_spacing_height = 10;

            int left_gap = 50;
            int top_gap = 50;

            int reference_x = 0;
            int reference_y = 0;

            Size grid_size = new Size(btn_width, btn_height);
            int row_no = pos / row_items;
            int column_no = pos % row_items;
            reference_x = column_no * (btn_width + btn_spacing_width) + left_gap;
            reference_y = row_no * (btn_height + btn_spacing_height) + top_gap;

            Panel newGrid = getGridPanel(itemdata, grid_size, new Point(reference_x, reference_y));
            grid_base_panel.Controls.Add(newGrid);
            // Repaints the outer panel after every tile, so a large folder causes one repaint per
            // file.
            content_panel.Refresh();
        }

        /// <summary>
        /// Builds one tile: a transparent panel holding a 40x40 icon at (25, 20) and a 30 pixel
        /// high caption docked along the bottom.
        /// </summary>
        private Panel getGridPanel(ItemData itemdata, Size sz, Point locn)
        {
            Panel grid_panel = new Panel();
            PictureBox grid_pic = new PictureBox();
            TextBox grid_text = new TextBox();

            grid_panel.Size = sz;
            grid_panel.Location = locn;
            grid_panel.BackColor = System.Drawing.Color.Transparent;
            // The picture covers the middle of the tile, so both the panel and the picture open
            // the file on double-click.
            grid_panel.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);

            grid_pic.Size = new Size(40, 40);
            grid_pic.Top = 20;
            grid_pic.Left = 25;
            grid_pic.Dock = DockStyle.None;
            grid_pic.BackgroundImageLayout = ImageLayout.None;
            grid_pic.BackgroundImage = itemdata.getFileIcon().ToBitmap();
            grid_pic.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            grid_pic.Tag = itemdata;

            grid_text.Text = itemdata.getFileName();
            // Cuts the name at the first place the extension text occurs. If it is not found (-1)
            // or sits at the very start (0), the whole name is shown.
            int ext_index = grid_text.Text.IndexOf(itemdata.getFileExtension());
            if (ext_index > 0)
            {
                grid_text.Text = grid_text.Text.Substring(0, ext_index);
            }
            grid_text.Multiline = true;
            grid_text.WordWrap = true;
            grid_text.Width = grid_panel.Width;
            grid_text.Height = 30;
            grid_text.TextAlign = HorizontalAlignment.Center;

            grid_text.Dock = DockStyle.Bottom;
            grid_text.BackColor = System.Drawing.SystemColors.Window;
            // Disabled and borderless, so the caption reads as a label and cannot be edited.
            grid_text.Enabled = false;
            grid_text.BorderStyle = BorderStyle.None;

            grid_panel.Controls.Add(grid_text);
            grid_panel.Controls.Add(grid_pic);
            grid_panel.Tag = itemdata;
            return grid_panel;
        }

        public override Panel getBasePanel()
        {
            return content_panel;
        }
        /// <summary>
        /// The grid panel fills the outer panel and the tiles are transparent, so this image is the
        /// visible background behind all tiles.
        /// </summary>
        public void setBackground(Bitmap img, ImageLayout layout)
        {
            grid_base_panel.BackgroundImage = img;
            grid_base_panel.BackgroundImageLayout = layout;
        }

        /// <summary>
        /// Opens the file behind the double-clicked icon. A Win32Exception from Process.Start is
        /// reported as a missing association for the file's extension.
        /// </summary>
        private void gridPic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            ItemData itemdata = (ItemData)p.Tag;

            string filepath = itemdata.getFullFilePath();
            try
            {
                Process.Start(filepath);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("There is no application associated with " + itemdata.getFileExtension() + " type of file");
            }
     
        }

        /// <summary>
        /// Does the same as the picture handler for clicks on the tile area outside the icon.
        /// </summary>
        private void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Panel p = (Panel)sender;
            ItemData itemdata = (ItemData)p.Tag;
            
            string filepath = itemdata.getFullFilePath();
            try
            {
                Process.Start(filepath);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("There is no application associated with " + itemdata.getFileExtension() + " type of file");
            }
            
        }
    
    }
}
