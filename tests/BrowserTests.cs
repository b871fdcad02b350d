/*
 * Drives the browser side of a running LinearDesktop the way a user would. It finds controls by
 * name, reads private fields through Host.field, and raises events by passing a control's On...
 * method name to Host.raise. xUnit makes a new instance for each test, so every test gets a fresh
 * directory from Host.prepare and its own desktop from Host.start, and Dispose closes it. Pages
 * are small HTML files written to disk and loaded by typing their address. To test persistence, a
 * test clicks exit, disposes the desktop, starts it again, and checks both the files left behind
 * and the rebuilt controls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LinearDesktop.Controller.PageIndicators;
using LinearDesktop.Model;
using LinearDesktop.View;
using Xunit;

namespace LinearDesktop.Tests
{
    //  the browser part through LinearDesktop and its packs, with the engine stand-in of stubs/
    public class BrowserTests : IDisposable
    {
        /// <summary>
        /// Field initializers run in textual order, so the directory is prepared before the desktop
        /// starts.
        /// </summary>
        String dir = Host.prepare();
        LinearDesktop desktop = Host.start();

        public void Dispose()
        {
            desktop.Dispose();
        }

        BrowserPack pack(int nr)
        {
            // The private pack list in LinearDesktop, indexed from 0 in creation order.
            return (BrowserPack)Host.field<ArrayList>(desktop, "browser_pack_list")[nr];
        }

        Label indicator(int nr)
        {
            // Each pack's base panel carries its BrowserPackageIndicator in Tag.
            return ((BrowserPackageIndicator)pack(nr).getBasePanel().Tag).getPageIndicatorLabel();
        }

        //  the pack's bookmark tiles, by grid position (1..32)
        Label tile(int nr, int grid_pos)
        {
            // Controls[1] of the base panel is the bookmarks column; First throws
            // InvalidOperationException when no tile has that position.
            return pack(nr).getBasePanel().Controls[1].Controls.OfType<Label>().First(t => ((BookmarkData)t.Tag).getGridPosition() == grid_pos);
        }

        T control<T>(String name) where T : Control
        {
            return Host.find<T>(desktop, name);
        }

        void click(Control c)
        {
            // Raising OnClick directly runs the Click handlers without a real mouse.
            Host.raise(c, "OnClick", EventArgs.Empty);
        }

        //  a page on disk, and its URL
        String page(String name, String title)
        {
            // The title goes into the HTML as given, so a test can pass an entity such as &amp;
            // and check that it is decoded.
            File.WriteAllText(Path.Combine(dir, name), "<html><head><title>" + title + "</title></head></html>");
            // An absolute file: URL, the form the browser reports back in Url.
            return new Uri(Path.Combine(dir, name)).AbsoluteUri;
        }

        //  a user's action that loads a page, and the messages until the favicon box has loaded
        void navigate(Control c, String method, EventArgs e)
        {
            PictureBox favicon = control<PictureBox>("pictureBox1");
            bool loaded = false;
            // The favicon box's LoadCompleted is taken as the sign that the whole load has run.
            AsyncCompletedEventHandler done = delegate { loaded = true; };
            favicon.LoadCompleted += done;
            Host.raise(c, method, e);
            // Pumps messages for at most 100 rounds of 50 ms, 5 s in all; if the load never
            // completes, the loop simply ends and the test's asserts decide.
            for (int i = 0; i < 100 && !loaded; i++)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            // Unhooked so that handlers from earlier loads don't pile up on the box.
            favicon.LoadCompleted -= done;
        }

        void enter(String address)
        {
            TextBox bar = control<TextBox>("textBox1");
            bar.Text = address;
            // A carriage return as a key press is how the address bar is told to load.
            navigate(bar, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        void exitAndStartAgain()
        {
            // The exit button writes the saved data that the next start reads.
            click(control<Panel>("pnlCloseBtn"));
            desktop.Dispose();
            desktop = Host.start();
        }

        //  a loaded page's bookmark icon dropped on a tile of pack 0
        void storeBookmark(String url, int grid_pos)
        {
            enter(url);
            // pnlBkmrk's Tag holds the BookmarkData of the loaded page; the DataObject stores it
            // under its type, which is what tile_DragEnter and tile_DragDrop look up.
            DataObject dragged = new DataObject(control<Panel>("pnlBkmrk").Tag);
            // The drop is raised without a DragEnter, with Copy as its effect.
            Host.raise(tile(0, grid_pos), "OnDragDrop", new DragEventArgs(dragged, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
        }

        [Fact]
        public void BookmarkButtonShowsTheFirstPackWithItsTilesAndTheAddressBar()
        {
            click(control<Panel>("pnlBkmrkBtn"));

            // Showing the browser makes its contents panel as wide as the outer contents panel.
            Assert.Equal(control<Panel>("pnlContents").Width, control<Panel>("pnlContentsBR").Width);
            Assert.True(control<Panel>("pnlCentre").Visible);
            Label first = tile(0, 1);
            // A tile with no stored bookmark shows the title Empty.
            Assert.Equal("Empty", first.Text);
            // Positions 1 and 4 share row 0, three columns and 3 × 110 px apart.
            Assert.Equal(new Point(first.Left + 3 * 110, first.Top), tile(0, 4).Location);
            Assert.Equal(first.Left, tile(0, 29).Left);
            // Position 29 is row 7, column 0, so it sits seven tile heights plus gaps below
            // position 1.
            Assert.Equal(first.Top + 7 * (first.Height + 10), tile(0, 29).Top);
        }

        [Fact]
        public void NewPackIsAddedAndShownAndCloseRemovesTheLastButNeverTheFirst()
        {
            click(pack(0).getNewPanel());
            // The new pack's indicator is labelled with its zero-based index.
            Assert.Equal("1", indicator(1).Text);
            Assert.Equal(2, desktop.getPanelBRPacks().Controls.Count);
            // The packs lie side by side one screen width apart, and showing pack 1 shifts the
            // strip left by one width.
            Assert.Equal(-Screen.PrimaryScreen.Bounds.Width, desktop.getPanelBRPacks().Left);

            click(pack(1).getClosePanel());
            // Closing the last pack scrolls back to pack 0.
            Assert.Equal(0, desktop.getPanelBRPacks().Left);
            click(control<Panel>("pnlNavBk"));
            click(pack(0).getClosePanel());
            // Pack 0's close button leaves the only pack in place.
            Assert.Single(desktop.getPanelBRPacks().Controls);
            Assert.Equal(2, control<Panel>("pnlIndicatorBR").Controls.Count);
        }

        [Fact]
        public void ClickedIndicatorShowsItsPackAndTheAddressBarDrivesIt()
        {
            click(pack(0).getNewPanel());
            click(indicator(0));
            // Clicking an indicator scrolls the strip to that indicator's pack.
            Assert.Equal(0, desktop.getPanelBRPacks().Left);

            String url = page("one.html", "One");
            enter(url);
            Assert.Equal(url, pack(0).getWebBrowser().Url.AbsoluteUri);
            // The address bar loads into the shown pack only; pack 1 never navigated, so its Url
            // stays null.
            Assert.Null(pack(1).getWebBrowser().Url);
        }

        [Fact]
        public void EditedTitleNamesTheIndicatorAndIsKeptForTheNextStart()
        {
            pack(0).getBasePanel().Controls[1].Controls.OfType<TextBox>().First().Text = "Work";
            // The indicator's tooltip follows the edited title without any save.
            Assert.Equal("Work", Host.field<ToolTip>(desktop, "toolTip1").GetToolTip(indicator(0)));

            exitAndStartAgain();
            // The title is the first line of njbdesktop.data after the exit.
            Assert.Equal("Work", File.ReadAllLines("njbdesktop.data")[0]);
            Assert.Equal("Work", pack(0).getPackageTitle());
        }

        [Fact]
        public void DroppedBookmarksAreKeptAcrossRunsAndOpenTheirPage()
        {
            String one = page("one.html", "One");
            storeBookmark(one, 3);
            Label stored = tile(0, 3);
            Assert.Equal("One", stored.Text);
            // The drop saves a picture of the page at the bookmark's image location.
            Assert.True(File.Exists(((BookmarkData)stored.Tag).getImageLocation()));

            exitAndStartAgain();
            //  the exit's save needs the file that the start read
            File.Open("bookmarks.data", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            // After the restart the tile shows the saved page picture.
            Assert.NotNull(tile(0, 3).BackgroundImage);
            storeBookmark(page("two.html", "Two"), 5);
            exitAndStartAgain();
            // Both stores survive a second exit, so a later save keeps the earlier bookmark.
            Assert.Equal("One", tile(0, 3).Text);
            Assert.Equal("Two", tile(0, 5).Text);

            // Clicking a stored tile loads its page, and navigate waits for that load to finish.
            navigate(tile(0, 3), "OnClick", EventArgs.Empty);
            Assert.Equal(one, pack(0).getWebBrowser().Url.AbsoluteUri);
        }

        [Fact]
        public void AddressBarLoadsThePageAndLogsIt()
        {
            Panel activity = control<Panel>("pnlBrAni");
            Image engine = activity.BackgroundImage;
            bool blinked = false;
            // Records whether the panel's image was ever cleared, which only happens during the
            // blink.
            activity.BackgroundImageChanged += delegate { blinked |= activity.BackgroundImage == null; };
            String url = page("one.html", "One &amp; only");
            enter(url);

            Assert.Equal(url, control<TextBox>("textBox1").Text);
            BookmarkData dragged = (BookmarkData)control<Panel>("pnlBkmrk").Tag;
            // The page title's &amp; reaches the dragged bookmark decoded.
            Assert.Equal("One & only", dragged.getTitle());
            Assert.Equal("http:///favicon.ico", control<PictureBox>("pictureBox1").ImageLocation);
            // Each load is appended to VisitedSites.html.
            Assert.Contains(url, File.ReadAllText("VisitedSites.html"));

            // Waits up to 60 × 50 ms = 3 s for the image to return; the blink itself runs ten 100
            // ms ticks.
            for (int i = 0; i < 60 && activity.BackgroundImage != engine; i++)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            Assert.True(blinked);
            // After the blink the panel holds the very Image object it started with.
            Assert.Same(engine, activity.BackgroundImage);
        }

        [Fact]
        public void HistoryButtonShowsVisitedSitesWithoutRepeatsAfterExit()
        {
            String url = page("one.html", "One");
            enter(url);
            // The same address is entered twice, so the log holds a repeat.
            enter(url);
            navigate(control<Panel>("pnlVstdLnks"), "OnClick", EventArgs.Empty);
            Assert.EndsWith("/VisitedSites.html", pack(0).getWebBrowser().Url.AbsoluteUri);
            // The two lines before exit and the one line after show that the exit folds the
            // repeated address into a single line.
            Assert.Equal(2, File.ReadAllLines("VisitedSites.html").Length);

            click(control<Panel>("pnlCloseBtn"));
            Assert.Single(File.ReadAllLines("VisitedSites.html"));
        }

        [Fact]
        public void BackButtonReturnsToThePreviousPageAndSaysWhetherThereIsOne()
        {
            Panel back = control<Panel>("pnlNavBk");
            ToolTip tips = Host.field<ToolTip>(desktop, "toolTip1");
            String one = page("one.html", "One");
            enter(one);
            enter(page("two.html", "Two"));
            Host.raise(back, "OnMouseHover", EventArgs.Empty);
            // Hovering sets the back button's tooltip from whether there is a page to go back to.
            Assert.Equal("You can go back", tips.GetToolTip(back));

            navigate(back, "OnClick", EventArgs.Empty);
            // Going back puts the previous page's URL into the address bar.
            Assert.Equal(one, control<TextBox>("textBox1").Text);
            Host.raise(back, "OnMouseHover", EventArgs.Empty);
            // With only the first page left behind, the tooltip switches to the
            // nothing-to-go-back-to text.
            Assert.Equal("There is nothing to go back to.", tips.GetToolTip(back));
        }

        [Fact]
        public void AddressThatCannotBeReachedStillCompletes()
        {
            // An address with no scheme is read as http:, and a page that can't be read still
            // finishes loading, so the bar shows the full URL.
            enter("127.0.0.1:9/nothing");
            Assert.Equal("http://127.0.0.1:9/nothing", control<TextBox>("textBox1").Text);
        }
    }
}
