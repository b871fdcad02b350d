/*
 * Builds the same kind of scrollable tile grid as the programs view, but for the files lying
 * directly in the user's desktop folder and then in the common desktop folder. constructDesktop
 * scans the two folders in that order with the shared counter file_ctr, so common desktop items
 * continue the grid after the user's. Every file is shown whatever its extension, and subfolders
 * are not entered. Double-clicking a tile opens its file through Process.Start, and a
 * Win32Exception from that call becomes a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LinearDesktop.Model;
using System.Diagnostics;
using System.Drawing;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DTUserDesktop : DesktopPack
    {
        private Panel content_panel;
        private Panel grid_base_panel;
        /// <summary>
        /// Shared by both Initialize calls and never reset, so grid positions never repeat between
        /// the two folders.
        /// </summary>
        private int file_ctr;
        String user_desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        String common_desktop = getFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
        

        public DTUserDesktop(int height, int width)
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
            // Order matters: the user's own desktop files take the first grid slots.
            Initialize(user_desktop);
            Initialize(common_desktop);
        }
              

        private void Initialize(String file_location)
        {
            DirectoryInfo info = new DirectoryInfo(file_location);
            ItemData itemdata;
            // GetFiles lists only this folder's top level; nothing is caught here, so an error
            // listing either folder propagates out of the constructor.
            FileInfo[] arr = info.GetFiles();
            foreach (var file in arr)
            {
                itemdata = new ItemData(file);
                placeGridAtPosition(file_ctr, itemdata);
                file_ctr ++; 
            }
        }
          
        private void placeGridAtPosition(int pos, ItemData itemdata)
        {
            // With 12 tiles per row and 100-pixel steps, position 25 gives row 2, column 1, so the
            // tile sits at (150, 250).
            int grids_per_page = 12;
            int grid_height = 90;
            int grid_width = 90;
            int y_gap = 10;
            int x_gap = 10;
            int x_pos = 0;
            int y_pos = 0;
            int y_start = 50;
            int x_start = 50;

            Size size = new Size(grid_width, grid_height);
            int rowctr = pos / grids_per_page; //y
            int colctr = pos % grids_per_page; //x

            x_pos = (colctr * (grid_width + x_gap)) + x_start;
            y_pos = rowctr * (grid_height + y_gap) + y_start;

            Panel grid_panel = getGridPanel(itemdata, size, new Point(x_pos, y_pos));
            grid_base_panel.Controls.Add(grid_panel);
            // Repaints the outer panel right after each tile is added.
            content_panel.Refresh();
        }
        
        private Panel getGridPanel(ItemData itemdata, Size sz, Point locn)
        {
            Panel grid_panel = new Panel();
            PictureBox pic_box = new PictureBox();
            TextBox text_box = new TextBox();

            grid_panel.Size = sz;
            grid_panel.Location = locn;
            grid_panel.BackColor = Color.Transparent;
            grid_panel.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);
           
            pic_box.Size = new Size(40, 40);
            pic_box.Top = 20;
            pic_box.Left = 25;
            pic_box.Dock = DockStyle.None;
            pic_box.BackgroundImageLayout = ImageLayout.None;
            // Both the icon and the tile panel hold this ItemData in Tag so either double-click
            // handler can find the file.
            pic_box.BackgroundImage = itemdata.getFileIcon().ToBitmap();
            pic_box.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            pic_box.Tag = itemdata;


            text_box.Text = itemdata.getFileName();
            // Cut at the first occurrence of the extension text; -1 (not found) or 0 leaves the
            // full name as the label.
            int len = text_box.Text.IndexOf(itemdata.getFileExtension());
            if (len > 0)
            {
                text_box.Text = text_box.Text.Substring(0, len);
            }

            text_box.Multiline = true;
            text_box.WordWrap = true;
            text_box.Width = grid_panel.Width;
            text_box.Height = 30;
            text_box.TextAlign = HorizontalAlignment.Center;
            text_box.Dock = DockStyle.Bottom;
            text_box.BackColor = SystemColors.Window;
            // Disabled so the label cannot be edited or focused.
            text_box.Enabled = false;
            text_box.BorderStyle = BorderStyle.None;

            grid_panel.Controls.Add(text_box);
            grid_panel.Controls.Add(pic_box);
            grid_panel.Tag = itemdata;

            return grid_panel;
        }

        public override Panel getBasePanel()
        {
            return content_panel;
        }

        public void setBackground(Bitmap img, ImageLayout layout)
        {
            // Set on the inner panel, so the image shows behind the tiles.
            grid_base_panel.BackgroundImage = img;
            grid_base_panel.BackgroundImageLayout = layout;
        }

        private void gridPic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PictureBox pic = (PictureBox)sender;
            ItemData temp_itemdata = (ItemData)pic.Tag;
            String file_location = temp_itemdata.getFullFilePath();
            // A Win32Exception from Process.Start is reported as the file type having no
            // associated application; other exceptions are not caught.
            try
            {
                Process.Start(file_location);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("There is no application associated with " + temp_itemdata.getFileExtension() + " type of file");
            }
        }

        private void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same launch as the icon handler, for double-clicks on the tile area around the icon
            // and label.
            Panel pnl = (Panel)sender;
            ItemData temp_itemdata = (ItemData)pnl.Tag;
            String file_location = temp_itemdata.getFullFilePath();
            try
            {
                Process.Start(file_location);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("There is no application associated with " + temp_itemdata.getFileExtension() + " type of file");
            }
        }
    }
}
