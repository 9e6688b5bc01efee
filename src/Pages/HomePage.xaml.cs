/*
 * Code-behind for the home page: sets the saved culture, builds the XAML, binds HomePageVM and
 * reacts when the brightness slider is released.
 */
using EyeCareApp.Helper;
using EyeCareApp.Model;
using EyeCareApp.ViewModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using static EyeCareApp.Helper.Brightness;

namespace EyeCareApp.Pages
{
    /// <summary>
    /// HomePage.xaml 的交互逻辑
    /// </summary>
    public partial class HomePage : Page
    {
        public HomePageVM viewmodel = new HomePageVM();

        public HomePage()
        {
            Thread.CurrentThread.CurrentCulture = Model.SharedModel.saveFile.culture;
            Thread.CurrentThread.CurrentUICulture = Model.SharedModel.saveFile.culture;
            InitializeComponent();
            DataContext = viewmodel;
        }

        private void BrightnessSlider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Releasing the slider applies the target gamma at once, unless the view model's
            // setGammaTimer is enabled, in which case this handler does nothing.
            if (!viewmodel.setGammaTimer.IsEnabled)
            {
                viewmodel.SetTargetGamma();
            }
        }
    }
}
