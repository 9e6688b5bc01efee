/*
 * A topmost window shown for the rest break. A one-second DispatcherTimer counts down to stopTime,
 * shows minutes and seconds, and rotates background pictures. When time runs out, or the stop
 * button is pressed, stopRest restarts the work countdown on the TimerPageVM and closes the lock.
 * Losing activation puts the window back on top and gives it focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EyeCareApp.Helper;
using EyeCareApp.ViewModel;
using System.Windows.Threading;
using System.IO;
using System.Windows.Media.Imaging;
using EyeCareApp.Model;
using System.Threading;

namespace EyeCareApp
{
    /// <summary>
    /// ScreenLocker.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenLocker : System.Windows.Window
    {
        DispatcherTimer countdownTimer = new DispatcherTimer();
        public DateTime stopTime;
        public DateTime startTime;
        public TimeSpan restTime;
        TimerPageVM viewmodel;
        /// <summary>
        /// i is the number of picture changes so far plus one. bg_number is the number of the next
        /// picture file.
        /// </summary>
        private int i = 1;
        private int bg_number = 1;

        public RelayCommand stopBtnCommand { get; set; }
        public ScreenLocker(int _restTime, TimerPageVM viewmodel)
        {
            Thread.CurrentThread.CurrentCulture = SharedModel.saveFile.culture;
            Thread.CurrentThread.CurrentUICulture = SharedModel.saveFile.culture;
            InitializeComponent();
            countdownTimer.Tick += new EventHandler(countdownTimer_Tick);
            // However the lock closes, its timer stops with it.
            this.Closed += (sender, e) => countdownTimer.Stop();
            countdownTimer.Interval = new TimeSpan(0, 0, 1);
            // _restTime is in minutes; for example, 5 puts stopTime five minutes from now.
            restTime = new TimeSpan(0, _restTime, 0);
            stopTime = DateTime.Now + restTime;
            countdownTimer.Start();
            startTime = DateTime.Now;
            stopBtnCommand = new RelayCommand(param => this.stopRest());
            this.DataContext = this;
            this.viewmodel = viewmodel;
            this.Topmost=true;
        }
        
        public void stopRest()
        {
            countdownTimer.Stop();
            // startRest is queued on the page's dispatcher. It starts a fresh work countdown and
            // so begins the next cycle.
            viewmodel.page.Dispatcher.BeginInvoke((Action)(() =>
            {
                viewmodel.startRest();
            }));
            this.Close();
        }

        void countdownTimer_Tick(Object sender, EventArgs e)
        {

            // Minutes and Seconds are components of the remaining TimeSpan (0–59), so whole hours
            // are not shown. Values below 10 get a leading zero. With 4 min 7.6 s left, the clock
            // reads 04:07.
            clock_min.Text = (stopTime - DateTime.Now).Minutes >= 10 ? (stopTime - DateTime.Now).Minutes.ToString() : "0" + (stopTime - DateTime.Now).Minutes.ToString();
            clock_sec.Text = (stopTime - DateTime.Now).Seconds >= 10 ? (stopTime - DateTime.Now).Seconds.ToString() : "0" + (stopTime - DateTime.Now).Seconds.ToString();
            // Less than one second left counts as done, because ticks do not land exactly on
            // stopTime.
            if (stopTime - DateTime.Now < new TimeSpan(0, 0, 1))
            {
                stopRest();
            }
            // With i=1 the picture changes after 15 s, with i=2 after 30 s, and so on. The files
            // bgN.jpg are looked up in the program's own folder. When the next number is
            // missing, the sequence wraps to bg1.
            if (DateTime.Now - startTime > new TimeSpan(0, 0, 15 * i))
            {
                // Shows the picture for the current number, then picks the number to use next
                // time.
                img.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Assets\\bg" + bg_number.ToString() + ".jpg"));
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Assets\\bg" + (bg_number + 1).ToString() + ".jpg"))
                    bg_number++;
                else
                    bg_number = 1;
                i++;
            }
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Reasserts Topmost and focus whenever another window takes activation, so the lock
            // stays in front for the break.
            ScreenLocker window = (ScreenLocker)sender;

            window.Topmost = true;
            window.Focus();
        }

    }
}
