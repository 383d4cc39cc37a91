using System.IO;
using WELRONIA.Tools;
using Xunit;

namespace LdfInterpreter.Tests
{
    /// <summary>
    /// Counts Cleanup calls so a test can see how often Settings&lt;T&gt; invokes it.
    /// </summary>
    public class TestSettings : ISettings
    {
        public string LastLdf { get; set; }

        public int Cleanups { get; set; }

        public void SetDefaults() => LastLdf = "default.ldf";

        public void Cleanup() => Cleanups++;
    }

    /// <summary>
    /// Settings&lt;T&gt; as another program calls it: load, change, save.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Settings&lt;T&gt; keeps its path and Current in static members, so each test points it
        /// at a fresh folder first and gets back the file path derived from it.
        /// </summary>
        private static string UseNewFolder()
        {
            Settings<TestSettings>.SettingsFilePath = Path.Combine(Shell.TempDir(), "settings");
            return Settings<TestSettings>.SettingsFile;
        }

        [Fact]
        public void FirstLoadGivesTheDefaultsAndWritesThem()
        {
            string file = UseNewFolder();
            Settings<TestSettings>.LoadSettings();
            Assert.Equal("default.ldf", Settings<TestSettings>.Current.LastLdf);
            Assert.Equal(0, Settings<TestSettings>.Current.Cleanups);
            Assert.Contains("<LastLdf>default.ldf</LastLdf>", File.ReadAllText(file));
        }

        [Fact]
        public void ASavedChangeIsReadBackAndCleanedUp()
        {
            UseNewFolder();
            Settings<TestSettings>.LoadSettings();
            Settings<TestSettings>.Current.LastLdf = "body_bus.ldf";
            Settings<TestSettings>.SaveSettings();
            // With Current cleared, the value checked next can only have come from the file.
            Settings<TestSettings>.Current = null;
            Settings<TestSettings>.LoadSettings();
            Assert.Equal("body_bus.ldf", Settings<TestSettings>.Current.LastLdf);
            // The count goes from 0 to 1, which means exactly one Cleanup call ran across the save
            // and the reload.
            Assert.Equal(1, Settings<TestSettings>.Current.Cleanups);
        }

        [Fact]
        public void ABrokenFileGivesTheDefaults()
        {
            string file = UseNewFolder();
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The XML is cut off mid-element; loading falls back to the defaults and overwrites
            // the file with them.
            File.WriteAllText(file, "<TestSettings><LastLdf>");
            Settings<TestSettings>.LoadSettings();
            Assert.Equal("default.ldf", Settings<TestSettings>.Current.LastLdf);
            Assert.Contains("<LastLdf>default.ldf</LastLdf>", File.ReadAllText(file));
        }
    }
}
