/*
 * Builds a grid of tiles that each start cmd.exe with a fixed argument string, split into an
 * everyday group and an expert group, with a tooltip describing each tool. The constructor lays
 * out an outer panel and an auto-scrolling grid panel. constructDesktop then locates cmd.exe in
 * the system folder, extracts its icon once for use on every tile, and places the two hard-coded
 * ItemData lists. The first list fills slots from 0, and the second starts at slot 36, the first
 * slot of the fourth row. Double-clicking a tile or its icon reads the ItemData from the control's
 * Tag and starts the program with that item's parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using LinearDesktop.Model;
using System.Diagnostics;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DTShellCommands : DesktopPack
    {
        private Panel content_panel;
        private Panel grid_base_panel;
        /// <summary>
        /// Icon of cmd.exe, shared by every tile because all of them start that same program.
        /// </summary>
        private Image icon_4_file;
        /// <summary>
        /// A single ToolTip instance serves all picture boxes. Each box is registered with its own
        /// text in getGridPanel.
        /// </summary>
        private ToolTip tooltips; 

        public DTShellCommands(int height, int width)
        {
            tooltips = new ToolTip();
            content_panel = new Panel();
            content_panel.Height = height;
            content_panel.Width = width;

            grid_base_panel = new Panel();
            grid_base_panel.Dock = DockStyle.Fill;
            grid_base_panel.BackColor = Color.White;
            grid_base_panel.AutoScroll = true;

            content_panel.Controls.Add(grid_base_panel);

            // Must run after the panels are created, because placing tiles adds them to
            // grid_base_panel.
            constructDesktop();
        }

        private void constructDesktop()
        {
            // If the platform reports no system folder, getFolderPath falls back to the
            // LINEARDESKTOP_SYSTEM environment setting.
            string cmdfile = getFolderPath(Environment.SpecialFolder.System);
            cmdfile += "//cmd.exe";
            // The icon is extracted before any tile is built because getGridPanel reads
            // icon_4_file. Extracting it once avoids reading cmd.exe again for each tile.
            icon_4_file = System.Drawing.Icon.ExtractAssociatedIcon(cmdfile).ToBitmap();


            // DosBasedToolsData returns 27 items, which fill slots 0 to 26: two full rows of 12
            // and three tiles in the third row.
            ArrayList items = DosBasedToolsData(cmdfile);
            for(int i = 0; i < items.Count; i++)
            {
                placeGridAtPosition(i, (ItemData)items[i]);
            }

            items = Tools4ExpertsData(cmdfile);
            for (int i = 0; i < items.Count; i++)
            {
                // The expert list starts at slot 36 = 3 * 12, so it begins a fresh fourth row at y
                // = 3 * 100 + 50 = 350. Slots 27 to 35 stay blank, separating the two groups. Its
                // 36 items fill slots 36 to 71, rows 3 to 5. This holds only while the first list
                // has at most 36 items; beyond that, the two groups would share slots and tiles
                // would stack.
                placeGridAtPosition(36+i, (ItemData)items[i]);
            }
        }
        private void placeGridAtPosition(int pos, ItemData itemdata)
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
            // Uses the same 12-column layout as the other packs. Slot 40 is row 40 / 12 = 3,
            // column 40 % 12 = 4, so it sits at x = 4 * 100 + 50 = 450, y = 350.
            int v_pos = pos / GRID_PER_ROW;
            int h_pos = pos % GRID_PER_ROW;
            gloc_x = (h_pos * (GRID_WIDTH + GRID_H_Space)) + Desktop_H_Space;
            gloc_y = (v_pos * (GRID_HEIGHT + GRID_V_Space)) + Desktop_V_Space;
            Panel gp = getGridPanel(itemdata, gsize, new Point(gloc_x, gloc_y));
            grid_base_panel.Controls.Add(gp);
        }

        private Panel getGridPanel(ItemData itemdata, Size sz, Point locn)
        {
            Panel p1 = new Panel();
            PictureBox p_picb = new PictureBox();
            TextBox p_lab = new TextBox();
            p1.Size = sz;
            p1.Location = locn;
            p1.BackColor = System.Drawing.Color.Transparent;
            p1.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);

            p_picb.Size = new Size(40, 40);
            p_picb.Top = 20;
            p_picb.Left = 25;
            p_picb.Dock = DockStyle.None;
            // The tooltip carries the long description while the caption stays short. The \n
            // breaks inside the description text show as separate tooltip lines.
            tooltips.SetToolTip(p_picb, itemdata.getItemDescription());
            p_picb.BackgroundImageLayout = ImageLayout.None;
            // Every tile reuses the one cmd.exe bitmap rather than extracting an icon per item.
            p_picb.BackgroundImage = icon_4_file;
            p_picb.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            p_picb.Tag = itemdata;

            // The caption is shown whole, with no extension stripping as in the file-based packs.
            p_lab.Text = itemdata.getFileName();
            p_lab.Multiline = true;
            p_lab.WordWrap = true;
            p_lab.Width = p1.Width;
            p_lab.Height = 30;
            p_lab.TextAlign = HorizontalAlignment.Center;
            p_lab.Dock = DockStyle.Bottom;
            p_lab.BackColor = System.Drawing.SystemColors.Window;
            p_lab.Enabled = false;
            p_lab.BorderStyle = BorderStyle.None;

            p1.Controls.Add(p_lab);
            p1.Controls.Add(p_picb);
            // The Tag is set on both the tile and its picture, so either double-click handler can
            // find the item.
            p1.Tag = itemdata;

            return p1;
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
            PictureBox p = (PictureBox)sender;
            ItemData itdata = (ItemData)p.Tag;
            string file = itdata.getFullFilePath();
            // The arguments reach cmd.exe as one string. With /k, cmd runs the command that
            // follows and keeps its window open, so the output stays on screen.
            string CommandParameters = itdata.getParameters();
            Process.Start(file, CommandParameters);
        }

        private void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Performs the same launch as the picture handler, for double-clicks on the tile area
            // outside the icon.
            Panel p = (Panel)sender;
            ItemData itdata = (ItemData)p.Tag;
            string file = itdata.getFullFilePath();
            string CommandParameters = itdata.getParameters();
            Process.Start(file, CommandParameters);
        }

        /// <summary>
        /// Returns the everyday group in display order as an ArrayList of ItemData, which
        /// constructDesktop casts back item by item. Each entry is built from a caption, the
        /// cmd.exe path, a tooltip text and an argument string, so list position alone decides
        /// where the tile appears.
        /// </summary>
        private ArrayList DosBasedToolsData(string cmdfile)
        {
            ArrayList toolsdata = new ArrayList();
            // Empty arguments start a plain interactive cmd.exe session with nothing run first.
            ItemData itdata = new ItemData("Command Shell", cmdfile, "DOS Command Shell", "");
            toolsdata.Add(itdata);

            string toolD = string.Copy("Checks a disk and displays a status report.\nTo see other options, type chkdsk /?");
            // Entries without /? run the tool itself straight away, rather than only printing its
            // usage.
            itdata = new ItemData("Check Disk", cmdfile, toolD, @" /k chkdsk");
            toolsdata.Add(itdata);

            toolD = string.Copy("MS DOS Command Prompt\n To see other options, type cmd /?");
            itdata = new ItemData("Command Prompt", cmdfile, toolD, @" /k cmd");
            toolsdata.Add(itdata);

            toolD = string.Copy("Compares the contents of two files or sets of files.");
            // Entries ending in /? only print that tool's usage. The window then stays at a
            // prompt, so the user can run the tool with real arguments.
            itdata = new ItemData("Compare Files", cmdfile, toolD, @" /k comp /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("To improve the performance of your hard disks use \nthis utility once a month.\nTo see other options, type defrag /?");
            itdata = new ItemData("Disk Defragmenter", cmdfile, toolD, @" /k defrag");  
            toolsdata.Add(itdata);

            toolD = string.Copy("Edits command lines, recalls previously used commands, and creates macros.");
            itdata = new ItemData("Recall Commands", cmdfile, toolD, @" /k doskey /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Compares two files or sets of files and displays the differences between those files.");
            // A second tile also captioned "Compare Files", this one for fc rather than comp.
            // Captions are not unique, and only the tooltip tells the two apart.
            itdata = new ItemData("Compare Files", cmdfile, toolD, @" /k fc /?");
            toolsdata.Add(itdata);
            
            toolD = string.Copy("Searches for strings in files.");
            itdata = new ItemData("Search Strings", cmdfile, toolD, @" /k findstr /?");
            toolsdata.Add(itdata);
            
            toolD = string.Copy("Provides help information for Windows commands.");
            // Help on Commands also appears in the expert list, as do Communicate with Users,
            // System Information and List of Tasks, so each of these has a tile in both groups.
            itdata = new ItemData("Help on Commands", cmdfile, toolD, " /k help");
            toolsdata.Add(itdata);

            toolD = string.Copy("To find out the name of your computer.");
            itdata = new ItemData("Host Name", cmdfile, toolD, "/k hostname");
            toolsdata.Add(itdata);

            toolD = string.Copy("Display or Configure IP Address.\nTo see other options, type ipconfig /?");
            itdata = new ItemData("Show IP Configuration", cmdfile, toolD, @" /k ipconfig");
            toolsdata.Add(itdata);

            toolD = string.Copy("Creates, changes, or deletes the volume label of a disk.");
            itdata = new ItemData("Disk Label", cmdfile, toolD, @" /k label /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Log Off\n To see other options, type logoff /?");
            itdata = new ItemData("Log Off", cmdfile, toolD, @" /k logoff");
            toolsdata.Add(itdata);

            // Descriptions may be several lines long, since the tooltip shows each \n as a line
            // break.
            toolD = string.Copy("Microsoft (R) Cabinet Maker\nUse extrac32 [cab file name] [uncompressed file name] to uncompress\nfile compressed with this Cabinet Maker.");
            itdata = new ItemData("Compress Files", cmdfile, toolD, @" /k makecab /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Send a message to a user.\nTo see other options, type msg /?");
            // In a verbatim string the doubled quotes become literal quotation marks, so msg
            // receives "Hello World" as one quoted message.
            itdata = new ItemData("Communicate with Users", cmdfile, toolD, @" /k msg ^ ""Hello World""");
            toolsdata.Add(itdata);

            toolD = string.Copy("Find route to a particular internet address.");
            itdata = new ItemData("Ping", cmdfile, toolD, " /k ping /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("This command line tool enables an administrator to query for\nbasic system configuration information.\nTo see other options, type systeminfo /?");
            itdata = new ItemData("System Information", cmdfile, toolD, @" /k systeminfo");
            toolsdata.Add(itdata);

            toolD = string.Copy("Displays information about processes.\nTo see other options, type qprocess /?");
            itdata = new ItemData("Display Processes", cmdfile, toolD, @" /k qprocess ^");
            toolsdata.Add(itdata);

            toolD = string.Copy("Controlled shutdown of computers.\nTo see other options, type shutdown /?");
            itdata = new ItemData("Shutdown Utility", cmdfile, toolD, @" /k shutdown -i");
            toolsdata.Add(itdata);

            // Unlike most descriptions, this one has no \n breaks, so its tooltip is a single wide
            // line.
            toolD = string.Copy("This command line tool displays a list of application(s) and associated task(s)/process(es) currently running on either a local or remote system. To see other options, type tasklist /?");
            itdata = new ItemData("List of Tasks", cmdfile, toolD, @" /k tasklist");
            toolsdata.Add(itdata);

            toolD = string.Copy("Microsoft Telnet Client.\nFor help within telnet, type ?");
            itdata = new ItemData("Telnet", cmdfile, toolD, @" /k telnet");
            toolsdata.Add(itdata);

            toolD = string.Copy("Transfers files to and from a remote computer running the TFTP service.");
            itdata = new ItemData("Trivial FTP", cmdfile, toolD, @" /k tftp /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Trace TCP/IP route up to a given address, starting from this computer. For example, tracert 64.233.187.99 OR tracert google.com");
            itdata = new ItemData("Trace Route", cmdfile, toolD, @" /k tracert /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Copies files and directory trees.");
            itdata = new ItemData("Extended Copy", cmdfile, toolD, @" /k xcopy /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Copies the contents of one floppy disk to another.");
            itdata = new ItemData("Floppy Disk Copy", cmdfile, toolD, @" /k diskcopy /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("MS-DOS Text Editor");
            itdata = new ItemData("MS-DOS Text Editor", cmdfile, toolD, @" /k edit");
            toolsdata.Add(itdata);

            toolD = string.Copy("Tree like display of the folder structure of a drive or path.");
            itdata = new ItemData("Files Tree", cmdfile, toolD, @" /k tree /?");
            toolsdata.Add(itdata);

            // There are 27 entries. constructDesktop relies on this count staying at or below 36,
            // so that the expert group starting at slot 36 covers none of them.
            return toolsdata;

        }

        /// <summary>
        /// Builds the expert group: 36 entries, placed from slot 36 onwards, each with the same
        /// four parts as in DosBasedToolsData.
        /// </summary>
        private ArrayList Tools4ExpertsData(string cmdfile)
        {
            ArrayList toolsdata = new ArrayList();
            string toolD = string.Copy("Displays and modifies the IP-to-Physical address \ntranslation tables used by address resolution protocol (ARP).");
            ItemData itdata = new ItemData("ARP", cmdfile, toolD, @" /k arp /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("This command line tool can be used to configure, query, change \nor delete the boot entry settings in the BOOT.INI file.\nTo see other \noptions, type bootcfg /?");
            itdata = new ItemData("BOOT Configuration", cmdfile, toolD, @" /k bootcfg");
            toolsdata.Add(itdata);

            toolD = string.Copy("Displays or modifies the checking of NTFS at boot time.");
            itdata = new ItemData("Check NTFS", cmdfile, toolD, @" /k chkntfs /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Runs Debug, a program testing and editing tool.");
            itdata = new ItemData("Debug Programs", cmdfile, toolD, @" /k debug /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("For administrators to enumerate and display the list of installed \ndevice drivers as well as their properties.\nTo see other options, type \ndriverquery /?");
            // A tool run without /? prints its full output as soon as the window opens.
            itdata = new ItemData("Driver Query", cmdfile, toolD, " /k driverquery");
            toolsdata.Add(itdata);

            toolD = string.Copy("Maintenance utilities for Microsoft(R) Windows databases.");
            itdata = new ItemData("Windows(TM) Database Utilities", cmdfile, toolD, @" /k esentutl");
            toolsdata.Add(itdata);

            toolD = string.Copy("Displays information about a user on a specified system running \nthe Finger service. Output varies based on the remote system.");
            itdata = new ItemData("Locate a User", cmdfile, toolD, " /k finger");
            toolsdata.Add(itdata);

            toolD = string.Copy("NTFS File System Utilities.");
            itdata = new ItemData("NTFS Utilities", cmdfile, toolD, " /k fsutil");
            toolsdata.Add(itdata);

            toolD = string.Copy("This command line tool enables an administrator to display the \nMAC address for one or more network adapters on a system.\nTo see other options, type getmac /?");
            itdata = new ItemData("Get MAC Address", cmdfile, toolD, " /k getmac/V /FO LIST");
            toolsdata.Add(itdata);

            toolD = string.Copy("Provides help information for Windows commands.");
            itdata = new ItemData("Help on Commands", cmdfile, toolD, " /k help");
            toolsdata.Add(itdata);

            // In a regular literal "\\" yields a single backslash, so the tooltip reads
            // Backup\Restore.
            toolD = string.Copy("Microsoft (R) Message Queue Backup\\Restore Utility.");
            itdata = new ItemData("Message Queue Backup/Restore", cmdfile, toolD, @" /k mqbkup /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Send a message to a user.\nTo see other options, type msg /?");
            itdata = new ItemData("Communicate with Users", cmdfile, toolD, @" /k msg ^ ""Hello World""");
            toolsdata.Add(itdata);

            toolD = string.Copy("Displays protocol statistics and current TCP/IP connections \nusing NBT(NetBIOS over TCP/IP.");
            itdata = new ItemData("NBT Statistics", cmdfile, toolD, " /k nbtstat /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Network Utilities.");
            // Fixed subcommands such as "help" here, or "print" for route, show useful output at
            // once instead of the usage text.
            itdata = new ItemData("Network Utilities", cmdfile, toolD, " /k net help");
            toolsdata.Add(itdata);

            toolD = string.Copy("Network Command Shell.");
            itdata = new ItemData("Network Shell", cmdfile, toolD, @" /k netsh /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Displays protocol statistics and current TCP/IP network \nconnections.\nTo see other options, type netstat /?");
            itdata = new ItemData("Network Statistics", cmdfile, toolD, " /k netstat");
            toolsdata.Add(itdata);

            toolD = string.Copy("ODBC Driver Configurations.");
            itdata = new ItemData("ODBC Driver Configurations", cmdfile, toolD, @" /k odbcconf /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Enables an administrator to list or disconnect files and folders \nthat have been opened on a system.");
            itdata = new ItemData("Close Files", cmdfile, toolD, " /k openfiles /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Check the existance of a given TCP/IP path.");
            itdata = new ItemData("Check Internet Path", cmdfile, toolD, " /k pathping /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Find route to a particular internet address version 6.");
            itdata = new ItemData("Ping IPv6", cmdfile, toolD, " /k ping6 /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("This command line tool enables an administrator to control the \npower settings on a system.");
            itdata = new ItemData("Power Settings", cmdfile, toolD, @" /k powercfg /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Microsoft(R) WinHTTP Default Proxy Configuration Tool.");
            itdata = new ItemData("Proxy Configuration", cmdfile, toolD, @" /k proxycfg /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Displays the available application terminal servers on the \nnetwork.\nTo see other options, type qappsrv /?");
            itdata = new ItemData("Display Terminal Servers", cmdfile, toolD, @" /k qappsrv");
            toolsdata.Add(itdata);

            toolD = string.Copy("Display information about Terminal Sessions.\nTo see other \noptions, type qwinsta /?");
            itdata = new ItemData("Terminal Sessions Information", cmdfile, toolD, @" /k qwinsta");
            toolsdata.Add(itdata);

            toolD = string.Copy("Initialize registry.");
            itdata = new ItemData("Registry Initializer", cmdfile, toolD, @" /k regini");
            toolsdata.Add(itdata);

            toolD = string.Copy("Terminal Services Reset Utility.");
            itdata = new ItemData("Reset Terminal Services", cmdfile, toolD, @" /k reset /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Runs commands on remote hosts running the REXEC service. Rexec \nauthenticates the user name on the remote host before executing the \nspecified command.");
            itdata = new ItemData("Remote Command Execution", cmdfile, toolD, @" /k rexec /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Display routing table.\nTo see other options, type route /?");
            // route print lists the routing table immediately, rather than showing route's usage.
            itdata = new ItemData("Routing Table", cmdfile, toolD, @" /k route print");
            toolsdata.Add(itdata);

            toolD = string.Copy("Runs commands on remote hosts running the RSH service.");
            itdata = new ItemData("Remote Shell", cmdfile, toolD, @" /k rsh /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Scans all protected system files and replaces incorrect versions \nwith correct Microsoft versions.");
            itdata = new ItemData("System Files Checker", cmdfile, toolD, @" /k sfc /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Monitor another Terminal Services session.");
            itdata = new ItemData("Monitor Session", cmdfile, toolD, @" /k shadow /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("Associates a path with a drive letter.");
            itdata = new ItemData("Path to Drive Letter", cmdfile, toolD, @" /k subst /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("This command line tool enables an administrator to query for \nbasic system configuration information.\nTo see other options, type systeminfo /?");
            itdata = new ItemData("System Information", cmdfile, toolD, @" /k systeminfo");
            toolsdata.Add(itdata);

            toolD = string.Copy("This command line tool can be used to end one or more processes. \nProcesses can be killed by the process id or image name.");
            itdata = new ItemData("Terminate a Process", cmdfile, toolD, @" /k taskkill /?");
            toolsdata.Add(itdata);

            toolD = string.Copy("This command line tool displays a list of application(s) and \nassociated task(s)/process(es) currently running on either a local or \nremote system.\n To see other options, type tasklist /?");
            itdata = new ItemData("List of Tasks", cmdfile, toolD, @" /k tasklist");
            toolsdata.Add(itdata);

            toolD = string.Copy("Trace IPv6 route up to a given IPv6 address, \nstarting from this computer.");
            itdata = new ItemData("Trace IPv6 Route", cmdfile, toolD, @" /k tracert6 /?");
            toolsdata.Add(itdata);

            // There are 36 entries, ending at slot 71, the last column of row 5 (71 / 12 = 5, 71 %
            // 12 = 11).
            return toolsdata;
        }
    }
}
