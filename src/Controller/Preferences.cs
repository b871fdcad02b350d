/*
 * Keeps the user's preferences in memory and in the binary file preferences.cfg, resolved against
 * the current working directory. initialize must run first: it loads the file, or, when none can
 * be read, creates default preferences and writes them out at once. savePreferences with an
 * argument only replaces the in-memory copy; the call without one writes that copy to the file.
 */
using System;

using System.Drawing;
using System.Windows.Forms;


using System.IO;
using LinearDesktop.Model;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace LinearDesktop.Controller
{
    class Preferences
    {
        String pref_file_name;
        PreferenceData pref_data;

        public Preferences()
        {
            pref_file_name = "preferences.cfg";
        }

        public void initialize()
        {
            pref_data = readFromDataFile();
            if (pref_data == null)
            {
                pref_data = new PreferenceData();
                writeToDataFile();
            }
        }

        private PreferenceData readFromDataFile()
        {
            PreferenceData pd = null;
            try
            {
                Stream str = File.Open(pref_file_name, FileMode.Open);
                BinaryFormatter bf = new BinaryFormatter();
                // The binder is given PreferenceData and Color, and the formatter asks it to
                // resolve each type name read from the stream.
                bf.Binder = new SavedDataBinder(typeof(PreferenceData), typeof(Color));
                // The stream is disposed when reading ends, also when Deserialize throws.
                using (str)
                    pd = (PreferenceData)bf.Deserialize(str);
            }
            catch (FileNotFoundException)
            {
            }
            //  a file that can't be read back as preferences gives the defaults
            catch (SerializationException)
            {
            }
            catch (InvalidCastException)
            {
            }
            return pd;
        }

        private bool writeToDataFile()
        {
            bool isSaved = true;
            try
            {
                Stream saveFileStream = File.Open(pref_file_name, FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(saveFileStream, pref_data);
                saveFileStream.Close();
            }
            catch (FileNotFoundException)
            {
                // Only a FileNotFoundException is turned into false; other I/O errors propagate to
                // the caller.
                isSaved = false;
            }
            return isSaved;
        }


        public void savePreferences(PreferenceData prefs)
        {
            this.pref_data = prefs;
        }

        public void savePreferences()
        {
            writeToDataFile();
        }

        public void changeBackgroundColour(Panel a_panel, Color color)
        {
        }

        public void changeBackgroundImage(Panel a_panel, Image image)
        {
        }

        public PreferenceData getPreferenceData()
        {
            return pref_data;
        }
    }
}
