/*
 * Runs the work/rest cycle behind the timer page. startRest counts down the set hours and minutes
 * with a one-second DispatcherTimer and updates the page's clock. Thirty seconds before the end it
 * opens a NotifyWindow once, and at the end it stops and shows a ScreenLocker for restTime
 * minutes. The lock calls startRest again when the break is over, so the cycle repeats until
 * stopRest.
 */
using System;
using System.Windows;
using EyeCareApp.Helper;
using EyeCareApp.Model;
using System.Windows.Threading;
using EyeCareApp.Pages;

namespace EyeCareApp.ViewModel
{
    public class TimerPageVM : ViewModelBase
    {
        /// <summary>
        /// These properties have no backing field; they read and write SharedModel.saveFile, so the
        /// values persist with it.
        /// </summary>
        public int countdownMin
        {
            get { return SharedModel.saveFile.countdownMin; }
            set
            {
                SharedModel.saveFile.countdownMin = value;
                NotifyPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("countdownMin"));
            }
        }
        public int countdownHour
        {
            get { return SharedModel.saveFile.countdownHour; }
            set
            {
                SharedModel.saveFile.countdownHour = value;
                NotifyPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("countdownHour"));
            }
        }
        public int restTime
        {
            get { return SharedModel.saveFile.restTime; }
            set
            {
                SharedModel.saveFile.restTime = value;
                NotifyPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("restTime"));
            }
        }
        private TimeSpan ts;
        private TimeSpan restTimer;
        /// <summary>
        /// Public so that NotifyWindow can push it later. The tick works out the remaining time
        /// from it every second.
        /// </summary>
        public DateTime stopTime;
        public TimerPage page;
        private NotifyWindow nw;
        private ScreenLocker sl;
        private DispatcherTimer countdownTimer;
        /// <summary>
        /// If the countdown was never started, the timer is null and the resulting exception is
        /// caught.
        /// </summary>
        ~TimerPageVM(){
            try
            {
                this.countdownTimer.Stop();
            }
            catch
            {
                return;
            }
        }
        public RelayCommand startRestBtnCommand { get; set; }
        public RelayCommand stopRestBtnCommand { get; set; }
        /// <summary>
        /// Allows one reminder popup per countdown. Only startRest resets it.
        /// </summary>
        bool PupoutFlag = true;
        public TimerPageVM(TimerPage page)
        {
            this.page = page;
            startRestBtnCommand = new RelayCommand(param => this.startRest());
            stopRestBtnCommand = new RelayCommand(param => this.stopRest());
        }

        public void startRest()
        {
            restTimer = new TimeSpan(0, restTime, 0);
            countdownTimer = new DispatcherTimer();
            countdownTimer.Tick += new EventHandler(countdownTimer_Tick);
            // Example: 1 h 30 min puts stopTime 90 minutes from now. The reminder then appears at
            // 89:30 and the lock at about 90:00.
            ts = new TimeSpan(countdownHour, countdownMin, 0);
            stopTime = DateTime.Now + ts;
            countdownTimer.Interval = new TimeSpan(0, 0, 1);
            countdownTimer.Start();
            // The start button and the rest input stay disabled until stopRest re-enables them.
            this.page.restTimeInput.IsEnabled = false;
            this.page.startBtn.IsEnabled = false;
            this.page.stopBtn.IsEnabled = true;
            this.PupoutFlag = true;
        }

        public void stopRest()
        {
            countdownTimer.Stop();
            page.restTimeInput.IsEnabled = true;
            page.startBtn.IsEnabled = true;
            page.stopBtn.IsEnabled = false;
            page.clock_hour.Text = "00";
            page.clock_min.Text = "00";
            page.clock_sec.Text = "00";
        }

        void countdownTimer_Tick(Object sender, EventArgs e)
        {
            // Hours, Minutes and Seconds are components of the remaining time, each padded to two
            // digits. With 1:05:09 left, the clock shows 01 05 09.
            page.clock_hour.Text = (stopTime - DateTime.Now).Hours >= 10 ? (stopTime - DateTime.Now).Hours.ToString() : "0" + (stopTime - DateTime.Now).Hours.ToString();
            page.clock_min.Text = (stopTime - DateTime.Now).Minutes >= 10 ? (stopTime - DateTime.Now).Minutes.ToString() : "0" + (stopTime - DateTime.Now).Minutes.ToString();
            page.clock_sec.Text = (stopTime - DateTime.Now).Seconds >= 10 ? (stopTime - DateTime.Now).Seconds.ToString() : "0" + (stopTime - DateTime.Now).Seconds.ToString();

            
            // A delay from the popup moves stopTime but leaves the flag false, so the popup does
            // not come back in the same countdown.
            if (stopTime - DateTime.Now < new TimeSpan(0, 0, 30) && this.PupoutFlag){
                this.nw = new NotifyWindow();
                nw.timerPageVM = this;
                nw.Show();
                PupoutFlag = false;
            }

            // stopRest runs first, so the work timer is halted before the lock opens. The lock
            // calls startRest when it finishes.
            if (stopTime - DateTime.Now < new TimeSpan(0, 0, 1))
            {
                stopRest();
                this.sl = new ScreenLocker(restTime, this);
                this.sl.Show();
            }
        }
    }
}
