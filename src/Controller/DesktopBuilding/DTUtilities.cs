/*
 * Builds a scrollable grid of launcher tiles for a fixed set of Windows tools and management
 * consoles, each showing its file icon with a tooltip description, and starts the tool on
 * double-click. The constructor creates the shared ToolTip and the white auto-scrolling grid
 * panel. constructDesktop then takes the basic list from UtilitiesData and the advanced list from
 * AdvancedUtilitiesData, and keeps only entries whose file exists. It numbers the kept entries
 * with one counter, so the advanced tiles follow the basic ones in the same grid.
 * placeGridAtPosition turns each number into a location, and getGridPanel builds the tile.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using LinearDesktop.Model;
using System.Diagnostics;
using System.IO;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class DTUtilities : DesktopPack
    {
        Panel content_panel;
        Panel grid_base_panel;
        Image icon_4_file;
        /// <summary>
        /// One ToolTip serves every tile; getGridPanel registers each icon's description text on
        /// it.
        /// </summary>
        ToolTip tooltips;

        public DTUtilities(int height, int width)
        {
            // Created before constructDesktop runs, because getGridPanel registers every tile's
            // description on it.
            tooltips = new ToolTip();
            //initialization
            content_panel = new Panel();
            content_panel.Height = height; content_panel.Width = width;
            grid_base_panel = new Panel();
            grid_base_panel.Dock = DockStyle.Fill;
            grid_base_panel.BackColor = Color.White;
            grid_base_panel.AutoScroll = true;
            // The grid fills the outer panel, so the given height and width set the visible area,
            // and AutoScroll adds scroll bars once tiles pass its edge.
            content_panel.Controls.Add(grid_base_panel);

            // Runs after the ToolTip and grid panel exist, because placing tiles uses both.
            constructDesktop();
        }

        private void constructDesktop()
        {
            // Both lists are built from this one System folder path; only the Windows Explorer
            // entry joins onto a different folder.
            string path = getFolderPath(Environment.SpecialFolder.System);
            ArrayList a_list = UtilitiesData(path);
            string file_path;
            // pos advances only when a file exists, so missing tools leave no gaps. If calc.exe
            // and charmap.exe exist but cleanmgr.exe does not, the Dr Watson tile takes slot 2
            // rather than 3.
            int pos = 0;
            for (int i = 0; i < a_list.Count; i++)
            {
                // ArrayList hands elements back as object, so each is cast to ItemData; both list
                // builders add nothing but ItemData.
                file_path = ((ItemData)a_list[i]).getFullFilePath();
                // File.Exists returns false both for an absent file and when the path cannot be
                // checked, so either way the entry gets no tile and no error is raised.
                if (File.Exists(file_path))
                {
                    placeGridAtPosition(pos, (ItemData)a_list[i]);
                    pos++;
                }
            }

            // pos is not reset, so the advanced tiles continue from the next free slot. With 20
            // basic tiles placed, the first advanced tile takes slot 20, which is row 1 and column
            // 8.
            a_list = AdvancedUtilitiesData(path);
            for (int i = 0; i < a_list.Count; i++)
            {
                file_path = ((ItemData)a_list[i]).getFullFilePath();
                if (File.Exists(file_path))
                {
                    placeGridAtPosition(pos, (ItemData)a_list[i]);
                    pos++;
                }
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
            // Same 12-column layout with a 100-pixel step. Slot 20 gives row 1 and column 8,
            // placing the tile at x = 8*100+50 = 850 and y = 1*100+50 = 150.
            int divisor = pos / items_in_a_row;
            int remainder = pos % items_in_a_row;

            locn_x = (remainder * (block_width + horizontal_spacing)) + x_off;
            locn_y = (divisor * (block_height + vertical_spacing)) + y_off;

            Panel grid_panel = getGridPanel(itemdata, sz, new Point(locn_x, locn_y));
            grid_base_panel.Controls.Add(grid_panel);
            // Repaints the grid after each tile is added, so construction repaints once per tile
            // placed.
            grid_base_panel.Refresh();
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
            // The panel and the picture both carry the item in Tag and both get double-click
            // handlers, so double-clicking either starts the same tool.
            panel.MouseDoubleClick += new MouseEventHandler(gridPanel_MouseDoubleClick);

            grid_pic.Size = new Size(40, 40);
            grid_pic.Top = 20;
            grid_pic.Left = 25;
            grid_pic.Dock = DockStyle.None;
            // The description appears as a tooltip over the icon only; the panel's free area and
            // the name box get none.
            tooltips.SetToolTip(grid_pic, itemdata.getItemDescription());
            grid_pic.BackgroundImageLayout = ImageLayout.None;
            // Every tile here shows the file's icon, with no attempt to load a thumbnail.
            grid_pic.BackgroundImage = itemdata.getFileIcon().ToBitmap();
            grid_pic.MouseDoubleClick += new MouseEventHandler(gridPic_MouseDoubleClick);
            grid_pic.Tag = itemdata;

            grid_txt.Text = itemdata.getFileName();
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

        private void gridPic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Casts sender to PictureBox. This is why the panel needs a handler of its own below
            // rather than forwarding to this one.
            PictureBox pic = (PictureBox)sender;
            ItemData itemdata = (ItemData)pic.Tag;
            string file_path = itemdata.getFullFilePath();
            string parameter_str = itemdata.getParameters();
            // Starts the tool with the string from getParameters. Every entry in both lists passes
            // an empty string as the fourth constructor argument. For the .msc entries, the start
            // depends on the shell opening the file with its associated program.
            Process.Start(file_path,parameter_str);
        }

        private void gridPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same start as the picture handler, reached by a double-click on the panel's free
            // area. The cast to Panel matches the only control this handler is attached to.
            Panel pic = (Panel)sender;
            ItemData itemdata = (ItemData)pic.Tag;
            string file_path = itemdata.getFullFilePath();
            string parameter_str = itemdata.getParameters();
            Process.Start(file_path, parameter_str);
        }

        #region Utilities data

        /// <summary>
        /// The basic tools, in grid order. Every path is built without checking; constructDesktop
        /// drops those whose file is absent.
        /// </summary>
        private ArrayList UtilitiesData(string path)
        {
            // Entries are added in the order their tiles should appear. The list is returned whole
            // even if none of the files exist.
            ArrayList curr_list = new ArrayList();

            // string.Copy gives a new string with the same text. The description becomes the
            // icon's tooltip, and its \n breaks set the tooltip's line layout.
            string desc = string.Copy("Calculator: Standard or Scientific \nBase: Hexadecimal-16/Decimal-10/Octal-8/Binary-2.\nAngle: Degrees/Radiants/Gradients.");
            // Each path is the System folder path, a backslash and the file name. Each entry
            // passes a title, that path, the description and an empty string.
            string f_name = path + "\\" + "calc.exe";
            ItemData itemdata = new ItemData("Calculator", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Copy Special Characters (for example, © or ® ) from this utility \nand Paste(Ctrl+V) them in other applications.");
            f_name = path + "\\" + "charmap.exe";
            itemdata = new ItemData("Character Map", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Disk Space Cleanup Manager for Windows.");
            f_name = path + "\\" + "cleanmgr.exe";
            itemdata = new ItemData("Disk Clean", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Dr Watson: Windows Fault detection utility.");
            // drwatson.exe here and drwtsn32.exe in the advanced list are separate entries; each
            // gets a tile only if its own file exists.
            f_name = path + "\\" + "drwatson.exe";
            itemdata = new ItemData("Dr Watson", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Find information about the DirectX application programming \ninterface (API) components and drivers on your system. Test sound and graphics \noutput and Microsoft DirectPlay service providers. It also enables you to disable some hardware acceleration features.");
            f_name = path + "\\" + "dxdiag.exe";
            itemdata = new ItemData("DirectX Diagnostics", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Using this tool, you can create up to 6,400 unique characters \n(such as special letters and logos) for use in your font library. PCE contains \nbasic tools for creating and editing characters, along with more advanced options.");
            f_name = path + "\\" + "eudcedit.exe";
            itemdata = new ItemData("Private Character Editor", f_name, desc, "");
            curr_list.Add(itemdata);           

            desc = string.Copy("Explore what is in your computer.");
            // Explorer is looked up in the Windows folder, making this the one entry not joined
            // onto the System folder path.
            string win_folder = getFolderPath(Environment.SpecialFolder.Windows);
            f_name = win_folder + "\\" + "explorer.exe";
            itemdata = new ItemData("Windows Explorer", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Utility for impaired vision users. It creates a separate window \nthat displays a magnified portion of your screen. You can move, resize, drag to \nthe edge of the screen and lock-it into place and can also change the color scheme of the magnification window.");
            f_name = path + "\\" + "magnify.exe";
            itemdata = new ItemData("Magnifier", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Paint is a drawing tool you can use to create drawings, \nview and edit scanned photos or paste drawings/photos into another document. \nYou can work with pictures of types .jpg, .gif, .png, or .bmp .");
            f_name = path + "\\" + "mspaint.exe";
            itemdata = new ItemData("Microsoft Paint", f_name, desc, "");
            curr_list.Add(itemdata);

            desc = string.Copy("With this program, you can easily connect to a terminal server or \nto another computer running Windows. All you need is network access and permissions \nto connect to the other computer.");
            f_name = path + "\\" + "mstsc.exe";
            itemdata = new ItemData("Remote Desktop Connection", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Text-to-Speech. Narrator reads what is displayed on your \nscreen: the contents of the active window, menu options, or the text you have \ntyped. Designed to work with Notepad, Wordpad, Control Panel programs, \nInternet Explorer and the Windows Desktop & Setup.");
            f_name = path + "\\" + "narrator.exe";
            itemdata = new ItemData("Microsoft Narrator", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("It is a basic text editor that you can use to create simple text \ndocuments. The most common use for Notepad is to view or edit text (.txt) files.\n");
            f_name = path + "\\" + "notepad.exe";
            itemdata = new ItemData("Note Pad", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Displays a virtual keyboard on the screen and allows users with \nmobility impairments to type data using a pointing device or joystick. On-Screen \nKeyboard is intended to provide a minimum level of functionality for users with \nmobility impairments.");
            f_name = path + "\\" + "osk.exe";
            itemdata = new ItemData("On-Screen Keyboard", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Performance data is used to:\n1. Understand the effects of your workload on system's resources.\n2. Test configuration changes or other tuning efforts by monitoring the results.\n3. Diagnose problems and target components or processes for optimization.");
            f_name = path + "\\" + "perfmon.exe";
            itemdata = new ItemData("Performance Monitor", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("It is an advanced tool for viewing and changing settings in your \nsystem registry, which contains information about how your computer runs.\nCaution: Making incorrect changes can break your system.");
            // The tile launches regedt32.exe; its tooltip carries the caution about changing
            // settings.
            f_name = path + "\\" + "regedt32.exe";
            itemdata = new ItemData("Registry Editor", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Sharing Applications or use Whiteboard across the network.");
            f_name = path + "\\" + "rtcshare.exe";
            itemdata = new ItemData("Remote Application Sharing", f_name, desc, "");
            curr_list.Add(itemdata);

            desc = string.Copy("To help maintain the integrity of your system, critical files \nhave been digitally signed so that any changes to these files can be \nquickly detected.");
            f_name = path + "\\" + "sigverif.exe";
            itemdata = new ItemData("File Signature Verification", f_name, desc, "");
            curr_list.Add(itemdata);           

            desc = string.Copy("Using Sound Recorder, you can record, mix, play, and edit sounds.\nYou can modify an uncompressed sound file by:\nAdding sounds, echo, deleting part of the sound file.\nChanging the playback speed, volume or direction.\nChanging or converting the sound file type.");
            f_name = path + "\\" + "sndrec32.exe";
            itemdata = new ItemData("Sound Recorder", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Adjust the following for sounds played with your computer or \nmultimedia applications, such as a CD/DVD Player, and Sound Recorder:\nVolume\nBalance between the left and right speakers\nBass and treble settings\nAdjust the sound settings when using voice commands.");
            f_name = path + "\\" + "sndvol32.exe";
            itemdata = new ItemData("Volume Control", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Provides information about programs and processes \nrunning on your computer. It also displays the most commonly used performance \nmeasures for processes. See the status of the programs that are running \nand end programs that have stopped responding.");
            f_name = path + "\\" + "taskmgr.exe";
            itemdata = new ItemData("Windows Task Manager", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Start, stop or check status of an accessibility program. Users \nwith administrator-level access can designate to have the program start when \nUtility Manager starts. Programs available from the Utility Manager are Magnifier, \nNarrator, and On-Screen Keyboard.");
            f_name = path + "\\" + "utilman.exe";
            itemdata = new ItemData("Utility Manager", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Windows Picture Acquisition Wizard.");
            f_name = path + "\\" + "wiaacmgr.exe";
            itemdata = new ItemData("Windows Picture Acquisition", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("This program collects and displays information about the \nconfiguration of your system, including hardware resources, all components and \nsoftware environment.");
            f_name = path + "\\" + "winmsd.exe";
            itemdata = new ItemData("System Information", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Create and edit simple text documents or \ndocuments with complex formatting and graphics. You can link or embed information \nfrom other documents into a WordPad document. Save your WordPad file as \na text file, rich text file, text file for MS-DOS, or Unicode.");
            f_name = path + "\\" + "write.exe";
            itemdata = new ItemData("Write", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Manageme local and remote computers.");
            // From here the basic list holds .msc console files rather than .exe programs. They
            // pass the same File.Exists check and are started by the same Process.Start call.
            f_name = path + "\\" + "compmgmt.msc";
            itemdata = new ItemData("Computer Management", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Use Device Manager to update the drivers (or software) \nfor hardware devices, modify hardware settings, and troubleshoot problems.\n");
            f_name = path + "\\" + "devmgmt.msc";
            itemdata = new ItemData("Device Manager", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Disk Defragmenter is a system utility for analyzing local volumes \nand locating and consolidating fragmented files and folders. You can also \ndefragment disks from a command line using the 'defrag' command.");
            // The .msc form of the defragmenter; its description mentions the 'defrag' command,
            // but no tile for that command is added.
            f_name = path + "\\" + "dfrg.msc";
            itemdata = new ItemData("Disk Defragmenter", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Perform disk-related tasks, such as creating partitions and \nvolumes, formatting them, and assigning drive letters. On computers running \nWindows (XP or 2000 Server), use to perform advanced tasks, such as creating \nand repairing fault tolerant volumes.");
            f_name = path + "\\" + "diskmgmt.msc";
            itemdata = new ItemData("Disk Management", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("This utility makes it easy for you to track your removable \nstorage media and to manage the libraries, such as changers and jukeboxes, that \ncontain them.");
            f_name = path + "\\" + "ntmsmgr.msc";
            itemdata = new ItemData("Removable Storage", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Security settings or security policies are rules that are \nconfigured on a computer or multiple computers for protecting resources on a \ncomputer or network.");
            f_name = path + "\\" + "secpol.msc";
            itemdata = new ItemData("Local Security Settings", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("A service is an application type that runs in the background. \nService applications typically provide features such as client/server \napplications, Web servers, database servers, and other server-based applications \nto users, both locally and across the network.");
            f_name = path + "\\" + "services.msc";
            itemdata = new ItemData("Services", f_name, desc, "");
            curr_list.Add(itemdata);

            // Returned unfiltered; constructDesktop drops entries whose files are absent.
            return curr_list;
        }

        /// <summary>
        /// Builds the second list in the same way as UtilitiesData, with every path joined onto the
        /// System folder path. constructDesktop places the entries that exist after all basic
        /// tiles.
        /// </summary>
        private ArrayList AdvancedUtilitiesData(string path)
        {
            ArrayList curr_list = new ArrayList();
            string desc = string.Copy("Component Services (for expert users).");
            string f_name = path + "\\" + "dcomcnfg.exe";
            ItemData itemdata = new ItemData("Component Services", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Dynamic Data Exchange (DDE) Share Manager is a tool for managing \nDDE conversations over a network. With DDE Share, you can create, modify, \nand delete DDE shares so programs on one computer can communicate and share \ndata with programs on other computers.");
            f_name = path + "\\" + "ddeshare.exe";
            itemdata = new ItemData("DDE Share Manager", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("is a program error debugger. The information obtained and logged \nby Dr. Watson is the information needed to diagnose a program error for a \ncomputer running Windows. A text file (Drwtsn32.log) is created whenever an \nerror is detected.");
            f_name = path + "\\" + "drwtsn32.exe";
            itemdata = new ItemData("Dr Watson Postmortem Debugger", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("With Event Viewer, users can monitor events recorded in the \nApplication, Security, and System logs.");
            // Event Viewer appears twice in this list, as eventvwr.exe here and as eventvwr.msc
            // further down, with the same title and description. If both files exist, two tiles
            // that look alike appear.
            f_name = path + "\\" + "eventvwr.exe";
            itemdata = new ItemData("Event Viewer", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Microsoft Jet Database Compact Utility.");
            f_name = path + "\\" + "jetcomp.exe";
            itemdata = new ItemData("Compact Database", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Microsoft Management Console.");
            // mmc.exe is started with the empty parameter string, so it opens without a console
            // file.
            f_name = path + "\\" + "mmc.exe";
            itemdata = new ItemData("Management Console", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("ODBC is a programming interface that enables applications to \naccess data in database management systems that use Structured Query Language \n(SQL) as a data access standard.");
            f_name = path + "\\" + "odbcad32.exe";
            itemdata = new ItemData("ODBC Administrator", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Object Packager is a tool you can use to create a package that \nyou can insert into a file.");
            f_name = path + "\\" + "packager.exe";
            itemdata = new ItemData("Object Packager", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Edit system files SYSTEM.INI, WIN.INI, CONFIG.SYS AND AUTOEXEC.BAT");
            f_name = path + "\\" + "sysedit.exe";
            itemdata = new ItemData("Windows System Editor", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Verify device drivers installed on this computer.");
            f_name = path + "\\" + "verifier.exe";
            itemdata = new ItemData("Driver Verifier Manager", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Certificates snap-in, which enables you to manage certificates for \na user, computers, or services.");
            // The .msc console entries of the advanced list start here and continue to the end.
            f_name = path + "\\" + "certmgr.msc";
            itemdata = new ItemData("Certificates Management", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Indexing Service extracts the information from a set of documents \nand organizes it in a way that makes it quick and easy to access that information \nthrough the Windows XP Search function, the Indexing Service query form, or a \nWeb browser.");
            f_name = path + "\\" + "ciadv.msc";
            itemdata = new ItemData("Indexing Service", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("With Event Viewer, users can monitor events recorded in the \nApplication, Security, and System logs.");
            // The console form of the Event Viewer entry above; only the path tells the two apart.
            f_name = path + "\\" + "eventvwr.msc";
            itemdata = new ItemData("Event Viewer", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Manage local or remote shared resources. With Shared Folders you \ncan control user access permissions, session activity, and shared resource \nproperties.");
            f_name = path + "\\" + "fsmgmt.msc";
            itemdata = new ItemData("Shared Resources Management", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Use to define policy settings that are applied to \ncomputers or users.");
            f_name = path + "\\" + "gpedit.msc";
            itemdata = new ItemData("Group Policy", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("A local user or group is an account that can be granted \npermissions and rights from your computer. You can add local users, global users, \nand global groups to local groups. Domain or global users and groups are managed \nby your network administrator. ");
            f_name = path + "\\" + "lusrmgr.msc";
            itemdata = new ItemData("Local Users & Groups", f_name, desc, "");
            curr_list.Add(itemdata);            
            
            desc = string.Copy("An operator request is a message that asks you to perform a \nspecific task. Operator requests can be issued by Removable Storage or by a \nprogram that is aware of Removable Storage, such as Backup.");
            f_name = path + "\\" + "ntmsoprq.msc";
            itemdata = new ItemData("Removable Storage Operator Requests", f_name, desc, "");
            curr_list.Add(itemdata);            

            desc = string.Copy("Windows Management Instrumentation(WMI) is WBEM-compliant and \nprovides integrated support for the Common Information Model (CIM) - the data model \nthat describes the objects that exist in a management environment.");
            f_name = path + "\\" + "wmimgmt.msc";
            itemdata = new ItemData("WMI", f_name, desc, "");
            curr_list.Add(itemdata);            

            // Returned unfiltered, in tile order, for constructDesktop to check and place.
            return curr_list;
        }

        #endregion
    }
}
