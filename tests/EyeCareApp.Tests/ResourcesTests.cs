/*
 * Switches the thread's UI culture to en-US and then zh-CN, and checks that Resources returns each
 * culture's own strings and that the logo image loads. The culture found at the start is put back
 * in a finally block, so later code on this thread keeps its own culture even if an assertion
 * fails.
 */
using System.Globalization;
using System.Threading;
using EyeCareApp.Properties;
using Xunit;

namespace EyeCareApp.Tests
{
    // The tray icon loads, and each saved culture gets its own texts.
    public class ResourcesTests
    {
        [Fact]
        public void EachCultureGetsItsTextsAndTheLogoLoads()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("Start", Resources.startTimer);
                Assert.Equal("Home", Resources.Home);

                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("夜间模式", Resources.NightMode);
                Assert.Equal("开始计时", Resources.startTimer);

                // Checked after the culture switches, since the image does not depend on the
                // culture.
                Assert.NotNull(Resources.logo);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }
    }
}
