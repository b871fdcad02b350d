/*
 * Builds a scrollable grid of tiles for every file under the user's My Pictures folder and its
 * subfolders, and opens a file when its tile is double-clicked. The constructor fills an outer
 * panel with a white auto-scrolling grid panel, then walks the folder tree recursively. Each file
 * takes the next number from a shared counter, and placeGridAtPosition turns that number into a
 * location for the tile built by getGridPanel. Picture files show a 32×32 thumbnail and other
 * files show their icon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using LinearDesktop.Model;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Diagnostics;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DTPictures : DesktopPack
    {
        Panel content_panel;
        Panel grid_base_panel;
        /// <summary>
        /// Next free slot number for a tile. It starts at zero and is shared by every level of the
        /// recursive walk, so numbering runs on across folders instead of restarting in each one.
        /// </summary>
        int file_ctr;

        public DTPictures(int height, int width)
        {
            //initialization
            content_panel = new Panel();
            content_panel.Height = height; content_panel.Width = width;
            grid_base_panel = new Panel();
            grid_base_panel.Dock = DockStyle.Fill;
            grid_base_panel.BackColor = Color.White;
            grid_base_panel.AutoScroll = true;
            // The grid panel fills the outer one, so the outer panel's height and width set the
            // visible area, and AutoScroll adds scroll bars once tiles reach past it.
            content_panel.Controls.Add(grid_base_panel);
            // Runs last because every tile is added to grid_base_panel, which must already exist.
            constructDesktop();
        }

        private void constructDesktop()
        {
            string path = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            Initialize(path);
        }

        private void Initialize(string file_location)
        {
            DirectoryInfo directory = new DirectoryInfo(file_location);
            // If GetDirectories or GetFiles is refused access, this folder is given up from that
            // point. A refusal inside a subfolder is caught by that subfolder's own call, so the
            // parent goes on with its remaining subfolders and files. Other exceptions are not
            // caught and leave the constructor.
            try
            {
                DirectoryInfo[] directories = directory.GetDirectories();
                
                // Subfolders are walked before this folder's own files. For a folder with one
                // subfolder holding two files plus one file of its own, the subfolder's files take
                // slots 0 and 1 and the top-level file takes slot 2.
                for (int i = 0; i < directories.Length; i++)
                {
                    Initialize(directories[i].FullName);
                }
                foreach (FileInfo item in directory.GetFiles())
                {
                    // Every file gets a tile, whatever its type; getThumbnail chooses between a
                    // picture and an icon.
                    ItemData itemdata = new ItemData(item);
                    placeGridAtPosition(file_ctr, itemdata);
                    file_ctr++;
                }
                
            }
            catch(UnauthorizedAccessException)
            {
                
            }
        }
        
        /// <summary>
        /// Places the grid at the given position and arranges all grids on the desktop
        /// </summary>
        /// <param name="pos"> the given position of the grid</param>
        private void placeGridAtPosition(int pos, ItemData itemdata)
        {
            //define here the parameters
            int items_in_a_row = 12;
            int block_height = 90;
            int block_width = 90;
            int horizontal_spacing = 10;
            int vertical_spacing = 10;
            int x_off = 50;
            int y_off = 50;
            //define algorthm here
            int locn_x = 0, locn_y = 0;
            Size sz = new Size(block_width, block_height);
            // The slot number is split into a row (divisor) and a column (remainder) of a 12-wide
            // grid, each step being 90 plus 10 pixels. Slot 13 gives row 1 and column 1, so x =
            // 1*100+50 = 150 and y = 1*100+50 = 150, while slot 0 sits at (50, 50).
            int divisor = pos / items_in_a_row;
            int remainder = pos % items_in_a_row;

            locn_x = (remainder * (block_width + horizontal_spacing)) + x_off;
            locn_y = (divisor * (block_height + vertical_spacing)) + y_off;

            Panel grid_panel = getGridPanel(itemdata, sz, new Point(locn_x, locn_y));
            grid_base_panel.Controls.Add(grid_panel);
        }

        /// <summary>
        /// Gets the grid panel to be fixed at a specific position
        /// </summary>
        /// <param name="itemdata">the item shown in the grid</param>
        /// <param name="sz">the size of the control</param>
        /// <param name="locn">the location info of the control</param>
        private Panel getGridPanel(ItemData itemdata, Size sz, Point locn)
        {
            Panel panel = new Panel();
            PictureBox grid_pic = new PictureBox();
            TextBox grid_txt = new TextBox();
            panel.Size = sz;
            panel.Location = locn;
            panel.BackColor = Color.Transparent;
            // The panel and its picture both get a double-click handler and both carry the item in
            // Tag, so a double-click on either opens the same file.
            panel.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);

            grid_pic.Size = new Size(40, 40);
            grid_pic.Top = 20; grid_pic.Left = 25;
            grid_pic.Dock = DockStyle.None;
            grid_pic.BackgroundImageLayout = ImageLayout.None;
            grid_pic.BackgroundImage = getThumbnail(itemdata);
            grid_pic.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            grid_pic.Tag = itemdata;

            grid_txt.Text = itemdata.getFileName();
            // Cuts the extension off the shown name when it is found after the first character.
            // For "photo.jpg" with ".jpg" the index is 5, so "photo" is shown, while a name that
            // begins with the extension is left whole. IndexOf takes the first match, so
            // "a.jpg.jpg" shows "a".
            int ind = grid_txt.Text.IndexOf(itemdata.getFileExtension());
            if (ind > 0)
            {
                grid_txt.Text = grid_txt.Text.Substring(0, ind);
            }
            grid_txt.Multiline = true;
            grid_txt.WordWrap = true;
            grid_txt.Width = panel.Width;
            grid_txt.Height = 30;
            grid_txt.TextAlign = HorizontalAlignment.Center;
            grid_txt.Dock = DockStyle.Bottom;
            grid_txt.BackColor = SystemColors.Window;
            grid_txt.Enabled = false;
            grid_txt.BorderStyle = BorderStyle.None;

            panel.Controls.Add(grid_txt);
            panel.Controls.Add(grid_pic);
            panel.Tag = itemdata;
            return panel;
        }

        private Image getThumbnail(ItemData itmdta)
        {
            Image img = null;
            string fpath = itmdta.getFullFilePath();
            string type = itmdta.getFileExtension();
            // Only these exact lower-case extensions are tried as pictures; the comparison is
            // case-sensitive, so ".JPG" takes the icon branch.
            if (type.Equals(".bmp") || type.Equals(".ico") || type.Equals(".jpg") || type.Equals(".jpeg") || type.Equals(".png") || type.Equals(".gif") || type.Equals(".tif"))
            {
                try
                {
                    using (Image full_img = Image.FromFile(fpath))
                    {
                        // The 32×32 thumbnail is a separate image, so it stays usable after the
                        // using block disposes the full image and releases the file.
                        img = full_img.GetThumbnailImage(32, 32, null, IntPtr.Zero);
                    }
                }
                // FromFile's answer to a file that isn't a picture it can read: it shows its icon
                catch (OutOfMemoryException)
                {
                    img = itmdta.getFileIcon().ToBitmap();
                }
            }
            else 
            {
                img = itmdta.getFileIcon().ToBitmap();
            }
            return img;
        }

        public override Panel getBasePanel()
        {
            return content_panel;
        }

        /// <summary>
        /// sets a background image in this desktop pack
        /// </summary>
        public void setBackground(Bitmap img, ImageLayout layout)
        {
            grid_base_panel.BackgroundImage = img;
            grid_base_panel.BackgroundImageLayout = layout;
        }

        void gridPic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Control pic = (Control)sender;
            ItemData itemdata = (ItemData)pic.Tag;
            string file_path = itemdata.getFullFilePath();

            try
            {
                // Opens the file through the shell with its associated program; a Win32Exception
                // here is treated as no program being associated.
                Process.Start(file_path);
            }
            catch (Win32Exception)
            {
                // The user is told, then the file is passed to a fixed viewer path. If that launch
                // fails too, nothing more is done.
                MessageBox.Show("There is no application associated with "+itemdata.getFileExtension()+" type of file");                
                try
                {
                    Process.Start(@"C:\Program Files\Windows Photo Gallery\WindowsPhotoGallery.exe", "\"" + file_path + "\"");
                }
                catch (Win32Exception)
                {
                }
            }
            
        }

        void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The panel is passed on as sender. This works because the handler only casts to
            // Control and reads Tag, which getGridPanel also sets on the panel.
            this.gridPic_MouseDoubleClick(sender, e);
        }

    }
}
