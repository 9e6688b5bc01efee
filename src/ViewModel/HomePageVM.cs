/*
 * Holds the target brightness (0–100) and color temperature for the display and eases the applied
 * values toward them. The brightness and warmness setters save each target to
 * SharedModel.saveFile. SetTargetGamma starts a 15 ms timer whose ticks move currentbrightness and
 * currentwarmness one step closer and pass them to Helper.Brightness.SetBrightness, stopping once
 * both are within one step. Commands offer a night preset, a reset, a smart-mode window and
 * switching the monitors off.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using EyeCareApp.Helper;
using EyeCareApp.Model;
using EyeCareApp.Pages;

namespace EyeCareApp.ViewModel
{
    public class HomePageVM : ViewModelBase
    {
        /// <summary>
        /// brightness and warmness are the targets, and the current* fields hold what was last
        /// applied. Both pairs start at 100 and 6500, the values that reset restores.
        /// </summary>
        private short _brightness = 100;
        private ushort _currentbrightness = 100;
        private ushort _warmness = 6500;
        private ushort _currentwarmness = 6500;
        public short brightness
        {
            get { return _brightness; }
            set
            {
                // Out-of-range input is clamped; for example, 120 becomes 100.
                if (value > 100) _brightness = 100;
                else if (value < 0) _brightness = 0;
                else _brightness = value;
                SharedModel.saveFile.defultBrightness = _brightness;
                NotifyPropertyChanged(new PropertyChangedEventArgs("brightness"));
            }
        }
        public ushort currentbrightness
        {
            get { return _currentbrightness; }
            set
            {
                if (value > 100) _currentbrightness = 100;
                else if (value < 0) _currentbrightness = 0;
                else _currentbrightness = value;
                NotifyPropertyChanged(new PropertyChangedEventArgs("currentbrightness"));
            }
        }
        public ushort warmness
        {
            get { return _warmness; }
            set
            {
                _warmness = value;
                SharedModel.saveFile.defultCT = _warmness;
                NotifyPropertyChanged(new PropertyChangedEventArgs("warmness"));
            }
        }

        public ushort currentwarmness
        {
            get { return _currentwarmness; }
            set
            {
                _currentwarmness = value;
                NotifyPropertyChanged(new PropertyChangedEventArgs("currentwarmness"));
            }
        }

        public RelayCommand nightModeBtnCommand { get; set; }
        public RelayCommand smartModeBtnCommand { get; set; }
        public RelayCommand turnOffBtnCommand { get; set; }
        public RelayCommand resetBtnCommand { get; set; }
        public HomePageVM()
        {
            // The targets start from the saved values while the current values are 100/6500. The
            // display therefore eases from the default to the saved look.
            brightness = SharedModel.saveFile.defultBrightness;
            warmness = SharedModel.saveFile.defultCT;
            SetTargetGamma();
            nightModeBtnCommand = new RelayCommand(param => this.nightMode());
            resetBtnCommand = new RelayCommand(param => this.reset());
            smartModeBtnCommand = new RelayCommand(param => this.smartMode());
            turnOffBtnCommand = new RelayCommand(param => this.turnOff());
        }
        /// <summary>
        /// The setters save each change at once. A finalizer runs on the finalizer thread whenever
        /// the GC collects, so this copy happens at no fixed time.
        /// </summary>
        ~HomePageVM()
        {
            SharedModel.saveFile.defultBrightness = brightness;
            SharedModel.saveFile.defultCT = warmness;
        }
        public DispatcherTimer setGammaTimer = new DispatcherTimer();
        public void SetTargetGamma()
        {
            // Removing the handler first keeps a single handler however often this is called, so
            // each tick steps only once.
            setGammaTimer.Tick -= new EventHandler(SetGammaTimer_Tick);
            setGammaTimer.Tick += new EventHandler(SetGammaTimer_Tick);
            setGammaTimer.Interval = new TimeSpan(0, 0, 0, 0, 15);
            setGammaTimer.Start();
        }
        void SetGammaTimer_Tick(object sender, EventArgs e)
        {
            // Each tick moves brightness by 1 unit and warmth by 30.
            ushort BrightnessChange = 1;
            ushort WarmnessChange = 30;
            // When the two are equal, brightness still steps up, so it can alternate between the
            // target and target+1. The stop test allows that one-unit gap.
            if(brightness>=currentbrightness)
            {
                currentbrightness+=BrightnessChange;
            }
            else
            {
                currentbrightness-=BrightnessChange;
            }
            if(warmness>currentwarmness)
            {
                // Applies the values after this tick's steps.
                currentwarmness+=WarmnessChange;
                Helper.Brightness.SetBrightness(currentbrightness, currentwarmness);
            }
            else
            {
                currentwarmness-=WarmnessChange;
                Helper.Brightness.SetBrightness(currentbrightness, currentwarmness);
            }
            // ushort operands are promoted to int, so the differences can be negative before Abs.
            // Example, night mode from 100/6500 to 85/3500: brightness reaches 85 after 15 ticks.
            // Warmth falls 30 per tick and after 99 ticks is 3530, within 30 of 3500, so the timer
            // stops with 3530 applied.
            if ( Math.Abs(warmness-currentwarmness) <= WarmnessChange && Math.Abs(currentbrightness-brightness) <= BrightnessChange) 
            {
                setGammaTimer.Stop();
            }
            return;
        }
        private void nightMode()
        {
            // Night preset of 85 brightness and 3500 warmth, eased in by the timer.
            brightness = 85;
            warmness = 3500;
            SetTargetGamma();
        }

        // 打开智能护眼模式窗口
        private void smartMode()
        {
            Window smartWindow = new SmartWindow();
            // Owned by the main window, so it stays above it and closes with it.
            smartWindow.Owner = System.Windows.Application.Current.MainWindow;
            smartWindow.Show();
        }

        public enum MonitorState
        {
            /// <summary>
            /// These are the SC_MONITORPOWER parameters: -1 on, 1 low power, 2 off.
            /// </summary>
            MonitorStateOn = -1,
            MonitorStateOff = 2,
            MonitorStateStandBy = 1
        }
        public void SetMonitorInState(MonitorState state)
        {
            // Broadcasts WM_SYSCOMMAND (0x0112) with SC_MONITORPOWER (0xF170) to all top-level
            // windows through HWND_BROADCAST (0xFFFF). SendNotifyMessage does not wait for them to
            // handle it.
            SendNotifyMessageA(0xffff, 0x0112, 0xf170, (int)state);
        }
        [DllImport("user32.dll")]
        static extern int SendNotifyMessageA(int hWnd, int hMsg, int wParam, int lParam);

        private void turnOff()
        {
            SetMonitorInState(MonitorState.MonitorStateOff);
        }
        private void reset()
        {
            // Sets the targets and the applied values together, then applies the default through
            // the helper without easing.
            brightness = 100;
            warmness = 6500;
            currentbrightness = 100;
            currentwarmness = 6500;
            Helper.Brightness.SetBrightnessToDefault();
        }
    }
}
