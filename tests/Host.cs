using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LinearDesktop.Controller;
using LinearDesktop.Controller.DesktopBuilding;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LinearDesktop.Tests
{
    //  What the tests share: a working folder and host folders of their own, the desktop as
    //  Program.Main joins it, and the events a user's actions raise.
    static class Host
    {
        //  the stand-in Windows folders of stubs/
        public static readonly String windows = findWindows(AppDomain.CurrentDomain.BaseDirectory);

        static String findWindows(String dir)
        {
            String stubs = Path.Combine(dir, "stubs", "windows");
            return Directory.Exists(stubs) ? stubs : findWindows(Path.GetDirectoryName(dir));
        }

        //  a new working folder with the user's folders in it, and the stand-in Windows folders
        public static String prepare()
        {
            String dir = Path.Combine(Path.GetTempPath(), "ld-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            foreach (String folder in new String[] { "Desktop", "Pictures", "Music", "Videos" })
            {
                Directory.CreateDirectory(Path.Combine(dir, folder));
                Environment.SetEnvironmentVariable("XDG_" + folder.ToUpper() + "_DIR", Path.Combine(dir, folder));
            }
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads"));
            setting("SYSTEM", Path.Combine(windows, "Windows", "System32"));
            setting("WINDOWS", Path.Combine(windows, "Windows"));
            setting("COMMONDESKTOPDIRECTORY", Path.Combine(windows, "Users", "Public", "Desktop"));
            setting("COMMONPROGRAMS", Path.Combine(windows, "ProgramData", "Start Menu", "Programs"));
            File.WriteAllText("programs.txt", program(Path.Combine(dir, "calc.exe")) + "\n");
            return dir;
        }

        public static void setting(String folder, String path)
        {
            Environment.SetEnvironmentVariable("LINEARDESKTOP_" + folder, path);
        }

        //  Program.Main without its message loop
        public static LinearDesktop start()
        {
            Preferences prefs = new Preferences();
            prefs.initialize();
            new DesktopBuilder().initiateDesktopBuilding(prefs.getPreferenceData());
            return (LinearDesktop)Application.OpenForms[Application.OpenForms.Count - 1];
        }

        public static T find<T>(Control root, String name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        public static T field<T>(object owner, String name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        //  raises a control's event as a user's action does, e.g. raise(panel, "OnClick", e)
        public static void raise(Control control, String method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        public static void doubleClick(Control control)
        {
            raise(control, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0));
        }

        //  the captions of the tiles under a page, in the order they were added
        public static List<String> captions(Control root)
        {
            List<String> found = new List<String>();
            foreach (Control c in root.Controls)
            {
                if (c is TextBox || c is Label)
                    found.Add(c.Text);
                found.AddRange(captions(c));
            }
            return found;
        }

        //  the text of the message box that an action shows, closed as a user's OK closes it
        //  (Mono's message box keeps its text in msgbox_text); null when none is shown
        public static String message(Action action)
        {
            String text = null;
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
            closer.Interval = 100;
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        text = field<String>(form, "msgbox_text");
                        form.Close();
                        break;
                    }
                }
            };
            closer.Start();
            action();
            closer.Dispose();
            return text;
        }

        //  a stand-in program that logs its command line to host.log in the working folder
        public static String program(String path)
        {
            File.WriteAllText(path, "#!/bin/sh\necho \"$0 $*\" >> host.log\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        //  the lines that stand-in programs logged, once there are count of them (5 s at most)
        public static String[] log(int count)
        {
            for (int i = 0; i < 50 && !(File.Exists("host.log") && File.ReadAllLines("host.log").Length >= count); i++)
                Thread.Sleep(100);
            return File.Exists("host.log") ? File.ReadAllLines("host.log") : new String[0];
        }
    }
}
