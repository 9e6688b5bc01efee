/*
 * Code-behind for the about page: sets the current thread to the saved language before building
 * the XAML, which also triggers SharedModel's one-time load, then binds its view model.
 */
using EyeCareApp.ViewModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace EyeCareApp.Pages
{
    /// <summary>
    /// AboutPage.xaml 的交互逻辑
    /// </summary>
    public partial class AboutPage : Page
    {
        public AboutPageVM viewmodel = new AboutPageVM();

        public AboutPage()
        {
            Thread.CurrentThread.CurrentCulture = Model.SharedModel.saveFile.culture;
            Thread.CurrentThread.CurrentUICulture = Model.SharedModel.saveFile.culture;
            InitializeComponent();
            DataContext = viewmodel;
        }
    }
}
