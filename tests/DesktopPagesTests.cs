/*
 * Builds each desktop page type directly at 600 × 1200 over folders and files the test creates,
 * then checks the tile captions and what a double-click starts. Captions are compared as ordered
 * lists, so each assertion also fixes the order of the tiles. Host.program makes a file that can
 * be started; Host.log(n) returns the starts recorded so far, each ending in the started file, a
 * space and its arguments. Host.message returns the text of a message box shown by an action. The
 * last tests build the whole desktop, checking its indicators and program bar, and whether
 * ClearExistingDesktop ends processes named explorer.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using LinearDesktop.Controller;
using LinearDesktop.Controller.DesktopBuilding;
using Xunit;

namespace LinearDesktop.Tests
{
    //  each page kind as DesktopBuilder creates it, on folders the test makes
    public class DesktopPagesTests
    {
        /// <summary>
        /// A new test instance per test, so every test gets its own prepared directory.
        /// </summary>
        String dir = Host.prepare();

        String folder(params String[] parts)
        {
            // Creates the folder and any missing parents; an existing one is left as it is.
            String path = Path.Combine(dir, Path.Combine(parts));
            Directory.CreateDirectory(path);
            return path;
        }

        static Control tile(Panel page, String caption)
        {
            // Controls[0] of a page is its tile grid; a tile matches when any of its captions
            // contains the text, and First throws if no tile does.
            return page.Controls[0].Controls.Cast<Control>().First(t => Host.captions(t).Contains(caption));
        }

        static PictureBox icon(Control tile)
        {
            // The first PictureBox inside a tile is its icon.
            return tile.Controls.OfType<PictureBox>().First();
        }

        [Fact]
        public void DesktopPageShowsTheUserThenTheSharedDesktopAndStartsATile()
        {
            Host.program(Path.Combine(dir, "Desktop", "tool.exe"));
            Host.setting("COMMONDESKTOPDIRECTORY", folder("Public"));
            File.WriteAllText(Path.Combine(dir, "Public", "Welcome.txt"), "");

            Panel page = new DTUserDesktop(600, 1200).getBasePanel();
            // The user's own desktop files come before those of the shared desktop.
            Assert.Equal(new[] { "tool", "Welcome" }, Host.captions(page));

            Host.doubleClick(tile(page, "tool"));
            // The trailing space in the log line shows an empty argument list.
            Assert.EndsWith("tool.exe ", Host.log(1)[0]);
            // A file type with no program shows a message naming its extension instead of starting
            // anything.
            Assert.Equal("There is no application associated with .txt type of file", Host.message(() => Host.doubleClick(tile(page, "Welcome"))));
        }

        [Fact]
        public void DocumentsPageKeepsANameWithoutExtensionWholeAndSaysWhenAFileHasNoProgram()
        {
            String documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            File.WriteAllText(Path.Combine(documents, "README"), "");
            File.WriteAllText(Path.Combine(documents, "letter.txt"), "");

            Panel page = new DTDocuments(600, 1200).getBasePanel();
            // A name without an extension is shown whole, while letter.txt is shown without .txt.
            Assert.Contains("README", Host.captions(page));
            Assert.Contains("letter", Host.captions(page));
            // A double-click on the icon acts like one on the tile.
            Assert.Equal("There is no application associated with .txt type of file", Host.message(() => Host.doubleClick(icon(tile(page, "letter")))));
        }

        [Fact]
        public void UtilitiesPageShowsOnlyToolsPresentWithTheirDescriptions()
        {
            String system = folder("System32");
            Host.setting("SYSTEM", system);
            Host.setting("WINDOWS", dir);
            // explorer.exe goes in the Windows folder and the other tools in the system folder.
            foreach (String tool in new[] { "calc.exe", "services.msc", "lusrmgr.msc", "explorer.exe" })
                Host.program(Path.Combine(tool == "explorer.exe" ? dir : system, tool));

            DTUtilities utilities = new DTUtilities(600, 1200);
            Panel page = utilities.getBasePanel();
            // The listed tools appear in this fixed order with readable names, whatever order
            // their files were made in.
            Assert.Equal(new[] { "Calculator", "Windows Explorer", "Services", "Local Users & Groups" }, Host.captions(page));
            // The tooltip on a tool's icon gives a description of the tool.
            Assert.StartsWith("A service is", Host.field<ToolTip>(utilities, "tooltips").GetToolTip(icon(tile(page, "Services"))));

            Host.doubleClick(tile(page, "Services"));
            Assert.EndsWith("services.msc ", Host.log(1)[0]);
        }

        [Fact]
        public void PicturesPageShowsThumbnailsAndStartsAFileFromAnywhereOnItsTile()
        {
            using (Bitmap beach = new Bitmap(48, 32))
                beach.Save(Path.Combine(folder("Pictures", "Holiday"), "beach.png"));
            Host.program(Path.Combine(dir, "Pictures", "slideshow.exe"));

            Panel page = new DTPictures(600, 1200).getBasePanel();
            Assert.Equal(new[] { "beach", "slideshow" }, Host.captions(page));
            // The 48 × 32 picture becomes a 32 × 32 thumbnail.
            Assert.Equal(new Size(32, 32), icon(tile(page, "beach")).BackgroundImage.Size);

            // The double-click goes to the tile rather than the icon: either part starts the file.
            Host.doubleClick(tile(page, "slideshow"));
            Assert.EndsWith("slideshow.exe ", Host.log(1)[0]);
        }

        [Fact]
        public void PicturesPageShowsAFileItCannotReadAsAPictureByItsIcon()
        {
            File.WriteAllText(Path.Combine(dir, "Pictures", "broken.png"), "not a picture");

            // A .png that can't be read as a picture still gets a tile under its name.
            Assert.Equal(new[] { "broken" }, Host.captions(new DTPictures(600, 1200).getBasePanel()));
        }

        [Fact]
        public void DownloadsPageShowsTheProfilesDownloads()
        {
            String downloads = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            File.WriteAllText(Path.Combine(downloads, "archive.zip"), "");

            // The Downloads folder under the user profile, the same path DTDownloads builds.
            Assert.Contains("archive", Host.captions(new DTDownloads(600, 1200).getBasePanel()));
        }

        [Fact]
        public void MusicPageShowsMusicAndVideosButNoPictures()
        {
            File.WriteAllText(Path.Combine(dir, "Music", "song.mp3"), "");
            File.WriteAllText(Path.Combine(dir, "Videos", "clip.avi"), "");
            File.WriteAllText(Path.Combine(dir, "Pictures", "photo.txt"), "");

            // Music comes before Videos, and the Pictures folder is left out.
            Assert.Equal(new[] { "song", "clip" }, Host.captions(new DTMusic(600, 1200).getBasePanel()));
        }

        [Fact]
        public void ControlPanelPageShowsOnlyAppletsAndStartsThem()
        {
            String system = folder("System32");
            Host.setting("SYSTEM", system);
            Host.program(Path.Combine(system, "desk.cpl"));
            Host.program(Path.Combine(system, "calc.exe"));

            Panel page = new DTCPLItems(600, 1200).getBasePanel();
            // Only the .cpl applet is shown; the .exe in the same folder is not.
            Assert.Equal(new[] { "desk" }, Host.captions(page));

            Host.doubleClick(icon(tile(page, "desk")));
            Assert.EndsWith("desk.cpl ", Host.log(1)[0]);
        }

        [Fact]
        public void ShellCommandsStartCmdWithTheirOwnArguments()
        {
            String system = folder("System32");
            Host.setting("SYSTEM", system);
            Host.program(Path.Combine(system, "cmd.exe"));

            DTShellCommands commands = new DTShellCommands(600, 1200);
            Panel page = commands.getBasePanel();
            // 63 tiles: the command list is fixed and doesn't depend on the folder.
            Assert.Equal(63, page.Controls[0].Controls.Count);
            // The tooltip on a command's icon names the command.
            Assert.Equal("DOS Command Shell", Host.field<ToolTip>(commands, "tooltips").GetToolTip(icon(tile(page, "Command Shell"))));

            Host.doubleClick(tile(page, "Command Shell"));
            // The first start is read before the second double-click, so the two starts keep their
            // order.
            Host.log(1);
            Host.doubleClick(icon(tile(page, "Check Disk")));
            String[] log = Host.log(2);
            Assert.EndsWith("cmd.exe ", log[0]);
            // Each command starts cmd.exe with its own arguments; the Command Shell tile has none.
            Assert.EndsWith("cmd.exe /k chkdsk", log[1]);
        }

        [Fact]
        public void ProgramsPageShowsProgramsAndShortcutsButNoInstallers()
        {
            String programs = folder("Programs");
            Host.setting("COMMONPROGRAMS", programs);
            Host.program(Path.Combine(folder("Programs", "Accessories"), "wordpad.exe"));
            Host.program(Path.Combine(programs, "setup.exe"));
            File.WriteAllText(Path.Combine(programs, "notes.txt"), "");
            // A shortcut is copied from the Windows tree under Host.windows.
            File.Copy(Path.Combine(Host.windows, "ProgramData", "Start Menu", "Programs", "Notepad.lnk"), Path.Combine(programs, "Notepad.lnk"));

            // Subfolders are read, installers and documents are left out, and a shortcut appears
            // under its name without .lnk.
            Assert.Equal(new[] { "wordpad", "Notepad" }, Host.captions(new DTPrograms(600, 1200).getBasePanel()));
        }

        [Fact]
        public void IndicatorsNameTheirPagesAndScrollToThem()
        {
            DesktopBuilder builder = new DesktopBuilder();
            // The builder's own LinearDesktop, read before building so the indicators can be found
            // on it.
            LinearDesktop desktop = Host.field<LinearDesktop>(builder, "lineardesktop");
            // A fresh PreferenceData, so the pages are built from default preferences.
            builder.initiateDesktopBuilding(new PreferenceData());
            ToolTip names = Host.field<ToolTip>(builder, "toolTip1");
            Panel indicators = Host.find<Panel>(desktop, "pnlIndicatorDT");

            // Indicator 3 names the Pictures page in its tooltip.
            Assert.Equal("Pictures", names.GetToolTip(indicators.Controls[3].Controls[0]));
            Host.raise(indicators.Controls[3].Controls[0], "OnClick", EventArgs.Empty);
            // Pages lie one screen width apart, so page 3 scrolls to x = -3 × width;
            // AutoScrollPosition reads the offset as a negative number.
            Assert.Equal(-3 * Screen.PrimaryScreen.Bounds.Width, desktop.getPanelDTContents().AutoScrollPosition.X);
            desktop.Dispose();
        }

        [Fact]
        public void ProgramBarShowsAtMostFifteenProgramsAndBringsTheDesktopBack()
        {
            // Sixteen programs are listed, one more than the bar shows.
            File.WriteAllLines("programs.txt", Enumerable.Range(0, 16).Select(n => Host.program(Path.Combine(dir, "tool" + n + ".exe"))));
            LinearDesktop desktop = Host.start();
            Panel bar = Host.find<Panel>(desktop, "pnlProgram");
            // The bar holds the first 15 programs and leaves out the rest.
            Assert.Equal(15, bar.Controls.Count);

            // The click goes to the first entry's inner control, and the first line of
            // programs.txt is started.
            Host.raise(bar.Controls[0].Controls[0], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.EndsWith("tool0.exe ", Host.log(1)[0]);

            Host.raise(Host.find<Panel>(desktop, "pnlBkmrkBtn"), "OnClick", EventArgs.Empty);
            Host.raise(bar, "OnClick", EventArgs.Empty);
            // Opening the browser and then clicking the program bar makes the contents panel as
            // wide as the desktop's again.
            Assert.Equal(desktop.getPanelDTContents().Width, Host.find<Panel>(desktop, "pnlContents").Width);
            desktop.Dispose();
        }

        [DllImport("libc")]
        static extern int seteuid(uint euid);

        [Fact]
        public void StartEndsARunningExplorerButLeavesOneItHasNoRightToEnd()
        {
            // A copy of sleep named explorer, so that its process carries that name.
            File.Copy("/bin/sleep", Path.Combine(dir, "explorer"));
            Process.Start("chmod", "+x explorer").WaitForExit();
            Process explorer = Process.Start(Path.Combine(dir, "explorer"), "30");

            new ClearExistingDesktop().clearScreen();
            // The process, owned by the test's own user, is ended within 5 s.
            Assert.True(explorer.WaitForExit(5000));

            //  another user's, and a start by an ordinary user (Mono names it from its command line)
            Process other = Process.Start("setpriv", "--reuid=1000 --regid=1000 --clear-groups bash -c 'exec -a explorer sleep 30'");
            // Waits until the process has taken the name explorer before the clear runs.
            while (!File.ReadAllText("/proc/" + other.Id + "/cmdline").StartsWith("explorer"))
                Thread.Sleep(50);
            // Changes the effective user to one that is neither the process's owner nor root, so
            // ending the process is refused.
            Assert.Equal(0, seteuid(65534));
            try
            {
                new ClearExistingDesktop().clearScreen();
            }
            finally
            {
                // Restores the effective user to root even if clearScreen throws.
                seteuid(0);
            }
            // A refused end leaves the process running, with no exception escaping clearScreen.
            Assert.False(other.HasExited);
            other.Kill();
        }
    }
}
