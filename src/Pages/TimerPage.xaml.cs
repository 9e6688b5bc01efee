/*
 * Code-behind for the timer page: applies the saved culture, builds the XAML, then creates
 * TimerPageVM with the page itself and binds it, so the view model receives a page whose XAML
 * content already exists.
 */
using EyeCareApp.Helper;
using EyeCareApp.Model;
using EyeCareApp.ViewModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace EyeCareApp.Pages
{
    /// <summary>
    /// TimerPage.xaml 的交互逻辑
    /// </summary>
    public partial class TimerPage : Page
    {
        TimerPageVM viewmodel;

        public TimerPage()
        {
            Thread.CurrentThread.CurrentCulture = Model.SharedModel.saveFile.culture;
            Thread.CurrentThread.CurrentUICulture = Model.SharedModel.saveFile.culture;
            InitializeComponent();

            viewmodel = new TimerPageVM(this);

            DataContext = viewmodel;
        }
    }
}
