/*
 * Tests that the desktop is built from the preferences on disk, and that data files which cannot
 * be read back fall back to defaults. Each test starts in a new working folder from Host.prepare,
 * writes or damages files there, and then builds the desktop with Host.start. The static
 * Planted.made flag is set when a Planted is constructed from a file, so the last assertion covers
 * both reads of planted files.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using LinearDesktop.Controller;
using Xunit;

namespace LinearDesktop.Tests
{
    public class StartTests
    {
        [Fact]
        public void DesktopIsBuiltFromThePreferencesThatAnEarlierRunWrote()
        {
            Host.prepare();
            Preferences first = new Preferences();
            first.initialize();
            // Saving a height of 60 here is what lets the pnlProgramBase check below show that the
            // desktop read this file.
            first.getPreferenceData().setProgramsPanelHeight(60);
            first.savePreferences();

            LinearDesktop desktop = Host.start();

            Assert.True(desktop.Visible);
            Assert.Equal(new Point(0, 0), desktop.Location);
            Assert.Equal(9, Host.find<Panel>(desktop, "pnlIndicatorDT").Controls.Count);
            Assert.Equal(9, desktop.getPanelDTContents().Controls.Count);
            Assert.Single(Host.find<Panel>(desktop, "pnlProgram").Controls);
            Assert.Equal(60, Host.find<Panel>(desktop, "pnlProgramBase").Height);
            desktop.Dispose();
        }

        //  an object of a kind that the program never saves, that tells when a file made it
        [Serializable]
        public class Planted : ISerializable
        {
            public static bool made;

            public Planted()
            {
            }

            /// <summary>
            /// Runs only when a stream is deserialized into a Planted, so made turns true on any
            /// such read.
            /// </summary>
            protected Planted(SerializationInfo info, StreamingContext context)
            {
                made = true;
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
            }
        }

        static void save(String file, object data)
        {
            using (Stream str = File.Create(file))
                new BinaryFormatter().Serialize(str, data);
        }

        [Fact]
        public void DataFilesThatCannotBeReadBackGiveTheDefaultsAndMakeNothingElse()
        {
            Host.prepare();
            new Preferences().initialize();
            byte[] defaults = File.ReadAllBytes("preferences.cfg");
            // Cuts the fresh defaults down to their first 100 bytes; after start, the file must
            // hold those same default bytes again.
            File.WriteAllBytes("preferences.cfg", defaults.Take(100).ToArray());
            Hashtable bookmarks = new Hashtable();
            // A Hashtable holding a type the program never saves stands in for foreign bookmark
            // data.
            bookmarks.Add(0, new Planted());
            save("bookmarks.data", bookmarks);

            LinearDesktop desktop = Host.start();
            Assert.Equal(defaults, File.ReadAllBytes("preferences.cfg"));
            Assert.Equal(9, desktop.getPanelDTContents().Controls.Count);
            Assert.Single(desktop.getPanelBRPacks().Controls);
            //  the exit's save needs the file that the start read
            File.Open("bookmarks.data", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            desktop.Dispose();

            // Here preferences.cfg holds a serialized Planted instead of preference data;
            // initialize must still give data without constructing it.
            save("preferences.cfg", new Planted());
            Preferences prefs = new Preferences();
            prefs.initialize();
            Assert.NotNull(prefs.getPreferenceData());
            Assert.False(Planted.made);
        }
    }
}
