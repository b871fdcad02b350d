/*
 * Builds one browser page as a panel: a 450 px white column on the left holds an editable title,
 * two 32 px buttons and one label tile per BookmarkData, and a WebBrowser fills the rest. Each
 * tile carries its bookmark in Tag. A click sends the pack's browser to that bookmark's URL. A
 * dropped BookmarkData becomes a new bookmark for that tile: a picture of the current page is
 * saved to its image location, the tile is redrawn, and the bookmark goes to
 * LinearDesktop.updateBookmarks. Title edits call LinearDesktop.updateIndicatorToolTip, and the
 * getters hand the panels and browser to the caller.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using LinearDesktop.Model;

namespace LinearDesktop.View
{
    /// <summary>
    /// One browser package: a bookmark collection of 32 tiles, four columns by eight rows, beside
    /// its own web browser. A bookmark dragged from the address bar onto a tile is stored there.
    /// </summary>
    public class BrowserPack
    {
        /// <summary>
        /// Holds the browser and bookmarks_panel; the caller places it and can read it back through
        /// getBasePanel.
        /// </summary>
        private Panel base_panel;
        private Panel bookmarks_panel;
        private Panel new_panel;
        private Panel close_panel;
        private TextBox title_box;
        private WebBrowser web_browser;
        /// <summary>
        /// Written into every bookmark made by a drop, so a stored bookmark records which pack it
        /// belongs to.
        /// </summary>
        private int pack_pos;
        /// <summary>
        /// Receives each dropped bookmark and a call on every title edit.
        /// </summary>
        private LinearDesktop lineardesktop;
        /// <summary>
        /// Shared ToolTip from the caller; each tile registers its title and URL on it.
        /// </summary>
        private ToolTip tooltips;

        public BrowserPack(int height, int width, int position, String title, ArrayList bookmarks, LinearDesktop desktop, ToolTip tooltip)
        {
            pack_pos = position;
            lineardesktop = desktop;
            tooltips = tooltip;

            base_panel = new Panel();
            base_panel.Height = height;
            base_panel.Width = width;

            //  four 100 px columns on a 110 px pitch, below a 50 px strip with the title
            bookmarks_panel = new Panel();
            bookmarks_panel.Dock = DockStyle.Left;
            // 450 px fits the title box (x 10 to 350) and the two buttons at x 360 and 402, which
            // end at 434.
            bookmarks_panel.Width = 450;
            bookmarks_panel.BackColor = Color.White;

            title_box = new TextBox();
            title_box.Location = new Point(10, 15);
            title_box.Width = 340;
            title_box.Text = title;
            // Fires on every edit, so the indicator's tooltip follows the title as it is typed.
            title_box.TextChanged += new EventHandler(title_box_TextChanged);
            bookmarks_panel.Controls.Add(title_box);

            new_panel = getButtonPanel(global::LinearDesktop.Properties.Resources.gonew_0, 360);
            close_panel = getButtonPanel(global::LinearDesktop.Properties.Resources.close_5, 402);

            // Eight rows share the height below the 50 px strip, each giving up 10 px for the gap:
            // an 850 px pack gives 800 / 8 - 10 = 90 px tiles, with integer division.
            int tile_height = (height - 50) / 8 - 10;
            // One tile per bookmark in the list, placed by the bookmark's own grid position, so
            // the order of the list doesn't matter.
            foreach (BookmarkData bkmrk in bookmarks)
            {
                placeTileAtPosition(bkmrk, tile_height);
            }

            web_browser = new WebBrowser();
            web_browser.Dock = DockStyle.Fill;

            // The browser is added first, so bookmarks_panel is index 1 of base_panel's controls;
            // the later-added Left dock is laid out first and the Fill browser takes the remaining
            // width.
            base_panel.Controls.Add(web_browser);
            base_panel.Controls.Add(bookmarks_panel);
        }

        private Panel getButtonPanel(Image img, int x)
        {
            Panel button = new Panel();
            button.Size = new Size(32, 32);
            // y = 9 centres the 32 px button in the 50 px strip.
            button.Location = new Point(x, 9);
            button.BackgroundImage = img;
            button.BackgroundImageLayout = ImageLayout.Stretch;
            bookmarks_panel.Controls.Add(button);
            return button;
        }

        //  grid position p (1..32) is row (p-1)/4, column (p-1)%4
        private void placeTileAtPosition(BookmarkData bkmrk, int tile_height)
        {
            // Position 6 gives pos 5, so column 1 and row 1; with 90 px tiles the tile sits at
            // (120, 150).
            int pos = bkmrk.getGridPosition() - 1;
            Label tile = new Label();
            tile.Size = new Size(100, tile_height);
            tile.Location = new Point((pos % 4) * 110 + 10, (pos / 4) * (tile_height + 10) + 50);
            tile.BorderStyle = BorderStyle.FixedSingle;
            tile.BackgroundImageLayout = ImageLayout.Stretch;
            tile.TextAlign = ContentAlignment.BottomCenter;
            // Shows an ampersand in a title as itself instead of underlining the next letter.
            tile.UseMnemonic = false;
            // Every tile accepts drops, whether or not it holds a real bookmark.
            tile.AllowDrop = true;
            tile.Click += new EventHandler(tile_Click);
            tile.DragEnter += new DragEventHandler(tile_DragEnter);
            tile.DragDrop += new DragEventHandler(tile_DragDrop);
            showBookmark(tile, bkmrk);
            bookmarks_panel.Controls.Add(tile);
        }

        private void showBookmark(Label tile, BookmarkData bkmrk)
        {
            // The Tag is the tile's only link to its bookmark: clicks read the URL from it and
            // drops read the grid position.
            tile.Tag = bkmrk;
            tile.Text = bkmrk.getTitle();
            tooltips.SetToolTip(tile, bkmrk.getTitle() + "\n" + bkmrk.getUrl());
            // Without a picture file the background image is left unchanged.
            if (File.Exists(bkmrk.getImageLocation()))
            {
                //  a copy, so that the file stays free
                using (Image img = Image.FromFile(bkmrk.getImageLocation()))
                {
                    tile.BackgroundImage = new Bitmap(img);
                }
            }
        }

        void tile_Click(object sender, EventArgs e)
        {
            // Reads the bookmark currently in the Tag, so a tile redrawn by a drop opens its new
            // URL.
            BookmarkData bkmrk = (BookmarkData)((Label)sender).Tag;
            web_browser.Navigate(bkmrk.getUrl());
        }

        void tile_DragEnter(object sender, DragEventArgs e)
        {
            // Any other data leaves the effect at its default, so the drop is refused.
            if (e.Data.GetDataPresent(typeof(BookmarkData)))
                e.Effect = DragDropEffects.Copy;
        }

        //  the dropped bookmark takes this pack's page and the tile's grid position; a new one is
        //  made, as the same dragged bookmark may be dropped on several tiles
        void tile_DragDrop(object sender, DragEventArgs e)
        {
            Label tile = (Label)sender;
            BookmarkData dragged = (BookmarkData)e.Data.GetData(typeof(BookmarkData));
            // The position comes from the tile's current bookmark, not from the dragged one.
            int grid_pos = ((BookmarkData)tile.Tag).getGridPosition();
            BookmarkData bkmrk = new BookmarkData(dragged.getTitle(), dragged.getUrl(), dragged.getImageLocation(), pack_pos, grid_pos);
            // Saved before showBookmark so that its File.Exists check finds the picture; a file
            // already at that location is overwritten.
            savePagePicture(bkmrk.getImageLocation());
            showBookmark(tile, bkmrk);
            lineardesktop.updateBookmarks(bkmrk);
        }

        //  draws the browser's current page and saves it as PNG
        private void savePagePicture(String image_location)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(image_location));
            // The picture has the browser's current size and is drawn from its top-left corner.
            using (Bitmap page = new Bitmap(web_browser.Width, web_browser.Height))
            {
                web_browser.DrawToBitmap(page, new Rectangle(0, 0, page.Width, page.Height));
                page.Save(image_location, ImageFormat.Png);
            }
        }

        void title_box_TextChanged(object sender, EventArgs e)
        {
            lineardesktop.updateIndicatorToolTip();
        }

        public Panel getBasePanel()
        {
            return base_panel;
        }

        public WebBrowser getWebBrowser()
        {
            return web_browser;
        }

        public Panel getNewPanel()
        {
            return new_panel;
        }

        public Panel getClosePanel()
        {
            return close_panel;
        }

        public String getPackageTitle()
        {
            // Read live from the box, so it includes unsaved edits.
            return title_box.Text;
        }
    }
}
