/*
 * Hosts the main window: a menu picks which page fills PageContainer, and a tray icon stands in
 * for the window while it is minimized. Pages are created on first visit and then cached in an
 * array indexed like the menu, so each page keeps its state when the user comes back. The tray
 * icon uses the same ContextMenu object that the constructor fills, so the quit item shows up in
 * it. Closing restores the default screen brightness, hides the icon and shuts the whole
 * application down.
 */
using System;
using System.Windows;
using MahApps.Metro.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.ComponentModel;
using EyeCareApp.Model;
using System.Threading;
using System.Windows.Input;
using System.Windows.Forms;
using EyeCareApp.Properties;
using System.IO;

namespace EyeCareApp
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        NotifyIcon notifyIcon;
        /// <summary>
        /// Home is the page shown at start. It enters the cache only when the user first leaves it.
        /// </summary>
        private Page currentPage = new EyeCareApp.Pages.HomePage();
        /// <summary>
        /// One slot per Pages value, four in all. A null slot means that page has not been created
        /// yet.
        /// </summary>
        private Page[] pages = new Page[Enum.GetNames(typeof(Pages)).Length];
        private System.Windows.Forms.ContextMenu cMenu = new System.Windows.Forms.ContextMenu();
        public MainWindow()
        {
            try
            {
                // The culture is set before InitializeComponent so the XAML and its resources load
                // in the saved language.
                Thread.CurrentThread.CurrentCulture = SharedModel.saveFile.culture;
                Thread.CurrentThread.CurrentUICulture = SharedModel.saveFile.culture;
                InitializeComponent();
                PageContainer.Content = this.currentPage;
                System.Windows.Forms.MenuItem menuItem = new System.Windows.Forms.MenuItem();
                menuItem.Text = "退出";
                menuItem.Click += new System.EventHandler(quitWindow);
                this.cMenu.MenuItems.Add(menuItem);
            }
            catch (Exception e)
            {
                // A startup error is appended to log.txt, a path relative to the working
                // directory, and is not rethrown.
                using (StreamWriter sw = File.AppendText("log.txt"))
                {
                    sw.WriteLine(e.Message);
                }
            }
        }
        /// <summary>
        /// The values must follow the order of the menu items, because SelectedIndex is used
        /// directly as the array index. Inside this class the name Pages means this enum, which is
        /// why the page types are written with their full namespace.
        /// </summary>
        enum Pages
        {
            HomePage = 0,
            TimerPage,
            SettingPage,
            AboutPage
        }
        private void Menu_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                int currentIndex = Menu.SelectedIndex;
                // First stores the page being left in its slot, matched by its runtime type. This
                // keeps a page that was created on an earlier switch.
                switch (currentPage)
                {
                    case EyeCareApp.Pages.HomePage _:
                        {
                            pages[(int)Pages.HomePage] = currentPage;
                            break;
                        }
                    case EyeCareApp.Pages.TimerPage _:
                        {
                            pages[(int)Pages.TimerPage] = currentPage;
                            break;
                        }
                    case EyeCareApp.Pages.SettingPage _:
                        {
                            pages[(int)Pages.SettingPage] = currentPage;
                            break;
                        }
                    case EyeCareApp.Pages.AboutPage _:
                        {
                            pages[(int)Pages.AboutPage] = currentPage;
                            break;
                        }
                }
                // An index outside 0–3, such as -1 when nothing is selected, throws here, and the
                // catch below logs it.
                if (pages[currentIndex] == null)
                {
                    switch (currentIndex)
                    {
                        case ((int)Pages.HomePage):
                            {
                                this.currentPage = new EyeCareApp.Pages.HomePage();
                                break;
                            }
                        case ((int)Pages.TimerPage):
                            {
                                this.currentPage = new EyeCareApp.Pages.TimerPage();
                                break;
                            }
                        case ((int)Pages.SettingPage):
                            {
                                this.currentPage = new EyeCareApp.Pages.SettingPage();
                                break;
                            }
                        case ((int)Pages.AboutPage):
                            {
                                this.currentPage = new EyeCareApp.Pages.AboutPage();
                                break;
                            }
                    }
                }
                else
                {
                    // Reuses the cached instance, so its controls and bindings keep their state.
                    currentPage = pages[currentIndex];
                }
                PageContainer.Content = this.currentPage;
            }
            catch (Exception ex)
            {
                using (StreamWriter sw = File.AppendText("log.txt"))
                {
                    sw.WriteLine(ex.Message);
                }
            }
        }
        protected override void OnStateChanged(EventArgs e)
        {
            // Minimizing hides the window from the taskbar, and the tray icon is then the way
            // back.
            if (WindowState == WindowState.Minimized)
                Hide();
            else if (WindowState == WindowState.Normal)
            {
                Show();
                Focus();
            }

            base.OnStateChanged(e);
        }
        protected override void OnInitialized(EventArgs e)
        {
            notifyIcon = new NotifyIcon();
            // Double-clicking the tray icon restores the window.
            notifyIcon.DoubleClick += new System.EventHandler(notifyIcon_Click);
            notifyIcon.Icon = Properties.Resources.logo;
            notifyIcon.ContextMenu = this.cMenu;
            base.OnInitialized(e);
        }

        private void Background_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        protected override void OnClosed(EventArgs e)
        {
            // Shutdown ends the app even while other windows, such as the reminder or the lock
            // screen, are still open.
            base.OnClosed(e);
            System.Windows.Application.Current.Shutdown();
        }
        private void MetroWindow_Closing(object sender, CancelEventArgs e)
        {
            // Puts the display back to the helper's default and releases its device context before
            // the window goes. Hiding the tray icon removes it from the notification area at once.
            Helper.Brightness.SetBrightnessToDefault();
            Helper.Brightness.releaseHDC();
            this.notifyIcon.Visible = false;
        }
        private void notifyIcon_Click(Object sender, EventArgs e)
        {
            this.Show();
            // Show comes first because the window was hidden. Setting Normal then runs the
            // state-change handling.
            this.WindowState = WindowState.Normal;
        }

        private void quitWindow(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.notifyIcon.Visible = true;
        }

        private void MetroWindow_StateChanged(object sender, EventArgs e)
        {
            // Shows the tray icon while the window is minimized and hidden, and hides it again
            // once the window is back to Normal.
            if (this.WindowState == WindowState.Normal)
            {
                this.Show();
                this.notifyIcon.Visible = false;
            }
            else if (this.WindowState == WindowState.Minimized)
            {
                this.Hide();
                this.notifyIcon.Visible = true;
            }
        }
    }
}
