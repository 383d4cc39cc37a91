/*
 * Keeps one shared settings object per type T in the static Current and persists it as XML.
 * LoadSettings picks the folder, then either builds defaults for a missing file or deserializes it
 * and runs Cleanup, falling back to defaults on any read error. Each path ends in SaveSettings,
 * which rewrites the whole file.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace WELRONIA.Tools
{
    public interface ISettings
    {
        /// <summary>
        /// Runs on a freshly constructed instance whenever no file exists or the file cannot be
        /// read.
        /// </summary>
        void SetDefaults();
        /// <summary>
        /// Runs only after a successful deserialize, before the result is written back.
        /// </summary>
        void Cleanup();
    }

    public class Settings<T> where T : ISettings, new()
    {

        public static string SettingsFilePath { get; set; } = "";

        public static string SettingsFileName { get; set; } = "settings.xml";

        public static string SettingsFile
        {
            get
            {
                return Path.Combine(SettingsFilePath, SettingsFileName);
            }
            set 
            { 
            }
        }

        public static T Current = default(T);

        private Settings()
        {
        }

        public static void SetDefaultPath()
        {
            SettingsFilePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AssemblyInfo.Company, AssemblyInfo.Product);
        }

        public static void LoadSettings()
        {
            // An empty path, or one equal to the bare file name, counts as unset; for example ""
            // becomes ApplicationData\Company\Product, with settings.xml appended by SettingsFile.
            if (SettingsFilePath == "" || SettingsFilePath == SettingsFileName)
                SetDefaultPath();
            if (!File.Exists(SettingsFile))
            {
                Current = new T();
                Current.SetDefaults();
                SaveSettings(); // Save all new settings
                return;
            }
            try
            {
                using (TextReader tr = new StreamReader(SettingsFile))
                {
                    XmlSerializer reader = new XmlSerializer(typeof(T));
                    Current = (T)reader.Deserialize(tr);
                    tr.Close();
                    Current.Cleanup();
                }
            }
            catch (Exception)
            {
                Current = new T();
                Current.SetDefaults();
            }
            // Rewriting after a load writes out members the file lacked, and after a failed read
            // it replaces the unreadable file with defaults.
            SaveSettings(); // Save settings in case there are any new settings
        }

        public static void SaveSettings()
        {
            try
            {
                // On first run the folder may not exist, so it is created before the file is
                // opened for overwrite.
                if (!Directory.Exists(SettingsFilePath))
                    Directory.CreateDirectory(SettingsFilePath);
                XmlSerializer writer = new XmlSerializer(typeof(T));
                // Save settings
                using (TextWriter tw = new StreamWriter(SettingsFile, false))
                {
                    writer.Serialize(tw, Current);
                    tw.Flush();
                    tw.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
