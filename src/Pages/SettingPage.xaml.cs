/*
 * Code-behind for the settings page. It binds a SettingVM that is given the page itself, and turns
 * the language combo box choice into a culture stored in the shared settings.
 */
using EyeCareApp.Model;
using EyeCareApp.ViewModel;
using MahApps.Metro.Controls;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace EyeCareApp.Pages
{
    /// <summary>
    /// SettingPage.xaml 的交互逻辑
    /// </summary>
    public partial class SettingPage : Page
    {
        SettingVM viewmodel;

        public SettingPage()
        {
            Thread.CurrentThread.CurrentCulture = Model.SharedModel.saveFile.culture;
            Thread.CurrentThread.CurrentUICulture = Model.SharedModel.saveFile.culture;
            InitializeComponent();

            viewmodel = new SettingVM(this);
            
            DataContext = viewmodel;
        }


        private void LangBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CultureInfo culture;
            // Matches on the item's displayed text; any label other than these two falls back to
            // zh-CN.
            switch (((ComboBoxItem)LangBox.SelectedValue).Content)
            {
                case "简体中文":
                    culture = new CultureInfo("zh-CN");
                    break;
                case "English":
                    culture = new CultureInfo("en-US");
                    break;
                default:
                    culture = new CultureInfo("zh-CN");
                    break;
            }
            // The setter writes the config file, but the thread culture is not changed here. Pages
            // pick up the new language only when they are next constructed, since each one reads
            // it in its constructor.
            SharedModel.saveFile.culture = culture;
        }
    }
}
