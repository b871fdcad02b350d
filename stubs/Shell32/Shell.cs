//  Stand-in for the Windows shell's COM library (Shell32), which this machine lacks: only what
//  ItemData.getTargetFile calls. GetLink reads the shortcut file itself, in the Shell Link binary
//  format (the header's flags, the optional item ID list, then LinkInfo's local base path).
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Shell32
{
    public class Shell
    {
        public Folder NameSpace(object dir)
        {
            return new ShellFolder((String)dir);
        }
    }

    public class ShellLinkObject
    {
        private String target_path;

        public ShellLinkObject(String link_file)
        {
            target_path = readTarget(File.ReadAllBytes(link_file));
        }

        //  the target the shortcut names, "" when it names no local path
        public String Path
        {
            get { return target_path; }
        }

        private static String readTarget(byte[] data)
        {
            int link_flags = BitConverter.ToInt32(data, 0x14);
            //  the header is 0x4C bytes; HasLinkTargetIDList puts a sized ID list after it
            int link_info = 0x4C;
            if ((link_flags & 0x1) != 0)
                link_info += 2 + BitConverter.ToUInt16(data, link_info);
            //  HasLinkInfo, and in it VolumeIDAndLocalBasePath
            if ((link_flags & 0x2) == 0 || (BitConverter.ToInt32(data, link_info + 8) & 0x1) == 0)
                return "";
            String local_base_path = readString(data, link_info + BitConverter.ToInt32(data, link_info + 16));
            return local_base_path + readString(data, link_info + BitConverter.ToInt32(data, link_info + 24));
        }

        private static String readString(byte[] data, int start)
        {
            int end = Array.IndexOf(data, (byte)0, start);
            return Encoding.Default.GetString(data, start, end - start);
        }
    }

    class ShellFolder : Folder
    {
        private String folder_path;

        public ShellFolder(String path)
        {
            folder_path = path;
        }

        public FolderItems Items()
        {
            return new ShellFolderItems(folder_path);
        }
    }

    class ShellFolderItems : FolderItems
    {
        private String folder_path;

        public ShellFolderItems(String path)
        {
            folder_path = path;
        }

        public FolderItem Item(object index)
        {
            return new ShellFolderItem(Path.Combine(folder_path, (String)index));
        }

        //  nothing enumerates the folder's items
        public IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }
    }

    class ShellFolderItem : FolderItem
    {
        private String item_path;

        public ShellFolderItem(String path)
        {
            item_path = path;
        }

        public object GetLink
        {
            get { return new ShellLinkObject(item_path); }
        }
    }
}
