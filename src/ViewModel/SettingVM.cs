/*
 * Backs the settings page. It reads and writes a value in the current user's Run registry key so
 * Windows starts the program at logon, and it opens an update page in the browser. The startup
 * command reads the page's toggle switch directly, so it acts on the state the user has just set.
 */
using System.Reflection;
using EyeCareApp.Helper;
using EyeCareApp.Pages;
using System.Diagnostics;
using Microsoft.Win32;

namespace EyeCareApp.ViewModel
{
    class SettingVM : ViewModelBase
    {
        public bool _isStartup;
        public bool isStartup {
            set 
            {
                _isStartup = value;
                NotifyPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("isStartup"));
            } 
            get { return _isStartup; }
        }
        SettingPage page;
        public RelayCommand setStartUpBtnCommand { get; set; }
        public RelayCommand updateBtnCommand { get; set; } 
        public SettingVM(SettingPage _page)
        {
            page = _page;
            setStartUpBtnCommand =new RelayCommand(param => this.setOrClearRunAtStartUp());
            updateBtnCommand = new RelayCommand(param => this.checkUpdate());

            //设置初始状态
            isStartup = detectDoesRunAtStartUp();
        }
        private bool detectDoesRunAtStartUp()
        {
            // Opened read-only. A missing key gives null and counts as not registered.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", false);

            Assembly assembly = Assembly.GetExecutingAssembly();

            if (rk == null)
            {
                return false;
            }
            // The value name is the assembly name. A missing value reads as null. A path that
            // differs, for example after the executable was moved, also counts as off.
            string value = (string)rk.GetValue(assembly.GetName().Name);
            rk.Close();
            if (value != assembly.Location)
            {
                return false;
            }
            else return true;
        }

        private void setOrClearRunAtStartUp() {
            if (page.runAtStartUpSwitch.IsChecked.Value) {
                try
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    // Stores the full path of the running assembly under its name, replacing any
                    // earlier path.
                    rk.SetValue(assembly.GetName().Name, assembly.Location);
                    rk.Close();
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    // Deleting a value that does not exist throws. Like any other registry error,
                    // this is swallowed and the setting is left as it was.
                    rk.DeleteValue(assembly.GetName().Name);
                    rk.Close();
                }
                catch
                {
                }
            }
        }
        private void checkUpdate()
        {
            // Opens the update page in the default browser.
            Process.Start("http://updates.example/");
        }
    }
}
