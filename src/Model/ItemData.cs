/*
 * Describes one launchable item: a file from disk or an entry given by title and path, with its
 * icon, extension, parameters and a fallback program. The FileInfo constructor detects .lnk
 * shortcuts and resolves their target through the Shell32 COM interface, and getFileIcon later
 * takes the icon from that target, or from the file itself when it isn't a shortcut. The fallback
 * program is picked from the extension alone.
 */
using System;

using System.IO;
using System.Drawing;

namespace LinearDesktop.Model
{
    class ItemData
    {
        private Icon icon_4_file;
        private String file_name;
        private String file_description;
        private String file_ext;
        private String full_file_path;
        private bool shortcut;
        private String target_file;
        private bool folder;
        private String parameters;
        private String associated_program;

        /// <summary>
        /// Entry built from text rather than a file: no extension, not a shortcut, the path doubles
        /// as target, and the WinLogo icon stays until getFileIcon is called.
        /// </summary>
        public ItemData(String title, String full_path, String desc, String parms)
        {
            this.file_name = title;
            this.file_ext = null;
            this.icon_4_file = SystemIcons.WinLogo;
            this.full_file_path = full_path;
            this.file_description = desc;
            this.folder = false;
            this.shortcut = false;
            this.target_file = full_path;
            this.parameters = parms;
            this.associated_program = null;
        }

        public ItemData(FileInfo file)
        {
            this.file_name = file.Name;
            this.file_ext = file.Extension;
            this.icon_4_file = SystemIcons.WinLogo;
            this.full_file_path = file.FullName;
            this.folder = false;
            // Shortcut detection ignores case, so both .lnk and .LNK count.
            this.shortcut = file.Extension.Equals(".lnk", StringComparison.OrdinalIgnoreCase);
            this.target_file = full_file_path;
            if (shortcut)
            {
                this.target_file = getTargetFile();
            }
            this.parameters = "";
            // The dot is stripped before matching: ".txt" becomes "txt".
            this.associated_program = getAssociatedProgram(file.Extension.TrimStart('.'));
        }

        private String getTargetFile()
        {
            String targetPath;
            Shell32.Shell shell = new Shell32.Shell();
            // Asks the shell for the shortcut's folder, then for the item by file name, and reads
            // the link's target path from it.
            Shell32.Folder folder = shell.NameSpace(Path.GetDirectoryName(full_file_path));
            Shell32.FolderItem folderItem = folder.Items().Item(Path.GetFileName(full_file_path));

            try
            {
                Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)folderItem.GetLink;
                targetPath = link.Path;
            }
            catch (UnauthorizedAccessException)
            {
                // Without access to the link, the shortcut's own path is used as its target.
                targetPath = full_file_path;
            }

            return targetPath;
        }

        public String getFileName()
        {
            return this.file_name;
        }

        public String getFileExtension()
        {
            return this.file_ext;
        }

        public String getItemDescription()
        {
            return this.file_description;
        }

        public Icon getFileIcon()
        {
            // A shortcut whose target no longer exists keeps the previous icon, WinLogo unless an
            // earlier call replaced it.
            if (this.shortcut)
            {
                if (File.Exists(this.target_file))
                {
                    this.icon_4_file = Icon.ExtractAssociatedIcon(this.target_file);
                }
            }
            else
            {
                this.icon_4_file = Icon.ExtractAssociatedIcon(this.full_file_path);
            }
            return this.icon_4_file;
        }

        public String getFullFilePath()
        {
            return this.full_file_path;
        }

        public bool IsFolder()
        {
            return this.folder;
        }

        public bool IsShortcut()
        {
            return this.shortcut;
        }

        public String getParameters()
        {
            return this.parameters;
        }

        public String getAssociatedProgram()
        {
            return this.associated_program;
        }

        //*************************** provides file extension and associated program ********************************
        private String getAssociatedProgram(String ext)
        {
            String associated_program_local = "notepad.exe";
            // Matching is case-sensitive, and any extension not listed gets notepad.exe: "JPG"
            // doesn't equal "jpg", so photo.JPG maps to notepad.exe.
            if (ext.Equals("txt"))
            {
                associated_program_local = "notepad.exe";
            }
            else if (ext.Equals("rtf"))
            {
                associated_program_local = "wordpad.exe";
            }
            else if (ext.Equals("bmp") || ext.Equals("png") || ext.Equals("jpg") || ext.Equals("jpeg"))
            {
                associated_program_local = "mspaint.exe";
            }
            else if (ext.Equals("htm") || ext.Equals("html") || ext.Equals("xml"))
            {
                associated_program_local = "iexplore.exe";
            }
            return associated_program_local;
        }
    }
}
