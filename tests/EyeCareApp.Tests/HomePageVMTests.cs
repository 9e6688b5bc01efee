/*
 * Tests HomePageVM against the shared settings in SharedModel.saveFile: a new view model takes its
 * brightness and warmness from the saved defaults and starts its gamma timer, and the night mode
 * command sets 85 and 3500, restarts the timer and writes both values to the settings file at
 * once. Brightness is clamped to 0..100, and ColorTemperature accepts zero but throws on negative
 * or NaN values. The "saveFile" collection keeps these tests from running in parallel with the
 * other test that uses the same file.
 */
using EyeCareApp.Helper;
using EyeCareApp.Model;
using EyeCareApp.ViewModel;
using System;
using Xunit;

namespace EyeCareApp.Tests
{
    // The home page's targets; the fade itself goes through Windows' GDI.
    [Collection("saveFile")]
    public class HomePageVMTests
    {
        [Fact]
        public void StartsFromTheSavedDefaultsAndNightModeSetsItsTarget()
        {
            // Runs the finalizers of view models from earlier tests now, so they cannot save their
            // values over the defaults set just below.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            SharedModel.saveFile.defultBrightness = 60;
            SharedModel.saveFile.defultCT = 5000;
            HomePageVM vm = new HomePageVM();
            Assert.Equal(60, vm.brightness);
            Assert.Equal(5000, vm.warmness);
            Assert.True(vm.setGammaTimer.IsEnabled);

            // Stops the timer first, so the IsEnabled check after the command shows that the
            // command started it again.
            vm.setGammaTimer.Stop();
            vm.nightModeBtnCommand.Execute(null);
            Assert.Equal(85, vm.brightness);
            Assert.Equal(3500, vm.warmness);
            Assert.True(vm.setGammaTimer.IsEnabled);

            // The chosen values are in the file at once, not only when the view model is collected.
            Assert.True(SharedModel.saveFile.DeserializeLocalData(SharedModel.filePath));
            // A successful read replaces SharedModel.saveFile, so these values come from the file
            // and not from the object that was set.
            Assert.Equal(85, SharedModel.saveFile.defultBrightness);
            Assert.Equal(3500, SharedModel.saveFile.defultCT);
            // Keeps vm reachable until here, so its finalizer cannot save during the checks.
            GC.KeepAlive(vm);
        }

        [Fact]
        public void BrightnessIsClampedToAPercentage()
        {
            HomePageVM vm = new HomePageVM();
            // 150 is stored as 100, and -5 as 0 below.
            vm.brightness = 150;
            Assert.Equal(100, vm.brightness);
            vm.brightness = -5;
            Assert.Equal(0, vm.brightness);
        }

        [Fact]
        public void ColorTemperatureRejectsNegativeAndNaN()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new ColorTemperature(-1));
            Assert.Throws<ArgumentOutOfRangeException>(() => new ColorTemperature(double.NaN));
            // Zero is the lowest value that is accepted.
            Assert.Equal(0, new ColorTemperature(0).Value);
        }
    }
}
