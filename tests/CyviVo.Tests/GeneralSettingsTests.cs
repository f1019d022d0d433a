/*
 * Tests that GeneralSettings survives a save and load, keeps its current object when there is no
 * file, and throws InvalidOperationException for a damaged file. Every test gets its own empty
 * folder, which is deleted afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using CyviVo.Settings;
using Xunit;

namespace CyviVo.Tests
{
    /// <summary>
    /// ApplicationData follows XDG_CONFIG_HOME under Mono, so each test works in its own folder.
    /// </summary>
    public class GeneralSettingsTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public GeneralSettingsTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            // Settings is static, so it is replaced here to stop values from one test reaching the
            // next.
            GeneralSettings.Settings = new GeneralSettings();
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SaveThenLoadGivesBackTheSettings()
        {
            SettingHelper.InitialSetting();
            GeneralSettings.Settings.CaptureArea = new Rectangle(10, 20, 800, 600);
            GeneralSettings.Settings.MovingArea = MOVING_AREA.WorkingArea;
            GeneralSettings.Settings.FpsSliderExtended = true;

            GeneralSettings.Save();
            // Clearing Settings before Load shows that the values come from the file and not from
            // the object still in memory.
            GeneralSettings.Settings = null;
            GeneralSettings.Load();

            var loaded = GeneralSettings.Settings;
            Assert.Equal(new Rectangle(10, 20, 800, 600), loaded.CaptureArea);
            // These five presets come from InitialSetting and have empty X and Y parts, which
            // survive the round trip.
            Assert.Equal(new[] { ",,320, 240", ",,512, 384", ",,640, 480", ",,800, 600", ",,1024, 768" }, loaded.ScreenAreaList);
            Assert.Equal(MOVING_AREA.WorkingArea, loaded.MovingArea);
            Assert.True(loaded.FpsSliderExtended);
        }

        [Fact]
        public void LoadWithoutFileKeepsSettings()
        {
            var before = GeneralSettings.Settings;

            GeneralSettings.Load();

            Assert.Same(before, GeneralSettings.Settings);
        }

        [Fact]
        public void LoadOfDamagedFileThrowsInvalidOperation()
        {
            GeneralSettings.Save();
            // Save writes one file somewhere under the folder, and the test cuts its XML short.
            var file = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)[0];
            File.WriteAllText(file, "<GeneralSettings><CaptureArea>");

            Assert.Throws<InvalidOperationException>(() => GeneralSettings.Load());
        }
    }
}
