/*
 * A small reminder popup that TimerPageVM opens shortly before a work period ends. Its buttons
 * move the shared stopTime later by three or five minutes, or stop the countdown. If nothing is
 * pressed, it closes itself after 8.5 seconds. timerPageVM must be set before any button is used.
 */
using System;
using System.Timers;
using System.Windows;
using System.Threading;
using MahApps.Metro.Controls;
using EyeCareApp.Helper;
using EyeCareApp.ViewModel;
using EyeCareApp.Model;

namespace EyeCareApp
{
    /// <summary>
    /// NotifyWindow.xaml 的交互逻辑
    /// </summary>
    public partial class NotifyWindow : MetroWindow
    {
        /// <summary>
        /// Set by the caller after construction. All three commands work through it.
        /// </summary>
        public TimerPageVM timerPageVM;
        private System.Timers.Timer closeTimer = new System.Timers.Timer();
        public RelayCommand delay3BtnCommand { get; set; }
        public RelayCommand delay5BtnCommand { get; set; }
        public RelayCommand stopBtnCommand { get; set; }
        public NotifyWindow()
        {
            Thread.CurrentThread.CurrentCulture = SharedModel.saveFile.culture;
            Thread.CurrentThread.CurrentUICulture = SharedModel.saveFile.culture;
            InitializeComponent();
            delay3BtnCommand = new RelayCommand(param => this.Delay3());
            delay5BtnCommand = new RelayCommand(param => this.Delay5());
            stopBtnCommand = new RelayCommand(param => this.stopTimer());
            // With AutoReset false the timer fires once, 8500 ms after the window is built.
            closeTimer.Interval = 8500;
            closeTimer.Elapsed += new ElapsedEventHandler(CloseTimer_Elapsed);
            closeTimer.AutoReset = false;
            closeTimer.Start();
            DataContext = this;
        }

        void Delay3()
        {
            // The view model's tick reads stopTime every second. Adding three minutes therefore
            // pushes both the shown countdown and the lock screen back by three minutes. The close
            // is queued so it runs after the command returns.
            timerPageVM.stopTime = timerPageVM.stopTime + new TimeSpan(0, 3, 0);
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.Close();
            }));
        }

        void Delay5()
        {
            // Same as Delay3, but with five minutes.
            timerPageVM.stopTime = timerPageVM.stopTime + new TimeSpan(0, 5, 0);
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.Close();
            }));
        }

        void stopTimer()
        {
            // Stops the work countdown, so no lock screen follows.
            timerPageVM.stopRest();
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.Close();
            }));
        }

        private void CloseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, so the close is sent to the window's
            // dispatcher.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                this.Close();
            }));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // WorkArea excludes the taskbar, so this places the window in the bottom-right corner
            // just above it.
            Rect workArea = SystemParameters.WorkArea;
            this.Left = workArea.Right - this.Width;
            this.Top = workArea.Bottom - this.Height;
        }

        private void MetroWindow_StateChanged(object sender, EventArgs e)
        {
            // Minimizing or maximizing is undone at once.
            if (this.WindowState != WindowState.Normal)
            {
                this.WindowState = WindowState.Normal;
            }
        }
    }
}
