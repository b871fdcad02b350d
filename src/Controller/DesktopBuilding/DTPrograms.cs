/*
 * Builds a scrollable grid of launch tiles for the programs found under the common programs folder
 * and all its subfolders. The constructor creates an outer panel holding a white, auto-scrolling
 * inner panel, then scans at once, so the tiles exist before it returns. Initialize walks the tree
 * depth-first. For each kept .exe or .lnk file it hands a new ItemData to placeGridAtPosition,
 * which turns the running counter file_ctr into a grid slot and gets the tile from getGridPanel.
 * Double-clicking a tile's panel or icon starts the file through Process.Start, using the ItemData
 * stored in that control's Tag.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LinearDesktop.Model;
using System.Diagnostics;
using System.Drawing;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DTPrograms : DesktopPack
    {
        /// <summary>
        /// Outer panel returned by getBasePanel; its size is fixed from the constructor arguments.
        /// </summary>
        private Panel content_panel;
        /// <summary>
        /// Inner panel docked to fill content_panel; every tile is added here, and AutoScroll lets
        /// rows past the visible area be reached by scrolling.
        /// </summary>
        private Panel grid_base_panel;
        /// <summary>
        /// Count of tiles placed so far, never reset, so it carries on across the recursive
        /// Initialize calls and each tile gets the next free slot.
        /// </summary>
        private int file_ctr;
        /// <summary>
        /// Root folder whose whole tree constructDesktop scans.
        /// </summary>
        String common_programs = getFolderPath(Environment.SpecialFolder.CommonPrograms); 
        String common_program_files_x86 = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
        
        public DTPrograms(int height, int width)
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
            Initialize(common_programs);
        }

        private void Initialize(String file_location)
        {
            DirectoryInfo info = new DirectoryInfo(file_location);
            DirectoryInfo[] subSearchPath;
            ItemData itemdata;
            // If a folder refuses listing, UnauthorizedAccessException is caught and that folder's
            // own files are skipped; tiles already added from its subfolders stay, and other
            // exceptions are not caught.
            try
            {
                // Subfolders are scanned before this folder's own files, so their items take the
                // lower grid positions.
                subSearchPath = info.GetDirectories();

                for (int i = 0; i < subSearchPath.Length; i++)
                {
                    Initialize(subSearchPath[i].FullName);
                }


                FileInfo[] arr = info.GetFiles();

                foreach (var file in arr)
                {
                    // The extension tests ignore case; the name tests are exact and case-sensitive:
                    // "Setup.exe" would not match them.
                    if (file.Extension.Equals(".exe", StringComparison.OrdinalIgnoreCase) || file.Extension.Equals(".lnk", StringComparison.OrdinalIgnoreCase))
                    {
                        // Files with exactly these names are left out; any other file with a
                        // matching extension becomes a tile.
                        if (!file.Name.Equals("install.exe") && !file.Name.Equals("setup.exe") && !file.Name.Equals("Uninstall.exe"))
                        {

                            itemdata = new ItemData(file);
                            // The counter is read before it is incremented, so the first tile gets
                            // position 0.
                            placeGridAtPosition(file_ctr, itemdata);
                            file_ctr++;
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {

            }            
        }

        private void placeGridAtPosition(int pos, ItemData itemdata)
        {
            // grids_per_page acts as the number of tiles per row; rows keep growing downward with
            // no limit.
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

            // Each slot is a 90-pixel tile plus a 10-pixel gap, offset by 50: position 13 gives
            // row 1, column 1, so x = 1*100+50 = 150 and y = 150.
            x_pos = (colctr * (grid_width + x_gap)) + x_start;
            y_pos = rowctr * (grid_height + y_gap) + y_start;

            Panel grid_panel = getGridPanel(itemdata, size, new Point(x_pos, y_pos));
            grid_base_panel.Controls.Add(grid_panel);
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
            // A 40-pixel icon at Left 25 leaves 25 pixels on each side of the 90-pixel tile.
            pic_box.Left = 25;
            pic_box.Dock = DockStyle.None;
            pic_box.BackgroundImageLayout = ImageLayout.None;
            pic_box.BackgroundImage = itemdata.getFileIcon().ToBitmap();
            // The icon takes its own mouse events, so it gets its own double-click handler; it and
            // the tile panel carry the same ItemData in Tag.
            pic_box.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            pic_box.Tag = itemdata;


            text_box.Text = itemdata.getFileName();
            // The label is cut at the first place the extension text occurs: if the extension is
            // ".lnk", "Notepad.lnk" becomes "Notepad"; when the text is not found (-1) or found at
            // index 0, the full name is kept.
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

        /// <summary>
        /// The image goes on the inner panel that fills content_panel, so it shows behind the
        /// tiles.
        /// </summary>
        public void setBackground(Bitmap img, ImageLayout layout)
        {
            grid_base_panel.BackgroundImage = img;
            grid_base_panel.BackgroundImageLayout = layout;
        }

        private void gridPic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The cast relies on this handler being attached only to tile icons whose Tag holds an
            // ItemData, as set in getGridPanel.
            PictureBox pic = (PictureBox)sender;
            ItemData temp_itemdata = (ItemData)pic.Tag;
            String file_location = temp_itemdata.getFullFilePath();
            Process.Start(file_location);
        }

        private void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Panel pnl = (Panel)sender;
            ItemData temp_itemdata = (ItemData)pnl.Tag;
            String file_location = temp_itemdata.getFullFilePath();
            Process.Start(file_location);
        }
    }
}
