/*
 * Sets the culture and each numeric field of SharedModel.saveFile, then reads the file back
 * through DeserializeLocalData. A successful read puts a new SaveFile in SharedModel.saveFile that
 * holds every value. Two altered copies of the file are then read: one cut to its first three
 * bytes, and one the same length with byte 1 changed to '?'. Each read must return false and leave
 * both the current instance and its values as they were.
 */
using System;
using System.Globalization;
using System.IO;
using EyeCareApp.Model;
using Xunit;

namespace EyeCareApp.Tests
{
    // Every setter rewrites config.dat, and the next start reads it back.
    [Collection("saveFile")]
    public class SettingsFileTests
    {
        [Fact]
        public void SavedValuesAreReadBackAndABadFileChangesNothing()
        {
            // A HomePageVM's finalizer saves its own values: let those of other tests run first.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            SharedModel.saveFile.culture = new CultureInfo("en-US");
            SharedModel.saveFile.defultBrightness = 70;
            SharedModel.saveFile.defultCT = 4200;
            SharedModel.saveFile.countdownHour = 1;
            SharedModel.saveFile.countdownMin = 20;
            SharedModel.saveFile.restTime = 5;
            // Keeps the instance from before the read, so the test can show that the read replaces
            // it.
            SaveFile before = SharedModel.saveFile;

            Assert.True(before.DeserializeLocalData(SharedModel.filePath));
            SaveFile loaded = SharedModel.saveFile;
            Assert.NotSame(before, loaded);
            Assert.Equal("en-US", loaded.culture.Name);
            Assert.Equal(70, loaded.defultBrightness);
            Assert.Equal(4200, loaded.defultCT);
            Assert.Equal(1, loaded.countdownHour);
            Assert.Equal(20, loaded.countdownMin);
            Assert.Equal(5, loaded.restTime);

            string shortFile = Path.GetTempFileName();
            // Starts from the bytes just written, so each altered copy differs from a good file in
            // only one way.
            byte[] whole = File.ReadAllBytes(SharedModel.filePath);
            File.WriteAllBytes(shortFile, new byte[] { whole[0], whole[1], whole[2] });
            string corruptFile = Path.GetTempFileName();
            byte[] unknownCulture = (byte[])whole.Clone();
            unknownCulture[1] = (byte)'?';
            File.WriteAllBytes(corruptFile, unknownCulture);

            // The call is made on loaded, but the result is checked on SharedModel.saveFile, which
            // must still be loaded afterwards.
            Assert.False(loaded.DeserializeLocalData(shortFile));
            Assert.False(loaded.DeserializeLocalData(corruptFile));
            Assert.Same(loaded, SharedModel.saveFile);
            // 4200 is the value from the good read, so neither failed read changed the settings.
            Assert.Equal(4200, SharedModel.saveFile.defultCT);
        }
    }
}
