/*
 * Replaces the running desktop with the program's own window and fills it with pages.
 * initiateDesktopBuilding ends the explorer processes, applies the preferences to the
 * LinearDesktop form and shows it, then adds nine content pages, the browser bookmarks and the
 * program contents, in that order. Each page comes from initializeLDTPage, which creates a
 * numbered page indicator with a tooltip, registers it with the form and gets back the page panel;
 * a DesktopPack chosen by the page title then fills that panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LinearDesktop.Controller.DesktopBuilding;
using LinearDesktop.Controller.PageIndicators;

using LinearDesktop.Model;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DesktopBuilder
    {
        /// <summary>
        /// The single form every page and indicator is added to; it is created here and shown only
        /// in prepareDesktopFoundation.
        /// </summary>
        private LinearDesktop lineardesktop;
        private ToolTip toolTip1;

        public DesktopBuilder()
        {
            this.lineardesktop = new LinearDesktop();
            this.toolTip1 = new ToolTip();
            // One tooltip object, shown 50 ms after the pointer rests, serves the indicator labels
            // of all pages.
            toolTip1.InitialDelay = 50;
        }

        public void initiateDesktopBuilding(PreferenceData prefs)
        {
            // Explorer is ended first, then the form gets its preferences and is shown, and only
            // then are pages inserted into it.
            initializeDesktop();
            prepareDesktopFoundation(prefs);
            placeContents();
        }

        private void placeContents()
        {
            placeLinearDesktopContents();
            placeBrowserContents();
            placeProgramContents();
        }

        private void placeLinearDesktopContents()
        {
            // The number given to each page is its indicator's label, its place in the indicator
            // row and the multiple of the screen width its indicator scrolls to; the title is both
            // the tooltip and the key placePageOnLinearDesktop matches on.
            placePageOnLinearDesktop(0, "Desktop");
            placePageOnLinearDesktop(1, "Documents");
            placePageOnLinearDesktop(2, "System Utilities");
            placePageOnLinearDesktop(3, "Pictures");
            placePageOnLinearDesktop(4, "Downloads");
            placePageOnLinearDesktop(5, "Music & Videos");
            placePageOnLinearDesktop(6, "Contro Panel Items");
            placePageOnLinearDesktop(7, "Shell Commands");
            placePageOnLinearDesktop(8, "Programs");
        }

        private void placeBrowserContents()
        {
            // Bookmarks and the browser package titles are read before the browser package is
            // added.
            lineardesktop.readBookmarks();
            lineardesktop.readBrowserPackageTitles();
            lineardesktop.addBrowserPackage();
        }

        private void placeProgramContents()
        {
            lineardesktop.addProgramContents();
        }

        /*---LD Personal Page---*/
        private void placeLDPage(int pos, string tt_str)
        {
            // Builds a page holding the user's desktop view, the same as the Desktop case of
            // placePageOnLinearDesktop.
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTUserDesktop ld_personalPage = new DTUserDesktop(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_personalPage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private void placePageOnLinearDesktop(int pos, string tt_str)
        {
            DesktopPack dtPack = null;
            // The indicator and page are created before the title is matched, so the new pack is
            // sized to the page panel's height and width.
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            if (tt_str.Equals("Desktop"))
            {
                dtPack = new DTUserDesktop(sub_content_panel.Height, sub_content_panel.Width);
            }
            else if (tt_str.Equals("Documents"))
            {
                dtPack = new DTDocuments(sub_content_panel.Height, sub_content_panel.Width);
            }
            else if (tt_str.Equals("Programs"))
            {
                dtPack = new DTPrograms(sub_content_panel.Height, sub_content_panel.Width);
            }
            else if (tt_str.Equals("Shell Commands"))
            {
                dtPack = new DTShellCommands(sub_content_panel.Height, sub_content_panel.Width);
            }
            else if (tt_str.Equals("System Utilities"))
            {
                dtPack = new DTUtilities(sub_content_panel.Height, sub_content_panel.Width);
            }
            else if (tt_str.Equals("Pictures"))
            {
                dtPack = new DTPictures(sub_content_panel.Height, sub_content_panel.Width);
            }
            else if (tt_str.Equals("Downloads"))
            {
                dtPack = new DTDownloads(sub_content_panel.Height, sub_content_panel.Width);
            }
            else if (tt_str.Equals("Music & Videos"))
            {
                dtPack = new DTMusic(sub_content_panel.Height, sub_content_panel.Width);
            }
            else if (tt_str.Equals("Contro Panel Items"))
            {
                dtPack = new DTCPLItems(sub_content_panel.Height, sub_content_panel.Width);
            }
            
            
            // The title must be one of the nine strings above, matched exactly and
            // case-sensitively; any other leaves dtPack null and this call throws
            // NullReferenceException.
            Panel aPanel = dtPack.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private void placeLDMusicAndVideosPage(int pos, string tt_str)
        {
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTMusic ld_MAVPage = new DTMusic(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_MAVPage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private void placeLDDownloadsPage(int pos, string tt_str)
        {
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTDownloads ld_DProgPage = new DTDownloads(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_DProgPage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private void placeLDPicturesPage(int pos, string tt_str)
        {
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTPictures ld_picturePage = new DTPictures(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_picturePage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private void placeLDUtilitiesPage(int pos, string tt_str)
        {
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTUtilities ld_sysUtilPage = new DTUtilities(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_sysUtilPage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private void placeLDShellCommandsPage(int pos, string tt_str)
        {
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTShellCommands ld_scPage = new DTShellCommands(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_scPage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private void placeLDDocumentsPage(int pos, string tt_str)
        {
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTDocuments ld_docPage = new DTDocuments(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_docPage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private void placeLDProgramsPage(int pos, string tt_str)
        {
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTPrograms ld_progsPage = new DTPrograms(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_progsPage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);

        }

        private void placeLDDesktopPage(int pos, string tt_str)
        {
            Panel sub_content_panel = initializeLDTPage(pos, tt_str);

            DTUserDesktop ld_dtPage = new DTUserDesktop(sub_content_panel.Height, sub_content_panel.Width);
            Panel aPanel = ld_dtPage.getBasePanel();

            sub_content_panel.Controls.Add(aPanel);
        }

        private Panel initializeLDTPage(int pos, String tooltip_str)
        {
            // All pages share the form's one content panel, which the indicator scrolls; the
            // indicator is registered before insertDTContentPage builds the page panel from it.
            Panel content_panel = this.lineardesktop.getPanelDTContents();

            Image indktr_image = global::LinearDesktop.Properties.Resources.bg_marker_1;
            PageIndicator pgIndktr = newPageIndicator(pos, content_panel, indktr_image);

            // The tooltip goes on the label, which covers the whole 25x25 indicator panel and
            // takes the hover.
            this.toolTip1.SetToolTip(pgIndktr.getPageIndicatorLabel(), tooltip_str);

            this.lineardesktop.insertDTPageIndicator(pgIndktr);

            Panel sub_content_panel = lineardesktop.insertDTContentPage(pgIndktr);

            // Tag links each page panel back to its indicator.
            sub_content_panel.Tag = pgIndktr;

            return sub_content_panel;
        }

        private void placeSystemPage(int pos, String address)
        {
            // System pages get an indicator without a tooltip, and the form fills them from the
            // given address or addresses.
            Panel sub_content_panel = initializeSystemPage(pos);

            lineardesktop.addSystemContents(sub_content_panel, address);
        }

        private void placeSystemPages(int pos, String address1, String address2)
        {
            Panel sub_content_panel = initializeSystemPage(pos);

            lineardesktop.addSystemContents(sub_content_panel, address1, address2);
        }

        private Panel initializeSystemPage(int pos)
        {
            Panel content_panel = this.lineardesktop.getPanelDTContents();

            Image indktr_image = global::LinearDesktop.Properties.Resources.bg_marker_1;
            PageIndicator pgIndktr = newPageIndicator(pos, content_panel, indktr_image);

            this.lineardesktop.insertDTPageIndicator(pgIndktr);

            Panel sub_content_panel = lineardesktop.insertDTContentPage(pgIndktr);

            sub_content_panel.Tag = pgIndktr;

            
            return sub_content_panel;
        }

        private PageIndicator newPageIndicator(int position, Panel content_panel, Image bkgd_img)
        {
            PageIndicator pgIndktr = new PageIndicator(position, content_panel, bkgd_img);
            int marker_width = pgIndktr.getPageIndicatorBase().Width;
            // Indicators sit in one row 4 pixels from the top: with the 25-pixel base panel each
            // takes 35 pixels, so position 3 lands at x = 3*35+30 = 135.
            pgIndktr.setPageIndicatorLocation (position * (marker_width + 10) + 30, 4);
            return pgIndktr;
        }

        private void initializeDesktop()
        {
            ClearExistingDesktop ced = new ClearExistingDesktop();
            ced.clearScreen();

        }

        private void prepareDesktopFoundation(PreferenceData prefs)
        {
            lineardesktop.setLinearDesktop(prefs);
            lineardesktop.Show();
        }
    }
}
